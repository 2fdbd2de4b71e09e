/*
 * Connects to a Firebase app named "dravofen_cloud" and keeps one school's agenda data in step
 * with its database, raising an event for each kind of data. Authenticate signs in and sets the
 * root reference and the school id. SubscribeToAgenda and GetDriverSchoolInformation then add
 * lasting listeners under that school's node. Their helper objects turn each snapshot into a
 * ParserJson and call the matching Invoke method, which rebuilds the shared Agenda, SchoolInfo or
 * SListReservation and raises the event. Once bookables, instructors and vehicles have reported,
 * GetInitialAgenda runs a range query whose result returns to OnDataChange here. Authenticate and
 * Disconnect are counted in pairs.
 */
using Android.Runtime;
using Firebase;
using Firebase.Auth;
using Firebase.Database;
using FenneMex.CloudService;
using FenneMex.Exceptions;
using FenneMex.Interfaces;
using FenneMex.Models;
using FenneMex.SettingsService;
using FenneMex.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.CurrentActivity;
using Plugin.Calendars;
using FenneMex.Droid.CloudService.EventListener;
using FenneMex.Droid.CloudService;

[assembly: Xamarin.Forms.Dependency(typeof(FenneMex.Droid.CloudService.CloudAgendaManager))]
namespace FenneMex.Droid.CloudService
{
    public class CloudAgendaManager : Java.Lang.Object, IValueEventListener, ICloudAgendaManager
    {
        #region variabili di classe

        /// <summary>
        /// The app is registered under the name "dravofen_cloud", so it stays separate from the
        /// default app and from the "authentication" app used for web sessions.
        /// </summary>
        readonly FirebaseApp _firebaseApp;
        FirebaseAuth _auth;

        FirebaseDatabase _database;
        DatabaseReference _agendaReference;
        /// <summary>
        /// Root of the named app's database, set on every Authenticate. GetAgenda returns early
        /// while it is null, and the other Get methods need it to be set.
        /// </summary>
        DatabaseReference _databaseReference;
        /// <summary>
        /// Overwritten by each GetReservation or GetReservationByIdDravofen call, so it holds only
        /// the latest node.
        /// </summary>
        DatabaseReference _reservationReference;

        /// <summary>
        /// One Agenda rebuilt by every Build...FromJson call; the event args are made from this
        /// object's properties.
        /// </summary>
        Agenda _agenda;

        SListReservation _listReservation;

        SchoolInfo _schoolInfo;

        /// <summary>
        /// Path segment under "autoscuole" for every node. A later Authenticate with another id
        /// changes the path of later Get calls only, not of listeners already added.
        /// </summary>
        string _multisedeId;
        /// <summary>
        /// Counts reports from the bookables, instructors and vehicles listeners, capped at 3. It
        /// does not record which listener reported. Bookables, then instructors, then vehicles
        /// gives 1, 2, 3 and triggers the load, and instructors twice plus vehicles once also
        /// reaches 3.
        /// </summary>
        public long readyWhen3 = 0;

        /// <summary>
        /// Number of Authenticate calls not yet matched by a Disconnect. Sign-in happens while it
        /// is 0, and teardown happens when it returns to 0.
        /// </summary>
        private int _sessionConnected = 0;

        /// <summary>
        /// The value listeners added on the school's nodes, each with the node it listens to, so
        /// that Disconnect removes them.
        /// </summary>
        readonly List<KeyValuePair<DatabaseReference, IValueEventListener>> _nodeListeners = new List<KeyValuePair<DatabaseReference, IValueEventListener>>();

        /// <summary>
        /// The one listener on the booking changes, added after the first agenda result.
        /// </summary>
        IValueEventListener _reservationEditListener;
        #endregion

        #region eventi

        /// <summary>
        /// Each event is raised with null args when its node holds no data, so handlers must check
        /// for null before use.
        /// </summary>
        public event AgendaEventHandler OnAgendaChanged;
        public event InstructorEventHandler OnInstructorChanged;
        public event VehicleEventHandler OnVehicleChanged;
        public event BookableEventHandler OnBookableChanged;
        public event ReservationEditEventHandler OnReservationEditChanged;
        public event ReservationEventHandler OnReservationChanged;
        public event ReservationByIdDravofenEventHandler OnReservationByIdDravofenChanged;
        public event DriverSchoolInformationEventhandler OnDriverSchoolInformationChanged;
        #endregion 

