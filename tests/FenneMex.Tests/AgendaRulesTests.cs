/*
 * Checks Agenda's JSON builders for instructors, vehicles, bookables and reservation edits, each
 * on a fresh Agenda with local settings. The other tests write data with FirebaseDatabase.CloudSet
 * and drive CrossAgendaManager and view models inside InProcess.Run. Those tests first store
 * AS0001 under MultisedeIdKey, then call Authenticate with the same id before loading anything.
 * They end with Dispose and Disconnect, and assert only afterwards. Shared static state,
 * App.lastTimestamp and BaseViewModel.CurrentAgenda, is set by the tests that read it.
 */
using System;
using System.Linq;
using Firebase.Database;
using FenneMex.AgendaGuide;
using FenneMex.Interfaces;
using FenneMex.Models;
using FenneMex.SettingsService;
using FenneMex.Utils;
using FenneMex.ViewModels;
using Syncfusion.SfSchedule.XForms;
using Xunit;
using static FenneMex.Enum.Enum;

namespace FenneMex.Tests
{
    public class AgendaRulesTests
    {
        static Agenda NewAgenda() => new Agenda(null, new LocalSettingsService());

        static long Unix(DateTime local) => new DateTimeOffset(local).ToUnixTimeSeconds();

        [Fact]
        public void RebuiltInstructorsReplaceTheOldOnesAndKeepTheNotDefinedPlaceholder()
        {
            var agenda = NewAgenda();
            // A booking with id_istr 0 is read before the instructors are rebuilt.
            agenda.BuildAgendaFromJson(new ParserJson("{ \"5\": { \"orario\": " + Unix(DateTime.Today.AddHours(9)) + ", \"durata\": 60, \"id_istr\": 0 } }"));

            agenda.BuildInstructorsFromJson(new ParserJson("{ \"3\": { \"nome\": \"Mario\", \"cognome\": \"Rossi\", \"indice_png\": 2 }, \"7\": { \"nome\": \"Luca\", \"cognome\": \"Neri\" } }"));
            agenda.BuildInstructorsFromJson(new ParserJson("{ \"3\": { \"nome\": \"Mario\", \"cognome\": \"Rossi\", \"indice_png\": 2 }, \"9\": { \"nome\": \"Sara\", \"cognome\": \"Blu\" } }"));

            // Instructor 7 from the first rebuild is gone and 9 is added, while key 0 stays first.
            Assert.Equal(new[] { 0, 3, 9 }, agenda.Instructors.Keys);
            Assert.Equal(new[] { "Non Definito", "Rossi Mario", "Blu Sara" }, agenda.Instructors.Values.Select(i => i.SurnameName));
            // An instructor without indice_png gets -1, as does the placeholder.
            Assert.Equal(new[] { -1, 2, -1 }, agenda.Instructors.Values.Select(i => i.IndicePng));
            // Key 0 is in Instructors, yet the lookup by id gives null for it, as for the removed
            // 7.
            Assert.Null(agenda.GetInstructorById(0));
            Assert.Null(agenda.GetInstructorById(7));

            var fresh = NewAgenda();
            fresh.BuildInstructorsFromJson(new ParserJson("{ \"3\": { \"nome\": \"Mario\", \"cognome\": \"Rossi\" } }"));
            // Unlike the first agenda, which read a booking with id_istr 0 first, a fresh one gets
            // no key 0 from the same kind of rebuild.
            Assert.Equal(new[] { 3 }, fresh.Instructors.Keys);
        }

        [Fact]
        public void RebuiltVehiclesStartWithTheUnassignedOneAndDescribeThemselvesByTheirParts()
        {
            var agenda = NewAgenda();
            agenda.BuildVehiclesFromJson(new ParserJson("{ \"1\": { \"desc\": \"Vecchia\" } }"));

            agenda.BuildVehiclesFromJson(new ParserJson("{ \"4\": { \"desc\": \"Fiat Panda\", \"targa\": \"AB123CD\", \"indice_png\": 1 },"
                + " \"5\": { \"desc\": \"Moto\" }, \"6\": { \"targa\": \"EF456GH\" }, \"8\": { } }"));

            // Vehicle 1 from the earlier build is dropped, and 0 comes first even though the JSON
            // has no such key.
            Assert.Equal(new[] { 0, 4, 5, 6, 8 }, agenda.Vehicles.Keys);
            // The description joins desc and targa with " - " and drops a missing part: 4 gives
            // "Fiat Panda - AB123CD", 5 only "Moto", 6 only "EF456GH", and 8, with neither part,
            // "Non assegnato".
            Assert.Equal(new[] { "Non assegnato - -", "Fiat Panda - AB123CD", "Moto", "EF456GH", "Non assegnato" },
                agenda.Vehicles.Values.Select(v => v.GetFullDescription()));
            Assert.Equal(new[] { -1, 1, -1, -1, -1 }, agenda.Vehicles.Values.Select(v => v.IndicePng));
        }

