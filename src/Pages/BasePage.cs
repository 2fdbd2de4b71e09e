using FenneMex.Utils;
using FenneMex.Views;
using Xamarin.Forms;
using static FenneMex.Enum.Enum;

namespace FenneMex.Pages
{
    /// <summary>
    /// Base of the app's pages: keeps the current screen orientation, raises OrientationChanged when
    /// a new size turns the page from portrait to landscape or back, and builds the loading view.
    /// </summary>
    public class BasePage : ContentPage
    {
        /// <summary>
        /// Starts from the screen size read at launch, so a page can use it in its constructor,
        /// before its first layout.
        /// </summary>
        protected EOrientationValue currentOrientationValue;

        public BasePage()
        {
            currentOrientationValue = GetOrientation(App.DisplayScreenWidth, App.DisplayScreenHeight);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // A size that keeps the orientation (or no size yet) raises nothing.
            if (width > 0 && height > 0)
            {
                EOrientationValue newOrientation = GetOrientation(width, height);
                if (newOrientation != currentOrientationValue)
                {
                    OrientationChanged(newOrientation);
                }
            }
        }

        /// <summary>
        /// Overrides must call the base, which records the new orientation.
        /// </summary>
        protected virtual void OrientationChanged(EOrientationValue newOrientation)
        {
            currentOrientationValue = newOrientation;
        }

        /// <summary>
        /// Top padding that keeps the content below the status bar: needed on iOS in portrait only.
        /// </summary>
        protected Thickness orientationTabBarPadding()
        {
            return new Thickness(0, Device.RuntimePlatform == Device.iOS && currentOrientationValue == EOrientationValue.Portrait ? 30 : 0, 0, 0);
        }

        /// <summary>
        /// Full-page waiting view: a running activity indicator above the message.
        /// </summary>
        protected View LoadingLayout(string message)
        {
            return new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 16,
                Children =
                {
                    new SActivityIndicator
                    {
                        HorizontalOptions = LayoutOptions.Center,
                        IsRunning = true
                    },
                    new Label
                    {
                        Text = message,
                        HorizontalTextAlignment = TextAlignment.Center,
                        TextColor = SColor.SuperDarkGrey
                    }
                }
            };
        }

        private static EOrientationValue GetOrientation(double width, double height)
        {
            return width > height ? EOrientationValue.Landscape : EOrientationValue.Portrait;
        }
    }
}
