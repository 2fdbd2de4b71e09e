namespace FenneMex.Views.Acquisizione
{
    /// <summary>
    /// Upper-case labels of the capture tab bars.
    /// </summary>
    public static class AppSettings
    {
        public static string AvantiUpperCaseTag => "AVANTI";

        public static string IndietroUpperCaseTag => "INDIETRO";
    }
}
