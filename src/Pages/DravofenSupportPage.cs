/*
 * Shows a service-status screen whose whole Content is swapped according to
 * DravofenSupportViewModel. While IsLoading is true it shows a busy indicator with a connecting
 * message. Once loading ends, it shows a WebView of ContenutoHtml when _totaleSegnalazioni is
 * above zero, or a fixed "services OK" view otherwise. The PropertyChanged handler reacts only to
 * IsLoading, so the view model must set _totaleSegnalazioni and ContenutoHtml before IsLoading
 * turns false. Each time the page disappears, it calls Disconnect on the view model.
 */
namespace FenneMex.Pages
{
    using FenneMex.Utils;
    using FenneMex.ViewModels;
    using SkiaSharp;
    using SkiaSharp.Views.Forms;
    using Syncfusion.SfBusyIndicator.XForms;
    using System;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    public class DravofenSupportPage : BasePage
    {
        DravofenSupportViewModel ViewModel => BindingContext as DravofenSupportViewModel;

        public DravofenSupportPage()
        {
            BindingContext = new DravofenSupportViewModel();
            BackgroundColor = Color.FromHex("#fafafa");
            Title = "Stato dei servizi DRAVOFEN";
            // The loading layout is set here directly because the handler below runs only when
            // IsLoading changes, not for its starting value.
            Content = BuildLayoutWithoutTicket(true, "Connessione ai servizi DRAVOFEN in corso...");

            ViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.IsLoading))
                {
                    if (ViewModel.IsLoading)
                    {
                        // Every change of IsLoading builds a fresh view; no layout is cached or
                        // reused.
                        Content = BuildLayoutWithoutTicket(true, "Connessione ai servizi DRAVOFEN in corso...");
                    }
                    else
                    {
                        // A count of zero or less falls to the no-reports view, so a negative
                        // count never shows the WebView.
                        if (ViewModel._totaleSegnalazioni > 0)
                        {
                            Content = SegnalazioniWebView();
                        }
                        else
                        {
                            Content = NessunaSegnalazioneView();
                        }
                    }
                }
            };
        }



        private StackLayout NessunaSegnalazioneView()
        {
            StackLayout stackLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 8
            };

            stackLayout.Children.Add(new Image
            {
                Source = "ic_servizi_ok.png",
                Aspect = Aspect.AspectFit,
                WidthRequest = 120
            }) ;

            stackLayout.Children.Add(new Label
            {
                TextColor = Color.Black,
                Text = "I servizi funzionano correttamente.",
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center,
            });

            stackLayout.Children.Add(new Label
            {
                TextColor = Color.Black,
                Text = "Non è presente nessuna segnalazione.",
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center
            });

            return stackLayout;

        }

        /// <summary>
        /// The HTML is read once, when the view is built, so later changes to ContenutoHtml appear
        /// only if IsLoading changes again and the view is rebuilt.
        /// </summary>
        private WebView SegnalazioniWebView()
        {
            var wv = new WebView
            {
                Source = new HtmlWebViewSource
                {
                    Html = ViewModel.ContenutoHtml
                }
            };

            wv.Navigating += (s, e) =>
            {
                // Any URL starting with "http", which covers "https" as well, is handed to the
                // system launcher. URLs with other prefixes are left to the WebView to load.
                if (e.Url.StartsWith("http"))
                {
                    try
                    {
                        // new Uri throws on a malformed address, which lands in the catch and
                        // shows an alert.
                        Launcher.OpenAsync(new Uri(e.Url));
                    }
                    catch (Exception)
                    {
                        Application.Current.MainPage.DisplayAlert("Attenzione", "Non è stato possibile aprire il link", "Ok");
                    }

                    // Cancelled whether or not the launch worked, so the WebView never leaves the
                    // report HTML for an http link.
                    e.Cancel = true;
                }
            };

            return wv;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Runs on every disappearance, including when another page is pushed on top of this
            // one.
            ViewModel.Disconnect();
        }



        /// <summary>
        /// Every call in this file passes true for isIndicatorAnimated; the message wraps to at
        /// most three lines.
        /// </summary>
        private StackLayout BuildLayoutWithoutTicket(bool isIndicatorAnimated, string messageText)
        {
            var busyIndicator = new SfBusyIndicator()
            {
                AnimationType = AnimationTypes.MovieTimer,
                ViewBoxWidth = 75,
                ViewBoxHeight = 75,
                Duration = 1.5f,
                TextColor = SColor.DarkMaterial,
                EnableAnimation = isIndicatorAnimated,
            };

            var labelText = new Label()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = messageText,
                TextColor = SColor.DarkMaterial,
                FontSize = 20,
                MaxLines = 3
            };

            var layout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };

            layout.Children.Add(busyIndicator);
            layout.Children.Add(labelText);
            return layout;
        }
	}
}