        [Fact]
        public void ABookableThatCannotBeReadIsSkippedAndTheOthersLoad()
        {
            var agenda = NewAgenda();

            agenda.BuildBookablesFromJson(new ParserJson("{ \"1\": { \"nome\": \"Anna\", \"cognome\": \"Verdi\", \"tipo_agenda\": 1, \"scadenza_foglio_rosa\": \"5/3/2027\" },"
                + " \"2\": { \"nome\": \"Bruno\", \"tipo_agenda\": \"non un numero\" }, \"3\": { \"nome\": \"Carla\" } }"));

            // Bookable 2 fails on its non-numeric tipo_agenda and is left out, while 3, with only
            // a name, still loads.
            Assert.Equal(new[] { 1, 3 }, agenda.Bookables.Keys);
            // "5/3/2027" is read day first, as 5 March 2027.
            Assert.Equal(new DateTime(2027, 3, 5), agenda.GetBookableByIdDravofen(1).ExpirationPinkSheet.Date);
            Assert.Null(agenda.GetBookableByIdDravofen(2));
        }

        /// <summary>
        /// Builds an edits object keyed by each edit's timestamp key, with every edit on
        /// reservation 11 and the given operation type and time.
        /// </summary>
        static ParserJson Edits(params (long key, int tipo, DateTime orario)[] edits) =>
            new ParserJson("{" + string.Join(",", edits.Select(e =>
                "\"" + e.key + "\": { \"id_prenotazione\": 11, \"tipo_operazione\": " + e.tipo + ", \"orario\": " + Unix(e.orario) + " }")) + "}");

        [Fact]
        public void TheFirstEditsOnlyMoveTheTimestampAndLaterOnesApplyUntilASync()
        {
            var agenda = NewAgenda();
            DateTime cached = DateTime.Today.AddHours(10), away = DateTime.Today.AddMonths(-3);
            // App.lastTimestamp is static, so it is zeroed here and again at the end to keep other
            // tests from seeing this test's value.
            App.lastTimestamp = 0;

            // On the first call both edits are dropped, and the timestamp only moves to the
            // highest key, 200.
            agenda.BuildReservationEditsFromJson(Edits((100, 1, cached), (200, 1, cached)));
            Assert.Empty(agenda.ReservationEdits);
            Assert.Equal(200, App.lastTimestamp);

            // Seen before, an edit in the cache, one outside it, a removal outside it.
            agenda.BuildReservationEditsFromJson(Edits((200, 1, cached), (300, 1, cached), (400, 1, away), (500, 2, away)));
            // 200 was already seen and 400, a type-1 edit three months away, is dropped; 300 on
            // today's slot and the type-2 removal 500 are kept.
            Assert.Equal(new long[] { 300, 500 }, agenda.ReservationEdits.Keys);
            Assert.Equal(500, App.lastTimestamp);

            agenda.BuildReservationEditsFromJson(Edits((600, 1, cached), (700, 3, away), (800, 1, cached)));
            // After this call only 700 is present: 300 and 500 from the previous call are gone,
            // and the type-1 edits 600 and 800 are not kept, while the timestamp still reaches
            // 800.
            Assert.Equal(new long[] { 700 }, agenda.ReservationEdits.Keys);
            Assert.Equal(800, App.lastTimestamp);
            App.lastTimestamp = 0;
        }
    
        /// <summary>
        /// School names the same id, AS0001, that the tests store under MultisedeIdKey and pass to
        /// Authenticate, and CloudSet writes under that prefix.
        /// </summary>
        const string Db = "https://agenda-database.example", School = "autoscuole/AS0001/";

        /// <summary>
        /// A 60-minute booking for the given candidate, with instructor 1 and vehicle 1.
        /// </summary>
        static string Booking(int id, DateTime start, int candidate) =>
            "\"" + id + "\": { \"orario\": " + Unix(start) + ", \"durata\": 60, \"id_dravofen_candidato\": " + candidate + ", \"id_istr\": 1, \"id_vei\": 1 }";

