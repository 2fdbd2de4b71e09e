/*
 * Builds a waiting panel: a white rounded card holding the waiting text, a running activity
 * indicator and a dismiss button. The view never hides or removes itself. Pressing the button sets
 * Dismiss and raises SConnectionViewClosingEventHandler, and the subscriber is left to close the
 * panel. Dismiss starts false on each new instance.
 */
using System;
using Xamarin.Forms;
using static FenneMex.Utils.SColor;

namespace FenneMex.Views.Popup
{
    public class SConnectionView : ContentView
    {
        /// <summary>
        /// This is a plain delegate property, not an event, so assigning it with = replaces any
        /// handler set earlier instead of adding to it.
        /// </summary>
        public EventHandler SConnectionViewClosingEventHandler { get; set; }
        public bool Dismiss { get; internal set; }

        private const string WaitingText = "Attendere, connessione in corso...";

        public SConnectionView()
        {
            Dismiss = false;

            Button buttonDismiss = new Button
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent,
                TextColor = BlueDravofenColor,
                Text = "Annulla"
            };

            buttonDismiss.Clicked += DismissPopup_Clicked;

            Label waitingLabel = new Label
            {
                Text = WaitingText,               
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Black,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
            };

            Frame innerLayout = new Frame
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                CornerRadius = 8,
                Margin = new Thickness(8, 8),
                Content = new StackLayout
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    Children = {
                            waitingLabel,                                
                            new ActivityIndicator {
                                Color = BlueDravofenColor,
                                HorizontalOptions = LayoutOptions.Center,
                                IsRunning = true,
                                IsEnabled = true,
                                IsVisible = true
                            },
                            buttonDismiss
                        }
                }
            };

            Content = innerLayout;
        }

        private void DismissPopup_Clicked(object sender, EventArgs e)
        {
            // The flag is set before the handler runs, so the handler and anything it triggers
            // already see Dismiss as true. With no handler assigned, only the flag changes.
            Dismiss = true;
            SConnectionViewClosingEventHandler?.Invoke(this, e);
        }
    }
}
