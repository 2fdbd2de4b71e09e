/*
 * Checks SCacheReservations. Adjacent slots of the same lesson join into one Reservation that
 * spans them, and the list stays in start order. Lookups find a slot by its id, giving its lesson
 * or its list index. Removing a slot trims or splits its lesson, and editing one either replaces
 * it or splits it out. The cache window covers whole weeks and widens to take in bookings outside
 * it.
 */
using System;
using System.Linq;
using FenneMex.Models;
using FenneMex.Utils;
using Xunit;

namespace FenneMex.Tests
{
    public class ReservationCacheTests
    {
        /// <summary>
        /// Tomorrow lies inside the default window, which runs to at least seven days ahead, as the
        /// last test checks.
        /// </summary>
        static readonly DateTime Day = DateTime.Today.AddDays(1);

        // A 60-minute slot of candidate 501's lesson with instructor 1, unless told otherwise.
        internal static Reservation Slot(int id, double hour, int candidate = 501, int vehicle = 2, string note = "") =>
            new Reservation(id, Day.AddHours(hour), note, 1, 60, false, candidate, 1, vehicle, "");

        /// <summary>
        /// IdReservation pairs a start time with a booking id.
        /// </summary>
        static IdReservation Key(int id, double hour) => new IdReservation(Day.AddHours(hour), id);

        /// <summary>
        /// Every id is looked up with the day's midnight as its time, so these checks rely on the
        /// index lookup matching on the id. An id that is not found gives -1.
        /// </summary>
        static int[] Positions(SCacheReservations cache, params int[] ids) =>
            ids.Select(id => cache.GetIndexReservationById(new IdReservation(Day, id))).ToArray();

