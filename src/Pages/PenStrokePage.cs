/*
 * Shows a preview of the signature pen stroke width. A slider from 6 to 60 sets the width, and
 * each change flags the canvas for clearing and asks it to repaint. The paint handler draws a
 * horizontal sample line at that width. It also writes the width, truncated to an int, into
 * AppSettings.StrokeWidth, so the setting is stored when a paint runs, not when the slider moves.
 * Stored paths are drawn only on paints where Clear is not set; a flagged paint empties them
 * instead.
 */
using System.Collections.Generic;
using FenneMex.SettingsService;
using FenneMex.Utils;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace FenneMex.Pages
{
    public class PenStrokePage : BasePage
    {
        /// <summary>
        /// Set by ClearCanvasSurface; the next paint reads it, resets it to false and empties both
        /// path collections.
        /// </summary>
        public bool Clear;
        /// <summary>
        /// In-progress paths are keyed by a long id and completed paths are kept in order; both are
        /// drawn with the same paint.
        /// </summary>
        Dictionary<long, SKPath> inProgressPaths = new Dictionary<long, SKPath>();
        List<SKPath> completedPaths = new List<SKPath>();
        /// <summary>
        /// These bound the slider, so the width the slider produces stays between 6 and 60.
        /// </summary>
        const int maxStrokeWidth = 60;
        const int minStrokeWidth = 6;
        /// <summary>
        /// Read from AppSettings when the page is constructed; after that only the slider changes
        /// it.
        /// </summary>
        float CurrentStrokeWidthSize = AppSettings.StrokeWidth;
        /// <summary>
        /// A single paint object is reused for every draw; its StrokeWidth is overwritten from
        /// CurrentStrokeWidthSize on each paint.
        /// </summary>
        SKPaint paint = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.Black,
            StrokeWidth = AppSettings.StrokeWidth,
            StrokeCap = SKStrokeCap.Round,
            StrokeJoin = SKStrokeJoin.Round
        };

        public SKCanvasView canvasView;
        public PenStrokePage()
        {
            BackgroundColor = Color.LightGray;
            Title = "Impostazione del tratto";

            Grid mainGrid = new Grid();

            RowDefinition row = new RowDefinition { Height = GridLength.Auto };
            RowDefinition row1 = new RowDefinition { Height = GridLength.Star };

            mainGrid.RowDefinitions.Add(row);
            mainGrid.RowDefinitions.Add(row1);
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            Label maxWidthLabel = new Label
            {
                Text = "Spessore Massimo",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                TextColor = SColor.SuperDarkGrey
            };

            Image increaseIconImage = new Image
            {
                BackgroundColor = Color.Transparent,
                WidthRequest = 40,
                Aspect = Aspect.AspectFit,
                Source = "ic_increase_font.png"
            };

            Label minWidthLabel = new Label
            {
                Text = "Spessore minimo",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                TextColor = SColor.SuperDarkGrey
            };

            Image decreaseIconImage = new Image
            {
                BackgroundColor = Color.Transparent,
                WidthRequest = 40,
                Aspect = Aspect.AspectFit,
                Source = "ic_decrease_font.png"
            };

            StackLayout stackMax = new StackLayout
            {
                Children = { increaseIconImage, maxWidthLabel }
            };

            StackLayout stackMin = new StackLayout
            {
                Children = { decreaseIconImage, minWidthLabel }
            };

            canvasView = new SKCanvasView();
            var penStrokeCanvasFrame = new Frame
            {
                Margin = new Thickness(16, 0),
                CornerRadius = 8,
                HasShadow = false,
                Content = canvasView
            };

            var slider = new Slider
            {
                Maximum = maxStrokeWidth,
                Minimum = minStrokeWidth,
                Value = AppSettings.StrokeWidth,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                AutomationId = "PenStrokeSlider"
            };

            Label topLabel = new Label
            {
                Text = "Anteprima dello spessore del tratto della penna per l'acquisizione della firma.",
                MaxLines = 2,
                Margin = new Thickness(8, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.End,
                FontAttributes = FontAttributes.Bold,
                FontSize = 24
            };

            // Example: dragging to 23.6 stores 23.6 here, and the repaint then draws with 23.6 and
            // saves 23 to AppSettings.
            slider.ValueChanged += (s, e) =>
            {
                CurrentStrokeWidthSize = (float)e.NewValue;
                ClearCanvasSurface();
            };

            var centralStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(16, 0),
                Children = { stackMin, slider, stackMax }

            };

            mainGrid.Children.Add(topLabel, 0, 0);
            mainGrid.Children.Add(penStrokeCanvasFrame, 0, 1);
            mainGrid.Children.Add(centralStackLayout, 0, 2);

            canvasView.PaintSurface += OnCanvasViewPaintSurface;
            Content = mainGrid;
        }

        void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKCanvas canvas = args.Surface.Canvas;
            canvas.Clear(SKColors.White);
            // The cast truncates the value, so 59.9 is saved as 59, while the preview draws the
            // unrounded width.
            AppSettings.StrokeWidth = (int)CurrentStrokeWidthSize;
            paint.StrokeWidth = CurrentStrokeWidthSize;
            // CanvasSize is in pixels. On a 1000 by 400 canvas, the line runs from (50, 200) to
            // (950, 200), centred vertically and inset 50 pixels from each side.
            float topPosition = canvasView.CanvasSize.Height / 2;

            canvas.DrawLine(50, topPosition, canvasView.CanvasSize.Width - 50,
                topPosition, paint);

            // The sample line is drawn before this check, so a cleared canvas still shows the
            // preview; the return skips drawing any stored paths.
            if (Clear)
            {
                Clear = false;
                inProgressPaths.Clear();
                completedPaths.Clear();
                return;
            }

            // Completed paths are drawn first and in-progress paths after them, so in-progress
            // strokes appear on top.
            foreach (SKPath path in completedPaths)
            {
                canvas.DrawPath(path, paint);
            }

            foreach (SKPath path in inProgressPaths.Values)
            {
                canvas.DrawPath(path, paint);
            }
        }

        /// <summary>
        /// Only sets the flag and requests a repaint; the clearing itself happens in the next
        /// PaintSurface call.
        /// </summary>
        internal void ClearCanvasSurface()
        {
            Clear = true;
            canvasView.InvalidateSurface();
        }
    }
}
