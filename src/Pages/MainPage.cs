/*
 * Builds the app's home screen: a navigation drawer whose main area holds a header with a
 * hamburger button and an RSS feed, shown only after the view model reports a cloud connection.
 * The constructor shows a loading layout and starts the connect command. The view model's
 * IsConnectToCloudService change then swaps in either a retry layout or the drawer. Drawer cells
 * are wired to MainViewModel commands: on Android through MicroSwipeOrTapListener, elsewhere
 * through the cell's Tapped event. App-wide modal events and the page's appear/disappear calls
 * drive further view model cleanup and listener registration.
 */
using System;
using Plugin.FirebasePushNotification;
using FenneMex.Analytics;
using FenneMex.Pages.Acquisizione;
using FenneMex.SettingsService;
using FenneMex.Utils;
using FenneMex.ViewModels;
using FenneMex.Views;
using FenneMex.Views.Drawer;
using Xamarin.Forms;

namespace FenneMex.Pages
{
    public class MainPage : BasePage
    {
        /// <summary>
        /// Cast from BindingContext on each access, so it is null until the constructor assigns the
        /// MainViewModel, and null again if BindingContext is replaced with another type.
        /// </summary>
        MainViewModel ViewModel => BindingContext as MainViewModel;
        AppNavigationDrawer navigationDrawer;
        Grid homeContent;

        public MainPage()
        {
            //In this way the NavigationBar of the application is empty
            NavigationPage.SetHasNavigationBar(this, false);

            // These are Application.Current events, so the handlers run for modals pushed or
            // popped anywhere in the app, not just from this page; only App_ModalPopped does any
            // work.
            Xamarin.Forms.Application.Current.ModalPopped += App_ModalPopped;
            Xamarin.Forms.Application.Current.ModalPushed += App_ModalPushed;
            Xamarin.Forms.Application.Current.ModalPopping += App_ModalPopping;
            Xamarin.Forms.Application.Current.ModalPushing += App_ModalPushing;

            // iOS gets 30 units of top padding; every other platform gets none.
            Padding = new Thickness(0, Device.RuntimePlatform == Device.iOS ? 30 : 0, 0, 0);
            BackgroundColor = Color.White;

            // The view model receives this page's Navigation, so its commands push pages onto this
            // page's stack.
            BindingContext = new MainViewModel(Navigation, new LocalSettingsService());

            navigationDrawer = new AppNavigationDrawer();
            navigationDrawer.Duration = 100;

            // Row 0 is sized to the drawer header and row 1 takes the remaining height for the RSS
            // feed.
            homeContent = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };

            var firstRow = new RowDefinition { Height = GridLength.Auto };
            var secondRow = new RowDefinition { Height = GridLength.Star };
            homeContent.RowDefinitions.Add(firstRow);
            homeContent.RowDefinitions.Add(secondRow);

            // The wiring reads cell fields of navigationDrawer, so it has to run after the drawer
            // is created above.
            AddListenerForTappedEventOnAgendaViewCell();
            AddListenerForTappedEventOnRetrieveCandidateDataViewCell();
            AddListenerForTappedEventOnDravofenSupportCell();
            AddListenerForTappedEventOnSettingViewCell();
            AddListenerForTappedEventOnDRAVOFENAuth();

            // Logout uses Tapped on every platform, unlike the other drawer cells; the
            // AutomationId lets UI tests find the button.
            navigationDrawer.logoutCell.Tapped += LogoutCell_Tapped;
            this.navigationDrawer.logoutCell.AutomationId = "LogoutButton";

