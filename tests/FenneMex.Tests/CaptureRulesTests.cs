/*
 * Checks two capture rules without the UI. One is the capability number read as bits: 1 is photo,
 * 2 is signature and 4 is GDPR consent. The other is the factor used to scale down large photos.
 */
using System.Linq;
using FenneMex.Utils;
using Xunit;

namespace FenneMex.Tests
{
    public class CaptureRulesTests
    {
        [Fact]
        public void CapabilitiesReadAndWriteBitsPhotoSignatureGdpr()
        {
            // Each number from 0 to 7 reads back unchanged, so the three bits together hold every
            // combination. For example, 5 is photo plus GDPR.
            var read = Enumerable.Range(0, 8).Select(n => new SCapabilities(n)).ToList();

            Assert.Equal(Enumerable.Range(0, 8), read.Select(c => c.ToNumberRepresentation()));
            Assert.Equal(new[] { 1, 3, 5, 7 }, Enumerable.Range(0, 8).Where(n => read[n].HasPhoto()));
            Assert.Equal(new[] { 2, 3, 6, 7 }, Enumerable.Range(0, 8).Where(n => read[n].HasSignature()));
            Assert.Equal(new[] { 4, 5, 6, 7 }, Enumerable.Range(0, 8).Where(n => read[n].HasGDPR()));
            Assert.Equal(7, SCapabilities.GetCapabilitiesGdprSignaturePhoto().ToNumberRepresentation());

            // Read from a small number, it still takes the higher capabilities.
            var fromPhoto = new SCapabilities(1);
            fromPhoto.AddConsensoCapabilities();
            // AddConsensoCapabilities sets the GDPR bit, so 1 (photo) becomes 1 + 4 = 5, and the
            // signature bit stays off.
            Assert.Equal(5, fromPhoto.ToNumberRepresentation());
        }

        [Fact]
        public void PhotosOverSixMegapixelsAreScaledByThreeQuartersAHalfOrAQuarter()
        {
            var images = new ImageManager();

            // 3000x2000 is exactly six megapixels and keeps factor 1. Nine, sixteen and thirty-six
            // megapixels get 0.75, 0.5 and 0.25.
            Assert.Equal(new[] { 1f, 0.75f, 0.5f, 0.25f },
                new[] { images.ScaleFactor(3000, 2000), images.ScaleFactor(3000, 3000), images.ScaleFactor(4000, 4000), images.ScaleFactor(6000, 6000) });
        }
    }
}
