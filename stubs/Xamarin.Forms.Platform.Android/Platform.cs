// Stands in for Xamarin.Forms.Platform.Android.Platform and ContextExtensions: creates the renderer of each element
// shown (the registered one, else the default), keeps it on the element, and converts pixels and
// device-independent units.
using Android.Content;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class Platform
    {
        static readonly BindableProperty RendererProperty =
            BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), null);

        public static IVisualElementRenderer GetRenderer(VisualElement element) =>
            (IVisualElementRenderer)element.GetValue(RendererProperty);

        /// <summary>Keeps the renderer on the element; an element with a renderer is platform enabled (it measures
        /// itself and shows its alerts).</summary>
        public static void SetRenderer(VisualElement element, IVisualElementRenderer renderer)
        {
            element.SetValue(RendererProperty, renderer);
            ((IVisualElementController)element).IsPlatformEnabled = renderer != null;
        }

        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            IVisualElementRenderer renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context)
                ?? new DefaultRenderer(context);
            renderer.SetElement(element);
            return renderer;
        }

        /// <summary>host side: gives <paramref name="element"/> and every visual element below it a renderer (made
        /// once per element) and hangs each renderer's view under its parent's, as the screen shows them.</summary>
        public static IVisualElementRenderer Render(VisualElement element, Context context)
        {
            IVisualElementRenderer renderer = GetRenderer(element);
            if (renderer == null)
            {
                renderer = CreateRendererWithContext(element, context);
                SetRenderer(element, renderer);
            }
            var group = (global::Android.Views.ViewGroup)renderer.View;
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                if (child is VisualElement visual && !(child is Page))
                {
                    IVisualElementRenderer childRenderer = Render(visual, context);
                    if (childRenderer.View.Parent != group)
                    {
                        (childRenderer.View.Parent as global::Android.Views.ViewGroup)?.RemoveView(childRenderer.View);
                        group.AddView(childRenderer.View);
                    }
                }
            }
            return renderer;
        }
    }

    public static class ContextExtensions
    {
        public static double FromPixels(this Context context, double pixels) =>
            pixels / context.Resources.DisplayMetrics.Density;
    }
}
