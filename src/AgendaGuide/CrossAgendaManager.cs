using FenneMex.Interfaces;
using Xamarin.Forms;

namespace FenneMex.AgendaGuide
{
    /// <summary>
    /// The platform's cloud agenda manager, one instance for the whole app.
    /// </summary>
    public static class CrossAgendaManager
    {
        public static ICloudAgendaManager Current => DependencyService.Get<ICloudAgendaManager>();
    }
}
