/*
 * Receives the single result of GetReservationByIdDravofen's filtered query and hands it to
 * InvokeReservationsByIdDravofenReady.
 */
using Firebase.Database;
using FenneMex.Utils;
using System;

namespace FenneMex.Droid.CloudService.EventListener
{
    class ReservationByIdDravofenValueEventListener : Java.Lang.Object, IValueEventListener
    {
        FenneMex.Interfaces.ICloudAgendaManager firebaseAgendaManager;
        public ReservationByIdDravofenValueEventListener(FenneMex.Interfaces.ICloudAgendaManager firebaseAgendaManager)
        {
            this.firebaseAgendaManager = firebaseAgendaManager;
        }

        public void OnCancelled(DatabaseError error)
        {

        }

        public void OnDataChange(DataSnapshot snapshot)
        {
            // The query snapshot exists only when at least one booking matched, so no match yields
            // a null ParserJson and null event args.
            bool exists = snapshot.Exists();
            ParserJson parserJson = null;
            if (exists)
            {
                parserJson = new CrossDataSnapshot(snapshot).ToParserJson();
            }
            ParserJsonEventArgs eventArgs = new ParserJsonEventArgs(parserJson);
            firebaseAgendaManager.InvokeReservationsByIdDravofenReady(eventArgs);
        }
    }
}
