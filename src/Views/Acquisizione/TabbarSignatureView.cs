/*
 * Builds a three-column header bar with a back label on the left, a title and settings icon in the
 * middle, and a continue label on the right. A hidden activity indicator shares the right-hand
 * cell. Every part is exposed as a public property, so callers can attach gestures, change the
 * text or toggle the indicator after construction. The literal texts "AVANTI" and "Indietro" are
 * replaced by tags from AppSettings, and any other text is shown unchanged.
 */
namespace FenneMex.Views.Acquisizione
{
    using FenneMex.Utils;
    using System.Windows.Input;
    using Xamarin.Forms;

    public class TabbarSignatureView : Grid
    {
        public Label Continue { get; set; }

        public Label Back { get; set; }

        public Label TabBarTitle { get; set; }

        public StackLayout TabBarCenterLayout { get; set; }

        public Image StrokeSetting { get; set; }

        public ActivityIndicator ProgressCircle { get; set; }

        public TabbarSignatureView(string titleText, string continueText, string backText)
        {
            // Tablets get a thinner bar: 12 units of side padding and a height of 50, against 18
            // units and a height of 100 on other idioms.
            Padding = Device.Idiom == TargetIdiom.Tablet ? new Thickness(12, 0) : new Thickness(18, 0);
            HorizontalOptions = LayoutOptions.FillAndExpand;
            HeightRequest = Device.Idiom == TargetIdiom.Tablet ? 50 : 100;
            BackgroundColor = SColor.NavigationBarColor;

            // One star-width ColumnDefinition instance is added three times, splitting the width
            // into equal thirds. On a 300-wide bar after padding, each column is 100 wide.
            ColumnDefinition columnDefinition = new ColumnDefinition();
            columnDefinition.Width = GridLength.Star;
            ColumnDefinitions.Add(columnDefinition);
            ColumnDefinitions.Add(columnDefinition);
            ColumnDefinitions.Add(columnDefinition);

            // The swap uses string equality, which is exact and case-sensitive. "AVANTI" becomes
            // AppSettings.AvantiUpperCaseTag, while "Avanti" or "Next" are shown as given.
            Continue = new Label
            {
                HeightRequest = Device.Idiom == TargetIdiom.Tablet ? 50 : 100,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Text = (continueText == "AVANTI") ? AppSettings.AvantiUpperCaseTag : continueText,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
            };

            // The same exact-match rule applies here: only "Indietro" is replaced, with
            // AppSettings.IndietroUpperCaseTag.
            Back = new Label
            {
                HeightRequest = Device.Idiom == TargetIdiom.Tablet ? 50 : 100,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Text = (backText == "Indietro") ? AppSettings.IndietroUpperCaseTag : backText,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
            };

            TabBarTitle = new Label
            {
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = titleText,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
            };

            // The indicator is already running but starts hidden, so showing progress only means
            // setting IsVisible. It sits in the same End-aligned cell as Continue, so the two
            // overlap when both are visible.
            ProgressCircle = new ActivityIndicator
            {
                Color = Color.White,
                HeightRequest = Device.Idiom == TargetIdiom.Tablet ? 40 : 80,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                IsEnabled = true,
                IsRunning = true,
                IsVisible = false,
            };

            // The title and icon are grouped in a horizontal stack so they sit together, centred
            // in the middle column.
            TabBarCenterLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(16, 0),
            };

            StrokeSetting = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                WidthRequest = 40,
                Aspect = Aspect.AspectFit,
                Source = "ic_settings_white.png",
            };

            TabBarCenterLayout.Children.Add(TabBarTitle);
            TabBarCenterLayout.Children.Add(StrokeSetting);

            // Column index comes first and row second. Continue and ProgressCircle are added to
            // the same cell (2, 0), and ProgressCircle is added last, so it is drawn on top.
            Children.Add(Back, 0, 0);
            Children.Add(TabBarCenterLayout, 1, 0);
            Children.Add(Continue, 2, 0);
            Children.Add(ProgressCircle, 2, 0);
        }
    }
}
