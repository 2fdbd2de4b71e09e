/*
 * Feeds the school's info node into CloudAgendaManager. Each snapshot becomes a ParserJson, or
 * null when the node is missing, and goes to InvokeDriverSchoolInformationReady.
 */
using Firebase.Database;
using FenneMex.Utils;
using System;

namespace FenneMex.Droid.CloudService.EventListener
{
    /// <summary>
    /// Listener added by GetDriverSchoolInformation. It stays attached and fires again on each
    /// change to the info node.
    /// </summary>
    class DriverSchoolInformationValueEventListener : Java.Lang.Object, IValueEventListener
    {
        FenneMex.Interfaces.ICloudAgendaManager firebaseAgendaManager;

        public DriverSchoolInformationValueEventListener(FenneMex.Interfaces.ICloudAgendaManager firebaseAgendaManager)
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

            // When the data is null, the manager keeps its previous SchoolInfo and raises the
            // event with null args, so a removed node does not clear the stored information.
            firebaseAgendaManager.InvokeDriverSchoolInformationReady(eventArgs);
        }
    }
}
