/*
 * Builds the 50-unit-high horizontal navigation bar for the home page: a hamburger button at the
 * left, followed by a title that takes the remaining width. The button is a public field with no
 * handler here, so the page using this header wires what a tap does.
 */
using Xamarin.Forms;
using FenneMex.Utils;

namespace FenneMex.Views.Drawer
{
    public class DrawerHomePageHeader : StackLayout
    {
        public ImageButton HamburgerButton;

        public DrawerHomePageHeader()
        {
            HamburgerButton = new ImageButton
            {
                Padding = new Thickness(8),
                HeightRequest = 50,
                WidthRequest = 50,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = SColor.NavigationBarColor,
                Source = MediaService.ResolveOSImagePath("ic_hamburger.png"),
                AutomationId = "HamburgerButton",
            };

            // Phones get the default font size, and other idioms get the larger named size.
            Label title = new Label
            {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "DRAVOFEN Cloud",
                FontSize = Device.Idiom == TargetIdiom.Phone ? Device.GetNamedSize(NamedSize.Default, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                TextColor = Color.White,
                BackgroundColor = SColor.NavigationBarColor,
            };

            HeightRequest = 50;
            BackgroundColor = SColor.NavigationBarColor;
            Orientation = StackOrientation.Horizontal;
            Children.Add(HamburgerButton);
            Children.Add(title);
        }
    }
}