        public CloudAgendaManager()
        {
            _agenda = new Agenda(
            CrossCalendars.Current
            , new LocalSettingsService());
            _listReservation = new SListReservation();

            _schoolInfo = new SchoolInfo();

            FirebaseOptions options = new FirebaseOptions.Builder()
                                        .SetApplicationId("YOUR_FIREBASE_APP_ID")
                                        .SetApiKey("YOUR_FIREBASE_API_KEY")
                                        .SetDatabaseUrl("https://agenda-database.example")
                                        .Build();

            // The name must match the lookup below. Firebase rejects a second app under a name
            // already registered, so only one instance can be built per process.
            FirebaseApp.InitializeApp(CrossCurrentActivity.Current.AppContext, options, "dravofen_cloud");


            _firebaseApp = FirebaseApp.GetInstance("dravofen_cloud");
        }

        #region Interfaccia tipica per la connessione

        public async Task Authenticate(string multisedeId)
        {
            // Nested calls skip the sign-in; they only raise the count and refresh the references.
            if(_sessionConnected == 0)
            {
                string token = await CloudTokenRegistration.GetAgendaToken();
                _auth = FirebaseAuth.GetInstance(_firebaseApp);
                IAuthResult authResult = await _auth.SignInWithCustomTokenAsync(token);
                // Thrown before the count is raised, so a failed sign-in leaves it at 0 and the
                // next call tries to sign in again.
                if (authResult.User == null) { throw new AgendaException("Errore nell'autenticazione sul servizio."); }
            }

            _sessionConnected++;

            _database = FirebaseDatabase.GetInstance(_firebaseApp);
            _databaseReference = _database.Reference;

            _multisedeId = multisedeId;
        }

        public void Disconnect()
        {
            // Cleared so the next subscription waits for three new reports before loading the
            // agenda.
            readyWhen3 = 0;
            _sessionConnected--;
            // With two Authenticate calls, the first Disconnect only lowers the count to 1.
            // Listeners are removed and the user is signed out only when it reaches 0.
            if (_sessionConnected == 0)
            {
                // The per-node listener objects added in the Get* methods are removed too.
                if (_databaseReference != null) { _databaseReference.RemoveEventListener(this); }
                foreach (var nodeListener in _nodeListeners) { nodeListener.Key.RemoveEventListener(nodeListener.Value); }
                _nodeListeners.Clear();
                // Cleared so that the first agenda result after reconnecting adds the booking-edit
                // listener again.
                _reservationEditListener = null;
                if (_agendaReference != null) { _agendaReference.RemoveEventListener(this); }
                if (_reservationReference != null) { _reservationReference.RemoveEventListener(this); }
                if (_auth != null) { _auth.SignOut(); }
            }

        }

        public void OnCancelled(DatabaseError error) { }

        /// <summary>
        /// Receives the single result of GetAgenda's range query, which is the only place this
        /// class adds itself as a listener.
        /// </summary>
        public void OnDataChange(DataSnapshot snapshot)
        {

            // Without a subscriber the agenda is not rebuilt, yet the booking-edit listener is
            // still added below.
            if (OnAgendaChanged != null && !(snapshot == null))
            {
                // A range with no bookings yields a null Value, which is reported as null args.
                if (snapshot.Value == null)
                {
                    OnAgendaChanged(this, null);
                }
                else
                {
                    _agenda.BuildAgendaFromJson(new CrossDataSnapshot(snapshot).ToParserJson());
                    OnAgendaChanged(this, new AgendaEventArgs(_agenda));
                }

            }

            // Runs on every agenda result; only the first one adds the listener on the
            // booking-changes node.
            GetReservationEdit();
        }

        #endregion

        #region Carica gli elementi necessari all'agenda

        /// <summary>
        /// All three listeners must report before GetInitialAgenda loads the first agenda range.
        /// </summary>
        public void SubscribeToAgenda()
        {
            // Each call adds three lasting listeners. Calling SubscribeToAgenda again adds a
            // second set, and both sets report into readyWhen3.
            GetBookables();
            GetInstructors();
            GetVehicles();
        }

