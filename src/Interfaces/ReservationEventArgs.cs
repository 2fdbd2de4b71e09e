using System;

namespace FenneMex.Interfaces
{
    /// <summary>
    /// Tells that a requested booking was loaded into the agenda; it carries no data.
    /// </summary>
    public class ReservationEventArgs : EventArgs
    {
    }
}
