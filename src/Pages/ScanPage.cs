/*
 * Shows a ZXing camera scanner with a SkiaSharp canvas stacked on top, which draws four corner
 * brackets as a framing guide. The view model owns the scanning state. OnAppearing enables
 * scanning and attaches the scan result handler, while OnDisappearing and the back button disable
 * it; each result is passed to AnalyzeResultCommand. The view model is disposed once the page is
 * removed from its parent.
 */
using SkiaSharp;
using ZXing;
using ZXing.Net.Mobile.Forms;
using Xamarin.Forms;
using FenneMex.ViewModels;
using FenneMex.SettingsService;
using FenneMex.Enum;
using FenneMex.Interfaces;
using FenneMex.Pages;
using SkiaSharp.Views.Forms;

namespace FenneMex.Pages
{
    public class ScanPage : BasePage
    {
        private ZXingScannerView _scannerView;
        private SKCanvasView _skView;

        private ScanViewModel ViewModel => BindingContext as ScanViewModel;

        public ScanPage()
        {
            BindingContext = new ScanViewModel(Navigation, new LocalSettingsService());
            // nameof(Title) yields the string "Title", so the page title follows the view model's
            // Title property.
            this.SetBinding(TitleProperty, nameof(Title));

            _skView = new SKCanvasView();
            _skView.PaintSurface += OnPaintSurface;

            _scannerView = new ZXingScannerView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // IsAnalyzing and IsScanning follow the view model, so ScannerEnabled can start or
            // stop the camera without touching the view directly. The bindings are two-way, so
            // setting the view's values keeps them, and the view model follows.
            _scannerView.SetBinding(ZXingScannerView.IsAnalyzingProperty, nameof(ViewModel.IsAnalyzing), BindingMode.TwoWay);
            _scannerView.SetBinding(ZXingScannerView.IsScanningProperty, nameof(ViewModel.IsScanning), BindingMode.TwoWay);

            var grid = new Grid();
            grid.Children.Add(_scannerView);
            // Both views share the grid's single cell; the canvas, added second, is drawn over the
            // camera view.
            grid.Children.Add(_skView);

            Content = grid;
        }

        /// <summary>
        /// Draws an L-shaped bracket at each corner of a square centered on the surface, whose half
        /// side is halfSide in pixels.
        /// </summary>
        private void OnPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var centerY = e.Info.Height / 2;
            var centerX = e.Info.Width / 2;
            int halfSide;
            //Can't see the entire view so we reduce the size of the rectangle(divide it)
            if (e.Info.Height > e.Info.Width)
            {
                // The half side is the gap between the longer and the shorter side divided by 1.5,
                // then truncated. An 800 by 1000 surface gives (1000-800)/1.5 = 133, so the
                // top-left corner is at (400-133, 500-133) = (267, 367).
                halfSide = (int)((e.Info.Height - e.Info.Width) / 1.5);
            }
            else
            {
                halfSide = (int)((e.Info.Width - e.Info.Height) / 1.5);
            }
            //Multiplier for density independency
            var multiplier = e.Info.Width / e.Surface.Canvas.DeviceClipBounds.Width;
            var canvas = e.Surface.Canvas;
            canvas.Clear();
            // Translucent white, alpha 130 of 255.
            var paint = new SKPaint
            {
                IsAntialias = true,
                Style = SKPaintStyle.StrokeAndFill,
                Color = new SKColor(255, 255, 255, 130),
                StrokeWidth = multiplier * 10,
                StrokeCap = SKStrokeCap.Round,
            };

            var path = new SKPath();

            //Top Left corner
            var x = (centerX - halfSide);
            var y = (centerY - halfSide);
            // Each corner is six separate segments outlining an L whose arms are 100 units long
            // and 10 thick; the other three corners mirror this one.
            path.MoveTo(x, y);
            path.LineTo(x + 100, y);
            path.MoveTo(x + 100, y);
            path.LineTo(x + 100, y + 10);
            path.MoveTo(x + 100, y + 10);
            path.LineTo(x + 10, y + 10);
            path.MoveTo(x + 10, y + 10);
            path.LineTo(x + 10, y + 100);
            path.MoveTo(x + 10, y + 100);
            path.LineTo(x, y + 100);
            path.MoveTo(x, y + 100);
            path.LineTo(x, y);

