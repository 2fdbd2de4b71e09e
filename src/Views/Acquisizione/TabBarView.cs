/*
 * Builds a one-row bar with three equal columns: the back label on the left, the title in the
 * middle and the continue label on the right. Phones get 12-unit side padding, a height of 50 and
 * the default font size. Other devices get 18-unit padding, a height of 100 and the large font
 * size. The three labels are public so callers can change their text or react to taps.
 */
using FenneMex.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FenneMex.Views.Acquisizione
{
    public class TabBarView : Grid
    {
        public Label Continue { get; set; }
        public Label Back { get; set; }
        public Label TabBarTitle { get; set; }

        public TabBarView(string titleText, string continueText, string backText)
        {
            Padding = Device.Idiom == TargetIdiom.Phone ? new Thickness(12, 0) : new Thickness(18, 0);
            HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand;
            HeightRequest = Device.Idiom == TargetIdiom.Phone ? 50 : 100;
            BackgroundColor = SColor.NavigationBarColor;

            // Continue is aligned to the end of the third column, so it sits at the right edge of
            // the bar.
            Continue = new Label
            {
                BackgroundColor = SColor.NavigationBarColor,
                HeightRequest = Device.Idiom == TargetIdiom.Phone ? 50 : 100,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                VerticalOptions = Xamarin.Forms.LayoutOptions.Center,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.End,
                Text = continueText,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.Idiom == TargetIdiom.Phone ? Device.GetNamedSize(NamedSize.Default, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)),
            };

            // Back is aligned to the start of the first column, against the left padding.
            Back = new Label
            {
                BackgroundColor = SColor.NavigationBarColor,
                HeightRequest = Device.Idiom == TargetIdiom.Phone ? 50 : 100,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                VerticalOptions = Xamarin.Forms.LayoutOptions.Center,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.Start,
                Text = backText,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.Idiom == TargetIdiom.Phone ? Device.GetNamedSize(NamedSize.Default, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)),
            };

            // The title has no background colour of its own, so the bar's navigation colour shows
            // behind it.
            TabBarTitle = new Label
            {
                TextColor = Color.White,
                VerticalOptions = Xamarin.Forms.LayoutOptions.Center,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.Center,
                Text = titleText,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.Idiom == TargetIdiom.Phone ? Device.GetNamedSize(NamedSize.Default, typeof(Label)) : Device.GetNamedSize(NamedSize.Large, typeof(Label)),
            };

            // With three star columns each gets a third of the inner width; for example, a
            // 360-wide phone bar minus 24 units of padding gives 112 per column.
            var columnOne = new ColumnDefinition { Width = GridLength.Star };
            var columnTwo = new ColumnDefinition { Width = GridLength.Star };
            var columnThree = new ColumnDefinition { Width = GridLength.Star };


            ColumnDefinitions.Add(columnOne);
            ColumnDefinitions.Add(columnTwo);
            ColumnDefinitions.Add(columnThree);

            // Children.Add takes the column first and then the row, so all three labels go in row
            // 0.
            Children.Add(Back, 0, 0);
            Children.Add(TabBarTitle, 1, 0);
            Children.Add(Continue, 2, 0);

        }
    }
}
