/*
 * Builds an in-memory cloud tree for one school, boots a phone on it through the Harness, signs in
 * and opens the instructors' agenda. The four bookings check two things: adjacent slots of one
 * lesson show as a single appointment, and a free drive is titled with its own text. The test then
 * writes an office edit into the cloud and reads the agenda again. Last, it taps an appointment to
 * open its details, and from there the candidate's lesson list, where the joined lesson shows
 * again as its separate slots.
 */
using System;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FenneMex.Tests
{
    public class AgendaTests
    {
        /// <summary>
        /// Seconds since the Unix epoch for today at the given local hour. For example, ora 9 gives
        /// today at 09:00 local time, which the agenda shows as "09:00".
        /// </summary>
        static long Unix(int ora) => new DateTimeOffset(DateTime.Today.AddHours(ora)).ToUnixTimeSeconds();

        // Keys of the booking changes: milliseconds from 1 January 1900 12:00 (UTC).
        static string Modifica(DateTime utc) => ((long)(utc - new DateTime(1900, 1, 1, 12, 0, 0)).TotalMilliseconds).ToString();

        /// <summary>
        /// One 60-minute slot in the shape the cloud keeps under prenotate. Candidate 0 with a
        /// non-empty oggetto is the free-drive form used by booking 9004, and its appointment is
        /// titled with that text rather than a person's name.
        /// </summary>
        static JObject Guida(int ora, int candidato, int istruttore, int veicolo, string oggetto = "") => new JObject
        {
            ["orario"] = Unix(ora), ["note"] = "", ["durata"] = 60, ["non_fatta"] = false, ["id_obbligatoria"] = 0,
            ["id_dravofen_candidato"] = candidato, ["id_istr"] = istruttore, ["id_vei"] = veicolo, ["oggetto_guida_libera"] = oggetto
        };

        /// <summary>
        /// A name and surname record, used for both instructors and booked candidates. The agenda
        /// shows a candidate surname first, for example "Verdi Marta".
        /// </summary>
        static JObject Persona(string nome, string cognome) => new JObject { ["nome"] = nome, ["cognome"] = cognome };

        [Fact]
        public void AgendaJoinsALessonFollowsTheOfficeAndOpensItsDetails()
        {
            // Bookings 9001 and 9002 are at 09:00 and 10:00, with the same candidate, instructor 1
            // and vehicle 1, so they end back to back and join into 09:00-11:00. Booking 9003,
            // also at 10:00, has a different candidate, instructor and vehicle and stays apart.
            // The only change record is dated a week ago and has tipo_operazione 3.
            var scuola = new JObject
            {
                ["istruttori"] = new JObject { ["1"] = Persona("Paolo", "Ferri"), ["2"] = Persona("Anna", "Galli"), ["3"] = Persona("Marco", "Conti") },
                ["veicoli"] = new JObject
                {
                    ["1"] = new JObject { ["desc"] = "Fiat Panda", ["targa"] = "AB123CD" },
                    ["2"] = new JObject { ["desc"] = "Volkswagen Polo", ["targa"] = "EF456GH" }
                },
                ["candidati_prenotati"] = new JObject { ["501"] = Persona("Marta", "Verdi"), ["502"] = Persona("Sara", "Esposito") },
                ["prenotazioni"] = new JObject
                {
                    ["prenotate"] = new JObject
                    {
                        ["9001"] = Guida(9, 501, 1, 1),
                        ["9002"] = Guida(10, 501, 1, 1),
                        ["9003"] = Guida(10, 502, 2, 2),
                        ["9004"] = Guida(15, 0, 3, 2, "Prova percorso")
                    }
                },
                ["modifiche_prenotazioni"] = new JObject
                {
                    [Modifica(DateTime.UtcNow.AddDays(-7))] = new JObject { ["orario"] = Unix(0) - 7 * 86400, ["tipo_operazione"] = 3 }
                }
            };
            // The cloud file maps a database URL to its tree. AS0001 is the school the sample
            // user's sign-in stores, as LoginTests checks.
            var cloud = new JObject { ["https://agenda-database.example"] = new JObject { ["autoscuole"] = new JObject { ["AS0001"] = scuola } } };

            using (var phone = Harness.Boot(cloud.ToString()))
            {
                Harness.SignIn(phone);
                phone.Send("tap " + phone.Find("[HamburgerButton]"));
                string agenda = phone.Send("tap " + phone.Find("Agenda istruttori"));

                // The two back-to-back slots of Marta's lesson are one appointment.
                Assert.Contains("--- page AgendaPage", agenda);
                Assert.Contains("appointment 09:00-11:00 \"Verdi Marta\"", agenda);
                Assert.Contains("appointment 15:00-16:00 \"Prova percorso\"", agenda);

                // The office moves the free drive to 16:00: the open agenda follows.
                phone.Send("cloud agenda set autoscuole/AS0001/prenotazioni/prenotate/9004/orario " + Unix(16));
                agenda = phone.Send("cloud agenda set autoscuole/AS0001/modifiche_prenotazioni/" + Modifica(DateTime.UtcNow)
                    + " {\"orario\":" + Unix(16) + ",\"id_prenotazione\":9004,\"tipo_operazione\":1}");
                Assert.Contains("appointment 16:00-17:00 \"Prova percorso\"", agenda);

                // The joined appointment still opens under its 09:00-11:00 label. The candidate's
                // list opened from the details page shows it as its two 60-minute slots.
                string dettaglio = phone.Send("tap " + phone.Find("appointment 09:00-11:00"));
                Assert.Contains("--- page AppointmentDetailsPage", dettaglio);
                Assert.Contains("\"Verdi\"", dettaglio);

                string lezioni = phone.Send("tap " + phone.Find("Agenda personale del candidato"));
                Assert.Contains("--- page StatisticheGuidePage", lezioni);
                Assert.Contains("09:00 - 10:00", lezioni);
                Assert.Contains("10:00 - 11:00", lezioni);
            }
        }
    }
}
