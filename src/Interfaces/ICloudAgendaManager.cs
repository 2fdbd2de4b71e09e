/*
 * Declares a cloud agenda manager that authenticates per multisede id, queries reservations,
 * agenda date ranges and driver-school information, and subscribes to agenda changes. The queries
 * return void, except GetDriverSchoolInformation, which returns a Task, so their results can reach
 * callers only through the eight events. The Invoke methods accept ParserJsonEventArgs, while each
 * event delivers its own typed args class through the delegates declared above the interface.
 */
using System;
using System.Threading.Tasks;
using FenneMex.Utils;

namespace FenneMex.Interfaces
{

    /// <summary>
    /// Each delegate pairs one event on ICloudAgendaManager with its typed args; the instructor,
    /// vehicle and bookable events have no query method of their own here.
    /// </summary>
    public delegate void InstructorEventHandler(object source, InstructorEventArgs eventArgs);

    public delegate void VehicleEventHandler(object source, VehicleEventArgs eventArgs);

    public delegate void BookableEventHandler(object source, BookableEventArgs eventArgs);

    public delegate void ReservationEditEventHandler(object source, ReservationEditEventArgs eventArgs);

    public delegate void ReservationEventHandler(object source, ReservationEventArgs eventArgs);
    
    public delegate void ReservationByIdDravofenEventHandler(object source, ReservationByIdDravofenEventArgs eventArgs);

    public delegate void AgendaEventHandler(object source, AgendaEventArgs eventArgs);

    public delegate void DriverSchoolInformationEventhandler(object source, DriverSchoolInformationValueEventArgs eventArgs);

    public interface ICloudAgendaManager
    {
        Task Authenticate(string multisedeId);

        void GetReservation(int idPrenotazione);

        /// <summary>
        /// Looks up reservations by candidate id; the result is raised through
        /// OnReservationByIdDravofenChanged.
        /// </summary>
        void GetReservationByIdDravofen(int idDravofenCandidate);

        void SubscribeToAgenda();

        void Disconnect();

        void GetAgenda(DateTime startDate, DateTime endDate);

        Task GetDriverSchoolInformation();
        event AgendaEventHandler OnAgendaChanged;
        event InstructorEventHandler OnInstructorChanged;
        event VehicleEventHandler OnVehicleChanged;
        event BookableEventHandler OnBookableChanged;
        event DriverSchoolInformationEventhandler OnDriverSchoolInformationChanged;
        event ReservationEditEventHandler OnReservationEditChanged;
        event ReservationEventHandler OnReservationChanged;
        event ReservationByIdDravofenEventHandler OnReservationByIdDravofenChanged;

        void InvokeDriverSchoolInformationReady(ParserJsonEventArgs eventArgs);
        void InvokeInstructorsReady(ParserJsonEventArgs eventArgs);
        void InvokeVehiclesReady(ParserJsonEventArgs eventArgs);
        void InvokeBookablesReady(ParserJsonEventArgs eventArgs);
        void InvokeReservationsByIdDravofenReady(ParserJsonEventArgs eventArgs);
        void InvokeReservationEditReady(ParserJsonEventArgs eventArgs);
        /// <summary>
        /// Only this Invoke variant also takes the reservation id alongside the parsed JSON.
        /// </summary>
        void InvokeReservationReady(ParserJsonEventArgs  eventArgs, int IdPrenotazione);
    }
}
