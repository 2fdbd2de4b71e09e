using Xamarin.Forms;

namespace FenneMex.Views
{
    public class RTLLabel : Label
    {
        public static readonly BindableProperty IsRightToLeftProperty =
            BindableProperty.Create(IsRightToLeftPropertyName, typeof(bool), typeof(RTLLabel), false);

        public const string IsRightToLeftPropertyName = "IsRightToLeft";

        /// <summary>
        /// The alignment is updated only through this setter; values set via a binding or SetValue
        /// bypass it and leave the alignment unchanged.
        /// </summary>
        public bool IsRightToLeft
        {
            get { return (bool)GetValue(IsRightToLeftProperty); }
            set
            {
                SetValue(IsRightToLeftProperty, value);
                HorizontalTextAlignment = IsRightToLeft ? TextAlignment.End : TextAlignment.Start;
            }
        }
    }
}
