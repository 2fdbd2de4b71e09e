/*
 * Extends RTLLabel with four bindable properties: a timer flag, a native font size, a maximum
 * native font size and a scale-font switch, defaulting to false or 0. The class only stores and
 * exposes these values through GetValue and SetValue, with no logic of its own.
 */
using Xamarin.Forms;

namespace FenneMex.Views
{
    public class MagicLabel : RTLLabel
    {
        /// <summary>
        /// Using the name constant declared on the next line works because const values are fixed
        /// at compile time, not by static field initialization order.
        /// </summary>
        public static readonly BindableProperty IsTimerProperty = BindableProperty.Create(IsTimerPropertyName, typeof(bool), typeof(MagicLabel), false);
        public const string IsTimerPropertyName = "IsTimer";

        public bool IsTimer
        {
            get { return (bool)GetValue(IsTimerProperty); }
            set { SetValue(IsTimerProperty, value); }
        }

        /// <summary>
        /// The default is written as 0.0f because a BindableProperty default must match the
        /// declared float type; a double 0.0 would be rejected when the property is created.
        /// </summary>
        public static readonly BindableProperty NativeFontSizeProperty = BindableProperty.Create(NativeFontSizePropertyName, typeof(float), typeof(MagicLabel), 0.0f);
        public const string NativeFontSizePropertyName = "NativeFontSize";

        public float NativeFontSize
        {
            get { return (float)GetValue(NativeFontSizeProperty); }
            set { SetValue(NativeFontSizeProperty, value); }
        }

        public static readonly BindableProperty MaxNativeFontSizeProperty = BindableProperty.Create(MaxNativeFontSizePropertyName, typeof(float), typeof(MagicLabel), 0.0f);
        public const string MaxNativeFontSizePropertyName = "MaxNativeFontSize";

        public float MaxNativeFontSize
        {
            get { return (float)GetValue(MaxNativeFontSizeProperty); }
            set { SetValue(MaxNativeFontSizeProperty, value); }
        }

        public static readonly BindableProperty ScaleFontProperty = BindableProperty.Create(ScaleFontPropertyName, typeof(bool), typeof(MagicLabel), false);
        public const string ScaleFontPropertyName = "ScaleFont";

        public bool ScaleFont
        {
            get { return (bool)GetValue(ScaleFontProperty); }
            set { SetValue(ScaleFontProperty, value); }
        }
    }
}
