/*
 * Builds a fixed-height list cell on a white background, with an image on the left and a caption
 * above a gray detail line on the right. Only the detail label is kept as a property, so callers
 * can change its text or style after the cell is built. The caption and the image stay as they
 * were set at construction.
 */
using FenneMex.Views.Popup;
using Xamarin.Forms;
using static FenneMex.Utils.SColor;


namespace FenneMex.Views
{
    public class SViewCell : ViewCell
    {
        public Label Detail { get; internal set; }

        public SViewCell(FileImageSource imageSource, string label, string detail)
        {
            Detail = new Label
            {
                TextColor = Color.DarkGray,
                Text = detail,
                BackgroundColor = Color.White
            };

            var image = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 48,
                Source = imageSource
            };

            // The height of 60 leaves room around the 48-unit image, while the horizontal margin
            // of 4 and spacing of 10 separate the two columns.
            var innerStack = new StackLayout
            {
                HeightRequest = 60,
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(4, 0),
                Spacing = 10,
                Children = {
                            new StackLayout
                            {                              
                                // The image column has a fixed width of 48, so the text starts at
                                // the same position in every row whatever the image's shape.
                                BackgroundColor = Color.White,
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalOptions = LayoutOptions.Center,
                                WidthRequest = 48,
                                Children = { image }
                            }, 
                            new StackLayout
                            {                             
                                BackgroundColor = Color.White,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.Center,                                
                                Spacing = 5,
                                Children = {
                                    new Label
                                    {
                                        BackgroundColor = Color.White,                                  
                                        Text = label,
                                        TextColor = Color.Black
                                    },
                                    Detail
                                } 
                            }
                        }
            };

            View = innerStack;
        }
    }
}