            // This handler must be attached before the connect command runs at the end of the
            // constructor; otherwise a change raised during that call would not be seen and the
            // loading layout would stay up.
            ViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.IsConnectToCloudService))
                {
                    // Each failure builds a fresh RetryLayout; its button shows the loading layout
                    // again and reruns the connect command, looping until a connection succeeds.
                    if (!ViewModel.IsConnectToCloudService)
                    {
                        //Service Unavailable Page
                        RetryLayout retry = new RetryLayout();
                        Content = retry;
                        retry.buttonRetry.Clicked += SfButtonRetry_Clicked;
                    }
                    else
                    {
                        // The drawer already holds homeContent as its ContentView, so it is shown
                        // ready; the custom start page is then opened on top.
                        Content = navigationDrawer;
                        ViewModel.ShowCustomStartPage();
                    }
                }
            };

            DrawerHomePageHeader drawerHomePageHeader = new DrawerHomePageHeader();
            drawerHomePageHeader.HamburgerButton.Clicked += (s, e) => ShowHideDrawer();

            homeContent.Children.Add(drawerHomePageHeader, 0, 0);
            homeContent.Children.Add(new RssFeedView(), 0, 1);


            navigationDrawer.ContentView = homeContent;

            // Stays on screen until the view model raises a change of IsConnectToCloudService.
            Content = LoadingLayout("Connessione al servizio cloud in corso...");
            ViewModel.ConnectToCloudServiceCommand.Execute(null);
        }

        /// <summary>
        /// On Android the listener on the cell's View fires for both taps and small swipes; other
        /// platforms use the cell's own Tapped event. The agenda and authenticator helpers follow
        /// the same split.
        /// </summary>
        private void AddListenerForTappedEventOnDravofenSupportCell()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                MicroSwipeOrTapListener listener = new MicroSwipeOrTapListener(navigationDrawer.dravofenSupportCell.View);
                listener.MicroSwipeOrTapHasHappened += (s, e) => OpenDravofenSupportInvoked();
            }
            else
            {
                this.navigationDrawer.dravofenSupportCell.Tapped += (s, e) => OpenDravofenSupportInvoked();
            }
        }

        /// <summary>
        /// Logs an analytics event, toggles the drawer, then runs the view model command;
        /// ShowHideDrawer toggles rather than closes.
        /// </summary>
        private void OpenDravofenSupportInvoked()
        {
            SAnalytics.LogCustomEvent("OpenDravofenSupportInvoked");
            ShowHideDrawer();
            ViewModel.OpenDravofenSupportCommand.Execute(null);
        }

        private void AddListenerForTappedEventOnRetrieveCandidateDataViewCell()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                MicroSwipeOrTapListener listener = new MicroSwipeOrTapListener(navigationDrawer.acquisireDatiCandidatoCell.View);
                listener.MicroSwipeOrTapHasHappened += (s, e) => OpenAcquisireDatiCandidatoInvoked();
            }
            else
            {
                this.navigationDrawer.acquisireDatiCandidatoCell.Tapped += (s, e) => OpenAcquisireDatiCandidatoInvoked();
            }
        }

        private void OpenAcquisireDatiCandidatoInvoked()
        {
            SAnalytics.LogCustomEvent("OpenAcquisireDatiCandidatoInvoked");
            ShowHideDrawer();
            ViewModel.OpenAcquisireDatiCandidatoCommand.Execute(null);
        }

        private void AddListenerForTappedEventOnDRAVOFENAuth()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                MicroSwipeOrTapListener listener = new MicroSwipeOrTapListener(navigationDrawer.dravofenAuthenticator.View);
                listener.MicroSwipeOrTapHasHappened += (s, e) => OpenDRAVOFENAuthInvoked();
            }
            else
            {
                this.navigationDrawer.dravofenAuthenticator.Tapped += (s, e) => OpenDRAVOFENAuthInvoked();
            }
        }

        private void OpenDRAVOFENAuthInvoked()
        {
            SAnalytics.LogCustomEvent("OpenDRAVOFENAuthInvoked");
            ShowHideDrawer();
            ViewModel.OpenDravofenAuthPageCommand.Execute(null);
        }

        private void AddListenerForTappedEventOnAgendaViewCell()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                MicroSwipeOrTapListener listener = new MicroSwipeOrTapListener(navigationDrawer.agendaCell.View);
                listener.MicroSwipeOrTapHasHappened += (s, e) => OpenAgendaGuideInvoked();
            }
            else
            {
                this.navigationDrawer.agendaCell.Tapped += (s, e) => OpenAgendaGuideInvoked();
            }

        }

        /// <summary>
        /// Unlike the other drawer actions, this one runs the command before toggling the drawer.
        /// </summary>
        private void OpenAgendaGuideInvoked()
        {
            SAnalytics.LogCustomEvent("OpenAgendaGuideInvoked");
            ViewModel.OpenAgendaCommand.Execute(null);
            ShowHideDrawer();
        }

        /// <summary>
        /// This cell uses MicroSwipeOrTapListener on every platform, with no Android check, and
        /// logs no analytics event.
        /// </summary>
        private void AddListenerForTappedEventOnSettingViewCell()
        {

            MicroSwipeOrTapListener listener = new MicroSwipeOrTapListener(navigationDrawer.impostazioniCell.View);
            listener.MicroSwipeOrTapHasHappened += (s, e) =>
            {
                ViewModel.OpenSettingsPageCommand.Execute(null);
                ShowHideDrawer();

            };
        }

        /// <summary>
        /// Restores the loading layout before reconnecting; the outcome again arrives through the
        /// PropertyChanged handler set up in the constructor.
        /// </summary>
        void SfButtonRetry_Clicked(object sender, EventArgs e)
        {
            Content = LoadingLayout("Connessione al servizio cloud in corso...");
            ViewModel.ConnectToCloudServiceCommand.Execute(null);
        }

        void LogoutCell_Tapped(object sender, EventArgs e)
        {
            ViewModel.SignOut();
        }

        private void ShowHideDrawer()
        {
            navigationDrawer.ToggleDrawer();
        }

        public void App_ModalPushing(object sender, ModalPushingEventArgs e)
        {

        }

        public void App_ModalPopping(object sender, ModalPoppingEventArgs e)
        {

        }

        public void App_ModalPushed(object sender, ModalPushedEventArgs e)
        {

        }

        /// <summary>
        /// The exact type comparison matches only AcquisizioneDatiPage itself, not a subclass. When
        /// it matches, the device is removed from the cloud first and updates are stopped second.
        /// </summary>
        public void App_ModalPopped(object sender, ModalPoppedEventArgs e)
        {
            if (e.Modal.GetType() == typeof(AcquisizioneDatiPage))
            {
                ViewModel.RemoveDeviceFromCloud();
                ViewModel.StopUpdate();
            }
        }

        /// <summary>
        /// The school information listener is added on every appearance and removed on every
        /// disappearance, so registrations stay paired.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.AddSchoolInformationListener();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.RemoveSchoolInformationListener();
        }
    }
}
