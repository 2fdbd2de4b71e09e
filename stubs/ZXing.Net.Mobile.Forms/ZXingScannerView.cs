// Stands in for ZXing.Net.Mobile.Forms.ZXingScannerView (ZXing.Net.Mobile.Forms): the camera preview that reports
// decoded codes (ZXing.Result from ZXing.Net) while it is scanning and analyzing; the host is the camera.
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public delegate void ScanResultDelegate(Result result);

        public event ScanResultDelegate OnScanResult;

        public static readonly BindableProperty IsScanningProperty =
            BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false);

        public static readonly BindableProperty IsAnalyzingProperty =
            BindableProperty.Create(nameof(IsAnalyzing), typeof(bool), typeof(ZXingScannerView), true);

        public bool IsScanning
        {
            get { return (bool)GetValue(IsScanningProperty); }
            set { SetValue(IsScanningProperty, value); }
        }

        public bool IsAnalyzing
        {
            get { return (bool)GetValue(IsAnalyzingProperty); }
            set { SetValue(IsAnalyzingProperty, value); }
        }

        /// <summary>host side: the camera decoded a code. It reaches OnScanResult only while the view is scanning
        /// and analyzing, as the real scanner reports nothing otherwise.</summary>
        public void RaiseScanResult(Result result)
        {
            if (IsScanning && IsAnalyzing)
            {
                OnScanResult?.Invoke(result);
            }
        }
    }
}
