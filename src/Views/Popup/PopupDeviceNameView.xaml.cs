/*
 * Shows a small popup with an entry for a device name and Cancel and OK buttons. Both buttons
 * raise the same DeviceNameEventHandler. OK first stores the entry text in DeviceName, while
 * Cancel first sets DeviceName to null, so the receiver tells the outcome apart by that value.
 * DeviceNameEventHandler must be assigned before either button is pressed, because both handlers
 * call Invoke on it directly.
 */
using System;
using FenneMex.Utils;
using Xamarin.Forms;

namespace FenneMex.Views.Popup
{
    public class PopupDeviceNameView : ContentView
    {

        CustomButton OkButton, CancelButton;
        public Entry deviceNameEntry;
        public string DeviceName { get; set; }
        /// <summary>
        /// Shared by OK and Cancel. Raising it with no handler assigned throws.
        /// </summary>
        public EventHandler DeviceNameEventHandler { get; set; }

        public PopupDeviceNameView()
        {
            OkButton = new CustomButton();
            OkButton.AsOkButton();
            OkButton.Clicked += OkButton_Clicked;
            CancelButton = new CustomButton();
            CancelButton.AsCancelButton();
            CancelButton.Clicked += CancelButton_Clicked;

            // On iOS both buttons get the same fixed width of 100.
            if (Device.RuntimePlatform == Device.iOS)
            {
                CancelButton.WidthRequest = 100;
                OkButton.WidthRequest = CancelButton.WidthRequest;
            }

            deviceNameEntry = new Entry { TextColor = SColor.BlueDravofenColor, BackgroundColor = Color.White, HorizontalTextAlignment = TextAlignment.Center };
            // Keeps DeviceName in step with every keystroke, so it holds partial text while the
            // popup is open until OK or Cancel sets it for the last time.
            deviceNameEntry.TextChanged += (s, e) => { DeviceName = deviceNameEntry.Text; };

            Content = new Frame
            {
                CornerRadius = 10,
                HeightRequest = 180,
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(15, 0),
                Content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Spacing = 8,
                    Children =
                    {
                        new Label{Text="Impostare il nome del dispositivo", FontSize=22, BackgroundColor = Color.Transparent,TextColor = SColor.BlueDravofenColor,FontAttributes = FontAttributes.Italic,},
                        deviceNameEntry,
                        new StackLayout()
                        {
                            Margin=new Thickness(0,8,0,0),
                            HorizontalOptions = LayoutOptions.End,
                            VerticalOptions = LayoutOptions.EndAndExpand,
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 16,
                            Children =
                            {
                                CancelButton,
                                OkButton
                            },
                        }
                    }
                }
            };


        }

        private void OkButton_Clicked(object sender, EventArgs e)
        {
            DeviceName = deviceNameEntry.Text;
            DeviceNameEventHandler.Invoke(this, e);
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            // Overrides whatever the typing left in DeviceName. That way the receiver sees null
            // after Cancel even if text was entered.
            DeviceName = null;
            DeviceNameEventHandler.Invoke(this, e);
        }
    }
}
