/*
 * Runs the on-device data acquisition for a candidate as a sequence of steps driven by
 * AcquisizioneDatiViewModel. The page listens for CurrentView changes and builds a fresh view for
 * each step: wait screen, welcome, privacy notice, GDPR consents, signatures, photo and sending.
 * Step views sit inside one shared navigation drawer whose side panel holds the stroke width
 * settings, and tapping Continue asks the view model for the next step. OnAppearing connects,
 * subscribes and checks the device name in that order. OnDisappearing disposes the view model and
 * lets the screen sleep.
 */
using System;
using static FenneMex.Enum.Enum;
using FenneMex.Models;
using FenneMex.Utils;
using FenneMex.ViewModels.Acquisizione;
using FenneMex.Views.Acquisizione;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenneMex.Views.Drawer;
using Syncfusion.SfNavigationDrawer.XForms;

namespace FenneMex.Pages.Acquisizione
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class AcquisizioneDatiPage : BasePage
    {
        private const string _waitingMessage = "Dispositivo pronto per l'acquisizione dei dati";
        Label deviceNameLabel;
        /// <summary>
        /// One drawer is reused by every step; only its ContentView changes.
        /// </summary>
        SfNavigationDrawer _navigationAcquisizioneDrawer = null;
        public AcquisizioneDatiViewModel ViewModel { get => BindingContext as AcquisizioneDatiViewModel; }

        public AcquisizioneDatiPage()
        {
            // Must come first, because ViewModel is just BindingContext cast to
            // AcquisizioneDatiViewModel and is null before this assignment.
            BindingContext = new AcquisizioneDatiViewModel();
            BackgroundColor = SColor.BlueDravofenColor;
            // Keeps the screen awake while the device waits for incoming data between candidates;
            // OnDisappearing lets it sleep again and OnAppearing keeps it awake again.
            Xamarin.Essentials.DeviceDisplay.KeepScreenOn = true;
            _navigationAcquisizioneDrawer = new SfNavigationDrawer();
            StrokeWidthDrawer drawerContent = new StrokeWidthDrawer();
            _navigationAcquisizioneDrawer.DefaultDrawerSettings = drawerContent;
            // Swiping is off. In this page the drawer is toggled from the StrokeSetting tap in the
            // signature step.
            _navigationAcquisizioneDrawer.EnableSwipeGesture = false;
            // Each change to CurrentView rebuilds the matching step from scratch, so gesture
            // handlers attach to new views rather than to earlier ones.
            ViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.CurrentView))
                {
                    switch ((ProcedureDatiView)ViewModel.CurrentView)
                    {
                        case ProcedureDatiView.WAIT_CONNECTION:
                            Content = WaitView();
                            // ResetDatiProcedura runs after the wait screen is already in place.
                            ViewModel.ResetDatiProcedura();
                            break;
                        case ProcedureDatiView.WELCOME_PAGE:
                            WelcomeView welcomeView = new WelcomeView(ViewModel.CurrentCandidate);
                            // Back is hidden in these steps, so the flow moves forward through
                            // ShowNextView.
                            welcomeView.tabBar.Back.IsVisible = false;
                            welcomeView.tabBar.Continue.GestureRecognizers.Add(new TapGestureRecognizer
                            {
                                Command = new Command(() =>
                                {
                                    ViewModel.ShowNextView();
                                })
                            });
                            _navigationAcquisizioneDrawer.ContentView = welcomeView;
                            Content = _navigationAcquisizioneDrawer;
                            break;

                        case ProcedureDatiView.INFORMATIVA_PRIVACY:
                            InformativaPrivacyView informativaPrivacyView = new InformativaPrivacyView();
                            // Picks the phone or tablet layout for the notice.
                            if (Device.Idiom == TargetIdiom.Phone)
                                informativaPrivacyView.AsPhoneView();
                            else
                                informativaPrivacyView.AsTabletView();
                            informativaPrivacyView.tabBar.Back.IsVisible = false;
                            informativaPrivacyView.tabBar.Continue.GestureRecognizers.Add(new TapGestureRecognizer
                            {
                                Command = new Command(() =>
                                {
                                    ViewModel.ShowNextView();
                                })
                            });
                            _navigationAcquisizioneDrawer.ContentView = informativaPrivacyView;
                            Content = _navigationAcquisizioneDrawer;
                            break;

                        case ProcedureDatiView.GDPR:
                            SGdprView sGdprView = new SGdprView();
                            sGdprView.tabBar.Back.IsVisible = false;

                            // Each consent group reports to the view model. Continue's enabled
                            // state and colour are bound to ConsensiChecked and ContinueTextColor,
                            // paths that resolve against the binding context the elements inherit.
                            sGdprView.ConsensoDidatticoRadioGroup.CheckedChanged += ViewModel.ConsensoDidatticoChecked;
                            sGdprView.ConsensoRinnovoRadioGroup.CheckedChanged += ViewModel.ConsensoRinnovoChecked;
                            sGdprView.ConsensoFotoRadioGroup.CheckedChanged += ViewModel.ConsensoFotoChecked;

                            sGdprView.tabBar.Continue.SetBinding(VisualElement.IsEnabledProperty,
                                nameof(ViewModel.ConsensiChecked));

                            sGdprView.tabBar.Continue.SetBinding(Label.TextColorProperty,
                                nameof(ViewModel.ContinueTextColor));

                            sGdprView.tabBar.Continue.GestureRecognizers.Add(new TapGestureRecognizer
                            {
                                Command = new Command(() =>
                                {
                                    ViewModel.ShowNextView();
                                })
                            });

                            _navigationAcquisizioneDrawer.ContentView = sGdprView;
                            Content = _navigationAcquisizioneDrawer;
                            break;

                        case ProcedureDatiView.SIGNATURE_PAGE:
                            // Both flags are read once, when the step is built. hasTutore is then
                            // captured by the Continue handler and changed there.
                            bool hasTutore = !string.IsNullOrEmpty(ViewModel.CurrentCandidate.Tutore);
                            bool isGdprAcceptedFromDevice = ViewModel.CurrentCandidate.Capabilities.GetCapability(EDeviceCapabilities.Gdpr);
                            var signatureView = new SignatureView();
                            {
                                signatureView.tabBar.Continue.IsVisible = true;
                                signatureView.tabBar.ProgressCircle.IsVisible = false;
                                signatureView.tabBar.StrokeSetting.GestureRecognizers.Add(new TapGestureRecognizer()
                                {
                                    Command = new Command(() =>
                                    {
                                        _navigationAcquisizioneDrawer.ToggleDrawer();
                                    })
                                });

                                signatureView.tabBar.Back.GestureRecognizers.Add(new TapGestureRecognizer
                                {
                                    Command = new Command(() => {
                                        // In this step Back clears the canvas instead of leaving
                                        // the step.
                                        signatureView.ClearCanvasSurface();
                                    })
                                });


                                // Saves the drawn signature with the current hasTutore value. With
                                // a tutor, the first tap saves with true, then sets the flag to
                                // false, clears the canvas and shows Continue again for a second
                                // signature. That second tap, or the only tap when there is no
                                // tutor, saves with false and leaves the progress circle showing.
                                signatureView.tabBar.Continue.GestureRecognizers.Add(new TapGestureRecognizer
                                {
                                    Command = new Command(async () => {
                                        signatureView.tabBar.Continue.IsVisible = false;
                                        signatureView.tabBar.ProgressCircle.IsVisible = true;

                                        await ViewModel.SaveSignature(signatureView.OnSaveClicked(), hasTutore);

                                        if (hasTutore)
                                        {
                                            hasTutore = false;
                                            signatureView.ClearCanvasSurface();

                                            signatureView.tabBar.ProgressCircle.IsVisible = false;
                                            signatureView.tabBar.Continue.IsVisible = true;
                                        }
                                    })
                                });

                                _navigationAcquisizioneDrawer.ContentView = signatureView;
                                _navigationAcquisizioneDrawer.EnableSwipeGesture = false;
                                Content = _navigationAcquisizioneDrawer;
                            }

                            // Evaluated when the step is built, before any tap has changed
                            // hasTutore.
                            if (hasTutore && isGdprAcceptedFromDevice)
                                ViewModel.ShowAlertDeviceToTutore();

                            break;

                        case ProcedureDatiView.PHOTO_PAGE:
                            PhotoView photoView = new PhotoView();
                            {
                                // The preview follows ImageSourceUrl, so the photo appears once
                                // the view model sets it.
                                photoView.PhotoImage.SetBinding(Image.SourceProperty, nameof(ViewModel.ImageSourceUrl));

                                photoView.tabBar.Back.IsVisible = false;
                                photoView.tabBar.Continue.IsEnabled = false;

                                // This binding replaces the false set just above, so Continue
                                // becomes enabled when IsPhotoReady turns true.
                                photoView.tabBar.Continue.SetBinding(VisualElement.IsEnabledProperty,
                                    nameof(ViewModel.IsPhotoReady));

                                photoView.tabBar.Continue.GestureRecognizers.Add(new TapGestureRecognizer
                                {
                                    Command = new Command(async () =>
                                    {
                                        // Continue is hidden behind the progress circle while
                                        // PrepareDataToCloud runs, then restored.
                                        photoView.tabBar.Continue.IsVisible = false;
                                        photoView.tabBar.ProgressCircle.IsVisible = true;
                                        await ViewModel.PrepareDataToCloud();
                                        photoView.tabBar.ProgressCircle.IsVisible = false;
                                        photoView.tabBar.Continue.IsVisible = true;
                                    })
                                });

                                photoView.tabBar.Continue.IsVisible = ViewModel.IsPhotoReady;
                                photoView.tabBar.ProgressCircle.IsVisible = false;

                                // Opens the camera right away when no photo is ready yet.
                                if (!ViewModel.IsPhotoReady)
                                    ViewModel.InvokeCamera.Execute(null);

                                // The progress circle shows while the photo is being taken; the
                                // step is built again once it is ready, with Continue in its place.
                                photoView.tabBar.ProgressCircle.IsVisible = !ViewModel.IsPhotoReady;
                                _navigationAcquisizioneDrawer.ContentView = photoView;
                                Content = _navigationAcquisizioneDrawer;
                            }
                            break;
                        case ProcedureDatiView.SEND_DATA:
                            // The sending step reuses the wait screen.
                            Content = WaitView();
                            break;
                    }
                }
            };
            Content = WaitView();
        }

        /// <summary>
        /// Builds the idle screen: the exit tab bar goes on an auto-sized top row, and the device
        /// name, picture and waiting message go in the star row below. Padding and BackgroundColor
        /// here belong to the page itself, so each call clears the page padding and replaces the
        /// colour set in the constructor.
        /// </summary>
        Grid WaitView()
        {
            Padding = new Thickness(0, 0);
            var waitView = new Grid();
            {
                BackgroundColor = SColor.NavigationBarColor;
                waitView.RowDefinitions.Add(new RowDefinition()
                {
                    Height = GridLength.Auto
                });
                waitView.RowDefinitions.Add(new RowDefinition()
                {
                    Height = GridLength.Star
                });

                var layout = new FlexLayout
                {
                    Direction = FlexDirection.Column,
                    AlignItems = FlexAlignItems.Center,
                    JustifyContent = FlexJustify.SpaceEvenly,
                };

                // Recreated on each call; its text follows the view model's DeviceName.
                deviceNameLabel = new Label
                {
                    TextColor = Color.White,
                    FontSize = Device.Idiom == TargetIdiom.Phone ? 28 : 40,
                    FontAttributes = FontAttributes.Bold,
                };
                deviceNameLabel.SetBinding(Label.TextProperty, nameof(ViewModel.DeviceName));

                layout.Children.Add(deviceNameLabel);

                var label = new Label
                {
                    TextColor = Color.White,
                    FontSize = Device.Idiom == TargetIdiom.Phone ? 20 : 36,
                    Text = _waitingMessage
                };

                var image = new Image
                {
                    WidthRequest = Device.Idiom == TargetIdiom.Phone ? 120 : 240,
                    Aspect = Aspect.AspectFit,
                    Source = "ic_tablet_wifi_land.png"
                };

                // Because of the order they are added in, the picture sits between the device name
                // and the message.
                layout.Children.Add(image);
                layout.Children.Add(label);

                var tabBar = new TabBarView("", "", "ESCI");

                // The Back element of this bar opens the exit dialog.
                tabBar.Back.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() =>
                    {
                        ViewModel.ShowExitDialog();
                    })
                });

                waitView.Children.Add(tabBar, 0, 0);
                waitView.Children.Add(layout, 0, 1);
            }
            return waitView;
        }

        /// <summary>
        /// The view model calls are awaited one after another, so the cloud connection is set up
        /// before subscribing, checking the device name and sending statistics.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            Xamarin.Essentials.DeviceDisplay.KeepScreenOn = true;

            if (Device.RuntimePlatform == Device.Android)
            {
                // MessagingCenter delivers preventPortrait to any subscriber for it, and
                // OnDisappearing sends allowLandscapePortrait as the counterpart.
                MessagingCenter.Send(this, "preventPortrait");
            }

            await ViewModel.ConnectToAcquisizioneCloudService();
            await ViewModel.SubscribeToSessioniGestione();
            await ViewModel.CheckDeviceName();

            await ViewModel.SendDataForStatistic();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // The view model is disposed but kept as BindingContext, and OnAppearing connects it
            // again if the page comes back.
            ViewModel.Dispose();
            Xamarin.Essentials.DeviceDisplay.KeepScreenOn = false;

            if (Device.RuntimePlatform == Device.Android)
            {
                MessagingCenter.Send(this, "allowLandscapePortrait");
            }
        }

        /// <summary>
        /// Returning true consumes the hardware back button, so the page is not left that way; the
        /// wait screen's exit dialog is the way out offered here.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
