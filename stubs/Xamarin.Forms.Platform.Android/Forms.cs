// Stands in for Xamarin.Forms.Forms (Xamarin.Forms.Platform.Android): Forms.Init wires Xamarin.Forms to the phone:
// platform services on the UI thread, screen info and idiom from the display metrics, system resources, and the
// registration of renderers, effects and dependencies found in the loaded assemblies.
using System;
using Android.Content;
using Android.OS;
using Android.Util;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Context activity, Bundle bundle)
        {
            UiThread ui = UiThread.Current;
            if (ui == null)
            {
                throw new InvalidOperationException("Forms.Init must be called on the UI thread.");
            }
            DisplayMetrics metrics = activity.Resources.DisplayMetrics;

            Device.PlatformServices = new AndroidPlatformServices(ui);
            Device.Info = new AndroidDeviceInfo(metrics);
            // As on Android: a smallest width of 600 dp or more is a tablet.
            double smallestWidthDp = Math.Min(metrics.WidthPixels, metrics.HeightPixels) / metrics.Density;
            Device.SetIdiom(smallestWidthDp >= 600 ? TargetIdiom.Tablet : TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }
    }
}
