/*
 * Shows the captured photo under a tab bar, with an overlay that can show a "sending" label and
 * three pulsing dots. The constructor layers the image and the hidden indicator in one cell.
 * RunAnimations reveals the indicator and starts a repeating animation that fades the white dots
 * out one after another and then back in.
 */
using Xamarin.Forms;

namespace FenneMex.Views.Acquisizione
{
    public class PhotoView : Grid
    {
        public TabbarPhotoView tabBar;

        public Image PhotoImage;

        /// <summary>
        /// The white dots animated by RunAnimations; each one sits on top of a dim gray dot in the
        /// same cell, so fading a white dot out shows the gray dot beneath it.
        /// </summary>
        public DotsFrame Dot1;
        public DotsFrame Dot2;
        public DotsFrame Dot3;

        /// <summary>
        /// The "sending data" label and dots, over the photo; hidden until RunAnimations.
        /// </summary>
        Grid loadingIndicator;

        public PhotoView()
        {
            BackgroundColor = Color.White;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;

            RowDefinition rowTabbar = new RowDefinition { Height = GridLength.Auto };
            RowDefinition rowPhoto = new RowDefinition { Height = GridLength.Star };

            RowDefinitions.Add(rowTabbar);
            RowDefinitions.Add(rowPhoto);

            double dotColumnWidth = 25;

            PhotoImage = new Image { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Aspect = Aspect.AspectFit };

            ColumnDefinition colWidth = new ColumnDefinition { Width = dotColumnWidth };
            // Three fixed 25-unit columns, one per dot: the label goes in the middle column of row
            // 0 and the dots in row 1. The gray dots are added first so that the white ones draw
            // above them.
            loadingIndicator = new Grid { IsVisible = false, ColumnSpacing = 2, HorizontalOptions = LayoutOptions.Center, ColumnDefinitions = { colWidth, colWidth, colWidth } };
            Label label = new Label { HorizontalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, Text = "Invio dei dati in corso..." };

            loadingIndicator.Children.Add(label, 1, 0);
            loadingIndicator.Children.Add(new DotsFrame(Color.DimGray), 0, 1);
            loadingIndicator.Children.Add(new DotsFrame(Color.DimGray), 1, 1);
            loadingIndicator.Children.Add(new DotsFrame(Color.DimGray), 2, 1);
            loadingIndicator.Children.Add(Dot1 = new DotsFrame(Color.White), 0, 1);
            loadingIndicator.Children.Add(Dot2 = new DotsFrame(Color.White), 1, 1);
            loadingIndicator.Children.Add(Dot3 = new DotsFrame(Color.White), 2, 1);

            // A single-cell grid, so the indicator overlays the photo instead of taking a row of
            // its own.
            Grid subPhoto = new Grid();
            subPhoto.Children.Add(PhotoImage);
            subPhoto.Children.Add(loadingIndicator);

            tabBar = new TabbarPhotoView("ACQUISIZIONE FOTO", "INVIO DATI", "Indietro");

            Children.Add(tabBar, 0, 0);
            Children.Add(subPhoto, 0, 1);
        }

        internal void RunAnimations()
        {
            loadingIndicator.IsVisible = true;
            Animation loadingAnimation = new Animation();
            // Each dot fades from opacity 1 to 0 over its own third of the cycle, roughly 0–363
            // ms, 363–726 ms and 726–1089 ms of the 1100 ms run. Its finish callback then fades it
            // back to 1 over 250 ms.
            loadingAnimation.Add(0, 0.33, new Animation((alpha) => Dot1.Opacity = alpha, 1, 0, Easing.CubicOut, () =>
            {
                ViewExtensions.FadeTo(Dot1, 1, 250);
            }));
            loadingAnimation.Add(0.33, 0.66, new Animation((alpha) => Dot2.Opacity = alpha, 1, 0, Easing.CubicOut, () => 
            {
                ViewExtensions.FadeTo(Dot2, 1, 250);
            }));
            loadingAnimation.Add(0.66, 0.99, new Animation((alpha) => Dot3.Opacity = alpha, 1, 0, Easing.CubicOut, () =>
            {
                ViewExtensions.FadeTo(Dot3, 1, 250);
            }));

            // Runs under this name on this view at a 10 ms rate for 1100 ms; the repeat callback
            // always returns true, so each cycle restarts as soon as it ends.
            loadingAnimation.Commit(this, "loadingIndicatorPulseAnimation", 10, 1100, null, null, () => 
            {
                return true;
            });
        }
    }
}
