using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using FenneMex.Droid.Renderes;
using FenneMex.Views;

using Android.Content;
using Android.Graphics;
using Rect = Android.Graphics.Rect;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

[assembly: ExportRenderer (typeof(MagicLabel), typeof(MagicLabelRenderer))]
namespace FenneMex.Droid.Renderes
{
    public class MagicLabelRenderer : LabelRenderer
    {
        public MagicLabelRenderer (Context context) : base (context)
        {
        }

        /// <summary>
        /// Used both as the amount subtracted from the Medium size when ScaleFont is set and as the
        /// lower bound, in sp, of the shrink loop.
        /// </summary>
        const float DefaultMinTextSize = 4;

        protected override void OnLayout (bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout (changed, left, top, right, bottom);

            // Re-measures only when the bounds actually changed, not on every layout pass.
            if (changed)
                ResizeText ();
        }

        protected override void OnElementPropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged (sender, e);

            if (e.PropertyName == Label.WidthProperty.PropertyName)
                ResizeText ();

            if (e.PropertyName == Label.TextProperty.PropertyName)
                ResizeText ();

            if (e.PropertyName == MagicLabel.MaxNativeFontSizeProperty.PropertyName)
                ResizeText ();

            if (e.PropertyName == RTLLabel.IsRightToLeftProperty.PropertyName)
            {
                TextView view = Control;

                // The direction is applied only once the view has a width and non-blank text.
                if (view.Width <= 0 || string.IsNullOrWhiteSpace (view.Text))
                    return;

                view.TextDirection = (Element as RTLLabel).IsRightToLeft ? TextDirection.Rtl : TextDirection.Inherit;
            }
        }

        protected override void OnVisibilityChanged (Android.Views.View changedView, [GeneratedEnum] Android.Views.ViewStates visibility)
        {
            // Need for cases when the conetnt was hidden
            // ex. when used as a cell in a ListView
            //
            base.OnVisibilityChanged (changedView, visibility);

            if (visibility == ViewStates.Visible)
                ResizeText ();
        }

        // Having the text and wodth returns the height of the text
        // Measure the height of given text, text size, and widht
        //
        int GetTextHeight (string source, TextPaint paint, int width, float textSize, float scaledDensity)
        {
            // Works on a copy so the caller's paint is not changed. The size is set in pixels as
            // sp × scaledDensity, for example 14 sp × 2.0 = 28 px.
            TextPaint textPaint = new TextPaint (paint);
            textPaint.TextSize = textSize * scaledDensity;
            var staticLayout = new StaticLayout (source, textPaint, width, Android.Text.Layout.Alignment.AlignNormal, 1, 0, true);
            return staticLayout.Height;
        }

        /// <summary>
        /// Each pass starts again from the Medium named size, so the text can grow back when more
        /// space appears. After fitting, a non-zero MaxNativeFontSize caps the result and 0 means
        /// no cap. The final size is written back to the element.
        /// </summary>
        private void ResizeText ()
        {
            DisplayMetrics displayMetrics = Context.Resources.DisplayMetrics;

            TextView view = Control;

            // Without a width or text there is nothing to measure, and the current size is kept.
            if (view.Width <= 0 || string.IsNullOrWhiteSpace (view.Text))
                return;

            float defaultFontSize = (float)Device.GetNamedSize (NamedSize.Medium, typeof(MagicLabel));
            
            // Reduce the font size if remove the space
            if ((Element as MagicLabel).ScaleFont)
                defaultFontSize -= DefaultMinTextSize;

            view.SetTextSize (ComplexUnitType.Sp, defaultFontSize);

            Android.Views.View parent = view.Parent as Android.Views.View;
            Rect viewSize = new Rect();
            TextPaint paint = new TextPaint ();
            
            // Variables useful to resize cycle
            float sp = (view.TextSize / displayMetrics.ScaledDensity);
            // sp is the current text size converted back from pixels, because TextSize is in
            // pixels.
            paint.Set (view.Paint);
            // Only the parent's drawing rect is used. The padding subtracted from it is this
            // renderer's own, not the parent's.
            parent.GetDrawingRect (viewSize);

            // We gey the height of the parent by removing the padding
            int parentHeight = viewSize.Bottom - viewSize.Top - PaddingBottom - PaddingTop;
            // We gey the width of the parent by removing the padding
            int parentWidth = viewSize.Right - viewSize.Left - PaddingRight - PaddingLeft;

            // Measure the height that the text would use with the current font size and contingent to the parent width
            int textHeight = GetTextHeight (view.Text, paint, parentWidth, sp, displayMetrics.ScaledDensity);

            Rect sizeText = new Rect(0, 0, parentWidth, parentHeight);
            // The loop steps down by 0.5 sp until the measured height fits. For example, from 14
            // sp it tries 13.5, 13 and so on down to 4, and may still overflow at 4.
            Rect sizeTextHeight = new Rect(0, 0, parentWidth, textHeight);

            // The text height does not fit in the parent and remane sthe font bigger than the minimum font size
            while (!sizeText.Contains (sizeTextHeight) && sp > DefaultMinTextSize)
            {
                // Set the font to smaller
                sp -= 0.5f;

                // Set the new size
                paint.TextSize = sp;

                // Measure the height that the text would use with the current font size and contingent to the parent width
                textHeight = GetTextHeight(view.Text, paint, parentWidth, sp, displayMetrics.ScaledDensity);
                sizeTextHeight = new Rect(0, 0, parentWidth, textHeight);
            }

            // If the font is greater than the maximum, we set the maximum possible
            if ((Element as MagicLabel).MaxNativeFontSize != 0 && sp > (Element as MagicLabel).MaxNativeFontSize)
                sp = (Element as MagicLabel).MaxNativeFontSize;

            // Final font size optimized
            view.SetTextSize (ComplexUnitType.Sp, sp);

            (Element as MagicLabel).NativeFontSize = sp;
        }
    }
}
