using System.Collections.Generic;
using FenneMex.Utils;

namespace FenneMex.Models
{
    /// <summary>
    /// Bookings of one candidate, one per booking node of the query result, in key order.
    /// </summary>
    public class SListReservation
    {
        public List<Reservation> ReservationByIdDravofen { get; private set; }

        public SListReservation()
        {
            ReservationByIdDravofen = new List<Reservation>();
        }

        public SListReservation(ParserJson json) : this()
        {
            if (json != null && json.Exists())
            {
                foreach (ParserJson child in json.GetChildren())
                {
                    ReservationByIdDravofen.Add(new Reservation(child.First()));
                }
            }
        }
    }
}
