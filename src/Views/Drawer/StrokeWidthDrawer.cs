/*
 * Configures a bottom navigation drawer for choosing the pen stroke width. The drawer is half the
 * screen tall and as wide as the screen. Its header shows a pen icon and a title. Its content grid
 * stacks a caption, a SkiaSharp canvas preview, and a slider from 6 to 60 with min and max icons
 * on either side. Moving the slider stores the new width and calls ClearCanvasSurface, which sets
 * Clear and invalidates the canvas. The paint handler then saves the width into
 * SettingsService.AppSettings.StrokeWidth and draws a sample line at that width. The setting is
 * therefore written only when the canvas repaints, not in the slider event itself.
 */
using FenneMex.Utils;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Syncfusion.SfNavigationDrawer.XForms;
using System.Collections.Generic;
using Xamarin.Forms;

namespace FenneMex.Views.Drawer
{
    public class StrokeWidthDrawer : DrawerSettings
    {
        /// <summary>
        /// Consumed by the next paint: ClearCanvasSurface sets it to true, and the paint handler
        /// resets it to false after emptying both path collections.
        /// </summary>
        public bool Clear;
        /// <summary>
        /// Assigned inside ContentLayout, which the constructor calls, so it is set once
        /// construction finishes.
        /// </summary>
        public SKCanvasView canvasView;
        /// <summary>
        /// Drawn after completedPaths on every paint, and emptied together with it when Clear is
        /// set.
        /// </summary>
        Dictionary<long, SKPath> inProgressPaths = new Dictionary<long, SKPath>();
        List<SKPath> completedPaths = new List<SKPath>();

        /// <summary>
        /// These serve as the slider's bounds, so any stored width is coerced into 6..60 when it is
        /// assigned as the slider value.
        /// </summary>
        int maxStrokeWidth = 60;
        int minStrokeWidth = 6;

        /// <summary>
        /// Starts at the saved setting, so the first paint draws and saves back the stored width.
        /// </summary>
        float CurrentStrokeWidthSize = SettingsService.AppSettings.StrokeWidth;
        /// <summary>
        /// Round caps and joins; StrokeWidth is overwritten with CurrentStrokeWidthSize on every
        /// paint.
        /// </summary>
        SKPaint paint = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.Black,
            StrokeWidth = SettingsService.AppSettings.StrokeWidth,
            StrokeCap = SKStrokeCap.Round,
            StrokeJoin = SKStrokeJoin.Round
        };

        public StrokeWidthDrawer()
        {
            // For example, a display height of 800 gives a 400-unit drawer.
            DrawerHeight = (float)(App.DisplayScreenHeight / 2);
            Position = Position.Bottom;
            Transition = Transition.Reveal;
            ContentBackgroundColor = Color.LightGray;
            DrawerWidth = (float)App.DisplayScreenWidth;
            DrawerHeaderHeight = 50;
            DrawerFooterHeight = 40;
            DrawerHeaderView = HeaderView();
            // ContentLayout also creates canvasView and hooks its paint handler, so it must run
            // before any repaint is requested.
            DrawerContentView = ContentLayout();
        }

