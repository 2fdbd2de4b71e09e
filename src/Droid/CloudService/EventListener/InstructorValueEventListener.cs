/*
 * Passes each snapshot of the node added by GetInstructors to InvokeInstructorsReady, as a
 * ParserJson or as null when the node is missing.
 */
using Firebase.Database;
using FenneMex.Utils;
using System;


namespace FenneMex.Droid.CloudService.EventListener
{
    class InstructorValueEventListener : Java.Lang.Object, IValueEventListener
    {
        FenneMex.Interfaces.ICloudAgendaManager firebaseAgendaManager;

        public InstructorValueEventListener(FenneMex.Interfaces.ICloudAgendaManager firebaseAgendaManager)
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
            // Every call, with data or without, raises readyWhen3 toward 3 and may start the
            // initial agenda load.
            firebaseAgendaManager.InvokeInstructorsReady(eventArgs);
        }
    }
}