        [Fact]
        public void AddedSlotsJoinTheirPreviousAndNextAndTheRestKeepStartOrder()
        {
            // Trace: 13 alone covers 11-12, then 12 joins it to make 10-12, and 15 sits apart at
            // 13-14. Then 14 bridges the gap to make 10-14, and 16 extends it to 10-15, which is 5
            // slots or 300 minutes. The other candidates' slots sit at 9, 12 and 18, and sort by
            // start as 20, the lesson (starting at 10), 22, then 21.
            var cache = new SCacheReservations();
            cache.AddReservationToCache(Slot(13, 11));
            cache.AddReservationToCache(Slot(12, 10));                 // joins the next (11:00)
            cache.AddReservationToCache(Slot(15, 13));                 // a gap: apart
            cache.AddReservationToCache(Slot(14, 12));                 // joins previous and next: 10-14
            cache.AddReservationToCache(Slot(16, 14));                 // joins the previous: 10-15
            cache.AddReservationToCache(Slot(20, 9, candidate: 502));  // goes first
            cache.AddReservationToCache(Slot(21, 18, candidate: 503)); // goes last
            cache.AddReservationToCache(Slot(22, 12, candidate: 504)); // goes between

            Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 2, 3 }, Positions(cache, 20, 12, 13, 14, 15, 16, 22, 21));
            Reservation lesson = cache.GetReservationById(Key(14, 12));
            Assert.Equal(Day.AddHours(10), lesson.StartTime);
            Assert.Equal(300, lesson.Duration);
        }

        [Fact]
        public void RemovingTheFirstLastOrAMiddleSlotTrimsOrSplitsTheLesson()
        {
            // Five slots, ids 1 to 5, start at 9 to 13 and join into one lesson. Candidate 502's
            // slot at 15 stays on its own.
            var cache = new SCacheReservations();
            for (int id = 1; id <= 5; id++)
            {
                cache.AddReservationToCache(Slot(id, 8 + id));         // 9:00 to 14:00
            }
            cache.AddReservationToCache(Slot(9, 15, candidate: 502));

            // Removing the first slot moves the start to 10:00, and removing the last moves the
            // end to 13:00. A removed id is no longer found.
            Assert.True(cache.RemoveReservation(Key(1, 9)));
            Assert.True(cache.RemoveReservation(Key(5, 13)));
            Assert.Null(cache.GetReservationById(Key(1, 9)));
            Assert.Equal(Day.AddHours(10), cache.GetReservationById(Key(3, 11)).StartTime);
            Assert.Equal(Day.AddHours(13), cache.GetReservationById(Key(3, 11)).EndTime);

            // Removing the middle slot 3 splits the lesson into 2 (10-11) and 4 (12-13), which
            // take indexes 0 and 1, with slot 9 after them.
            Assert.True(cache.RemoveReservation(Key(3, 11)));
            Assert.Equal(new[] { 0, -1, 1, 2 }, Positions(cache, 2, 3, 4, 9));
            Assert.Equal(Day.AddHours(11), cache.GetReservationById(Key(2, 10)).EndTime);
            Assert.Equal(Day.AddHours(12), cache.GetReservationById(Key(4, 12)).StartTime);

            Assert.True(cache.RemoveReservation(Key(9, 15)));
            // A second removal of the same id finds nothing and returns false.
            Assert.False(cache.RemoveReservation(Key(9, 15)));
            Assert.Equal(-1, cache.GetIndexReservationById(Key(9, 15)));
        }

        [Fact]
        public void EditingASingleBookingReplacesItAndEditingAJoinedOneKeepsOrSplitsTheLesson()
        {
            // Slot 7 is candidate 502's at 16:00. Ids 1 to 3 join into a 9-12 lesson that sorts
            // before it.
            var cache = new SCacheReservations();
            cache.AddReservationToCache(Slot(7, 16, candidate: 502));
            for (int id = 1; id <= 3; id++)
            {
                cache.AddReservationToCache(Slot(id, 8 + id));         // 9:00 to 12:00
            }

            // The single booking moved an hour later.
            Assert.True(cache.EditReservationToCache(cache.GetIndexReservationById(Key(7, 16)), Slot(7, 17, candidate: 502)));
            Assert.Equal(Day.AddHours(17), cache.GetReservationById(Key(7, 17)).StartTime);

            // Same lesson, new note: the lesson stays whole.
            Assert.True(cache.EditReservationToCache(cache.GetIndexReservationById(Key(2, 10)), Slot(2, 10, note: "pioggia")));
            Assert.Equal(180, cache.GetReservationById(Key(2, 10)).Duration);
            Assert.Contains("pioggia", cache.GetReservationById(Key(1, 9)).Notes);

            // The middle slot now with another vehicle: it leaves the lesson.
            Assert.True(cache.EditReservationToCache(cache.GetIndexReservationById(Key(2, 10)), Slot(2, 10, vehicle: 3)));
            Assert.Equal(new[] { 0, 1, 2, 3 }, Positions(cache, 1, 2, 3, 7));
            Assert.Equal(60, cache.GetReservationById(Key(2, 10)).Duration);
            Assert.Equal(3, cache.GetReservationById(Key(2, 10)).VehicleId);

            // Index -1 is what a failed lookup returns, and editing at it returns false.
            Assert.False(cache.EditReservationToCache(-1, Slot(8, 20)));
        }

        [Fact]
        public void TheCacheCoversWholeWeeksFromLastWeekToNextAndWidensToTheBookingsWeeks()
        {
            // By default the window runs from last week's Monday at 00:00 to next week's Sunday at
            // 23:59:59. It is 7 to 13 days each side, depending on today's weekday.
            var cache = new SCacheReservations();
            DateTime start = cache.StartCacheDate, end = cache.EndCacheDate;

            Assert.Equal(DayOfWeek.Monday, start.DayOfWeek);
            Assert.Equal(TimeSpan.Zero, start.TimeOfDay);
            Assert.InRange((DateTime.Today - start).TotalDays, 7, 13);
            Assert.Equal(DayOfWeek.Sunday, end.DayOfWeek);
            Assert.Equal(new TimeSpan(23, 59, 59), end.TimeOfDay);
            Assert.InRange((end.Date - DateTime.Today).TotalDays, 7, 13);

            // A Wednesday four weeks earlier, and a Sunday lesson two weeks later running into Monday.
            cache.AddReservationToCache(new Reservation(1, start.AddDays(-26).AddHours(10), "", 1, 60, false, 501, 1, 2, ""));
            cache.AddReservationToCache(new Reservation(2, end.Date.AddDays(14).AddHours(23).AddMinutes(30), "", 1, 60, false, 501, 1, 2, ""));

            Assert.Equal(start.AddDays(-28), cache.StartCacheDate);
            Assert.Equal(end.AddDays(21), cache.EndCacheDate);
        }
    }
}
