/*
 * Holds three boolean consent flags, all false by default and settable only within this assembly.
 */
namespace FenneMex.Utils
{
    public class SAcquisizioneCandidato
    {
        internal bool ConsensoDidattici { get; set; }
        internal bool ConsensoRinnovo { get; set; }
        internal bool ConsensoFoto { get; set; }

        public SAcquisizioneCandidato()
        { }
    }
}
