/*
 * Converts each snapshot it receives into a ParserJson and hands it to the
 * ICloudAcquisizioneManager's InvokeCurrentAnagraficaChanged. The node it watches is chosen where
 * it is attached.
 */
using Firebase.Database;
using FenneMex.Utils;
using System;

namespace FenneMex.Droid.CloudService.EventListener
{
    class CurrentAnagraficaEventListener : Java.Lang.Object, IValueEventListener
    {
        Interfaces.ICloudAcquisizioneManager acquisizioneManager;

        public CurrentAnagraficaEventListener(Interfaces.ICloudAcquisizioneManager acquisizioneManager)
        {
            this.acquisizioneManager = acquisizioneManager;
        }
        public void OnCancelled(DatabaseError error)
        {

        }

        public void OnDataChange(DataSnapshot snapshot)
        {
            // A snapshot of a missing node is passed on as a null ParserJson rather than skipped,
            // so the manager also learns when the node disappears.
            bool exists = snapshot.Exists();
            ParserJson parserJson = null;
            if (exists)
            {
                parserJson = new CrossDataSnapshot(snapshot).ToParserJson();
            }
            ParserJsonEventArgs eventArgs = new ParserJsonEventArgs(parserJson);
            acquisizioneManager.InvokeCurrentAnagraficaChanged(eventArgs);
        }
    }
}