        StackLayout HeaderView() {
            StackLayout headerLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 50,
                BackgroundColor = SColor.NavigationBarColor
            };
            Label headerTitle = new Label()
            {
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "Impostazione spessore del tratto",
                FontSize = 16,
                TextColor = Color.White,
                BackgroundColor = SColor.NavigationBarColor,
            };
            var penIcon = new Image()
            {
                Margin = new Thickness(8, 0),
                HeightRequest = 38,
                WidthRequest = 38,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = SColor.NavigationBarColor,
                Source = MediaService.ResolveOSImagePath("ic_pen.png")
            };
            headerLayout.Children.Add(penIcon);
            headerLayout.Children.Add(headerTitle);
            return headerLayout;
        }

        /// <summary>
        /// The rows are Auto, Star and Auto: the caption and slider take their natural height, and
        /// the canvas fills the rest.
        /// </summary>
        Grid ContentLayout() {
            var grid = new Grid();
            var rowOne = new RowDefinition();
            rowOne.Height = GridLength.Auto;
            var rowTwo = new RowDefinition();
            rowTwo.Height = GridLength.Star;
            grid.RowDefinitions.Add(rowOne);
            // The canvas row takes the room that the title and the slider leave.
            grid.RowDefinitions.Add(rowTwo);
            // rowOne is reused, so the third row is also sized to its content.
            grid.RowDefinitions.Add(rowOne);

            var maxStrokeWidthTitle = new Label()
            {
                Text = "Spessore Massimo",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                TextColor = SColor.SuperDarkGrey
            };

            var maxStrokeWidthIcon = new Image()
            {
              BackgroundColor = Color.Transparent,
              WidthRequest = 40,
              Aspect = Aspect.AspectFit,
              Source = "ic_increase_font.png"
            };

            var minStrokeWidthTitle = new Label()
            {
                Text = "Spessore minimo",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                TextColor = SColor.SuperDarkGrey
            };

            var minStrokeWidthIcon = new Image()
            {
                BackgroundColor = Color.Transparent,
                WidthRequest = 40,
                Aspect = Aspect.AspectFit,
                Source = "ic_decrease_font.png"
            };

            StackLayout maxStrokeWidthIndicator = new StackLayout(){
                Children = {
                    maxStrokeWidthIcon,
                    maxStrokeWidthTitle
                }
            };
            StackLayout minStrokeWidthIndicator = new StackLayout()
            {
                Children = {
                    minStrokeWidthIcon,
                    minStrokeWidthTitle
                }
            };

            canvasView = new SKCanvasView();
            var penCanvas = new Frame()
            {
                Margin = new Thickness(16, 0),
                CornerRadius = 8,
                HasShadow = false,
                Content = canvasView
            };

            var exampleTitle = new Label()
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

            // Maximum is assigned before Minimum because Xamarin.Forms rejects a Minimum that is
            // not below the current Maximum, whose default is 1.
            var slider = new Slider()
            {
                Maximum = maxStrokeWidth,
                Minimum = minStrokeWidth,
                Value = SettingsService.AppSettings.StrokeWidth,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // A move to 12.7, for example, sets CurrentStrokeWidthSize to 12.7 and schedules a
            // clearing repaint.
            slider.ValueChanged += (s, e) => {
                CurrentStrokeWidthSize = (float)e.NewValue;
                ClearCanvasSurface();
            };
            var penIndicator = new StackLayout() { 
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(16, 0)
            };

            penIndicator.Children.Add(minStrokeWidthIndicator);
            penIndicator.Children.Add(slider);
            penIndicator.Children.Add(maxStrokeWidthIndicator);

            // All three views go in column 0, in rows 0, 1 and 2.
            grid.Children.Add(exampleTitle, 0, 0);
            grid.Children.Add(penCanvas, 0, 1);
            grid.Children.Add(penIndicator, 0, 2);

            // The handler is attached only after canvasView exists; each later InvalidateSurface
            // call runs it.
            canvasView.PaintSurface += OnCanvasViewPaintSurface;
            return grid;
        }

        void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKCanvas canvas = args.Surface.Canvas;
            // Each repaint starts from white, so a line drawn at the previous width does not
            // linger.
            canvas.Clear(SKColors.White);

            // The cast truncates, so a width of 12.7 is saved as 12 while the preview line is
            // drawn at 12.7.
            SettingsService.AppSettings.StrokeWidth = (int) CurrentStrokeWidthSize;
            paint.StrokeWidth = CurrentStrokeWidthSize;

            // Canvas sizes are in pixels. On a 1000 by 300 canvas, the line runs from (50,150) to
            // (950,150).
            var offsetX = 50;
            float heightMiddlePoint = canvasView.CanvasSize.Height / 2;
            canvas.DrawLine(offsetX, heightMiddlePoint, canvasView.CanvasSize.Width- offsetX, heightMiddlePoint, paint);
            
            // After clearing, the handler returns before drawing any paths, so the cleared frame
            // shows only the sample line; resetting the flag lets the next paint draw paths again.
            if (Clear)
            {
                Clear = false;
                inProgressPaths.Clear();
                completedPaths.Clear();
                return;
            }
            // Draw the completed paths
            foreach (SKPath path in completedPaths)
            {
                canvas.DrawPath(path, paint);
            }

            // Draw the in-progress paths
            foreach (SKPath path in inProgressPaths.Values)
            {
                canvas.DrawPath(path, paint);
            }
            
        }

        /// <summary>
        /// Setting the flag before invalidating ensures that the paint it schedules is the one that
        /// clears.
        /// </summary>
        internal void ClearCanvasSurface()
        {
            Clear = true;
            canvasView.InvalidateSurface();
        }
    }
}
