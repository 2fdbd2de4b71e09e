/*
 * Builds the approved service reports from a ParserJson node into an observable list, and gives a
 * copy of any such list sorted newest first.
 */
using System.Collections.ObjectModel;
using System.Linq;
using FenneMex.Utils;

namespace FenneMex.DravofenSupport
{
    /// <summary>
    /// Approved service reports, one per child node of "segnalazioni/approvate".
    /// </summary>
    public class SListaSegnalazioni
    {
        public ObservableCollection<SSegnalazione> ListaSegnalazioni { get; private set; }

        public SListaSegnalazioni()
        {
            ListaSegnalazioni = new ObservableCollection<SSegnalazione>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the list exists even when json is null or
        /// Exists() is false; in those cases it stays empty.
        /// </summary>
        public SListaSegnalazioni(ParserJson json) : this()
        {
            if (json != null && json.Exists())
            {
                foreach (ParserJson child in json.GetChildren())
                {
                    // Each child node is read through its First() node into one SSegnalazione, in
                    // the order GetChildren returns them.
                    ListaSegnalazioni.Add(new SSegnalazione(child.First()));
                }
            }
        }

        /// <summary>
        /// Newest report first, by insertion time.
        /// </summary>
        public ObservableCollection<SSegnalazione> OrderByDateDesc(ObservableCollection<SSegnalazione> listaSegnalazioni)
        {
            // Returns a new collection and leaves the given one as it was; OrderByDescending is
            // stable, so reports with equal insertion times keep their input order.
            return new ObservableCollection<SSegnalazione>(listaSegnalazioni.OrderByDescending(s => s.OrarioUtcInserimento));
        }
    }
}
