/*
 * Collects three consent strings, the candidate's and tutor's signatures and a photo, all as
 * strings. ToMap turns them into a dictionary with the keys gdpr, firma, firma_tutore and foto.
 * ClearData resets every field to an empty string.
 */
using System;
using System.Collections.Generic;

namespace FenneMex.Models
{
	public class SDatiAcquisiti
	{
        public string ConsensoDidattico { get; set; }
        public string ConsensoRinnovo { get; set; }
        public string ConsensoFoto { get; set; }
        public string Signature { get; set; }
        public string TutoreSignature { get; set; }
        public string Foto { get; set; }

        public SDatiAcquisiti(string consensoDidattico, string consensoRinnovo, string consensoFoto)
        {
            ConsensoDidattico = consensoDidattico;
            ConsensoRinnovo = consensoRinnovo;
            ConsensoFoto = consensoFoto;
        }

        public SDatiAcquisiti()
        {
        }

        /// <summary>
        /// Joins the three consents with no separator, and a null one adds nothing. Example: "1",
        /// "0", "1" gives "101".
        /// </summary>
        internal string GetConsensi()
        {
            return ConsensoDidattico + ConsensoRinnovo + ConsensoFoto;
        }

        /// <summary>
        /// Sets every field to an empty string, not null.
        /// </summary>
        internal void ClearData()
        {
            ClearConsensi();
            ClearSignatures();
            ClearPhoto();
        }

        private void ClearConsensi()
        {
            ConsensoDidattico = string.Empty;
            ConsensoRinnovo = string.Empty;
            ConsensoFoto = string.Empty;
        }

        private void ClearSignatures()
        {
            Signature = string.Empty;
            TutoreSignature = string.Empty;
        }

        private void ClearPhoto()
        {
            Foto = string.Empty;
        }

        /// <summary>
        /// The gdpr entry is the joined consent string. Signatures and photo go in as stored, so
        /// they are null if never set.
        /// </summary>
        public Dictionary<string, Object> ToMap()
        {
            var dic = new Dictionary<string, Object>();
            dic.Add("gdpr", GetConsensi());
            dic.Add("firma", Signature);
            dic.Add("firma_tutore", TutoreSignature);
            dic.Add("foto", Foto);
            return dic;
        }
    }
}
