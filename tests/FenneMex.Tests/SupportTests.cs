/*
 * Boots the app on a cloud holding two services and four approved reports, signs in and checks the
 * menu. It then fires a notification and reads the support page to confirm that the reports appear
 * newest first and that service flags map by position. Report keys a to d do not follow date
 * order, so the order on screen can only come from insertion times.
 */
using System;
using System.Globalization;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FenneMex.Tests
{
    public class SupportTests
    {
        /// <summary>
        /// Formats a UTC time shifted by giorni days in the invariant dd/MM/yyyy HH:mm:ss form the
        /// reports use, so negative values date a report in the past.
        /// </summary>
        static string Orario(int giorni) =>
            DateTime.UtcNow.AddDays(giorni).ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

        static JObject Segnalazione(string titolo, int stato, int inserita, string servizi) => new JObject
        {
            ["titolo"] = titolo, ["descrizione"] = "x", ["stato"] = stato,
            ["orario_utc_inserimento"] = Orario(inserita), ["servizi_coinvolti"] = servizi
        };

        [Fact]
        public void NotificationOpensTheServicesStatusWithTheReportsNewestFirst()
        {
            // The top-level key names the database, and the whole object is handed to Harness.Boot
            // as JSON text.
            var cloud = new JObject
            {
                ["https://support-database.example"] = new JObject
                {
                    ["servizi"] = new JObject { ["lista"] = new JObject { ["0"] = "Agenda", ["1"] = "Autenticazione" } },
                    ["segnalazioni"] = new JObject
                    {
                        ["approvate"] = new JObject
                        {
                            ["a"] = Segnalazione("Guasto di ieri", 3, -1, "01"),
                            ["b"] = Segnalazione("Avviso di tre giorni fa", 1, -3, "10"),
                            ["c"] = Segnalazione("Rallentamento di due giorni fa", 2, -2, "11"),
                            // One flag more than the services listed.
                            ["d"] = Segnalazione("Manutenzione di quattro giorni fa", 1, -4, "011")
                        }
                    }
                }
            };
            using (var phone = Harness.Boot(cloud.ToString()))
            {
                Harness.SignIn(phone);
                // The services row of the menu is hidden.
                Assert.DoesNotContain("Servizi DRAVOFEN", phone.Send("tap " + phone.Find("[HamburgerButton]")));
                phone.Send("tap " + phone.Find("outside the drawer"));
                string screen = phone.Send("notify");

                Assert.Contains("--- page DravofenSupportPage", screen);
                int ieri = screen.IndexOf("Guasto di ieri"), dueGiorni = screen.IndexOf("Rallentamento di due giorni fa"),
                    treGiorni = screen.IndexOf("Avviso di tre giorni fa"), quattroGiorni = screen.IndexOf("Manutenzione di quattro giorni fa");
                // The check ieri > 0 also proves the first title was found; the screen dump serves
                // as the failure message.
                Assert.True(ieri > 0 && ieri < dueGiorni && dueGiorni < treGiorni && treGiorni < quattroGiorni, screen);
                // Searching only from the oldest report on, flags "011" against two services give
                // just Autenticazione, since the third flag has no service.
                Assert.Contains("<div class='scrolling-wrapper'><div class='card'>Autenticazione</div></div>", screen.Substring(quattroGiorni));
            }
        }
    }
}
