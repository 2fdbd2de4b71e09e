/*
 * Builds a small dot: a shadowless rounded frame filled with the given color, asking for 4 by 4
 * units and centered in its parent.
 */
using Xamarin.Forms;

namespace FenneMex.Views.Acquisizione
{
    public class DotsFrame : Frame
    {
        public DotsFrame(Color color)
        {
            BackgroundColor = color;
            Padding = new Thickness(5);
            CornerRadius = 6;
            HasShadow = false;
            HorizontalOptions = LayoutOptions.Center;
            VerticalOptions = LayoutOptions.Center;
            HeightRequest = 4;
            WidthRequest = 4;
        }
    }
}
