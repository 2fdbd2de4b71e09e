/*
 * Forwards each snapshot it receives to ICloudAcquisizioneManager.InvokeSessioniGestioneReady, as
 * a ParserJson or as null when the watched node does not exist.
 */
using Firebase.Database;
using FenneMex.Utils;
using System;

namespace FenneMex.Droid.CloudService.EventListener
{
    class SessioniGestioneEventListener : Java.Lang.Object, IValueEventListener
    {
        FenneMex.Interfaces.ICloudAcquisizioneManager acquisizioneManager;

        public SessioniGestioneEventListener(FenneMex.Interfaces.ICloudAcquisizioneManager acquisizioneManager)
        {
            this.acquisizioneManager = acquisizioneManager;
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
            // Null is forwarded rather than skipped, so the manager also sees the node disappear.
            ParserJsonEventArgs eventArgs = new ParserJsonEventArgs(parserJson);                
            acquisizioneManager.InvokeSessioniGestioneReady(eventArgs);
        }
    }
}
