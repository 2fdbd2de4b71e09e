/*
 * Lasting listener on the booking-edit node, added once by GetReservationEdit. Each snapshot goes
 * to InvokeReservationEditReady as a ParserJson, or as null when the node is missing.
 */
using Firebase.Database;
using FenneMex.Utils;
using System;

namespace FenneMex.Droid.CloudService.EventListener
{
    class ReservationEditValueEventListener : Java.Lang.Object, IValueEventListener
    {
        FenneMex.Interfaces.ICloudAgendaManager firebaseAgendaManager;

        public ReservationEditValueEventListener(FenneMex.Interfaces.ICloudAgendaManager firebaseAgendaManager)
        {
            this.firebaseAgendaManager = firebaseAgendaManager;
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
            // Fires again on every change until Disconnect removes it.
            firebaseAgendaManager.InvokeReservationEditReady(eventArgs);
        }
    }
}
