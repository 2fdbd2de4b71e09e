/*
 * Captures a handwritten signature. Touch events build Skia paths, the canvas redraws them over a
 * white band centred on a light gray background, and OnSaveClicked renders only that band to a
 * JPEG stream. Strokes in progress are kept per touch id, so several fingers can draw at once, and
 * each moves to the completed list when its finger lifts. Clearing happens later than the request:
 * ClearCanvasSurface sets the Clear flag and invalidates the canvas, and the next paint empties
 * both path collections. The tab bar's stroke-setting control shows until the first touch and
 * comes back after each clear.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using TouchTracking;
using FenneMex.ViewModels.Acquisizione;
using FenneMex.ViewModels;

namespace FenneMex.Views.Acquisizione
{
    public class SignatureView : Grid
    {
        /// <summary>
        /// Paths still being drawn, keyed by touch id; an id is added on Pressed and removed on
        /// Released or Cancelled.
        /// </summary>
        Dictionary<long, SKPath> inProgressPaths = new Dictionary<long, SKPath>();
        List<SKPath> completedPaths = new List<SKPath>();

        /// <summary>
        /// Used both for drawing on screen and for the saved image. Its stroke width is read from
        /// the settings again at each paint, so a changed width applies to every stroke already
        /// drawn.
        /// </summary>
        SKPaint paint = new SKPaint()
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.Black,
            StrokeWidth = SettingsService.AppSettings.StrokeWidth,
            StrokeCap = SKStrokeCap.Round,
            StrokeJoin = SKStrokeJoin.Round
        };

        public TabbarSignatureView tabBar;

        public bool Clear;

        public SKCanvasView canvasView;

        /// <summary>
        /// Band geometry in canvas pixels, recomputed from the current canvas size at each paint
        /// and at each save.
        /// </summary>
        float yCenter;
        float rectHeight;
        float yDelta;

        SignatureViewModel ViewModel => BindingContext as SignatureViewModel;

        public SignatureView()
        {
            BindingContext = new SignatureViewModel();
            BackgroundColor = Color.LightGray;

            RowDefinition row1 = new RowDefinition { Height = GridLength.Auto };
            RowDefinition row2 = new RowDefinition { Height = GridLength.Star };
            RowDefinitions.Add(row1);
            RowDefinitions.Add(row2);

            TouchEffect touchEffect = new TouchEffect
            {
                Capture = true
            };
            touchEffect.TouchAction += OnTouchEffectAction;

            canvasView = new SKCanvasView();
            tabBar = new TabbarSignatureView("FIRMA", "AVANTI", "CANCELLA FIRMA");

            Children.Add(tabBar, 0, 0);
            Children.Add(canvasView, 0, 1);

            // On Android the touch effect is attached to the canvas itself and elsewhere to the
            // whole grid, which is why ConvertToPixel offsets y on iOS.
            if (Device.RuntimePlatform == "Android")
            {
                canvasView.Effects.Add(touchEffect);
            }
            else
            {
                Effects.Add(touchEffect);
            }

            // EVENTS
            canvasView.PaintSurface += OnCanvasViewPaintSurface;
            tabBar.StrokeSetting.IsVisible = true;
        }

        public System.IO.Stream OnSaveClicked()
        {
            // The band's height is one fifth of the canvas width and the band is centred
            // vertically. For a 1000 x 800 pixel canvas, rectHeight is 200, yCenter is 400 and the
            // band spans y 300 to 500.
            rectHeight = this.canvasView.CanvasSize.Width / 5f;
            yCenter = this.canvasView.CanvasSize.Height / 2;
            yDelta = rectHeight / 2;

            SKRect skRect = new SKRect(0, yCenter - yDelta, canvasView.CanvasSize.Width, yDelta + yCenter);

            using (SKSurface surface = SKSurface.Create( new SKImageInfo(
                                                                    (int)canvasView.CanvasSize.Width,
                                                                    (int)canvasView.CanvasSize.Height,
                                                                    SKImageInfo.PlatformColorType,
                                                                    SKAlphaType.Premul)))
            {

                SKCanvas surfaceCanvas = surface.Canvas;
                surfaceCanvas.Clear(SKColors.White);
                // Clipping to the band drops any stroke parts outside it, and the snapshot is then
                // cut to the same rows, so the JPEG is full width and band height on white.
                surfaceCanvas.ClipRect(skRect, SKClipOperation.Intersect);

                foreach (SKPath path in completedPaths)
                {
                    surfaceCanvas.DrawPath(path, paint);
                }
                // Strokes still in progress are drawn too, so saving in the middle of a stroke
                // keeps what has been drawn so far.
                foreach (SKPath path in inProgressPaths.Values)
                {
                    surfaceCanvas.DrawPath(path, paint);
                }
                surfaceCanvas.Flush();

                SKImage snapshot = surface.Snapshot();
                SKImage subset = snapshot.Subset(new SKRectI(0, (int)(yCenter - yDelta), (int)canvasView.CanvasSize.Width, (int)(yDelta + yCenter)));
                SKData encodedImage = subset.Encode(SKEncodedImageFormat.Jpeg, 100);
                subset.Dispose();
                snapshot.Dispose();
                surface.Dispose();

                return encodedImage.AsStream();
            }
        }

        void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKCanvas canvas = args.Surface.Canvas;

            canvas.Clear(SKColors.LightGray);

            SKPaint paint_white = new SKPaint { Color = SKColors.White };

            if (paint.StrokeWidth != SettingsService.AppSettings.StrokeWidth)
                paint.StrokeWidth = SettingsService.AppSettings.StrokeWidth;

            yCenter = this.canvasView.CanvasSize.Height / 2;
            rectHeight = this.canvasView.CanvasSize.Width / 5f;
            yDelta = rectHeight / 2;

            // This DrawRect overload takes a width and a height, so rectHeight is the band's
            // height, matching the rectangle used when saving.
            canvas.DrawRect(0, yCenter - yDelta, this.canvasView.CanvasSize.Width, rectHeight, paint_white);
            paint_white.Dispose();

            // The clear request is handled inside paint: the flag is reset, both collections are
            // emptied and the method returns before drawing any path, leaving only the gray
            // background and the empty band.
            if (Clear)
            {
                Clear = false;

                inProgressPaths.Clear();
                completedPaths.Clear();

                tabBar.StrokeSetting.IsVisible = true;

                return;
            }

            foreach (SKPath path in completedPaths)
            {
                canvas.DrawPath(path, paint);
            }

            foreach (SKPath path in inProgressPaths.Values)
            {
                canvas.DrawPath(path, paint);
            }
        }

        void OnTouchEffectAction(object sender, TouchActionEventArgs args)
        {
            // A touch in any phase hides the stroke-setting control until the next clear.
            if (tabBar.StrokeSetting.IsVisible)
                tabBar.StrokeSetting.IsVisible = false;

            switch (args.Type)
            {
                case TouchActionType.Pressed:
                    // A Pressed event for an id that is already tracked is ignored. Moved,
                    // Released and Cancelled skip ids that are not tracked, so stray events cannot
                    // touch a missing path.
                    if (!inProgressPaths.ContainsKey(args.Id))
                    {
                        SKPath path = new SKPath();
                        path.MoveTo(ConvertToPixel(args.Location));
                        inProgressPaths.Add(args.Id, path);
                        canvasView.InvalidateSurface();
                    }
                    break;

                case TouchActionType.Moved:
                    if (inProgressPaths.ContainsKey(args.Id))
                    {
                        inProgressPaths[args.Id].LineTo(ConvertToPixel(args.Location));
                        canvasView.InvalidateSurface();
                    }
                    break;

                case TouchActionType.Released:
                    if (inProgressPaths.ContainsKey(args.Id))
                    {
                        completedPaths.Add(inProgressPaths[args.Id]);
                        inProgressPaths.Remove(args.Id);
                        canvasView.InvalidateSurface();
                    }
                    break;

                // Cancelled drops the stroke instead of keeping it as completed.
                case TouchActionType.Cancelled:
                    if (inProgressPaths.ContainsKey(args.Id))
                    {
                        inProgressPaths.Remove(args.Id);
                        canvasView.InvalidateSurface();
                    }
                    break;
            }
        }

        SKPoint ConvertToPixel(Point pt)
        {
            // On iOS the effect sits on the whole grid, so the tab bar's height is subtracted from
            // y to measure from the top of the canvas row. Both axes are then scaled from view
            // units to canvas pixels; for example, with a 400-unit-wide view and a 1200-pixel
            // canvas, x 100 maps to 300.
            double viewY = Device.RuntimePlatform == Device.iOS ? (pt.Y - tabBar.Height) : pt.Y;
            
            double xPixel = canvasView.CanvasSize.Width * pt.X / canvasView.Width;
            double yPixel = canvasView.CanvasSize.Height * viewY / canvasView.Height;

            return new SKPoint((float)xPixel, (float)yPixel);
        }

        internal void ClearCanvasSurface()
        {
            // This only sets the flag and asks for a repaint; the paths are emptied during the
            // next OnCanvasViewPaintSurface call.
            Clear = true;
            canvasView.InvalidateSurface();
        }
    }
}
