/*
 * Encodes the session text "4;web42;1.1" as a 300x300 QR image and saves it as a PNG. On a
 * signed-in phone the test opens the scanner from the menu and scans that file. The scan must
 * return the phone to the main page and write the school id AS0001 into the cloud entry
 * authentication_request/web42. The text splits as type 4, with "web42;1.1" as the rest, following
 * the rule QrCodeTests checks.
 */
using System.IO;
using System.Runtime.InteropServices;
using SkiaSharp;
using Xunit;
using ZXing;
using ZXing.Common;

namespace FenneMex.Tests
{
    public class AuthenticatorTests
    {
        [Fact]
        public void AScannedSessionCodeSignsTheWebSessionInWithTheSchoolsCloudId()
        {
            string qr = Path.Combine(Harness.NewFolder(), "qr.png");
            var writer = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 300, Height = 300 } };
            var pixels = writer.Write("4;web42;1.1");
            // The writer's raw pixel bytes are copied into a Bgra8888 bitmap of the same width and
            // height, which SkiaSharp then encodes as PNG.
            using (var bitmap = new SKBitmap(new SKImageInfo(pixels.Width, pixels.Height, SKColorType.Bgra8888)))
            {
                Marshal.Copy(pixels.Pixels, 0, bitmap.GetPixels(), pixels.Pixels.Length);
                File.WriteAllBytes(qr, SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Png, 100).ToArray());
            }
            using (var phone = Harness.Boot())
            {
                Harness.SignIn(phone);
                phone.Send("tap " + phone.Find("HamburgerButton"));
                Assert.Contains("--- page ScanPage", phone.Send("tap " + phone.Find("DRAVOFEN Authenticator")));
                // A page opened over the scanner and closed again leaves it scanning.
                phone.Send("notify");
                Assert.Contains("camera preview (scanning)", phone.Send("back"));
                Assert.Contains("--- page MainPage", phone.Send("scan " + qr));
                Assert.Contains("{\"idweb\":\"AS0001\"}", phone.Send("cloud auth get authentication_request/web42"));
            }
        }
    }
}
