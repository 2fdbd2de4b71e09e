/*
 * Builds a three-column title bar with a back label on the left, the title in the middle, and a
 * continue label on the right. The right-hand cell also holds an activity indicator. Padding,
 * heights and font sizes switch on whether the device idiom is a phone. The labels and the
 * indicator are exposed as settable properties. The indicator starts running but hidden, so
 * setting its IsVisible is enough to show it.
 */
using FenneMex.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FenneMex.Views.Acquisizione
{
    public class TabbarPhotoView : Grid
    {
        public Label Continue { get; set; }
        public Label Back { get; set; }
        public Label TabBarTitle { get; set; }
        public ActivityIndicator ProgressCircle { get; set; }

        public TabbarPhotoView(string titleText, string continueText, string backText)
        {
            // Phones get 12 units of horizontal padding and a height of 50; every other idiom gets
            // 18 and 100.
            Padding = Device.Idiom == TargetIdiom.Phone ? new Thickness(12, 0) : new Thickness(18, 0);
            HorizontalOptions = LayoutOptions.FillAndExpand;
            HeightRequest = Device.Idiom == TargetIdiom.Phone ? 50 : 100;
            BackgroundColor = SColor.NavigationBarColor;

            // One star-width definition is added three times, so the columns split the width into
            // equal thirds.
            var columnDefinition = new ColumnDefinition
            {
                Width = GridLength.Star
            };

            ColumnDefinitions.Add(columnDefinition);
            ColumnDefinitions.Add(columnDefinition);
            ColumnDefinitions.Add(columnDefinition);

            // Aligned to End, so the text hugs the right edge of the third column.
            Continue = new Label
            {
                HeightRequest = Device.Idiom == TargetIdiom.Phone ? 50 : 100,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Text = continueText,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.Idiom == TargetIdiom.Phone ? Device.GetNamedSize(NamedSize.Small, typeof(Label)): Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };

            // Aligned to Start, so the text sits against the left edge of the first column.
            Back = new Label
            {
                HeightRequest = Device.Idiom == TargetIdiom.Phone ? 50 : 100,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Text = backText,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.Idiom == TargetIdiom.Phone ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };

            this.TabBarTitle = new Label
            {
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = titleText,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.Idiom == TargetIdiom.Phone ? Device.GetNamedSize(NamedSize.Small, typeof(Label)) : Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };

            // IsRunning is already true, so showing the indicator needs only IsVisible; it starts
            // hidden.
            this.ProgressCircle = new ActivityIndicator
            {
                Color = Color.White,
                HeightRequest = Device.Idiom == TargetIdiom.Phone ? 40 : 80,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                IsEnabled = true,
                IsRunning = true,
                IsVisible = false
            };

            // Children.Add takes the column first and then the row, so all four views sit in row
            // 0.
            this.Children.Add(Back, 0, 0);
            this.Children.Add(TabBarTitle, 1, 0);
            this.Children.Add(Continue, 2, 0);
            // Shares column 2 with Continue and is added after it, so when visible it is drawn on
            // top of that label.
            this.Children.Add(ProgressCircle, 2, 0);

        }

    }

}
