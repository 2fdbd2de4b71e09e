/*
 * Syncfusion schedule appointment extended with a candidate id, set by the constructor, and a
 * PngVehicleId field.
 */
using Syncfusion.SfSchedule.XForms;

namespace FenneMex.Models
{
    public class CustomScheduleAppointment : ScheduleAppointment
    {
        public int DravofenCandidateId;
        public int PngVehicleId;

        public CustomScheduleAppointment(int dravofenCandidateId)
        {
            this.DravofenCandidateId = dravofenCandidateId;
        }
    }
}
