/*
 * Enumerates QR code kinds with explicit values zero through five, Unknown last.
 */
namespace FenneMex.Util.QrCode
{
    public enum EQrCodeType
    {
        Aula = 0,
        Video = 1,
        Vr = 2,
        WebView = 3,
        Auth = 4,
        Unknown = 5,
    }
}
