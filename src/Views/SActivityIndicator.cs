/*
 * An activity indicator preset to vertical centering and a width of 40, colored in the app's blue
 * unless the caller passes another color.
 */
using Xamarin.Forms;
using static FenneMex.Utils.SColor;

namespace FenneMex.Views
{
    public class SActivityIndicator : ActivityIndicator
    {
        public SActivityIndicator()
        {
            Init(BlueDravofenColor);
        }

        public SActivityIndicator(Color color)
        {
            Init(color);
        }

        private void Init(Color color) 
        {
            Color = color;
            VerticalOptions = LayoutOptions.Center;
            WidthRequest = 40;
        }     
    }
}
