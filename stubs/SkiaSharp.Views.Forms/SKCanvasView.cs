// Stands in for SkiaSharp.Views.Forms.SKCanvasView and SKPaintSurfaceEventArgs (SkiaSharp.Views.Forms): a view
// painted through the real SkiaSharp; each paint draws a new surface of the view's pixel size and keeps the picture.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        /// <summary>host side: pixels per view unit (the display density).</summary>
        public static double Density { get; set; } = 1;

        /// <summary>The size in view units used while the view has not been laid out yet.</summary>
        static readonly Size DefaultSize = new Size(360, 360);

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>host side: the picture of the last paint (null before the first one).</summary>
        public SKImage LastSnapshot { get; private set; }

        public SKSize CanvasSize
        {
            get
            {
                Size size = Width > 0 && Height > 0 ? new Size(Width, Height) : DefaultSize;
                return new SKSize((float)Math.Round(size.Width * Density), (float)Math.Round(size.Height * Density));
            }
        }

        public void InvalidateSurface()
        {
            SKSize canvasSize = CanvasSize;
            var info = new SKImageInfo((int)canvasSize.Width, (int)canvasSize.Height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
            using (SKSurface surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                surface.Canvas.Flush();
                SKImage previous = LastSnapshot;
                LastSnapshot = surface.Snapshot();
                previous?.Dispose();
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0)
            {
                InvalidateSurface();
            }
        }
    }
}
