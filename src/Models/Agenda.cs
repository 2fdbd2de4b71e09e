/*
 * Holds the in-memory agenda data parsed from JSON: instructors, vehicles, bookable candidates,
 * pending reservation edits and the reservation cache in sCacheReservations. Each Build*FromJson
 * method reads a node whose children each wrap one value under a numeric key, replaces its list
 * and adds entries through the Set* methods. Because of this, SetInstructor also hands out display
 * colours in App.ColoreAgendaIstruttore. Reservations that point at instructor id 0 get a
 * placeholder instructor, and each vehicle load starts with a placeholder vehicle at id 0. The
 * Get* lookups turn missing ids into null or an empty vehicle, and GetStoricoGuideCandidato
 * combines them into a candidate's past and upcoming drives.
 */
using System;
using System.Collections.Generic;
using Plugin.Calendars.Abstractions;
using FenneMex.SettingsService;
using FenneMex.Utils;
using static System.String;

namespace FenneMex.Models
{
    public class Agenda
    {
        /// <summary>
        /// Next position in InstructorColors.colors. It wraps to 0 when it reaches the array
        /// length, so colours repeat in round-robin order.
        /// </summary>
        private int colorIndex = 0;
        private ICalendars _calendarService;
        private readonly ILocalSettingsService _settingsService;
        public SCacheReservations sCacheReservations { get; private set; }
        public SortedList<int, SyncFusionInstructor> Instructors { get; internal set; }
        public SortedList<int, Vehicle> Vehicles { get; internal set; }
        public SortedList<int, Bookable> Bookables { get; internal set; }
        /// <summary>
        /// Keyed by each edit's TimeStampOperazione, so the edits stay sorted in operation order.
        /// </summary>
        public SortedList<long, ReservationEdit> ReservationEdits { get; internal set; }

        public Agenda(ICalendars calendarService, ILocalSettingsService settingsService)
        {
            this._calendarService = calendarService;
            this._settingsService = settingsService;
            sCacheReservations = new SCacheReservations();
            Instructors = new SortedList<int, SyncFusionInstructor>();
            Vehicles = new SortedList<int, Vehicle>();
            Bookables = new SortedList<int, Bookable>();
            ReservationEdits = new SortedList<long, ReservationEdit>();
        }

        /// <summary>
        /// An instructor gets a colour only the first time its id is seen in
        /// App.ColoreAgendaIstruttore, which is not cleared when Instructors is, so a reload keeps
        /// the same colour. Example: with three colours and colorIndex at 3, the index resets to 0
        /// and the fourth new instructor gets the first colour. SortedList.Add throws if the id is
        /// already in Instructors.
        /// </summary>
        public void SetInstructor(SyncFusionInstructor instructor)
        {
            if (!App.ColoreAgendaIstruttore.ContainsKey(instructor.Id))
            {
                if(colorIndex >= InstructorColors.colors.Length)
                {
                    colorIndex = 0;
                }
                App.ColoreAgendaIstruttore.Add(instructor.Id, InstructorColors.colors[colorIndex++]);
            }
            Instructors.Add(instructor.Id, instructor);
        }

        public void SetBookable(Bookable bookable)
        {
            Bookables.Add(bookable.Id, bookable);
        }

        public void SetVehicle(Vehicle vehicle)
        {
            Vehicles.Add(vehicle.Id, vehicle);
        }

        public void SetReservationEdit(ReservationEdit reservationEdit)
        {
            // A synchronization edit replaces every pending edit. Any other edit is kept only when
            // its Orario is in the cache or it is a removal, so edits for times that are not
            // loaded are dropped.
            if (reservationEdit.IsSincronization())
            {
                ReservationEdits.Clear();
                ReservationEdits.Add(reservationEdit.TimeStampOperazione, reservationEdit);
            }
            else if(sCacheReservations.IsCached(reservationEdit.Orario) || reservationEdit.IsRemove())
            {
                ReservationEdits.Add(reservationEdit.TimeStampOperazione, reservationEdit);
            }
        }

        /// <summary>
        /// Placeholder for id 0, used when a reservation has no assigned instructor.
        /// </summary>
        private SyncFusionInstructor NdInstructor()
        {
            return new SyncFusionInstructor()
            {
                Id = 0,
                Name = "Definito",
                Surname = "Non"
            };
        }
        /// <summary>
        /// Each child wraps one reservation object, reached through First(). Every reservation is
        /// appended to the cache without checking for an existing id, unlike
        /// BuildReservationFromJson.
        /// </summary>
        public void BuildAgendaFromJson(ParserJson json)
        {
            if (json != null && json.Exists())
            {
                List<ParserJson> children = json.GetChildren();
                foreach (ParserJson child in children)
                {
                    ParserJson reservationJson = child.First();
                    Reservation reservation = new Reservation(reservationJson);
                    // The placeholder is added once, so reservations with InstructorId 0 still
                    // find an entry in Instructors.
                    if (reservation.InstructorId == 0 && !Instructors.ContainsKey(0))
                    {
                        SetInstructor(NdInstructor());
                    }
                    sCacheReservations.AddReservationToCache(reservation);
                }
            }
        }

