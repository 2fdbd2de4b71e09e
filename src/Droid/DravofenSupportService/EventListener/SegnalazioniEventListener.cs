using Firebase.Database;

using Java.Lang;

using FenneMex.Interfaces;
using FenneMex.Utils;

namespace FenneMex.Droid.DravofenSupportService.EventListener
{
    //
    // Summary:
    //     Classe utilizzata per intercettare l'evento di cambiamento segnalazione
    public class SegnalazioniEventListener : Object, IValueEventListener
    {
        // Evento da invocare
        private IDravofenSupportManager _dravofenSupportManager;

        //
        // Summary:
        //     Costruttore
        public SegnalazioniEventListener(IDravofenSupportManager DravofenSupportManager)
        {
            // Keeps the manager reference for as long as Firebase holds this listener.
            _dravofenSupportManager = DravofenSupportManager;
        }

        #region IValueEventListener implementation

        //
        // Summary:
        //     Implementazione del metodo OnCancelled dell'interfaccia IValueEventListener
        //
        // Parameters:
        //   error:
        //     Utilizzato per dettagliare l'errore successo nella lettura dei dati (noto per
        //     dettagliare gli errori nella lettura dei dati impostati dal Security Rules di Firebase)
        public void OnCancelled(DatabaseError error)
        {

        }

        //
        // Summary:
        //     Implementazione del metodo OnDataChange dell'interfaccia IValueEventListener
        //
        // Parameters:
        //   snapshot:
        //     Utilizzato per leggere i dati inseriti sul database come albero di istantanee
        public void OnDataChange(DataSnapshot snapshot)
        {
            // A missing or deleted node is passed on as a null ParserJson, which the manager
            // forwards as null event args.
            var exist = snapshot.Exists();
            ParserJson parserJson = null;
            if (exist)
            {
                parserJson = new CrossDataSnapshot(snapshot).ToParserJson();
            }
            var args = new ParserJsonEventArgs(parserJson);
            // Runs on every change of the approved node, because the manager registers this
            // listener with AddValueEventListener until it is removed.
            _dravofenSupportManager.InvokeSegnalazioniReady(args);
        }
        #endregion
    }
}
