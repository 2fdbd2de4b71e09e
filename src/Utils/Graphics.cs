using Xamarin.Forms;

namespace FenneMex.Utils
{
    public static class Graphics
    {
        /// <summary>
        /// Thin horizontal separator that fills the width of its layout.
        /// </summary>
        public static View MakeLine()
        {
            return new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Color = Color.LightGray
            };
        }
    }
}