        public void BuildInstructorsFromJson(ParserJson parserJson)
        {
            if (parserJson != null && parserJson.Exists())
            {
                // The placeholder at id 0 is saved before clearing and added back after the
                // reload, so reservations already pointing at it still resolve.
                SyncFusionInstructor ndInstructor = null;
                if (Instructors.ContainsKey(0))
                {
                    ndInstructor = Instructors[0];
                }
                Instructors.Clear();
                List<ParserJson> instructors = parserJson.GetChildren();
                foreach (var istruttore in instructors)
                {
                    ParserJson value = istruttore.First();

                    // The child's key is the instructor id; int.Parse throws on a non-numeric key.
                    int key = int.Parse(value.GetKey());

                    // A missing indice_png becomes -1, the same value used for a missing image
                    // elsewhere in these models.
                    SyncFusionInstructor syncFusionInstructor = new SyncFusionInstructor()
                    {
                        Id = key,
                        Name = value.GetStringValue("nome"),
                        Surname = value.GetStringValue("cognome"),
                        IndicePng = (value.ChildExist("indice_png")) ? 
                        (int)value.GetIntValue("indice_png") : -1
                    };
                    SetInstructor(syncFusionInstructor);
                }
                if(ndInstructor != null)
                {
                    SetInstructor(ndInstructor);
                }
            }
        }

        public void BuildBookablesFromJson(ParserJson parserJson)
        {
            if (parserJson != null && parserJson.Exists())
            {
                // Unlike instructors and vehicles, this list is rebuilt with no placeholder entry.
                Bookables.Clear();
                List<ParserJson> candidati = parserJson.GetChildren();
                
                foreach (var candidato in candidati)
                {
                    ParserJson value = candidato.First();

                    int key = int.Parse(value.GetKey());

                    // Any exception while reading the fields or adding the entry, such as a
                    // duplicate id, skips only this candidate, and the remaining ones still load.
                    try
                    {
                        Bookable bookable = new Bookable
                        {
                            Id = key,
                            AgendaType = value.GetIntValue("tipo_agenda"),
                            Name = value.GetStringValue("nome"),
                            Surname = value.GetStringValue("cognome"),
                            CellNumber = value.GetStringValue("cellulare"),
                            EmissionPinkSheet = value.GetDateValue("immissione_foglio_rosa"),
                            ExpirationPinkSheet = value.GetDateValue("scadenza_foglio_rosa"),
                            Address = value.GetStringValue("indirizzo")
                        };
                        SetBookable(bookable);
                    }
                    catch (Exception)
                    {
                        
                    }

                }
            }
        }

        /// <summary>
        /// Placeholder for id 0, shown as not assigned and with no image (-1).
        /// </summary>
        private Vehicle NdVehicle()
        {
            return new Vehicle()
            {
                Id = 0,
                Description = "Non assegnato",
                Plate = "-",
                IndicePng = -1
            };
        }

        public void BuildVehiclesFromJson(ParserJson parserJson)
        {
            if (parserJson != null && parserJson.Exists())
            {
                Vehicles.Clear();
                List<ParserJson> vehicles = parserJson.GetChildren();
                
                // Added right after clearing, so each vehicle reload keeps an entry at id 0.
                SetVehicle(NdVehicle());
                foreach (var veicolo in vehicles)
                {
                    ParserJson value = veicolo.First();
                    
                    int key = int.Parse(value.GetKey());

                    Vehicle vehicle = new Vehicle
                    {
                        Id = key,
                        Description = value.GetStringValue("desc"),
                        Plate = value.GetStringValue("targa"),
                        IndicePng = (value.ChildExist("indice_png")) ?
                        (int)value.GetIntValue("indice_png") : -1
                    };
                    SetVehicle(vehicle);
                }
            }
        }

        /// <summary>
        /// Loads a single reservation. It replaces the cached one with the same Id, or appends it
        /// when GetIndexReservationById returns -1.
        /// </summary>
        internal void BuildReservationFromJson(ParserJson json, int IdPrenotazione)
        {
            if (json != null && json.Exists())
            {
                Reservation reservation = new Reservation(json, IdPrenotazione);
                if (reservation.InstructorId == 0 && !Instructors.ContainsKey(0))
                {
                    SetInstructor(NdInstructor());
                }

                int index = sCacheReservations.GetIndexReservationById(reservation.Id);
                if (index == -1)
                {
                    sCacheReservations.AddReservationToCache(reservation);
                }
                else
                {
                    sCacheReservations.EditReservationToCache(index, reservation);
                }
            }
        }

