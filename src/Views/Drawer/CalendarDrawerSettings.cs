/*
 * Builds the settings for a calendar drawer that slides up from the bottom, spans the screen
 * width, and shows a header plus a picker for choosing the calendar view. The constructor sets
 * sizes first, then builds the header and the content. Building them also fills the public
 * closeImage and agendaPicker fields. The caller passes the index of the view already shown, so
 * the picker opens on it. No handlers are attached here, so reacting to a close tap or a new
 * selection is left to whoever holds these fields.
 */
using Syncfusion.SfNavigationDrawer.XForms;
using Xamarin.Forms;
using FenneMex.Utils;

namespace FenneMex.Views.Drawer
{
    public class CalendarDrawerSettings : DrawerSettings
    {
        /// <summary>
        /// Set by ContentLayout during construction; the owner reads it to learn which view was
        /// chosen.
        /// </summary>
        public Picker agendaPicker;
        public Image closeImage;

        public CalendarDrawerSettings(int currentViewIndex)
        {
            DrawerHeight = 200;
            Position = Position.Bottom;
            Transition = Transition.Reveal;
            ContentBackgroundColor = Color.LightGray;
            // The width is read from App.DisplayScreenWidth once, at construction time.
            DrawerWidth = (float)App.DisplayScreenWidth;
            DrawerHeaderHeight = 50;
            DrawerFooterHeight = 40;
            DrawerHeaderView = HeaderView();
            DrawerContentView = ContentLayout(currentViewIndex);
        }

        /// <summary>
        /// In the header row the title's StartAndExpand takes the spare width, so the view icon
        /// sits at the left and the close icon is pushed to the right edge.
        /// </summary>
        StackLayout HeaderView()
        {
            StackLayout headerStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 50,
                BackgroundColor = SColor.NavigationBarColor
            };
            
            Label title = new Label
            {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "Vista calendari",
                FontSize = 16,
                TextColor = Color.White,
                BackgroundColor = SColor.NavigationBarColor,
            };

            Image agendaPickerImage = new Image
            {
                Margin = new Thickness(8, 0),
                HeightRequest = 38,
                WidthRequest = 38,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = SColor.NavigationBarColor,
                Source = MediaService.ResolveOSImagePath("ic_calendar_eye.png")
            };

            closeImage = new Image
            {
                Margin = new Thickness(8, 0),
                HeightRequest = 38,
                WidthRequest = 38,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = SColor.NavigationBarColor,
                Source = MediaService.ResolveOSImagePath("ic_close_page.png")
            };

            headerStack.Children.Add(agendaPickerImage);
            headerStack.Children.Add(title);
            headerStack.Children.Add(closeImage);

            return headerStack;
        }

        StackLayout ContentLayout(int currentViewIndex)
        {
            StackLayout stack = new StackLayout()
            {
                Padding = new Thickness(16, 16),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.White,
            };

            agendaPicker = new Picker
            {
                TitleColor = SColor.BlueDravofenColor,
                Title = "Scegli la visualizzazione",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.White,
                TextColor = SColor.Black,
            };

            // Item order defines the index mapping: 0 is day, 1 is week, 2 is work week. The items
            // must exist before SelectedIndex is set, so a currentViewIndex of 1 opens on
            // "Settimana".
            agendaPicker.Items.Add("Giorno");
            agendaPicker.Items.Add("Settimana");
            agendaPicker.Items.Add("Settimana lavorativa");
            agendaPicker.SelectedIndex = currentViewIndex;

            Label agendaLabel = new Label()
            {
                Text = "Scegli il tipo di visualizzazione",
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.DarkGray,
            };

            stack.Children.Add(agendaLabel);
            stack.Children.Add(agendaPicker);

            return stack;
        }
    }
}
