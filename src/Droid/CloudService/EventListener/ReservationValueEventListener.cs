/*
 * Carries one booking id from GetReservation to InvokeReservationReady, together with that
 * booking's snapshot as a ParserJson, or null if the booking does not exist.
 */
using Firebase.Database;
using FenneMex.Models;
using FenneMex.Utils;
using System;

namespace FenneMex.Droid.CloudService.EventListener
{
    class ReservationValueEventListener : Java.Lang.Object, IValueEventListener
    {
        FenneMex.Interfaces.ICloudAgendaManager firebaseAgendaManager;
        private int _IdPrenotazione;
        public ReservationValueEventListener(FenneMex.Interfaces.ICloudAgendaManager firebaseAgendaManager, int IdPrenotazione)
        {
            this.firebaseAgendaManager = firebaseAgendaManager;
            // The id is captured here because _reservationReference may point to another booking
            // by the time the single read returns.
            _IdPrenotazione = IdPrenotazione;
        }
        public void OnCancelled(DatabaseError error)
        {

        }

        public void OnDataChange(DataSnapshot snapshot)
        {
            bool exists = snapshot.Exists();
            ParserJson parserJson = null;
            if (exists)
            {
                parserJson = new CrossDataSnapshot(snapshot).ToParserJson();
            }
            ParserJsonEventArgs eventArgs = new ParserJsonEventArgs(parserJson);
            firebaseAgendaManager.InvokeReservationReady(eventArgs, _IdPrenotazione);
        } 
    }
}