        [Fact]
        public void ACandidatesLessonIsDoneOnceEndedAndBookedUntilThen()
        {
            new LocalSettingsService().SetString(LocalSettingsService.MultisedeIdKey, "AS0001");
            DateTime now = DateTime.Now;
            // Unix seconds drop fractions, so now is cut to whole seconds to make the start times
            // read back equal the expected ones: 10:15:30.4567 becomes 10:15:30.
            now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
            // Booking 64 belongs to candidate 602, so it is in neither list checked for 601.
            FirebaseDatabase.CloudSet(Db, School + "prenotazioni/prenotate", "{" + string.Join(",",
                Booking(61, now.AddDays(-1), 601), Booking(62, now.AddMinutes(-30), 601), Booking(63, now.AddDays(1), 601), Booking(64, now.AddDays(-2), 602)) + "}");
            BaseViewModel.CurrentAgenda = NewAgenda();

            StatisticheGuideViewModel page = null;
            InProcess.Run(async () =>
            {
                // Authentication finishes before the view model is built.
                await CrossAgendaManager.Current.Authenticate("AS0001");
                page = new StatisticheGuideViewModel(601);
            });
            InProcess.Run(() => { page.Dispose(); CrossAgendaManager.Current.Disconnect(); });

            // The lesson that started a day ago has ended, so it is done; the one that started 30
            // minutes ago lasts 60 and ends 30 minutes from now, so it stays booked with
            // tomorrow's.
            Assert.Equal(new[] { now.AddDays(-1) }, page.InfoGuide.reservationsDone.Select(r => r.StartTime));
            Assert.Equal(new[] { now.AddMinutes(-30), now.AddDays(1) }, page.InfoGuide.reservationsBooked.Select(r => r.StartTime));
        }

        [Fact]
        public void EveryAgendaLoadSharesOneListenerOnTheBookingChanges()
        {
            new LocalSettingsService().SetString(LocalSettingsService.MultisedeIdKey, "AS0001");
            int changes = 0;
            ReservationEditEventHandler count = (s, e) => changes++;
            InProcess.Run(async () =>
            {
                await CrossAgendaManager.Current.Authenticate("AS0001");
                CrossAgendaManager.Current.OnReservationEditChanged += count;
                // Three loads, one per week, each could add a listener on the booking changes.
                for (int week = 0; week < 3; week++)
                {
                    CrossAgendaManager.Current.GetAgenda(DateTime.Today.AddDays(7 * week), DateTime.Today.AddDays(7 * week + 6));
                }
            });
            // Changes counted while loading are discarded, so only the edit written next is
            // counted.
            changes = 0;
            FirebaseDatabase.CloudSet(Db, School + "modifiche_prenotazioni", "{ \"1\": { \"id_prenotazione\": 11, \"tipo_operazione\": 3, \"orario\": 0 } }");
            // An empty run gives the written change a turn inside InProcess before the handler is
            // removed.
            InProcess.Run(() => { });
            InProcess.Run(() => { CrossAgendaManager.Current.OnReservationEditChanged -= count; CrossAgendaManager.Current.Disconnect(); });

            // One change counts once despite three loads, so the loads share a single listener.
            Assert.Equal(1, changes);
        }

        [Fact]
        public void SelectedInstructorsStaySelectedWhenTheInstructorsAreRebuilt()
        {
            var settings = new LocalSettingsService();
            settings.SetString(LocalSettingsService.MultisedeIdKey, "AS0001");
            // An empty saved selection keeps earlier tests' instructors from starting out
            // selected.
            settings.SetString(LocalSettingsService.CurrentInstructorsIdsKey, "");
            FirebaseDatabase.CloudSet(Db, School + "istruttori", "{ \"3\": { \"nome\": \"Mario\", \"cognome\": \"Rossi\" }, \"7\": { \"nome\": \"Luca\", \"cognome\": \"Neri\" } }");

            AgendaViewModel agenda = null;
            InProcess.Run(async () =>
            {
                await CrossAgendaManager.Current.Authenticate("AS0001");
                agenda = new AgendaViewModel(null, settings);
                agenda.ConnectAgendaCommand.Execute(null);
            });
            foreach (int id in new[] { 3, 7 })
            {
                // Instructors 3 and 7 are selected one at a time, each in its own run.
                InProcess.Run(() => agenda.CheckInstructorItem(new[] { agenda.Instructors.Cast<ScheduleResource>().First(r => (int)r.Id == id) }, EInstructorsType.New));
            }
            // The rebuild renames 3, drops 7 and adds 8.
            FirebaseDatabase.CloudSet(Db, School + "istruttori", "{ \"3\": { \"nome\": \"Mario\", \"cognome\": \"Bianchi\" }, \"8\": { \"nome\": \"Sara\", \"cognome\": \"Blu\" } }");
            InProcess.Run(() => { });
            InProcess.Run(() => { agenda.Dispose(); CrossAgendaManager.Current.Disconnect(); });

            // Only 3 stays selected, and it is the very object in the rebuilt Instructors,
            // carrying the new name with surname first.
            var selected = Assert.Single(agenda.SelectedInstructor);
            Assert.Same(agenda.Instructors.Cast<ScheduleResource>().First(r => (int)r.Id == 3), selected);
            Assert.Equal("Bianchi Mario", ((ScheduleResource)selected).Name);
        }
    }
}
