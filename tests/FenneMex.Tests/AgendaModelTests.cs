/*
 * Checks that two back-to-back 60-minute bookings with the same candidate, instructor and vehicle
 * are built into one 120-minute lesson.
 */
using System;
using FenneMex.Models;
using FenneMex.SettingsService;
using FenneMex.Utils;
using Xunit;

namespace FenneMex.Tests
{
    public class AgendaModelTests
    {
        static long Unix(DateTime local) => new DateTimeOffset(local).ToUnixTimeSeconds();

        [Fact]
        public void BookingsFromJsonJoinConsecutiveSlotsOfTheSameLesson()
        {
            var start = new DateTime(2026, 12, 14, 9, 0, 0);
            string slot = "\"durata\": 60, \"id_dravofen_candidato\": 501, \"id_istr\": 1, \"id_vei\": 2";
            var json = new ParserJson("{ \"101\": { \"orario\": " + Unix(start) + ", " + slot + " },"
                + " \"102\": { \"orario\": " + Unix(start.AddHours(1)) + ", " + slot + " } }");
            var agenda = new Agenda(null, new LocalSettingsService());

            agenda.BuildAgendaFromJson(json);

            // Looking up the second slot (id 102 at 10:00) still yields a lesson that starts at
            // 09:00 and lasts 120 minutes, so the later slot is not kept as a lesson of its own.
            Reservation lesson = agenda.sCacheReservations.GetReservationById(new IdReservation(start.AddHours(1), 102));
            Assert.Equal(120, lesson.Duration);
            Assert.Equal(start, lesson.StartTime);
        }
    }
}
