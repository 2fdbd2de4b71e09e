/*
 * Models a booking that can span several back-to-back slots. IdReservation holds the start time,
 * notes and sub-reservations, and Duration and EndTime are derived from it and
 * SingleDriveDuration. Bookings are built from ParserJson nodes, from plain values or by copy. The
 * HasTheCommonReservation and consecutive checks let SCacheReservations merge neighbours into one
 * block with JoinReservation, and split them again with ExtractReservationFromMulti.
 * AsScheduleAppointment turns a booking into an appointment for the schedule control.
 */
using System;
using Newtonsoft.Json;
using FenneMex.Utils;
using Syncfusion.SfSchedule.XForms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Linq;
using FenneMex.Enum;
using Xamarin.Forms;

namespace FenneMex.Models
{
    public class Reservation
    {
        public const string IdPropertyName = "Id";
        public const string DurationPropertyName = "Duration";
        public const string AgendaIdPropertyName = "AgendaId";
        public const string ObligatoryIdPropertyName = "ObligatoryId";
        public const string DravofenCandidateIdPropertyName = "DravofenCandidateId";
        /// <summary>
        /// This holds the same text as DravofenCandidateIdPropertyName, so code looking up properties
        /// by this name reaches DravofenCandidateId.
        /// </summary>
        public const string WebCandidateIdPropertyName = "DravofenCandidateId";
        public const string InstructorIdPropertyName = "InstructorId";
        public const string VehicleIdPropertyName = "VehicleId";
        public const string NotDonePropertyName = "NotDone";
        public const string NotesPropertyName = "Notes";
        public const string StartTimePropertyName = "StartTime";

        /// <summary>
        /// Notes, StartTime, Duration and EndTime all read through Id, so they throw
        /// NullReferenceException while Id is null.
        /// </summary>
        public IdReservation Id { get; set; }
        /// <summary>
        /// Length of one slot, treated as minutes by EndTime. The total Duration multiplies it by
        /// the number of sub-reservations.
        /// </summary>
        public long SingleDriveDuration { get; private set; }

        public long Duration
        {
            // Example: SingleDriveDuration 60 with three joined sub-reservations gives 180, so a
            // block starting at 9:00 ends at 12:00. The setter stores nothing, so the value is
            // always recomputed from Id.
            get { return SingleDriveDuration * Id.GetNumberOfSubReservations();  }
            private set { }
        }
        public long AgendaId { get; set; }
        public long ObligatoryId { get; set; }
        public int DravofenCandidateId { get; set; }
        public long WebCandidateId { get; set; }
        public int InstructorId { get; set; }
        public int VehicleId { get; set; }

        public bool NotDone { get; set; }
        public string Notes { get { return Id.GetNotes(); } }
        public DateTime StartTime { get { return Id.GetStartTime(); } }

        public DateTime EndTime { get { return StartTime.AddMinutes(Duration); } }

        public string FreeDriveSubject { get; set; }

        /// <summary>
        /// title and descriptions are parallel arrays indexed by ObligatoryId.
        /// GetObligatoryDescription joins the entries at the same index.
        /// </summary>
        private static string[] title = new string[] { "-", "Mod. A", "Mod. B", "Mod. C", "Mod. A", "Mod. B", "Mod. C", "Mod. D", "Mod. E" };
        private static string[] descriptions = new string[]
        {
            "", ": Guida in condizioni di visione notturna",
            ": Guida su strade urbane di scorrimento o su strade extraurbane secondarie",
            ": Guida su autostrade o su strade extraurbane",
            ": Uso del veicolo",
            ": Comportamento nel traffico",
            ": La guida in condizioni di visione notturna",
            ": Guida su strade extraurbane",
            ": Guida su autostrade o su strade extraurbane"
        };

        public Reservation(ParserJson reservationJson)
        {
            // The booking id comes from the node's key through int.Parse, which throws
            // FormatException when the key is not an integer.
            LoadFromJson(reservationJson, int.Parse(reservationJson.GetKey()));            
        }

        public Reservation(ParserJson reservationJson, int IdPrenotazione)
        {
            LoadFromJson(reservationJson, IdPrenotazione);
        }

        /// <summary>
        /// Builds a booking from plain values. WebCandidateId and ObligatoryId are set to 0 instead
        /// of being taken as parameters.
        /// </summary>
        public Reservation(int IdPrenotazione, DateTime startTime, string notes, int agenda, int durata, bool nonfatto, int dravofenId, int istruttore, int veicolo, string guidalibera)
        {
            this.Id = new IdReservation(startTime, new InfoGuidaContinua(IdPrenotazione, notes));
            this.AgendaId = agenda;
            this.SingleDriveDuration = durata;
            this.NotDone = nonfatto;
            this.DravofenCandidateId = dravofenId;
            this.WebCandidateId = 0;
            this.InstructorId = istruttore;
            this.ObligatoryId = 0;
            this.VehicleId = veicolo;
            this.FreeDriveSubject = guidalibera;
        }

