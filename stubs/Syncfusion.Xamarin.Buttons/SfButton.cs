// Stands in for Syncfusion.XForms.Buttons.SfButton (Syncfusion.Xamarin.Buttons): a Xamarin.Forms Button (Text,
// FontSize, TextColor, Command, Clicked) whose CornerRadius is a Thickness as in Syncfusion.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfButton : Button
    {
        public new Thickness CornerRadius { get; set; }
    }
}
