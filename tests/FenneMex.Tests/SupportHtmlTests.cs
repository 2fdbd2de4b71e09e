/*
 * Puts a services list and five approved reports into the Firebase cloud, then builds
 * DravofenSupportViewModel in-process and inspects the HTML it renders. Reports appear newest
 * first, each with a background colour for its state. Each shows HTML-encoded text, one card per
 * set service flag and a resolution time in local time.
 */
using System;
using System.Linq;
using Firebase.Database;
using FenneMex.SettingsService;
using FenneMex.ViewModels;
using Xunit;

namespace FenneMex.Tests
{
    public class SupportHtmlTests
    {
        /// <summary>
        /// Builds one JSON entry keyed by day; the insertion time is "0" plus the day, so day must
        /// be one digit, and a resolution time is added only when risolta is given.
        /// </summary>
        static string Report(int day, int stato, string servizi, string titolo = "Titolo", string descrizione = "Descrizione", string risolta = null) =>
            "\"" + day + "\": { \"titolo\": \"" + titolo + "\", \"descrizione\": \"" + descrizione + "\", \"stato\": " + stato + ", \"servizi_coinvolti\": \"" + servizi + "\","
            + (risolta == null ? "" : " \"orario_utc_risoluzione\": \"" + risolta + "\",") + " \"orario_utc_inserimento\": \"0" + day + "/12/2026 08:00:00\" }";

        [Fact]
        public void ReportsShowNewestFirstInTheirStateColourWithTheirServicesAndEncodedText()
        {
            const string db = "https://support-database.example";
            FirebaseDatabase.CloudSet(db, "servizi/lista", "{ \"0\": \"Agenda\", \"1\": \"Web\", \"2\": \"App & Co\" }");
            FirebaseDatabase.CloudSet(db, "segnalazioni/approvate", "{" + string.Join(",",
                Report(1, 3, "101", "<Lento> & C.", "Rallentamenti \\\"agenda\\\""), Report(2, 4, "010", risolta: "02/12/2026 10:30:00"),
                Report(3, 1, "000"), Report(4, 2, "0"), Report(5, 0, "")) + "}");

            new LocalSettingsService().SetString(LocalSettingsService.MultisedeIdKey, "AS0001");
            DravofenSupportViewModel page = null;
            InProcess.Run(() => page = new DravofenSupportViewModel());

            // Splitting on the opening of each report div and skipping the leading text leaves one
            // string per report that starts with its colour, cut at the first quote.
            string[] reports = page.ContenutoHtml.Split(new[] { "<div class='parent' style='background-color:" }, StringSplitOptions.None).Skip(1).ToArray();
            // Newest first gives states 0, 2, 1, 4, 3, so state 0 is white, 1 #45AAF2, 2 #FED330,
            // 3 #EB3B5A and 4 #20BF6B.
            Assert.Equal(new[] { "white", "#FED330", "#45AAF2", "#20BF6B", "#EB3B5A" }, reports.Select(r => r.Substring(0, r.IndexOf('\''))));
            Assert.Contains("<h4 class='content' style='color:#EB3B5A'>Segnalata il: ", reports[4]);
            Assert.Contains("<h2 class='content'>&lt;Lento&gt; &amp; C.</h2><span class='content'>Rallentamenti &quot;agenda&quot;</span>", reports[4]);
            // Flags "101" select services 0 and 2, so Web is skipped.
            Assert.Contains("<div class='scrolling-wrapper'><div class='card'>Agenda</div><div class='card'>App &amp; Co</div></div>", reports[4]);
            Assert.Contains("Risolto il: " + new DateTime(2026, 12, 2, 10, 30, 0, DateTimeKind.Utc).ToLocalTime() + "</h4>", reports[3]);
            Assert.Contains("<div class='scrolling-wrapper'><div class='card'>Web</div></div>", reports[3]);
            Assert.Contains("<div class='scrolling-wrapper'></div>", reports[2]);
        }
    }
}
