/*
 * Groups sub-reservations in a SortedList keyed by start time, each holding an InfoGuidaContinua
 * with an id and a note. Because keys stay sorted, the first entry is always the earliest, which
 * GetStartTime, GetFirstIdPrenotazione and EndTime rely on. Groups can be merged, compared entry
 * by entry, searched for shared ids, sliced by a time window, and have a note copied in from
 * another group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenneMex.Utils
{
    public class IdReservation
    {
        /// <summary>
        /// Keys are unique and kept in ascending time order. The field is public, so callers can
        /// change the group directly.
        /// </summary>
        public SortedList<System.DateTime, InfoGuidaContinua> idList = new SortedList<System.DateTime, InfoGuidaContinua>();

        public IdReservation(DateTime datetime, int id)
        {
            idList.Add(datetime, new InfoGuidaContinua(id));
        }

        public IdReservation(DateTime datetime, InfoGuidaContinua idNote)
        {
            idList.Add(datetime, idNote);
        }
        public IdReservation()
        { }

        public IdReservation(IdReservation id)
        {
            // Copies the other group's entries, but the InfoGuidaContinua objects are shared by
            // reference, so a later UpdateNote on one group also shows in the other.
            AddIdReservation(id);
        }

        public void AddIdReservation(IdReservation idReservation)
        {
            foreach (KeyValuePair<DateTime, InfoGuidaContinua> prenotazione in idReservation.idList)
            {
                // The indexer overwrites an entry with the same start time instead of throwing, so
                // merging overlapping groups keeps the incoming value.
                idList[prenotazione.Key] = prenotazione.Value;
            }
        }

        private void AddIdReservation(DateTime key, InfoGuidaContinua value)
        {
            // Unlike the public merge, Add throws ArgumentException on a duplicate key.
            // ExtractIdReservation only calls it with keys that are already unique.
            idList.Add(key, value);
        }

        public override bool Equals(object obj)
        {
            IdReservation idReservation = obj as IdReservation;
            // Comparing by position is valid because both lists are sorted by time. Equal counts
            // plus equal key and value at each index means the same contents.
            if (idReservation == null || idList.Count != idReservation.idList.Count)
            {
                return false;
            }
            for (int i = 0; i < idList.Count; i++)
            {
                KeyValuePair<DateTime, InfoGuidaContinua> mine = idList.ElementAt(i);
                KeyValuePair<DateTime, InfoGuidaContinua> others = idReservation.idList.ElementAt(i);

                bool equalsTime = mine.Key == others.Key;
                bool equalsObject = mine.Value.Equals(others.Value);

                if (!equalsTime || !equalsObject)
                    return false;
            }
            return true;
        }
        public bool HasCommonReservationId(IdReservation idReservation)
        {
            // True if any id in the other group also appears here; an empty other group gives
            // false. Each id scans this whole list, so the cost is the product of the two sizes.
            foreach (KeyValuePair<DateTime, InfoGuidaContinua> prenotazione in idReservation.idList)
            {
                int id = prenotazione.Value.Id;
                if (HasCommonReservationId(id))
                {
                    return true;
                }
            }
            return false;
        }
        
        public bool HasCommonReservationId(int idReservation)
        {
            foreach (KeyValuePair<DateTime, InfoGuidaContinua> prenotazione in idList)
            {
                if (prenotazione.Value.Id == idReservation)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Combines the number of entries, not the list reference, so two groups that are Equal
        /// hash alike.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(idList.Count);

        public string GetNotes()
        {
            string notes = string.Empty;
            int i = 0;
            int lastIndex = idList.Count - 1;
            // Non-empty notes are joined with "\n\r", and the separator is skipped only after the
            // last index. For example, notes "a", "" and "b" give "a\n\rb".
            foreach (var item in idList)
            {
                if (!string.IsNullOrEmpty(item.Value.Note))
                {
                    notes += item.Value.Note;
                    if (i < lastIndex)
                    {
                        notes += "\n\r";
                    }
                }
                i++;
            }
            return notes;
        }

        public DateTime GetStartTime()
        {
            // First() throws InvalidOperationException on an empty group.
            return idList.First().Key;
        }

        public int GetNumberOfSubReservations()
        {
            return idList.Count;
        }

        public override string ToString()
        {
            string s = string.Empty;
            foreach (KeyValuePair<DateTime, InfoGuidaContinua> pair in idList)
            {
                s = s + "time: " + pair.Key.ToString() + pair.Value?.ToString() + "\n\r";
            }
            return s;
        }

        internal int GetFirstIdPrenotazione()
        {
            // Returns -1 instead of throwing when the group is empty.
            if(GetNumberOfSubReservations() <= 0)
            {
                return -1;
            }

            return idList.First().Value.Id;
        }

        internal IdReservation ExtractIdReservation(DateTime from, DateTime to)
        {
            IdReservation id = new IdReservation();
            foreach (var prenotazione in idList)
            {
                // The window is half-open. With entries at 10:00, 11:00 and 12:00, a window from
                // 10:00 to 12:00 takes the first two.
                if(prenotazione.Key >= from && prenotazione.Key < to)
                {
                    id.AddIdReservation(prenotazione.Key, prenotazione.Value);
                }      
            }
            return id;
        }

        internal DateTime EndTime(long singleDriveDuration)
        {
            // Treats the group as back-to-back drives of equal length. For example, a 10:00 start,
            // 3 entries and 60 minutes give 13:00.
            return GetStartTime().AddMinutes(singleDriveDuration * GetNumberOfSubReservations());
        }

        internal void UpdateNote(IdReservation id)
        {
            foreach (var prenotazione in idList)
            {
                // Only the first entry of the given group is used, and the given group must not be
                // empty, because Keys[0] throws on an empty list. Changing a value's field does
                // not change the list, so the enumeration can go on.
                if (prenotazione.Key == id.idList.Keys[0])
                {
                    prenotazione.Value.Note = id.idList.Values[0].Note;
                }           
            }
        }

    }
}
