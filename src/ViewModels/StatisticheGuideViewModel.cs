/*
 * Loads a candidate's lesson history. The constructor asks CrossAgendaManager for the reservations
 * of the given id and subscribes to the answering event. Its handler splits them into past and
 * upcoming lessons in InfoGuide, resolving instructor, candidate and vehicle for each from the
 * shared BaseViewModel.CurrentAgenda. Dispose removes that handler from the shared manager and
 * ignores any exception.
 */
using System;
using System.Collections.Generic;
using FenneMex.Models;
using static FenneMex.Enum.Enum;
using FenneMex.AgendaGuide;

namespace FenneMex.ViewModels
{
    public class StatisticheGuideViewModel : BaseViewModel
    {
        private InfoGuideCandidato _infoGuide;
        public const string InfoGuidePropertyName = "InfoGuide";

        public InfoGuideCandidato InfoGuide
        {
            get
            {
                return _infoGuide;
            }
            set
            {
                _infoGuide = value;

                OnPropertyChanged(InfoGuidePropertyName);
            }
        }

        public void Dispose()
        {
            try
            {
                CrossAgendaManager.Current.OnReservationByIdDravofenChanged -= Current_OnReservationByIdDravofenChanged;
            }
            catch
            {
                //NOP
            }
        }

        /// <summary>
        /// Sends the request first and subscribes second; the result is applied only when the
        /// manager raises OnReservationByIdDravofenChanged.
        /// </summary>
        public StatisticheGuideViewModel(int idDravofen)
        {
            GetReservationsByIdDravofen(idDravofen);

            CrossAgendaManager.Current.OnReservationByIdDravofenChanged += Current_OnReservationByIdDravofenChanged;
        }

        internal void GetReservationsByIdDravofen(int idDravofen)
        {
            CrossAgendaManager.Current.GetReservationByIdDravofen(idDravofen);
        }

        /// <summary>
        /// Replaces InfoGuide as a whole, so the page gets one change notification per answer.
        /// </summary>
        private void Current_OnReservationByIdDravofenChanged(object source, Interfaces.ReservationByIdDravofenEventArgs eventArgs)
        {
            InfoGuide = GetStoricoGuideCandidato(eventArgs._reservation);
        }

        /// <summary>
        /// Splits by EndTime against local DateTime.Now: a lesson that ended before now is done,
        /// and anything else, including one in progress, is booked. An empty list returns a new
        /// InfoGuideCandidato with nothing added.
        /// </summary>
        internal InfoGuideCandidato GetStoricoGuideCandidato(List<Reservation> listReservation)
        {
            InfoGuideCandidato infoGuide = new InfoGuideCandidato();
            foreach (Reservation reservation in listReservation)
            {
                Instructor instructor = BaseViewModel.CurrentAgenda.GetInstructorById(reservation.InstructorId);
                Bookable candidate = BaseViewModel.CurrentAgenda.GetBookableByIdDravofen(reservation.DravofenCandidateId);
                Vehicle veicolo = BaseViewModel.CurrentAgenda.GetVehicleById(reservation.VehicleId);

                AppointmentDetails appointmentDetails = new AppointmentDetails(reservation, candidate, instructor, veicolo);

                if (reservation.EndTime < DateTime.Now)
                {
                    infoGuide.reservationsDone.Add(appointmentDetails);
                }
                else
                {
                    infoGuide.reservationsBooked.Add(appointmentDetails);
                }
            }
            return infoGuide;
        }
    }
}
