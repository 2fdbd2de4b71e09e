/*
 * Checks ParserJson's readers. Missing keys read as empty values. Dates are read from Unix
 * seconds, from UTC day-first text or from day-first dates, and bad dates read as default.
 * Children are listed in document order, each with its key.
 */
using System;
using System.Linq;
using FenneMex.Utils;
using Xunit;

namespace FenneMex.Tests
{
    public class ParserJsonTests
    {
        [Fact]
        public void MissingKeysReadAsEmptyValues()
        {
            var json = new ParserJson("{ \"nome\": \"Anna\" }");

            // A missing key reads as "", 0L (integers come back as long) and false.
            // GetDateTimeValue gives Unix second 0 as local time, while the two text date readers
            // give default(DateTime).
            Assert.Equal(new object[] { "", 0L, false, DateTimeOffset.FromUnixTimeSeconds(0).LocalDateTime, default(DateTime), default(DateTime), false },
                new object[] { json.GetStringValue("x"), json.GetIntValue("x"), json.GetBoolValue("x"), json.GetDateTimeValue("x"),
                    json.GetDateTimeStringValue("x"), json.GetDateValue("x"), json.Child("x").Exists() });
            Assert.True(json.ChildExist("nome"));
            Assert.False(json.ChildExist("x"));
        }

        [Fact]
        public void DatesReadAsUnixSecondsUtcTextOrDayFirstDatesAndBadOnesAsDefault()
        {
            var lesson = new DateTime(2026, 3, 5, 9, 30, 0);
            // orario is built from a local time in Unix seconds and reads back as that same local
            // time. inserita is read as UTC and converted to local. rosa shows that single-digit
            // day and month are accepted. An ISO date, 31 February, month 13, and a second count
            // beyond DateTimeOffset's range all read as default.
            var json = new ParserJson("{ \"orario\": " + new DateTimeOffset(lesson).ToUnixTimeSeconds() + ", \"inserita\": \"05/03/2026 08:30:00\","
                + " \"rosa\": \"5/3/2026\", \"iso\": \"2026-03-05\", \"giorno\": \"31/02/2026 10:00:00\", \"mese\": \"5/13/2026\", \"enorme\": 99999999999999 }");

            Assert.Equal(lesson, json.GetDateTimeValue("orario"));
            DateTime inserted = json.GetDateTimeStringValue("inserita");
            Assert.Equal(new DateTime(2026, 3, 5, 8, 30, 0, DateTimeKind.Utc).ToLocalTime(), inserted);
            Assert.Equal(DateTimeKind.Local, inserted.Kind);
            Assert.Equal(new DateTime(2026, 3, 5), json.GetDateValue("rosa").Date);
            Assert.Equal(new[] { default(DateTime), default(DateTime), default(DateTime), default(DateTime), default(DateTime) },
                new[] { json.GetDateTimeStringValue("iso"), json.GetDateTimeStringValue("giorno"), json.GetDateValue("iso"), json.GetDateValue("mese"), json.GetDateTimeValue("enorme") });
        }

        [Fact]
        public void ChildrenComeInOrderEachWithItsKeyAndValue()
        {
            var json = new ParserJson("{ \"10\": { \"nome\": \"Anna\" }, \"2\": { \"nome\": \"Bruno\" } }");

            // Each child's First() is the keyed value. The keys stay in document order, so "10"
            // comes before "2" rather than in numeric order.
            var values = json.GetChildren().Select(child => child.First()).ToList();

            Assert.Equal(new[] { "10", "2" }, values.Select(v => v.GetKey()));
            Assert.Equal(new[] { "Anna", "Bruno" }, values.Select(v => v.GetStringValue("nome")));
            Assert.Equal("Bruno", json.Child("2").GetStringValue("nome"));
            Assert.Empty(new ParserJson("{}").GetChildren());
            // An empty string gives a node that does not exist.
            Assert.False(new ParserJson("").Exists());
        }
    }
}
