/*
 * Checks single Reservation behaviour. A module number gives its description. Only a slot next to
 * another with the same candidate, vehicle, instructor, done state and module joins it. A joined
 * lesson or a free drive turns into a schedule appointment.
 */
using System.Collections.Generic;
using FenneMex.Models;
using Xunit;
using static FenneMex.Tests.ReservationCacheTests;

namespace FenneMex.Tests
{
    public class ReservationTests
    {
        [Fact]
        public void ObligatoryModulesAreDescribedByTheirNumber()
        {
            // Each number is assigned in turn to one slot and described. The same text can appear
            // under different letters, as 3 and 8 both do.
            var reservation = Slot(1, 10);
            var described = new List<string>();
            foreach (long module in new long[] { 0, 1, 3, 4, 8 })
            {
                reservation.ObligatoryId = module;
                described.Add(reservation.GetObligatoryDescription());
            }

            Assert.Equal(new[]
            {
                "-",
                "Mod. A: Guida in condizioni di visione notturna",
                "Mod. C: Guida su autostrade o su strade extraurbane",
                "Mod. A: Uso del veicolo",
                "Mod. E: Guida su autostrade o su strade extraurbane",
            }, described);
        }

        [Fact]
        public void OnlyAdjacentSlotsOfTheSameCandidateVehicleInstructorStateAndModuleJoin()
        {
            // Each case goes into a new cache after Slot(1, 10), which covers 10:00-11:00. Joined
            // means both ids are found at the same index. Only an 11:00 start with candidate 501,
            // vehicle 2, instructor 1, not-done false and module 0 joins. A 30-minute gap or
            // overlap does not, and neither does a change to any of those values.
            var others = new Dictionary<string, Reservation>
            {
                ["same lesson"] = Slot(2, 11),
                ["a gap"] = Slot(2, 11.5),
                ["overlapping"] = Slot(2, 10.5),
                ["other candidate"] = Slot(2, 11, candidate: 502),
                ["other vehicle"] = Slot(2, 11, vehicle: 3),
                ["other instructor"] = new Reservation(2, Slot(2, 11).StartTime, "", 1, 60, false, 501, 4, 2, ""),
                ["not done"] = new Reservation(2, Slot(2, 11).StartTime, "", 1, 60, true, 501, 1, 2, ""),
                ["other module"] = Slot(2, 11),
            };
            // The module is set after the slot is built but before it is added to the cache, so it
            // is in place when joining is decided.
            others["other module"].ObligatoryId = 1;

            var joined = new Dictionary<string, bool>();
            foreach (var other in others)
            {
                var cache = new SCacheReservations();
                cache.AddReservationToCache(Slot(1, 10));
                cache.AddReservationToCache(other.Value);
                joined[other.Key] = cache.GetIndexReservationById(other.Value.Id) == cache.GetIndexReservationById(Slot(1, 10).Id);
            }

            Assert.Equal(new[] { "same lesson" }, new List<string>(joined.Keys).FindAll(k => joined[k]));
        }

        [Fact]
        public void TheScheduleAppointmentSpansTheLessonAndNamesTheCandidateOrTheFreeDrive()
        {
            var cache = new SCacheReservations();
            // Slots 1 and 2, at 9 and 10, join into a 9-11 lesson. Its notes begin with the first
            // slot's note.
            cache.AddReservationToCache(Slot(1, 9, note: "parcheggio"));
            cache.AddReservationToCache(Slot(2, 10));
            Reservation lesson = cache.GetReservationById(Slot(1, 9).Id);
            // Candidate 0 with oggetto "Guida libera" is a free drive lasting 45 minutes.
            var freeDrive = new Reservation(3, Slot(3, 15).StartTime, "", 1, 45, false, 0, 1, 2, "Guida libera");

            CustomScheduleAppointment appointment = lesson.AsScheduleAppointment("Rossi Anna", 4);
            CustomScheduleAppointment free = freeDrive.AsScheduleAppointment("Rossi Anna", -1);

            // The appointment spans the whole joined lesson, two hours. The given vehicle value
            // goes to PngVehicleId and the reservation id to RecurrenceId. ResourceIds holds
            // instructor 1.
            Assert.Equal(new object[] { "Rossi Anna", lesson.StartTime, lesson.StartTime.AddHours(2), 501, 4, lesson.Notes, lesson.Id },
                new object[] { appointment.Subject, appointment.StartTime, appointment.EndTime, appointment.DravofenCandidateId, appointment.PngVehicleId, appointment.Notes, appointment.RecurrenceId });
            Assert.Equal(new object[] { 1 }, appointment.ResourceIds);
            Assert.StartsWith("parcheggio", appointment.Notes);
            // For the free drive, the oggetto text replaces the given name as the subject, and the
            // end is the start plus its 45 minutes.
            Assert.Equal("Guida libera", free.Subject);
            Assert.Equal(freeDrive.StartTime.AddMinutes(45), free.EndTime);
        }
    }
}
