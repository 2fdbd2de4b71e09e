/*
 * Event payload for booking subscribers: the constructor keeps the given list reference, not a
 * copy, so later changes to that list show through the getter-only _reservation.
 */
using FenneMex.Models;
using System;
using System.Collections.Generic;

namespace FenneMex.Interfaces
{
    /// <summary>
    /// Carries the bookings of one candidate.
    /// </summary>
    public class ReservationByIdDravofenEventArgs : EventArgs
    {
        public List<Reservation> _reservation { get; }

        public ReservationByIdDravofenEventArgs(List<Reservation> reservation)
        {
            _reservation = reservation;
        }
    }
}
