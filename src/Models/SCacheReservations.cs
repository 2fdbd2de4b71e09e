/*
 * Keeps the bookings of a date window in a list, and merges back-to-back bookings that share
 * candidate, vehicle, instructor, not-done flag and module into one multi-slot booking.
 * AddReservationToCache calls JoinContinuousReservation to merge or to find an insert position,
 * then widens the window. RemoveReservation and EditReservationToCache split blocks again through
 * doRemoveReservation and ExtractReservationFromMulti. New bookings go in before the first one
 * starting at or after them, which keeps the list in start-time order.
 */
using Android.OS;
using Newtonsoft.Json;
using FenneMex.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace FenneMex.Models
{
	public class SCacheReservations
	{
		/// <summary>
		/// With the list constructor this is the caller's own List object, so changes through
		/// either reference are seen by both.
		/// </summary>
		internal List<Reservation> ReservationsCached { get; private set; }
		public DateTime StartCacheDate { get; private set; }
		public DateTime EndCacheDate { get; private set; }

		public SCacheReservations()
		{
            ClearCache();
        }

		public SCacheReservations(List<Reservation> listaGuide, DateTime start, DateTime end)
		{
			// Creating an empty list first means a null listaGuide still leaves an empty, usable
			// cache.
			ClearReservationCache();

			if (listaGuide != null)
			{
				ReservationsCached = listaGuide;
			}

			StartCacheDate = start;
			EndCacheDate = end;
		}

		/// <summary>
		/// Looks for a cached booking ending where the new one starts and one starting where it
		/// ends, both matching on HasTheCommonReservation. When it finds either, it merges the new
		/// booking into it and returns -1. Otherwise it returns the index to insert at: the first
		/// booking starting at or after the new one, or else Count.
		/// </summary>
		public int JoinContinuousReservation(Reservation reservation)
        {

            int indexPreviousReservation = -1;
            int indexNextReservation = -1;
            int indexCurrentReservation = -1;
          
            for (int i = 0; i < ReservationsCached.Count; i++)
            {
                Reservation item = ReservationsCached.ElementAt(i);

                if (indexPreviousReservation >= -1 & item.IsThePreviousOfThis(reservation))
                {
                    indexPreviousReservation = i; 
                }
                if (indexNextReservation >= -1 & item.IsTheNextOfThis(reservation))
                {
                    indexNextReservation = i;
                }

                // Stops once both neighbours are known. Any insertion index found so far no longer
                // matters because a merge follows.
                if (indexPreviousReservation != -1 & indexNextReservation != -1)
                {
                    break;
                }

                // The first booking starting at or after the new one is the position that keeps
                // start-time order if no merge happens.
                if(indexCurrentReservation == -1 & item.StartTime >= reservation.StartTime)
                {
                    indexCurrentReservation = i;
                }
                
            }

            // Example: cached 9:00-10:00 and 11:00-12:00 with matching fields, new 10:00-11:00.
            // The first takes in the new slot and the 11:00 block, the 11:00 entry is removed, and
            // the method returns -1.
            if(indexPreviousReservation != -1 & indexNextReservation != -1)
            {
                ReservationsCached[indexPreviousReservation].JoinReservation(reservation);
                ReservationsCached[indexPreviousReservation].JoinReservation(ReservationsCached[indexNextReservation]);
                ReservationsCached.RemoveAt(indexNextReservation);
            }
            else if(indexPreviousReservation != -1 & indexNextReservation == -1)
            {
                ReservationsCached[indexPreviousReservation].JoinReservation(reservation);
            }
            else if(indexPreviousReservation == -1 & indexNextReservation != -1)
            {
                // Only a later neighbour exists, so the new slot is added to that neighbour's Id.
                ReservationsCached[indexNextReservation].JoinReservation(reservation);
            }

            var needToInsert = indexPreviousReservation == -1 && indexNextReservation == -1;

            //Se devo inserire, ma non ho trovato punti di inserimento inserisco in fondo
            if(indexCurrentReservation == -1 & needToInsert)
            {
                // Example: the list starts at 9:00 and 11:00, and a new 14:00 booking has no
                // neighbour. No index was found, so 2 is returned and the booking goes at the end.
                indexCurrentReservation = ReservationsCached.Count;
            }
            else if(!needToInsert)
            {
                // A merge took place, so -1 tells AddReservationToCache not to insert.
                indexCurrentReservation  = -1;
            }

            return indexCurrentReservation;
        }

		public void AddReservationToCache(Reservation reservation)
		{
            // After a merge only the neighbour in the list is updated; the new booking object is
            // inserted only when an index comes back.
            int indice = JoinContinuousReservation(reservation);
            if(indice != -1)
            {
                ReservationsCached.Insert(indice, reservation);
            }

            // The window only widens. An earlier start moves StartCacheDate to GetLunediDellaData
            // of that start, and a later end moves EndCacheDate to GetDomenicaDellaData of that
            // end.
            if (reservation.StartTime < StartCacheDate)
			{
				StartCacheDate = SDateParser.GetLunediDellaData(reservation.StartTime).Date;
			}

			if (reservation.EndTime > EndCacheDate)
			{
				EndCacheDate = SDateParser.GetDomenicaDellaData(reservation.EndTime);
			}
		}

		public Reservation GetReservationById(IdReservation idReservation)
		{
            int index = GetIndexReservationById(idReservation);
            if(index != -1)
            {
                return ReservationsCached[index];
            }
            else
            {
                return null;
            }
		}

        /// <summary>
        /// Returns the index of the first booking for which HasCommonReservationId is true, or -1
        /// when none matches.
        /// </summary>
        public int GetIndexReservationById(IdReservation idReservation)
        {
            for (int i = 0; i < ReservationsCached.Count; ++i)
            {
                if (ReservationsCached[i].HasCommonReservationId(idReservation))
                {
                    return i;
                }
            }
            return -1;
        }

		internal void ClearReservationCache()
		{
			ReservationsCached = new List<Reservation>();
		}

        internal void ClearCache()
        {
            // Resets the window around the current local time, between the dates from the two
            // SDateParser helpers, and empties the list.
            var now = DateTime.Now;
            StartCacheDate = SDateParser.GetLunediDellaSettimanaPrecedente(now);
            EndCacheDate = SDateParser.GetDomenicaDellaSettimanaSuccessiva(now);
            ClearReservationCache();
        }

		internal bool IsCached(DateTime dateTime)
		{
            // Both bounds are inclusive.
            return dateTime >= StartCacheDate && dateTime <= EndCacheDate;
		}

        /// <summary>
        /// Removes the slot idPrenotazione from the booking at index. A one-slot booking is
        /// dropped; a multi-slot block keeps the parts before and after the slot. Returns false and
        /// changes nothing when the booking does not share the id.
        /// </summary>
        private bool doRemoveReservation(int index, IdReservation idPrenotazione)
        {
            var prenotazioneCercata = ReservationsCached[index];

            if (prenotazioneCercata.Id.HasCommonReservationId(idPrenotazione))
            {
                if (prenotazioneCercata.Id.GetNumberOfSubReservations() == 1)
                {
                    ReservationsCached.RemoveAt(index);
                }
                else
                {
                    // End of the removed slot, from IdReservation.EndTime with the block's single
                    // slot length.
                    var endPrenotazione = idPrenotazione.EndTime(prenotazioneCercata.SingleDriveDuration);

                    // The slot is at the head of the block, so the part from its end to the block
                    // end is kept.
                    if (prenotazioneCercata.StartTime == idPrenotazione.GetStartTime())
                    {
                        ReservationsCached[index] = prenotazioneCercata.ExtractReservationFromMulti(endPrenotazione, prenotazioneCercata.EndTime);
                    }
                    else if (prenotazioneCercata.EndTime == endPrenotazione)
                    {
                        // The slot is at the tail, so the part from the block start to the slot
                        // start is kept.
                        ReservationsCached[index] = prenotazioneCercata.ExtractReservationFromMulti(prenotazioneCercata.StartTime, idPrenotazione.GetStartTime());
                    }
                    else
                    {
                        // Slot in the middle: split in two. Example: a 9:00-12:00 block of
                        // 60-minute slots losing 10:00 becomes 9:00-10:00 at index and 11:00-12:00
                        // right after it, which keeps start-time order.
                        var first = prenotazioneCercata.ExtractReservationFromMulti(prenotazioneCercata.StartTime, idPrenotazione.GetStartTime());
                        var second = prenotazioneCercata.ExtractReservationFromMulti(endPrenotazione, prenotazioneCercata.EndTime);
                        ReservationsCached[index] = first;
                        int next = index + 1;
                        if (next >= ReservationsCached.Count)
                        {
                            ReservationsCached.Add(second);
                        }
                        else
                        {
                            ReservationsCached.Insert(next, second);
                        }                        
                    }
                }
                return true;
            }
            return false;
        }

		/// <summary>
		/// Stops at the first booking that contains the slot, and returns false when none does.
		/// </summary>
		public bool RemoveReservation(IdReservation idPrenotazione)
		{
            var ret = false;

            for (int i = 0; i < ReservationsCached.Count; i++)
            {
                ret = doRemoveReservation(i, idPrenotazione);
                if (ret)
                {
                    break;
                }
            }

            return ret;
        }

		/// <summary>
		/// positionInList is an index in the cache, such as GetIndexReservationById returns. -1
		/// means not found and changes nothing; every other path returns true.
		/// </summary>
		public bool EditReservationToCache(int positionInList, Reservation reservation)
        {
            if (positionInList == -1)
            {
                return false;
            }
            var oldReservation = ReservationsCached[positionInList];
            
            // se la prenotazione è di durata singola sostituisco tutto l'id con quello nuovo (a livello di data ora è il medesimo).
            if (oldReservation.IsSingleReservation())            
            {
                // Removing and then adding lets the new booking merge with its neighbours or move
                // to the position of its start time.
                doRemoveReservation(positionInList, oldReservation.Id);
                AddReservationToCache(reservation);
            }
            else if(ReservationsCached[positionInList].HasTheCommonReservation(reservation))
            {
                // Same matching fields, so the block stays and only its notes are updated from the
                // new Id.
                ReservationsCached[positionInList].Id.UpdateNote(reservation.Id);
            }
            else
            {
                // Other fields changed, so the slot matching the new booking's Id is cut out of
                // the block. The new booking is then added on its own, merging again if it has
                // neighbours.
                doRemoveReservation(positionInList, reservation.Id);
                AddReservationToCache(reservation);
            }

            return true;
        }

		public override bool Equals(object obj)
		{
			SCacheReservations scache = obj as SCacheReservations;

			if (scache == null)
				return false;
			// Caches are equal with the same window, the same count and pairwise equal bookings in
			// the same order.
			var sameRangeAndCount = this.StartCacheDate == scache.StartCacheDate && EndCacheDate == scache.EndCacheDate && ReservationsCached.Count == scache.ReservationsCached.Count;
			
			if(!sameRangeAndCount)
				return sameRangeAndCount;
            
			for (var i = 0; i < ReservationsCached.Count; i++)
			{
                var r1 = ReservationsCached[i];
                var r2 = scache.ReservationsCached[i];
                if(!r1.Equals(r2))
                {
                    return false;
                }
			}
			return true;
		}

		public override int GetHashCode()
		{
			// Hashes the number of bookings, not the list reference, so caches that are Equals
			// hash alike.
			return HashCode.Combine(ReservationsCached.Count, StartCacheDate, EndCacheDate);
		}

		public override string ToString()
		{
			var str = string.Empty;
			str += "START: " + StartCacheDate.ToString() + " END: " + EndCacheDate.ToString() + " ";
			foreach (var item in ReservationsCached)
			{
				str += "[ " + item.ToString() + " ]\n\r";
			}

			return str;
		}
	}


}
