// Stands in for Syncfusion.XForms.Buttons.SfRadioButton (Syncfusion.Xamarin.Buttons): a check box that a tap
// only checks; its SfRadioGroup unchecks the others.
namespace Syncfusion.XForms.Buttons
{
    public class SfRadioButton : SfCheckBox
    {
        protected override void OnTapped()
        {
            IsChecked = true;
        }
    }
}
