using Firebase;
using Firebase.Auth;
using Firebase.Database;
using Java.Lang;
using Plugin.CurrentActivity;

using FenneMex.CloudService;
using FenneMex.Droid.DravofenSupportService.EventListener;
using FenneMex.Exceptions;
using FenneMex.Interfaces;
using FenneMex.DravofenSupport;
using FenneMex.Utils;
using System.Threading.Tasks;


[assembly: Xamarin.Forms.Dependency(typeof(FenneMex.Droid.DravofenSupportService.DravofenSupportManager))]
namespace FenneMex.Droid.DravofenSupportService
{
    //
    // Summary:
    //     Implementazione dell'interfaccia IDravofenSupportManager a disposizione dello strato
    //     esternalizzabile <paramref name="DRAVOFENSupportService"/> su Android
    public class DravofenSupportManager : Object, IValueEventListener, IDravofenSupportManager
    {
        /// <summary>
        /// Counts Authenticate calls not yet matched by Disconnect. Sign-in happens only when it
        /// goes from 0 to 1, and teardown only when it comes back to 0.
        /// </summary>
        private int _sessionConnected;

        /// <summary>
        /// Holds the last non-null list received. It starts empty and is not cleared when the node
        /// disappears.
        /// </summary>
        private SListaSegnalazioni _listaSegnalazioni;

        private SServiziImpattabili _serviziImpattabili;

        // Utilizzato per accedere al servizio lato client
        private FirebaseAuth _auth;

        // Utilizzato per accedere al servizio lato client
        private FirebaseDatabase _database;

        // Utilizzato per accedere alla terza app firebase
        private readonly FirebaseApp _thirdFirebaseApp;

        // Utilizzato per accedere ai dati lato server
        private DatabaseReference _thirdDatabaseReference;

        // Il listener delle segnalazioni approvate, uno solo, rimosso alla disconnessione
        private IValueEventListener _segnalazioniListener;

        //
        // Summary:
        //     Evento relativo alla ricezione della lista segnalazioni chiusa
        public event SegnalazioniEventHandler OnSegnalazioniChanged;

        //
        // Summary:
        //     Evento relativo alla ricezione della lista servizi
        public event ListaServiziEventHandler OnListaServiziChanged;

        //
        // Summary:
        //     Costruttore. Inizializzazione Firebase
        public DravofenSupportManager()
        {
            _listaSegnalazioni = new SListaSegnalazioni();
            _serviziImpattabili = new SServiziImpattabili();
            var builder = new FirebaseOptions.Builder();

            // App secondaria utilizzata per ricevere la lista delle segnalazioni chiuse
            builder.SetApplicationId("YOUR_FIREBASE_APP_ID");
            builder.SetApiKey("YOUR_FIREBASE_API_KEY");
            builder.SetDatabaseUrl("https://support-database.example/");

            var options = builder.Build();
            // Every auth and database call below goes through this named app, not the default
            // Firebase app. Initializing a second app under a name already in use throws, so a
            // second instance of this class in the same process fails here.
            FirebaseApp.InitializeApp(CrossCurrentActivity.Current.AppContext, options, "approvate");
            _thirdFirebaseApp = FirebaseApp.GetInstance("approvate");
        }

        //
        // Summary:
        //     Autenticazione al Realtime Database
        //
        // Returns:
        //     Container del task
        public async Task Authenticate()
        {
            // Only the first holder signs in; later callers just increase the count.
            if (_sessionConnected == 0)
            {
                // If getting the token or signing in throws, the count is left unchanged, so the
                // caller must not call Disconnect for that attempt.
                var customToken = await CloudTokenRegistration.GetDravofenSupportToken();

                _auth = FirebaseAuth.GetInstance(_thirdFirebaseApp);
                await _auth.SignInWithCustomTokenAsync(customToken);

                // _database is set only after a successful sign-in. SubscribeToSegnalazioni and
                // RetrieveServices dereference it, so they require a completed Authenticate first.
                _database = FirebaseDatabase.GetInstance(_thirdFirebaseApp);
            }

            _sessionConnected++;
        }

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

        }