        /// <summary>
        /// Shared by both JSON constructors. orario and note go into the new Id, and every other
        /// field comes from its own key. Values read for int properties are cast down from
        /// GetIntValue's result.
        /// </summary>
        private void LoadFromJson(ParserJson reservationJson, int idReservation)
        {
            var orario = reservationJson.GetDateTimeValue("orario");
            var note = reservationJson.GetStringValue("note");
            this.Id = new IdReservation(orario, new InfoGuidaContinua(idReservation, note));
            this.AgendaId = reservationJson.GetIntValue("id_agenda");
            this.SingleDriveDuration = reservationJson.GetIntValue("durata");
            this.NotDone = reservationJson.GetBoolValue("non_fatta");
            this.DravofenCandidateId = (int)reservationJson.GetIntValue("id_dravofen_candidato");
            this.WebCandidateId = reservationJson.GetIntValue("id_web_candidato");
            this.InstructorId = (int)reservationJson.GetIntValue("id_istr");
            this.ObligatoryId = reservationJson.GetIntValue("id_obbligatoria");
            this.VehicleId = (int)reservationJson.GetIntValue("id_vei");
            this.FreeDriveSubject = reservationJson.GetStringValue("oggetto_guida_libera");
        }


        /// <summary>
        /// Leaves Id null, so the derived properties throw until Id is assigned.
        /// </summary>
        public Reservation()
        {

        }

        /// <summary>
        /// Used by ExtractReservationFromMulti. Id is rebuilt with the IdReservation copy
        /// constructor, and the other fields are value types or strings.
        /// </summary>
        public Reservation(Reservation reservation)
        {
            Id = new IdReservation(reservation.Id);
            AgendaId = reservation.AgendaId;
            SingleDriveDuration = reservation.SingleDriveDuration;
            NotDone = reservation.NotDone;
            DravofenCandidateId = reservation.DravofenCandidateId;
            WebCandidateId = reservation.WebCandidateId;
            InstructorId = reservation.InstructorId;
            ObligatoryId = reservation.ObligatoryId;
            VehicleId = reservation.VehicleId;
            FreeDriveSubject = reservation.FreeDriveSubject;
        }

        public string GetObligatoryDescription()
        {
            // ObligatoryId must lie between 0 and 8, the bounds of both arrays, or
            // IndexOutOfRangeException is thrown. Id 0 yields just "-".
            return title[this.ObligatoryId] + descriptions[ObligatoryId];
        }

        /// <summary>
        /// Bookings can be merged only when candidate, vehicle, instructor, not-done flag and
        /// obligatory module all match. Time, notes, agenda and web candidate are not compared
        /// here.
        /// </summary>
        internal bool HasTheCommonReservation(Reservation reservation)
        {
            return
                DravofenCandidateId == reservation.DravofenCandidateId &&
                VehicleId == reservation.VehicleId &&
                InstructorId == reservation.InstructorId &&
                NotDone == reservation.NotDone &&
                ObligatoryId == reservation.ObligatoryId;
        }

        internal bool IsConsecutive(Reservation item)
        {
            // True when item starts right at this booking's end, or ends right at this start.
            return item.StartTime == EndTime || item.StartTime == StartTime.AddMinutes(-item.Duration);
        }

        /// <summary>
        /// Example: this starts at 10:00 and item runs 9:00 to 10:00, so this comes right after
        /// item.
        /// </summary>
        internal bool IsConsecutiveNext(Reservation item)
        {
            return StartTime == item.EndTime;
        }

        /// <summary>
        /// Example: this runs 9:00 to 10:00 and item starts at 10:00, so item comes right after
        /// this.
        /// </summary>
        internal bool IsConsecutivePrevious(Reservation item)
        {
            return EndTime == item.StartTime;
        }

        /// <summary>
        /// Compares every stored field plus the derived Duration, Notes, StartTime and EndTime, and
        /// Id equality comes from IdReservation.Equals. GetHashCode hashes the same members, so
        /// equal bookings hash alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            Reservation r = obj as Reservation;

