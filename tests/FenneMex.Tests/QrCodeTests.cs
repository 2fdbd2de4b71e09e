/*
 * Checks how scanned text is split. A QR code is a type number, then ';', then the rest. A session
 * code is a cloud key followed by a major.minor version. An authentication version counts as newer
 * only when its major number is higher.
 */
using FenneMex.AuthDravofenDatabase;
using FenneMex.CloudService;
using FenneMex.Util.QrCode;
using Xunit;

namespace FenneMex.Tests
{
    public class QrCodeTests
    {
        [Fact]
        public void ACodeIsItsTypeNumberAndTheRestAfterTheFirstSeparator()
        {
            // The number before the first ';' picks the EQrCodeType, and 4 is Auth. Everything
            // after that first ';', including any further ';', is the Code.
            var auth = new SQrCode("4;a1b2c3;1.1");
            Assert.True(auth.IsValid());
            Assert.Equal(EQrCodeType.Auth, auth.Type);
            Assert.Equal("a1b2c3;1.1", auth.Code);

            var unknown = new SQrCode("42;qualcosa");
            Assert.True(unknown.IsValid());
            Assert.Equal(EQrCodeType.Unknown, unknown.Type);

            // Invalid forms: no separator, a type that is not a number, an empty rest, an empty
            // string and null. An unknown number such as 42 is still valid.
            Assert.All(new[] { "a1b2c3", "x;a1b2c3", "4;", "", null }, text => Assert.False(new SQrCode(text).IsValid()));
        }

        [Fact]
        public void ASessionCodeIsACloudKeyAndAMajorMinorVersion()
        {
            // The key comes before ';' and the version after it, parsed as major and minor.
            var code = new CodiceSessione("a1b2c3;2.5");
            Assert.True(code.IsValid());
            Assert.Equal("a1b2c3", code.IdSessione);
            Assert.Equal(new[] { 2, 5 }, new[] { code.VersioneAuth.Major, code.VersioneAuth.Minor });

            // Invalid forms: a missing version, a version with one part, a non-numeric minor, an
            // empty key, a key containing '.', '/' or '#', and a third ';' part.
            Assert.All(new[] { "a1b2c3", "a1b2c3;1", "a1b2c3;1.x", ";1.1", "a.b;1.1", "a/b;1.1", "a#b;1.1", "a1;1.1;x" },
                text => Assert.False(new CodiceSessione(text).IsValid()));
        }

        [Fact]
        public void OnlyANewerMajorVersionCountsAsNewer()
        {
            // Only the major number is compared: 2.0 is newer than 1.1, while 1.9 and 0.9 are not.
            var app = new VersioneAuthentication(1, 1);

            Assert.True(new VersioneAuthentication(2, 0).VersioneMajorMaggiore(app));
            Assert.False(new VersioneAuthentication(1, 9).VersioneMajorMaggiore(app));
            Assert.False(new VersioneAuthentication(0, 9).VersioneMajorMaggiore(app));
        }
    }
}
