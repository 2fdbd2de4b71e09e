// Stands in for the renderer bases of Xamarin.Forms.Platform.Android (VisualElementRenderer, ViewRenderer,
// LabelRenderer, PageRenderer, DefaultRenderer, PlatformEffect): native views that follow their Forms element,
// hold its effects and lay out their children at the element's bounds.
using System.ComponentModel;
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;

[assembly: ExportRenderer(typeof(Label), typeof(LabelRenderer))]
[assembly: ExportRenderer(typeof(Page), typeof(PageRenderer))]

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// This stub drives a renderer only through SetElement, which subscribes to the element's
    /// property changes and calls OnElementSet; Xamarin.Forms renderers also raise ElementChanged
    /// and call OnElementChanged with the old and new element.
    /// </summary>
    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }

        AView View { get; }

        void SetElement(VisualElement element);
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer, IEffectControlProvider
        where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        AView IVisualElementRenderer.View => this;

        public void SetElement(VisualElement element)
        {
            if (Element != null)
            {
                Element.PropertyChanged -= OnElementPropertyChanged;
            }
            Element = (TElement)element;
            Element.PropertyChanged += OnElementPropertyChanged;
            OnElementSet();
            // Setting the provider attaches the element's effects to this renderer.
            Element.EffectControlProvider = this;
        }

        /// <summary>The native view takes the element's state (its visibility).</summary>
        private protected virtual void OnElementSet()
        {
            UpdateVisibility();
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.IsVisibleProperty.PropertyName)
            {
                UpdateVisibility();
            }
        }

        void UpdateVisibility()
        {
            Visibility = Element.IsVisible ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
        }

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect platformEffect)
            {
                platformEffect.SetContainer(this);
                platformEffect.SetControl(NativeControl);
            }
        }

        private protected virtual AView NativeControl => null;

        /// <summary>Lays out the renderers of the element's children at their Forms bounds (in pixels).</summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            double density = Context.Resources.DisplayMetrics.Density;
            for (int i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is IVisualElementRenderer child)
                {
                    Rectangle bounds = child.Element.Bounds;
                    child.View.Layout((int)(bounds.X * density), (int)(bounds.Y * density),
                        (int)((bounds.X + bounds.Width) * density), (int)((bounds.Y + bounds.Height) * density));
                }
            }
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View
        where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        private protected override AView NativeControl => Control;

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            Control?.Layout(0, 0, r - l, b - t);
            base.OnLayout(changed, l, t, r, b);
        }
    }

    /// <summary>The renderer of views that have no renderer of their own.</summary>
    public class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context) : base(context)
        {
        }
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(Context context) : base(context)
        {
        }
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Only Text and FontSize reach the TextView in this stub, while the Xamarin.Forms
        /// LabelRenderer also applies properties such as TextColor, font attributes and alignment.
        /// </summary>
        private protected override void OnElementSet()
        {
            base.OnElementSet();
            if (Control == null)
            {
                SetNativeControl(new TextView(Context));
            }
            Control.Text = Element.Text;
            Control.SetTextSize(global::Android.Util.ComplexUnitType.Sp, (float)Element.FontSize);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Label.TextProperty.PropertyName)
            {
                Control.Text = Element.Text;
            }
            else if (e.PropertyName == Label.FontSizeProperty.PropertyName)
            {
                Control.SetTextSize(global::Android.Util.ComplexUnitType.Sp, (float)Element.FontSize);
            }
        }
    }

    /// <summary>An Android platform effect: Container is the element's renderer, Control its native control (null
    /// for views without one).</summary>
    public abstract class PlatformEffect : PlatformEffect<global::Android.Views.ViewGroup, AView>
    {
    }
}
