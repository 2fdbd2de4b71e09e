// Stands in for Syncfusion.SfBusyIndicator.XForms (Syncfusion.Xamarin.SfBusyIndicator): a plain view keeping the
// animation settings the code gives it; nothing is drawn here.
using Xamarin.Forms;

namespace Syncfusion.SfBusyIndicator.XForms
{
    public enum AnimationTypes
    {
        MovieTimer
    }

    public class SfBusyIndicator : View
    {
        public AnimationTypes AnimationType { get; set; }
        public double ViewBoxWidth { get; set; }
        public double ViewBoxHeight { get; set; }
        public float Duration { get; set; }
        public Color TextColor { get; set; }
        public bool EnableAnimation { get; set; }
    }
}
