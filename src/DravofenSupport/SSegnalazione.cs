using System;
using FenneMex.Utils;
using static FenneMex.Enum.Enum;

namespace FenneMex.DravofenSupport
{
    /// <summary>
    /// One approved service report. Times are "dd/MM/yyyy HH:mm:ss" in UTC; a missing resolution
    /// time stays DateTime.MinValue, which marks a report still open.
    /// </summary>
    public class SSegnalazione
    {
        public string Titolo { get; private set; }
        public string Descrizione { get; private set; }
        public EStatoSegnalazione StatoSegnalazione { get; private set; }
        public DateTime OrarioUtcInserimento { get; private set; }
        public DateTime OrarioUtcRisoluzione { get; private set; }

        /// <summary>
        /// One '0'/'1' flag per service of SServiziImpattabili, in the same order.
        /// </summary>
        public string ServiziCoinvolti { get; private set; }

        public SSegnalazione(ParserJson json)
        {
            Titolo = json.GetStringValue("titolo");
            Descrizione = json.GetStringValue("descrizione");
            StatoSegnalazione = (EStatoSegnalazione)json.GetIntValue("stato");
            OrarioUtcInserimento = json.GetDateTimeStringValue("orario_utc_inserimento");
            OrarioUtcRisoluzione = json.GetDateTimeStringValue("orario_utc_risoluzione");
            ServiziCoinvolti = json.GetStringValue("servizi_coinvolti");
        }
    }
}