            return r != null
                && this.Id.Equals(r.Id) && this.SingleDriveDuration == r.SingleDriveDuration
                && this.Duration == r.Duration &&
                this.AgendaId == r.AgendaId &&
                this.ObligatoryId == r.ObligatoryId &&
                this.DravofenCandidateId == r.DravofenCandidateId &&
                this.WebCandidateId == r.WebCandidateId &&
                this.InstructorId == r.InstructorId &&
                this.VehicleId == r.VehicleId &&
                this.NotDone == r.NotDone &&
                this.Notes == r.Notes &&
                this.StartTime == r.StartTime &&
                this.EndTime == r.EndTime &&
                this.FreeDriveSubject == r.FreeDriveSubject;
        }

        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add<IdReservation>(this.Id);
            hash.Add(this.SingleDriveDuration);
            hash.Add(this.Duration);
            hash.Add(this.AgendaId);
            hash.Add(this.ObligatoryId);
            hash.Add(this.DravofenCandidateId);
            hash.Add(this.WebCandidateId);
            hash.Add(this.InstructorId);
            hash.Add(this.VehicleId);
            hash.Add(this.NotDone);
            hash.Add(this.Notes);
            hash.Add(this.StartTime);
            hash.Add(this.EndTime);
            hash.Add(this.FreeDriveSubject);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Builds a comma-separated dump. The free-drive subject is appended only when it is not
        /// empty.
        /// </summary>
        public override string ToString()
        {
            string str = " ( " + Id.ToString() + " ), " +
                AgendaId.ToString() + ", " +
                SingleDriveDuration.ToString() + ", " +
                NotDone.ToString() + ", " +
                DravofenCandidateId.ToString() + ", " +
                WebCandidateId.ToString() + ", " +
                InstructorId.ToString() + ", " +
                ObligatoryId.ToString() + ", " +
                VehicleId.ToString() + ", ";

            if (!string.IsNullOrEmpty(FreeDriveSubject))
            {
                str += FreeDriveSubject;
            }
            return str;
        }

        internal string GetDayOfTheWeekName()
        {
            // Weekday name of StartTime in SDateParser's Estesa representation.
            return SDateParser.GetGiornoDellaSettimana(Enum.Enum.ERappresentazioneData.Estesa, StartTime.DayOfWeek);
        }

        internal void JoinReservation(Reservation reservation)
        {
            // Only the Id changes, taking in the other booking's sub-reservations. Duration and
            // EndTime follow from the updated Id, and this booking's other fields stay as they
            // were.
            Id.AddIdReservation(reservation.Id);
        }

        internal bool IsTheSameReservation(Reservation reservation)
        {
            // True when the two share the fields checked by HasTheCommonReservation and touch in
            // time on either side.
            if (HasTheCommonReservation(reservation) && IsConsecutive(reservation))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when this booking ends exactly where the argument starts and the matching fields
        /// agree.
        /// </summary>
        internal bool IsThePreviousOfThis(Reservation reservation)
        {
            return HasTheCommonReservation(reservation) && IsConsecutivePrevious(reservation);
        }

        /// <summary>
        /// True when this booking starts exactly where the argument ends and the matching fields
        /// agree.
        /// </summary>
        internal bool IsTheNextOfThis(Reservation reservation)
        {
            return HasTheCommonReservation(reservation) && IsConsecutiveNext(reservation);
        }

        internal bool HasCommonReservationId(IdReservation idReservation)
        {
            return this.Id.HasCommonReservationId(idReservation);
        }

        public Reservation ExtractReservationFromMulti(DateTime from, DateTime to)
        {
            // Copies every field, then swaps in the part of Id between from and to. The piece
            // keeps candidate, instructor, vehicle and slot length.
            Reservation r = new Reservation(this);
            r.Id = Id.ExtractIdReservation(from, to);
            return r;
        }         

        public CustomScheduleAppointment AsScheduleAppointment(string nomeCognome, int pngIndex)
        {
            // The appointment is built with the candidate id, and RecurrenceId stores the
            // IdReservation object itself.
            CustomScheduleAppointment app = new CustomScheduleAppointment(DravofenCandidateId);
            app.RecurrenceId = Id;   
            app.StartTime = StartTime;
            app.EndTime = EndTime;
            // An instructor missing from the colour map gets the default Color value from
            // GetValueOrDefault.
            app.Color = App.ColoreAgendaIstruttore.GetValueOrDefault(InstructorId);
            // Links the appointment to the schedule resource whose Id equals InstructorId.
            app.ResourceIds = new ObservableCollection<object>() { InstructorId};
            app.PngVehicleId = pngIndex;
            app.Notes = Notes;

            // A candidate id of 0 takes the subject from FreeDriveSubject instead of the given
            // name.
            if (DravofenCandidateId != 0)
            {
                app.Subject = nomeCognome;
            }
            else
            {
                app.Subject = FreeDriveSubject;
            }
            return app;
        }

        internal bool IsSingleReservation()
        {
            // True when Id holds exactly one sub-reservation. EditReservationToCache uses it to
            // choose how to edit.
            return this.Id.GetNumberOfSubReservations() == 1;
        }
    }
}
