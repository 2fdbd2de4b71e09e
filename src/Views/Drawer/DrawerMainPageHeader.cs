/*
 * Builds the 50-unit-high navigation bar for pages opened from the drawer: a back button, a title,
 * and three End-aligned image buttons with calendar and instructor icons. All four buttons are
 * public fields with no handlers attached here, so what they do belongs to the page that uses the
 * header.
 */
using Xamarin.Forms;
using FenneMex.Utils;

namespace FenneMex.Views.Drawer
{
    public class DrawerMainPageHeader : StackLayout
    {
        public ImageButton backButton;
        public ImageButton ShowHideInstructors;
        public ImageButton ShowHideAgendaSelector;
        public ImageButton GoToDate;

        public DrawerMainPageHeader()
        {
            // The back button stays at the left and is 50 by 50 with a padding of 8, the same as
            // every button in the bar.
            backButton = new ImageButton
            {
                Padding = new Thickness(8),
                HeightRequest = 50,
                WidthRequest = 50,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = SColor.NavigationBarColor,
                Source = MediaService.ResolveOSImagePath("ic_back.png")
            };

            // The title expands to take all free width, so the End-aligned buttons added after it
            // gather at the right edge in the order they are added. Its font size is the default
            // on phones and the large size elsewhere.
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

            GoToDate = new ImageButton
            {
                Padding = new Thickness(8),
                HeightRequest = 50,
                WidthRequest = 50,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = SColor.NavigationBarColor,
                Source = MediaService.ResolveOSImagePath("ic_calendar_goto.png")
            };

            // Uses the same calendar-eye icon as the calendar drawer header.
            ShowHideAgendaSelector = new ImageButton
            {
                Padding = new Thickness(8),
                HeightRequest = 50,
                WidthRequest = 50,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = SColor.NavigationBarColor,
                Source = MediaService.ResolveOSImagePath("ic_calendar_eye.png")
            };

            ShowHideInstructors = new ImageButton
            {
                Padding = new Thickness(8),
                HeightRequest = 50,
                WidthRequest = 50,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = SColor.NavigationBarColor,
                Source = MediaService.ResolveOSImagePath("ic_poppino.png")
            };

            HeightRequest = 50;
            BackgroundColor = SColor.NavigationBarColor;
            Orientation = StackOrientation.Horizontal;
            // Child order sets the on-screen order from left to right: back, title, then the date,
            // view and instructors buttons.
            Children.Add(backButton);
            Children.Add(title);
            Children.Add(GoToDate);
            Children.Add(ShowHideAgendaSelector);
            Children.Add(ShowHideInstructors);
        }
    }
}
