/*
 * Records one change to a booking read from a ParserJson node. It holds the node key as an
 * operation timestamp, the time, a booking id and the operation type, which IsSincronization and
 * IsRemove test.
 */
using FenneMex.Enum;
using FenneMex.Utils;
using System;

namespace FenneMex.Models
{
    public class ReservationEdit
    {
        public long TimeStampOperazione { get; set; }
        public IdReservation IdPrenotazione { get; set; }
        public DateTime Orario { get; set; }
        public Enum.Enum.ETipoOperazione Tipo_Operazione { get; set; }

        public ReservationEdit()
        {
            // The type stays Undefined until a JSON node sets it.
            this.Tipo_Operazione = Enum.Enum.ETipoOperazione.Undefined;
        }

        public ReservationEdit(ParserJson first)
        {
            // long.Parse throws FormatException when the key is not an integer.
            TimeStampOperazione = long.Parse(first.GetKey());
            Orario = first.GetDateTimeValue("orario");
            // Without id_prenotazione the id falls back to 0, paired with the time just read.
            IdPrenotazione = new IdReservation(Orario, first.ChildExist("id_prenotazione") ? (int)first.GetIntValue("id_prenotazione") : 0);
            // A missing tipo_operazione falls back to Undefined.
            Tipo_Operazione = first.ChildExist("tipo_operazione") ? (Enum.Enum.ETipoOperazione)(int)first.GetIntValue("tipo_operazione") : Enum.Enum.ETipoOperazione.Undefined;
        }

        internal bool IsSincronization()
        {
            return Tipo_Operazione == Enum.Enum.ETipoOperazione.Sync;
        }

        internal bool IsRemove()
        {
            return Tipo_Operazione == Enum.Enum.ETipoOperazione.Delete;
        }
    }
}
