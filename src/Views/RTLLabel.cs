/*
 * A label whose text alignment follows IsRightToLeft: true aligns the text to End and false aligns
 * it to Start.
 */
using Xamarin.Forms;

namespace FenneMex.Views
{
    public class RTLLabel : Label
    {
        /// <summary>
        /// The callback runs only when the value actually changes, so the default of false leaves
        /// the Label's own default alignment in place.
        /// </summary>
        public static readonly BindableProperty IsRightToLeftProperty =
            BindableProperty.Create(IsRightToLeftPropertyName, typeof(bool), typeof(RTLLabel), false,
                propertyChanged: (bindable, oldValue, newValue) => ((RTLLabel)bindable).HorizontalTextAlignment = (bool)newValue ? TextAlignment.End : TextAlignment.Start);

        public const string IsRightToLeftPropertyName = "IsRightToLeft";

        /// <summary>
        /// The alignment follows the value however it is set: this setter, a binding or SetValue.
        /// </summary>
        public bool IsRightToLeft
        {
            get { return (bool)GetValue(IsRightToLeftProperty); }
            set
            {
                SetValue(IsRightToLeftProperty, value);
                // This repeats the callback's mapping so the alignment is reapplied even when the
                // new value equals the current one.
                HorizontalTextAlignment = IsRightToLeft ? TextAlignment.End : TextAlignment.Start;
            }
        }
    }
}
