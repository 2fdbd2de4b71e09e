/*
 * Passes each snapshot of the node added by CloudAgendaManager.GetBookables to
 * InvokeBookablesReady. As a lasting value listener, it fires on first load and again on every
 * change.
 */
using Firebase.Database;
using FenneMex.Utils;
using System;

namespace FenneMex.Droid.CloudService.EventListener
{
    class BookableValueEventListener : Java.Lang.Object, IValueEventListener
    {
        FenneMex.Interfaces.ICloudAgendaManager firebaseAgendaManager;

        public BookableValueEventListener(FenneMex.Interfaces.ICloudAgendaManager firebaseAgendaManager)
        {
            this.firebaseAgendaManager = firebaseAgendaManager;
        }
        public void OnCancelled(DatabaseError error)
        {

        }

        public void OnDataChange(DataSnapshot snapshot)
        {
            // A missing node gives a null ParserJson. The manager reports it as null args but
            // still counts it toward readyWhen3.
            bool exists = snapshot.Exists();
            ParserJson parserJson = null;
            if (exists)
            {
                parserJson = new CrossDataSnapshot(snapshot).ToParserJson();
            }
            ParserJsonEventArgs eventArgs = new ParserJsonEventArgs(parserJson);
            firebaseAgendaManager.InvokeBookablesReady(eventArgs);
        } 
    }
}
