// Stands in for Syncfusion.XForms.Buttons.SfCheckBox (Syncfusion.Xamarin.Buttons): a button with a three-state
// IsChecked; a tap (Clicked) toggles it.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfCheckBox : SfButton
    {
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(SfCheckBox), false, BindingMode.TwoWay);

        public SfCheckBox()
        {
            Clicked += (s, e) => OnTapped();
        }

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// Like UncheckedColor, this is only stored; Syncfusion paints the check box in these
        /// colours.
        /// </summary>
        public Color CheckedColor { get; set; }

        public Color UncheckedColor { get; set; }

        protected virtual void OnTapped()
        {
            IsChecked = IsChecked != true;
        }
    }
}