        /// <summary>
        /// The task completes once the listener is added. The data arrives later through
        /// InvokeDriverSchoolInformationReady, at first and again on each change.
        /// </summary>
        public async Task GetDriverSchoolInformation()
        {
            AddNodeListener(_databaseReference.Child("autoscuole").Child(_multisedeId).Child("info"),
                new DriverSchoolInformationValueEventListener(this));
           
        }

        #endregion


        #region Carica gli elementi necessari all'agenda nel dettaglio

        void GetReservationEdit()
        {
            // The stored listener marks the booking-edit node as already watched, so repeated
            // agenda results add the listener only once.
            if (_reservationEditListener != null) { return; }
            _reservationEditListener = AddNodeListener(_databaseReference.Child("autoscuole").Child(_multisedeId).Child("modifiche_prenotazioni"),
                new ReservationEditValueEventListener(this));
        }

        void GetBookables()
        {
            AddNodeListener(_databaseReference.Child("autoscuole").Child(_multisedeId).Child("candidati_prenotati"),
                new BookableValueEventListener(this));
        }

        void GetInstructors()
        {
            AddNodeListener(_databaseReference.Child("autoscuole").Child(_multisedeId).Child("istruttori"),
                new InstructorValueEventListener(this));
        }

        void GetVehicles()
        {
            AddNodeListener(_databaseReference.Child("autoscuole").Child(_multisedeId).Child("veicoli"),
                new VehicleValueEventListener(this));
        }


        #endregion

        #region Carica i dati di una prenotazione

        /// <summary>
        /// Reads the booking node once. The id travels in the listener so that
        /// InvokeReservationReady can pair the result with this request.
        /// </summary>
        public void GetReservation(int idPrenotazione)
        {

            _reservationReference = _databaseReference.Child("autoscuole").Child(_multisedeId).Child("prenotazioni").Child("prenotate").Child(idPrenotazione.ToString());
            _reservationReference.AddListenerForSingleValueEvent(new ReservationValueEventListener(this, idPrenotazione));
        }

        public void GetReservationByIdDravofen(int idDravofenCandidate)
        {
            _reservationReference = _databaseReference.Child("autoscuole").Child(_multisedeId).Child("prenotazioni").Child("prenotate");
            // Needs the server-side index on "id_dravofen_candidato" for the filter to run as a
            // query. The listener gets every booking with a matching value, or a null ParserJson
            // if none match.
            _reservationReference.OrderByChild("id_dravofen_candidato").EqualTo(idDravofenCandidate)
                .AddListenerForSingleValueEvent(new ReservationByIdDravofenValueEventListener(this));

        }
        #endregion


        #region Carica i dati per l'agenda richiesti in questo momento

        public void GetAgenda(DateTime startDate, DateTime endDate)
        {
            if (_databaseReference == null) { return; }

            // StartAt and EndAt are inclusive, so a booking whose "orario" equals either converted
            // bound is included.
            int from = SDateParser.ToUnixDate(startDate);
            int to = SDateParser.ToUnixDate(endDate);

            _agendaReference = _databaseReference.Child("autoscuole").Child(_multisedeId).Child("prenotazioni").Child("prenotate");
            // This is a single-value read, so later changes in this range are not reported; a new
            // GetAgenda call is needed to see them.
            _agendaReference.OrderByChild("orario").StartAt(from).EndAt(to)
                .AddListenerForSingleValueEvent(this);

        }


        #endregion

        #region Invoca funzioni su richiesta

        public void InvokeReservationReady(ParserJsonEventArgs eventArgs, int IdPrenotazione)
        {
            if (OnReservationChanged != null)
            {
                if (eventArgs.ParserJson == null)
                {
                    OnReservationChanged(this, null);
                }
                else
                {
                    _agenda.BuildReservationFromJson(eventArgs.ParserJson, IdPrenotazione);
                    OnReservationChanged(this, new ReservationEventArgs());
                }
            }
        }

        public void InvokeInstructorsReady(ParserJsonEventArgs eventArgs)
        {
            if (OnInstructorChanged != null)
            {
                if (eventArgs.ParserJson == null)
                {
                    OnInstructorChanged(this, null);
                }
                else
                {
                    _agenda.BuildInstructorsFromJson(eventArgs.ParserJson);
                    OnInstructorChanged(this, new InstructorEventArgs(_agenda.Instructors));
                }

            }

            // Counted even without a handler or with no data, so an empty node still lets the
            // agenda load.
            if (readyWhen3 < 3)
            {
                readyWhen3++;
            }

            // Called on every report, but it acts only when the count is 3.
            GetInitialAgenda();
        }