        /// <summary>
        /// Keys are operation timestamps. Only keys above App.lastTimestamp are considered, and
        /// lastTimestamp moves up to each one, so it ends at the largest new key. On the first load
        /// (lastTimestamp 0) nothing is recorded and only the timestamp advances. After a
        /// synchronization edit, later edits are skipped but still advance the timestamp. Example:
        /// lastTimestamp 100 with keys 90, 120, 150 records 120 and 150 and leaves 150;
        /// lastTimestamp 0 records nothing and leaves 150.
        /// </summary>
        public void BuildReservationEditsFromJson(ParserJson parserJson)
        {
            if (parserJson != null && parserJson.Exists())
            {
                ReservationEdits.Clear();
                List<ParserJson> reservationEdits = parserJson.GetChildren();
                bool isFirst = App.lastTimestamp == 0;
                bool presentSincronizzation = false;
                foreach (var reservationEdit in reservationEdits)
                {
                    ParserJson value = reservationEdit.First();

                    long key = long.Parse(value.GetKey());
                    
                    if (App.lastTimestamp < key)
                    {
                        if (!isFirst && !presentSincronizzation)
                        {
                            ReservationEdit reservationEditObject = new ReservationEdit(value);
                            SetReservationEdit(reservationEditObject);
                            if (reservationEditObject.IsSincronization())
                            {
                                presentSincronizzation = true;
                            }
                        }
                        App.lastTimestamp = key;
                    }
                }
            }
            else
            {
                // With no data at all, the timestamp starts from the current UTC time in Unix
                // milliseconds, so only later edits are picked up next time.
                App.lastTimestamp = SDateParser.ToUnixDateTimeMilliseconds(DateTime.UtcNow);
            }
        }

        /// <summary>
        /// Ids of zero or less, including the placeholder id 0, give null. An id not in the list
        /// also gives null, because the indexer's exception is caught.
        /// </summary>
        public Instructor GetInstructorById(int idInstructor)
        {
            if (idInstructor <= 0)
            {
                return null;
            }

            Instructor instructor;
            try
            {
                instructor = Instructors[idInstructor];
            }
            catch
            {
                return null;
            }
            return instructor;
        }

        /// <summary>
        /// Only 0 is rejected up front. Any other missing id, negative ids included, gives null
        /// through the caught exception.
        /// </summary>
        public Bookable GetBookableByIdDravofen(int idDravofen)
        {
            if (idDravofen == 0)
            {
                return null;
            }

            Bookable candidato;
            try
            {
                candidato = Bookables[idDravofen];
            }
            catch (Exception)
            {
                return null;
            }

            return candidato;
        }

        static public string InstructorsPropertyName = "Instructors";
        static public string BookablesPropertyName = "Bookables";

        /// <summary>
        /// Never returns null. Ids of zero or less and unknown ids give a new empty Vehicle, not
        /// the id 0 placeholder.
        /// </summary>
        internal Vehicle GetVehicleById(int idVehicle)
        {
            Vehicle vehicle = new Vehicle();
            if (idVehicle <= 0)
            {
                return vehicle;
            }
            try
            {
                vehicle = Vehicles[idVehicle];
            }
            catch
            {
                return vehicle;
            }

            return vehicle;
        }

        /// <summary>
        /// Scans every cached reservation for this candidate. Each match is filed as done when its
        /// EndTime is before the local time now, otherwise as booked; AppointmentDetails.IsToBeDone
        /// uses the same boundary. The instructor may come back null, which AppointmentDetails
        /// shows as not assigned.
        /// </summary>
        internal InfoGuideCandidato GetStoricoGuideCandidato(int idCandidato)
        {
            InfoGuideCandidato infoGuideCandidato = new InfoGuideCandidato();
            foreach (var reservation in sCacheReservations.ReservationsCached)
            {
                if (reservation.DravofenCandidateId == idCandidato)
                {
                    Instructor instructor = GetInstructorById(reservation.InstructorId);
                    Bookable candidato = GetBookableByIdDravofen(idCandidato);
                    Vehicle vehicle = GetVehicleById(reservation.VehicleId);

                    AppointmentDetails appointmentDetails = new AppointmentDetails(reservation, candidato, instructor, vehicle);

                    if (reservation.EndTime < DateTime.Now)
                    {
                        infoGuideCandidato.reservationsDone.Add(appointmentDetails);
                    }
                    else
                    {
                        infoGuideCandidato.reservationsBooked.Add(appointmentDetails);
                    }
                }
            }
            return infoGuideCandidato;
        }
    }
}
