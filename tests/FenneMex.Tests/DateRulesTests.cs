/*
 * Checks SDateParser's week bounds, which run from Monday 00:00 to Sunday 23:59:59, and its
 * Italian day and month names in long and short form.
 */
using System;
using System.Linq;
using FenneMex.Utils;
using Xunit;
using static FenneMex.Enum.Enum;

namespace FenneMex.Tests
{
    public class DateRulesTests
    {
        [Fact]
        public void EveryDayOfAWeekBelongsToItsMondayToSunday()
        {
            // 14 December 2026 is a Monday. Each day from it to Sunday, taken at 15:00, maps back
            // to that Monday at 00:00. Each also maps to Sunday the 20th at 23:59:59, which is the
            // Monday plus seven days minus one second.
            var monday = new DateTime(2026, 12, 14);
            var days = Enumerable.Range(0, 7).Select(d => monday.AddDays(d).AddHours(15)).ToList();

            Assert.All(days, day => Assert.Equal(monday, SDateParser.GetLunediDellaData(day)));
            Assert.All(days, day => Assert.Equal(monday.AddDays(7).AddSeconds(-1), SDateParser.GetDomenicaDellaData(day)));
            // From Sunday the 20th, the previous week's Monday is 7 December. From Monday the
            // 14th, the next week ends on Sunday 27 December at 23:59:59.
            Assert.Equal(monday.AddDays(-7), SDateParser.GetLunediDellaSettimanaPrecedente(days[6]));
            Assert.Equal(monday.AddDays(14).AddSeconds(-1), SDateParser.GetDomenicaDellaSettimanaSuccessiva(days[0]));
        }

        [Fact]
        public void DaysAndMonthsHaveItalianLongAndShortNames()
        {
            // Breve gives a three-letter form such as "Lun" or "Dic", and Estesa gives the full
            // name. Months are numbered from 1.
            Assert.Equal(new[] { "Domenica", "Lun", "Sabato", "Gennaio", "Dic", "Settembre" }, new[]
            {
                SDateParser.GetGiornoDellaSettimana(ERappresentazioneData.Estesa, DayOfWeek.Sunday),
                SDateParser.GetGiornoDellaSettimana(ERappresentazioneData.Breve, DayOfWeek.Monday),
                SDateParser.GetGiornoDellaSettimana(ERappresentazioneData.Estesa, DayOfWeek.Saturday),
                SDateParser.GetNomeDelMese(ERappresentazioneData.Estesa, 1),
                SDateParser.GetNomeDelMese(ERappresentazioneData.Breve, 12),
                SDateParser.GetNomeDelMese(ERappresentazioneData.Estesa, 9),
            });
        }
    }
}