        public void InvokeDriverSchoolInformationReady(ParserJsonEventArgs eventArgs)
        {
            if (OnDriverSchoolInformationChanged != null)
            {
                // A missing info node keeps the previous _schoolInfo and raises the event with
                // null args.
                if (eventArgs.ParserJson == null)
                {
                    OnDriverSchoolInformationChanged(this, null);
                }
                else
                {
                    _schoolInfo = new SchoolInfo(eventArgs.ParserJson);
                    OnDriverSchoolInformationChanged(this,
                        new DriverSchoolInformationValueEventArgs(_schoolInfo));
                }

            }
        }

        public void InvokeVehiclesReady(ParserJsonEventArgs eventArgs)
        {
            if (OnVehicleChanged != null)
            {
                if (eventArgs.ParserJson == null)
                {
                    OnVehicleChanged(this, null);
                }
                else
                {
                    _agenda.BuildVehiclesFromJson(eventArgs.ParserJson);
                    OnVehicleChanged(this, new VehicleEventArgs(_agenda.Vehicles));
                }
            }

            if (readyWhen3 < 3)
            {
                readyWhen3++;
            }
            GetInitialAgenda();
        }

        public void InvokeBookablesReady(ParserJsonEventArgs eventArgs)
        {
            if (OnBookableChanged != null)
            {
                if (eventArgs.ParserJson == null)
                {
                    OnBookableChanged(this, null);
                }
                else
                {
                    _agenda.BuildBookablesFromJson(eventArgs.ParserJson);
                    OnBookableChanged(this, new BookableEventArgs(_agenda.Bookables));
                }
            }

            if (readyWhen3 < 3)
            {
                readyWhen3++;
            }

            GetInitialAgenda();
        }

        /// <summary>
        /// Fires on first load and on every later change of the booking-edit node while its
        /// listener stays attached.
        /// </summary>
        public void InvokeReservationEditReady(ParserJsonEventArgs eventArgs)
        {
            if (OnReservationEditChanged != null)
            {
                if (eventArgs.ParserJson == null)
                {
                    OnReservationEditChanged(this, null);
                }
                else
                {
                    _agenda.BuildReservationEditsFromJson(eventArgs.ParserJson);
                    OnReservationEditChanged(this, new ReservationEditEventArgs(_agenda.ReservationEdits));
                }
            }
        }

        public void InvokeReservationsByIdDravofenReady(ParserJsonEventArgs eventArgs)
        {
            if (OnReservationByIdDravofenChanged != null)
            {
                if (eventArgs.ParserJson == null)
                {
                    OnReservationByIdDravofenChanged(this, null);
                }
                else
                {
                    // Replaced on each non-null result, so it holds only the bookings of the
                    // latest query.
                    _listReservation = new SListReservation(eventArgs.ParserJson);
                    OnReservationByIdDravofenChanged(this, new ReservationByIdDravofenEventArgs(_listReservation.ReservationByIdDravofen));
                }
            }
        }
        #endregion

        #region Codice di utilità
        /// <summary>
        /// Listens to the node and keeps the listener, so that Disconnect removes it.
        /// </summary>
        IValueEventListener AddNodeListener(DatabaseReference node, IValueEventListener listener)
        {
            // Recorded before the listener is added. The listener returned by
            // AddValueEventListener is passed back so GetReservationEdit can keep it.
            _nodeListeners.Add(new KeyValuePair<DatabaseReference, IValueEventListener>(node, listener));
            return node.AddValueEventListener(listener);
        }

        private void GetInitialAgenda()
        {
            // If App.IsStarted is false when the count reaches 3, nothing loads. The cap keeps the
            // count at 3, so the next report tries again.
            if (readyWhen3 == 3 && App.IsStarted)
            {
                // Reset before the query so that later reports begin a new count of three.
                readyWhen3 = 0;
                DateTime now = DateTime.Now;
                GetAgenda(SDateParser.GetLunediDellaSettimanaPrecedente(now), SDateParser.GetDomenicaDellaSettimanaSuccessiva(now));
            }
        }
        #endregion

    }
}
