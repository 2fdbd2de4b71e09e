using FenneMex.Models;
using System;

namespace FenneMex.Interfaces
{
    /// <summary>
    /// Carries the agenda rebuilt from the bookings of the requested range.
    /// </summary>
    public class AgendaEventArgs : EventArgs
    {
        public Agenda Agenda { get; }

        public AgendaEventArgs(Agenda agenda)
        {
            Agenda = agenda;
        }
    }
}
