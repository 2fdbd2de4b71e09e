/*
 * Shared color values: Xamarin.Forms Colors parsed from hex once when the class initializes, and
 * raw hex strings for places that need text. All fields are static and not readonly, so any code
 * can reassign them app-wide.
 */
using Xamarin.Forms;

namespace FenneMex.Utils
{
    public class SColor
    {
        public static Color BlueDravofenColor = Color.FromHex("#004E90");
        /// <summary>
        /// Color is a struct, so this copies the value at initialization; reassigning
        /// BlueDravofenColor later does not change it.
        /// </summary>
        public static Color NavigationBarColor = BlueDravofenColor;
        public static Color CloudColor = Color.FromHex("#bbdcf8");
        public static Color Black = Color.FromHex("#000000");
        public static Color AvatarBorder = Color.FromHex("#9E9E9E");
        public static Color SuperDarkGrey = Color.FromHex("#363636");
        public static Color White = Color.FromHex("#FFFFFF");
        public static Color LightGrey = Color.FromHex("#EBECF0");
        public static Color DrawerItemColor = Color.FromHex("#666666");
        public static Color DroidAniBackgroundColor = Color.FromHex("#394f59");
        public static Color DarkMaterial = Color.FromHex("#263238");

    }

    /// <summary>
    /// Keeps the colors as hex strings, one for each report state, for callers that need text
    /// instead of a Color.
    /// </summary>
    public class SColorString
    {
        public static string SegnalazioneAttenzione = "#FED330";
        public static string SegnalazioneProblema = "#EB3B5A";
        public static string SegnalazioneRisolto = "#20BF6B";
        public static string SegnalazioneInformazione = "#45AAF2";
    }
}
