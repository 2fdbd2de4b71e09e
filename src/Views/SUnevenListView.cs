/*
 * A list view preset for variable-height rows, no separators and horizontal fill.
 */
using Xamarin.Forms;

namespace FenneMex.Views
{
    public class SUnevenListView : ListView
    {
        public SUnevenListView()
        {
            HasUnevenRows = true;
            SeparatorVisibility = SeparatorVisibility.None;
            HorizontalOptions = LayoutOptions.Fill;
        }
    }
}
