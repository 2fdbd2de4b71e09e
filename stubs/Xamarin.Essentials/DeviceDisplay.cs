// Stands in for Xamarin.Essentials.DeviceDisplay: whether the app keeps the screen on, which is, as on Android, the
// keep-screen-on flag of the current activity's window (the host shows it).
using Android.Views;
using Plugin.CurrentActivity;

namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        static Window Window => CrossCurrentActivity.Current.Activity?.Window;

        public static bool KeepScreenOn
        {
            get { return Window != null && (Window.Attributes.Flags & WindowManagerFlags.KeepScreenOn) != 0; }
            set { Window?.SetFlags(value ? WindowManagerFlags.KeepScreenOn : 0, WindowManagerFlags.KeepScreenOn); }
        }
    }
}
