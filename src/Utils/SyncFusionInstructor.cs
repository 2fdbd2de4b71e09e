using FenneMex.Models;
using Syncfusion.SfSchedule.XForms;
using Xamarin.Forms;

namespace FenneMex.Utils
{
    /// <summary>
    /// Instructor shown as a resource of the schedule: Id is the boxed int instructor id, and the
    /// colour is the one the agenda gave the instructor.
    /// </summary>
    public class SyncFusionInstructor : Instructor
    {
        public ScheduleResource AsScheduleResource()
        {
            return new ScheduleResource()
            {
                Id = Id,
                Name = SurnameName,
                Color = App.ColoreAgendaIstruttore.TryGetValue(Id, out Color colore) ? colore : Color.Default
            };
        }
    }
}