            //Top Right corner
            var x1 = (centerX + halfSide);
            var y1 = (centerY - halfSide);
            path.MoveTo(x1, y1);
            path.LineTo(x1 - 100, y1);
            path.MoveTo(x1 - 100, y1);
            path.LineTo(x1 - 100, y1 + 10);
            path.MoveTo(x1 - 100, y1 + 10);
            path.LineTo(x1 - 10, y1 + 10);
            path.MoveTo(x1 - 10, y1 + 10);
            path.LineTo(x1 - 10, y1 + 100);
            path.MoveTo(x1 - 10, y1 + 100);
            path.LineTo(x1, y1 + 100);
            path.MoveTo(x1, y1 + 100);
            path.LineTo(x1, y1);

            //Bottom right corner
            var x2 = (centerX + halfSide);
            var y2 = (centerY + halfSide);
            path.MoveTo(x2, y2);
            path.LineTo(x2 - 100, y2);
            path.MoveTo(x2 - 100, y2);
            path.LineTo(x2 - 100, y2 - 10);
            path.MoveTo(x2 - 100, y2 - 10);
            path.LineTo(x2 - 10, y2 - 10);
            path.MoveTo(x2 - 10, y2 - 10);
            path.LineTo(x2 - 10, y2 - 100);
            path.MoveTo(x2 - 10, y2 - 100);
            path.LineTo(x2, y2 - 100);
            path.MoveTo(x2, y2 - 100);
            path.LineTo(x2, y2);

            //Bottom left corner
            var x3 = (centerX - halfSide);
            var y3 = (centerY + halfSide);
            path.MoveTo(x3, y3);
            path.LineTo(x3 + 100, y3);
            path.MoveTo(x3 + 100, y3);
            path.LineTo(x3 + 100, y3 - 10);
            path.MoveTo(x3 + 100, y3 - 10);
            path.LineTo(x3 + 10, y3 - 10);
            path.MoveTo(x3 + 10, y3 - 10);
            path.LineTo(x3 + 10, y3 - 100);
            path.MoveTo(x3 + 10, y3 - 100);
            path.LineTo(x3, y3 - 100);
            path.MoveTo(x3, y3 - 100);
            path.LineTo(x3, y3);

            canvas.DrawPath(path, paint);
            canvas.Scale(multiplier);
            path.Dispose();
            paint.Dispose();
        }

        /// <summary>
        /// Attached in OnAppearing and removed in OnDisappearing, so results arrive only while the
        /// page is visible.
        /// </summary>
        private void ScannerView_OnScanResult(Result result)
        {
            ViewModel.AnalyzeResultCommand.Execute(result);
        }

        /// <summary>
        /// Turns scanning off before the default back handling runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            ViewModel.ScannerEnabled(false);
            return base.OnBackButtonPressed();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            //This is a workaround as to reinitialize
            //the scanner view which is frozen at 1st
            //use for some reasons. Try remove next 2
            //lines and use the app to understand.
            var content = Content;
            Content = null;
            Content = content;

            // Scanning is enabled after the content reset. The handler is added on each appearance
            // and removed on each disappearance, so alternating calls leave a single subscription.
            ViewModel.ScannerEnabled(true);
            _scannerView.OnScanResult += ScannerView_OnScanResult;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.ScannerEnabled(false);
            _scannerView.OnScanResult -= ScannerView_OnScanResult;
            // Besides ScannerEnabled(false), the view's own flags are also set false here.
            _scannerView.IsAnalyzing = false;
            _scannerView.IsScanning = false;
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // The view model is created only in the constructor, so it is disposed once the page
            // leaves the navigation stack, not each time another page covers it.
            if (Parent == null)
            {
                ViewModel.Dispose();
            }
        }
    }

}
