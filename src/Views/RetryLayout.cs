/*
 * Shows a full-size error screen in the app's blue, with a title, an explanatory message and a
 * reload button grouped in the vertical middle. No click handler is attached here. The owner must
 * wire buttonRetry to whatever retry action it needs.
 */
using Xamarin.Forms;
using FenneMex.Utils;

namespace FenneMex.Views
{
    public class RetryLayout : StackLayout
    {
        const string RetryTitleText = "Oops! Umm...";
        const string RetryBodyText = "Qualcosa è andato storto. Ricarica la pagina o chiudi e riapri l'app.";

        /// <summary>
        /// The button is public so the hosting page can subscribe to Clicked. Without a subscriber,
        /// pressing it does nothing.
        /// </summary>
        public Button buttonRetry;

        public RetryLayout()
        {
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            BackgroundColor = SColor.BlueDravofenColor;

            Label retryErrorTitle = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = RetryTitleText,
                FontSize = 24,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.WhiteSmoke
            };

            Label retryErrorBody = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = RetryBodyText,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 18,
                TextColor = Color.LightGray
            };

            buttonRetry = new Button
            {
                BackgroundColor = Color.Transparent,
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                Text = "Ricarica",
                TextColor = Color.White
            };

            // The inner stack uses CenterAndExpand inside the fill-and-expand outer layout. This
            // keeps the three items together in the vertical middle, with 24 units between them.
            StackLayout _mainLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 24,
                Children = {
                        retryErrorTitle,
                        retryErrorBody,
                        buttonRetry
                    }
            };

            Children.Add(_mainLayout);
        }     
    }
}
