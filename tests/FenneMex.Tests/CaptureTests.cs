/*
 * Runs a full data capture on a device paired with the school. The first boot signs in and sets
 * the home page to data capture in settings, and the second boot, on the same data folder, starts
 * in capture. The test writes a management session under the device's cloud GUID for a candidate
 * with a guardian and all capabilities. It then taps through consent, draws two signatures,
 * supplies a photo and sends. Last it checks what reaches dati_acquisiti and that the device is
 * marked free again.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using Xunit;

namespace FenneMex.Tests
{
    public class CaptureTests
    {
        static JToken Cloud(DeviceStandIn.Phone phone, string path)
        {
            string line = phone.Send("cloud agenda get autoscuole/AS0001/" + path).Split('\n').First(l => l.StartsWith("* "));
            return JToken.Parse(line.Substring(line.IndexOf(" = ") + 3));
        }

        [Fact]
        public void ACandidateWithGuardianIsTakenThroughAndTheDataReachThePractice()
        {
            string data = Harness.NewFolder(), foto = Path.Combine(data, "foto.jpg");
            using (var bitmap = new SKBitmap(1200, 900))
            {
                bitmap.Erase(SKColors.SkyBlue);
                File.WriteAllBytes(foto, SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Jpeg, 90).ToArray());
            }
            using (var phone = Harness.Boot(data: data))
            {
                Harness.SignIn(phone);
                foreach (string item in new[] { "HamburgerButton", "Impostazioni", "label \"Home\"", "Acquisizione Dati" })
                {
                    phone.Send("tap " + phone.Find(item));
                }
            }
            using (var phone = Harness.Boot(data: data))
            {
                phone.Send("tap " + phone.Find("button \"OK\""));
                // The device has registered itself under dispositivi, and that single key is the
                // GUID the session is written under.
                string guid = ((JObject)Cloud(phone, "dispositivi")).Properties().Single().Name;
                // The session key P77 becomes the key of the result under dati_acquisiti.
                // Capabilities 7 asks for photo, signature and GDPR, and because a guardian is
                // named, two drawings are needed.
                phone.Send("cloud agenda set autoscuole/AS0001/sessioni_gestione/" + guid
                    + " {\"P77\":{\"anagrafica\":\"Giulia Bianchi\",\"tutore\":\"Anna Bianchi\",\"capabilities\":7,\"fase\":0}}");
                phone.Send("tap " + phone.Find("AVANTI"));
                phone.Send("tap " + phone.Find("AVANTI"));
                // The consent choices are tapped by their offset from the "Do il consenso"
                // element: that element itself, then the ones 4 and 6 places after it, then
                // AVANTI. The resulting gdpr value is checked further down.
                int consenso = phone.Find("Do il consenso");
                foreach (int n in new[] { consenso, consenso + 4, consenso + 6, phone.Find("AVANTI") })
                {
                    phone.Send("tap " + n);
                }
                phone.Send("alert 1");
                // The pen's preview canvas has its own row, more than its frame's padding (40).
                var preview = Regex.Match(phone.Send("tap " + phone.Find("ic_settings_white.png")), @"canvas \d+x(\d+)");
                // Group 1 of the match is the preview canvas height. The screen text is the
                // assertion message, so a failure shows the whole page.
                Assert.True(int.Parse(preview.Groups[1].Value) > 40, phone.LastScreen);
                phone.Send("tap " + phone.Find("outside the drawer"));
                // The two drawings have different strokes, so the two stored signature images must
                // differ.
                phone.Send("draw 100,140 200,110 300,170");
                phone.Send("tap " + phone.Find("AVANTI"));
                phone.Send("draw 150,100 250,180 350,100");
                phone.Send("tap " + phone.Find("AVANTI"));
                phone.Send("photo " + foto);
                Assert.Contains("Dispositivo pronto", phone.Send("tap " + phone.Find("INVIO DATI")));

                JToken dati = Cloud(phone, "dati_acquisiti/P77");
                Assert.Equal("101", (string)dati["gdpr"]);
                Assert.NotEqual((string)dati["firma"], (string)dati["firma_tutore"]);
                // Both signatures and the photo are stored as base64 images that SkiaSharp can
                // decode.
                Assert.NotNull(SKBitmap.Decode(Convert.FromBase64String((string)dati["firma_tutore"])));
                Assert.Equal(800, SKBitmap.Decode(Convert.FromBase64String((string)dati["foto"])).Width);
                // After sending, app_libera is true, which marks the device free again.
                Assert.True((bool)Cloud(phone, "dispositivi/" + guid + "/app_libera"));

                // Leaving the capture lets the screen sleep again.
                Assert.Contains("screen kept on", phone.Send("tap " + phone.Find("ESCI")));
                Assert.DoesNotContain("screen kept on", phone.Send("alert 1"));
            }
        }
    }
}
