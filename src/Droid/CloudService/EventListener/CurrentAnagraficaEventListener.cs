using Firebase.Database;
using FenneMex.Utils;
using System;

namespace FenneMex.Droid.CloudService.EventListener
{
    /// <summary>
    /// Live listener on a record for the acquisition manager.
    /// </summary>
    class CurrentAnagraficaEventListener : Java.Lang.Object, IValueEventListener
    {
        Interfaces.ICloudAcquisizioneManager firebaseAgendaManager;

        public CurrentAnagraficaEventListener(Interfaces.ICloudAcquisizioneManager firebaseAgendaManager)
        {
            this.firebaseAgendaManager = firebaseAgendaManager;
        }
        public void OnCancelled(DatabaseError error)
        {

        }

        public void OnDataChange(DataSnapshot snapshot)
        {
            // A missing node becomes a null ParserJson. The handler on the manager must accept
            // null.
            bool exists = snapshot.Exists();
            ParserJson parserJson = null;
            if (exists)
            {
                parserJson = new CrossDataSnapshot(snapshot).ToParserJson();
            }
            ParserJsonEventArgs eventArgs = new ParserJsonEventArgs(parserJson);
            firebaseAgendaManager.InvokeCurrentAnagraficaChanged(eventArgs);
        }
    }
}