        //
        // Summary:
        //     Iscrizione alla lista delle segnalazioni approvate
        public void SubscribeToSegnalazioni()
        {
            if (_database.Reference != null)
            {
                _thirdDatabaseReference = _database.Reference;
                // Una nuova iscrizione prende il posto della precedente
                if (_segnalazioniListener != null)
                {
                    // Removal must use the same child path and listener instance used when
                    // registering, or the old listener keeps firing.
                    _thirdDatabaseReference.Child("segnalazioni").Child("approvate").RemoveEventListener(_segnalazioniListener);
                }
                // The listener is stored so that the next subscription or the final Disconnect can
                // remove it. At most one is active at a time.
                _thirdDatabaseReference.Child("segnalazioni").
                    Child("approvate").AddValueEventListener(_segnalazioniListener = new SegnalazioniEventListener(this));
            }
            else
            {
                throw new AgendaException("Connessione al servizio non riuscita");
            }

        }

        //
        // Summary:
        //     Disconnessione dal servizio
        public void Disconnect()
        {
            // The pre-decrement means teardown runs only for the caller that releases the last
            // session.
            if (--_sessionConnected == 0)
            {
                // This stays null if neither SubscribeToSegnalazioni nor RetrieveServices ever
                // ran, so there is nothing to detach.
                if (_thirdDatabaseReference != null)
                {
                    _thirdDatabaseReference.RemoveEventListener(this);
                    if (_segnalazioniListener != null)
                    {
                        _thirdDatabaseReference.Child("segnalazioni").Child("approvate").RemoveEventListener(_segnalazioniListener);
                        // Cleared so a later subscription does not try to remove a listener that
                        // is already detached.
                        _segnalazioniListener = null;
                    }
                }
                if (_auth != null)
                {
                    // _auth is kept. The next Authenticate from zero gets the instance again and
                    // signs in with a fresh token.
                    _auth.SignOut();
                }
            }
        }

        //
        // Summary:
        //     Metodo esecutore di OnSegnalazioniChanged
        //
        // Parameters:
        //   eventArgs:
        public void InvokeSegnalazioniReady(ParserJsonEventArgs eventArgs)
        {
            // With no handler attached, the payload is dropped and the cached list is not updated.
            if (OnSegnalazioniChanged != null)
            {
                // A missing node reaches handlers as null event args, not as an empty list, so
                // handlers must check for null.
                if (eventArgs.ParserJson == null)
                {
                    OnSegnalazioniChanged(this, null);
                }
                else
                {
                    _listaSegnalazioni = new SListaSegnalazioni(eventArgs.ParserJson);
                    OnSegnalazioniChanged(this, new SegnalazioniEventArgs(_listaSegnalazioni));
                }
            }
        }

        //
        // Summary:
        //     Avvio iscrizione ai servizi
        public void RetrieveServices()
        {
            if (_database.Reference != null)
            {
                _thirdDatabaseReference = _database.Reference;
                // This is a one-shot read. The listener fires once and is never registered for
                // removal in Disconnect.
                _thirdDatabaseReference.Child("servizi").
                    Child("lista").AddListenerForSingleValueEvent(new ListaServiziEventListener(this));
            }
            else
            {
                throw new AgendaException("Connessione al servizio non riuscita");
            }

        }

        //
        // Summary:
        //     Metodo esecutore di OnListaServiziChanged
        //
        // Parameters:
        //   eventArgs:
        public void InvokeListaServiziReady(ParserJsonEventArgs eventArgs)
        {
            // With no handler attached, the segnalazioni subscription below is never started
            // either.
            if (OnListaServiziChanged != null)
            {
                if (eventArgs.ParserJson == null)
                {
                    OnListaServiziChanged(this, null);
                }
                else
                {
                    _serviziImpattabili = new SServiziImpattabili(eventArgs.ParserJson);
                    OnListaServiziChanged(this, new ListaServiziEventArgs(_serviziImpattabili));
                }
                // The segnalazioni subscription starts only after the services list has been
                // delivered, even when that list was null. Each services read replaces the
                // previous subscription.
                SubscribeToSegnalazioni();
            }
        }
    }
}
