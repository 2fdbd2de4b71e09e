// Stands in for Xamarin.Essentials.DeviceDisplay: whether the app keeps the screen on (the host shows it).
namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        public static bool KeepScreenOn { get; set; }
    }
}
