/*
 * Candidate record filled by Agenda.BuildBookablesFromJson: contact details, pink sheet dates and
 * agenda type, keyed by Id.
 */
using System;
using FenneMex.Utils;

namespace FenneMex.Models
{
    public class Bookable
    {
        public int Id { get; set; }
        public string CellNumber { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public DateTime ExpirationPinkSheet { get; set; }
        public DateTime EmissionPinkSheet { get; set; }
        public long AgendaType { get; set; }
        public string Address { get; set; }

        /// <summary>
        /// Puts the surname first, separated by one space; a null part becomes empty but the space
        /// stays.
        /// </summary>
        internal string GetSurnameName()
        {
            return string.Join(" ", Surname, Name);
        }
    }
}
