/*
 * Sets up the Xamarin.Forms application and its shared static state. The constructor loads the
 * XAML and shows the login page inside a navigation stack. OnStart subscribes to the "support"
 * push topic and wires Firebase notification events. Opening a notification pushes the support
 * page, or shows an alert when there is no internet. Static members hold values shared across
 * pages: screen metrics, the instructor colour map, a lazily resolved analytics service and the
 * localized resource manager.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;
using Plugin.Settings.Abstractions;
using FenneMex.Interfaces;
using Syncfusion.Licensing;
using Xamarin.Essentials;
using System.Collections.Generic;

namespace FenneMex
{
    public partial class App : Application
    {
        public static int numberOfInstance = 0;
        public static long lastTimestamp = 0;
        public static Dictionary<int, Color> ColoreAgendaIstruttore = new Dictionary<int, Color>();
        public static double DisplayScreenWidth = 0, DisplayScreenHeight = 0;
        public static bool IsStarted = true;
        public static IAnalyticsEvent AnalyticsEvent => _analyticsEvent.Value;
        private static IAnalyticsEvent CreateAnalyticsEvent() => DependencyService.Get<IAnalyticsEvent>();

        /// <summary>
        /// Thread-safe Lazy: the DependencyService lookup runs once, on the first read of
        /// AnalyticsEvent rather than at type initialization. Later reads return the same instance.
        /// </summary>
        static Lazy<IAnalyticsEvent> _analyticsEvent = new Lazy<IAnalyticsEvent>(CreateAnalyticsEvent, true);
        public static float DisplayScreenScaledDensity { get; internal set; }
        public static float DisplayScreenDensity { get; internal set; }
        /// <summary>
        /// Reads localized strings from the embedded "FenneMex.Resx.AppResources" resources of this
        /// assembly; keys are resolved when each string is requested.
        /// </summary>
        public static System.Resources.ResourceManager TextResources { get; } = new System.Resources.ResourceManager("FenneMex.Resx.AppResources", typeof(App).Assembly);


        public App()
        {
             SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            // Loads App.xaml so application-level resources are in place before the first page is
            // created.
            InitializeComponent();

            var entryPage = new Pages.LoginPage();
            // A NavigationPage root gives later PushAsync calls, such as the one in
            // OpenDRAVOFENSupportFromNotification, a stack to push onto.
            MainPage = new NavigationPage(entryPage)
            {
                BarBackgroundColor = Utils.SColor.NavigationBarColor,
                BarTextColor = Color.White
            };

        }

        /// <summary>
        /// Push handlers are attached in OnStart rather than in the constructor.
        /// </summary>
        protected override void OnStart()
        {
            // Handle when your app starts

            Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.Subscribe("support");

            Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.OnTokenRefresh += (s, p) =>
            {
            };

            Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.OnNotificationReceived += (s, p) =>
            {
                try
                {
                    if (p.Data.ContainsKey("body"))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            
                        });
                    }
                }
                catch (Exception)
                {
                }
            };

            Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.OnNotificationOpened += (s, p) =>
            {
                // The returned task is not awaited, so the handler returns before the navigation
                // or alert finishes.
                OpenDRAVOFENSupportFromNotification();
            };

            Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.OnNotificationAction += (s, p) =>
            {
                if (!string.IsNullOrEmpty(p.Identifier))
                {
                    foreach (var data in p.Data)
                    {
                    }
                }
            };

            Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.OnNotificationDeleted += (s, p) =>
            {
            };
        }


        async Task OpenDRAVOFENSupportFromNotification()
        {
            // Nothing happens unless a MultisedeId is stored in the settings.
            if (!String.IsNullOrEmpty(SettingsService.AppSettings.MultisedeId))
            {
                // The support page needs the service, so a connection without internet access
                // shows the alert instead of navigating.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    // The page is pushed without animation.
                    await Application.Current.MainPage.Navigation.PushAsync(new Pages.DravofenSupportPage(), false);
                }
                else
                {
                    await App.Current.MainPage.DisplayAlert("Attenzione", "Ci sono dei problemi nella connessione al servizio, verificare la propria connessione ad internet e se il problema persiste riprovare più tardi.", "Ok");
                }
            }
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
