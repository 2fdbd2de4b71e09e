using FenneMex.Interfaces;
using Xamarin.Forms;

namespace FenneMex.AcquisizioneDati
{
    /// <summary>
    /// The platform's cloud manager of the candidate data capture, one instance for the whole app.
    /// </summary>
    public static class CrossAcquisizioneManager
    {
        public static ICloudAcquisizioneManager Current => DependencyService.Get<ICloudAcquisizioneManager>();
    }
}
