using System.Collections.Generic;
using FenneMex.Utils;

namespace FenneMex.DravofenSupport
{
    /// <summary>
    /// Names of the services a report can involve, keyed by their position ("servizi/lista":
    /// "0", "1", ...), which is the position of their flag in SSegnalazione.ServiziCoinvolti.
    /// </summary>
    public class SServiziImpattabili
    {
        public Dictionary<int, string> ListaServiziImpattabili { get; private set; }

        public SServiziImpattabili()
        {
            ListaServiziImpattabili = new Dictionary<int, string>();
        }

        public SServiziImpattabili(ParserJson json)
        {
            ListaServiziImpattabili = json.ToDictionaryKeysAsIntValuesAsString(json.ToString());
        }
    }
}
