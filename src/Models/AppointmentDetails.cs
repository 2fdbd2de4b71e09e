/*
 * Wraps one reservation with its candidate, instructor and vehicle and exposes display-ready
 * values: day and month names, time range, names, images and the detail text fields. A missing
 * instructor or vehicle is shown as "Non assegnato" with image index -1. A missing candidate is
 * replaced by a Bookable with Id -1, which marks the drive as free.
 */
using static FenneMex.Enum.Enum;
using FenneMex.Utils;
using System;
using System.Globalization;

namespace FenneMex.Models
{
    public class AppointmentDetails
    {
        private Reservation _syncFusionReservation;
        private Bookable _candidato;
        private Instructor _instructor;
        private Vehicle _vehicle;

        public DateTime StartTime => _syncFusionReservation.StartTime;

        public DateTime EndTime => _syncFusionReservation.EndTime;

        public string DayOfTheWeek => _syncFusionReservation.GetDayOfTheWeekName();

        public string NameOfMonth => SDateParser.GetNomeDelMese(ERappresentazioneData.Estesa, StartTime.Month);

        public string NameOfMonthShorted => SDateParser.GetNomeDelMese(ERappresentazioneData.Breve, StartTime.Month);

        public int DayNumber => StartTime.Day;

        public string DriveTime => StartTime.ToShortTimeString() + " - " + _syncFusionReservation.EndTime.ToShortTimeString();

        public string InstructorName => GetIstruttoreGuida();

        public string InstructorImage => ImageManager.GetImageInstructor(GetImageIstruttore());

        public string VehicleInfo => _vehicle == null ? "Non assegnato" : _vehicle.Description + " " + _vehicle.Plate;

        public string VehicleImage => ImageManager.GetImageVehicle(GetImageVeicoloGuida());

        /// <summary>
        /// True until the drive's end time has passed. GetStoricoGuideCandidato uses the opposite
        /// test to file a drive as done.
        /// </summary>
        public bool IsToBeDone => _syncFusionReservation.EndTime >= DateTime.Now;

        public int YearNumber => StartTime.Year;

        public AppointmentDetails(Reservation syncFusionReservation, Bookable candidato, Instructor instructor, Vehicle vehicle)
        {
            _syncFusionReservation = syncFusionReservation;
            // A null candidate becomes an empty Bookable with Id -1. This lets the candidate
            // getters below run without null checks and lets IsFreeDrive detect it.
            _candidato = candidato ?? new Bookable { Id = -1 };
            _instructor = instructor;
            _vehicle = vehicle;
        }

        internal bool IsFreeDrive()
        {
            return _candidato.Id == -1;
        }

        private string GetCognomeNome()
        {
            return _candidato.GetSurnameName();
        }

        internal string GetName()
        {
            return _candidato.Name;
        }

        internal string GetSurname()
        {
            return _candidato.Surname;
        }

        internal string GetSubject()
        {
            return _syncFusionReservation.FreeDriveSubject;
        }

        internal string GetCellNumber()
        {
            return _candidato.CellNumber;
        }

        internal string GetAddress()
        {
            return _candidato.Address;
        }

        internal string GetStringOrarioGuida()
        {
            return _syncFusionReservation.StartTime.ToString();
        }

        internal DateTime GetOrarioFineGuida()
        {
            return _syncFusionReservation.EndTime;
        }

        /// <summary>
        /// Uses the vehicle's full description, while VehicleInfo builds its own
        /// description-plus-plate text.
        /// </summary>
        internal string GetVeicoloGuida()
        {
            if (_vehicle == null)
            {
                return "Non assegnato";
            }
            return _vehicle.GetFullDescription();
        }

        internal string GetIstruttoreGuida()
        {
            if (_instructor == null)
            {
                return "Non assegnato";
            }
            return _instructor.SurnameName;
        }

        internal int GetImageVeicoloGuida()
        {
            if (_vehicle == null)
            {
                return -1;
            }
            return _vehicle.IndicePng;
        }

        internal int GetImageIstruttore()
        {
            if (_instructor == null)
            {
                return -1;
            }
            return _instructor.IndicePng;
        }

        internal string GetGuidaObbligatoria()
        {
            return _syncFusionReservation.GetObligatoryDescription();
        }

        internal string GetScadenzaFoglioRosa()
        {
            // Formats with the day padded to two digits and the month unpadded, in the invariant
            // culture. For a free drive it formats the default DateTime of the empty Bookable.
            return _candidato.ExpirationPinkSheet.ToString("dd/M/yyyy", CultureInfo.InvariantCulture);
        }

        internal string GetNoteGuida()
        {
            return _syncFusionReservation.Notes;
        }

        internal int GetDravofenId()
        {
            return _syncFusionReservation.DravofenCandidateId;
        }
    }
}
