using FenneMex.Models;
using System;
using System.Collections.Generic;

namespace FenneMex.Interfaces
{
    /// <summary>
    /// Carries the booking changes to apply, keyed by operation timestamp.
    /// </summary>
    public class ReservationEditEventArgs : EventArgs
    {
        public SortedList<long, ReservationEdit> _reservationEdit { get; }

        public ReservationEditEventArgs(SortedList<long, ReservationEdit> reservationEdit)
        {
            _reservationEdit = reservationEdit;
        }
    }
}
