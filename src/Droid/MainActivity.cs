/*
 * Starts the Android app: initialises the current-activity plugin and Xamarin.Forms, stores the
 * screen size in device-independent units on App, and lets the data capture page switch the
 * orientation before the App is loaded.
 */
using Android.Content.PM;
using Android.OS;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using FenneMex.Pages.Acquisizione;

namespace FenneMex.Droid
{
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Runs before LoadApplication, because CloudAcquisizioneManager's constructor reads
            // this plugin's AppContext.
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            Forms.Init(this, savedInstanceState);

            // The app sizes its views in device-independent units.
            var metrics = Resources.DisplayMetrics;
            // Example: 1080 px at density 2.625 gives about 411 units.
            App.DisplayScreenWidth = metrics.WidthPixels / metrics.Density;
            App.DisplayScreenHeight = metrics.HeightPixels / metrics.Density;
            App.DisplayScreenDensity = metrics.Density;
            App.DisplayScreenScaledDensity = metrics.ScaledDensity;

            // Data capture locks the screen in landscape while its page is shown.
            MessagingCenter.Subscribe<AcquisizioneDatiPage>(this, "preventPortrait", sender =>
            {
                // Landscape on either side, following the sensor.
                RequestedOrientation = ScreenOrientation.SensorLandscape;
            });
            MessagingCenter.Subscribe<AcquisizioneDatiPage>(this, "allowLandscapePortrait", sender =>
            {
                // Lets the system choose the orientation again.
                RequestedOrientation = ScreenOrientation.Unspecified;
            });

            // App is created last, so the screen values and subscriptions are in place when it
            // starts.
            LoadApplication(new App());
        }
    }
}
