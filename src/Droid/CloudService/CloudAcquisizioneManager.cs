using Firebase;
using Firebase.Auth;
using Firebase.Database;
using FenneMex.CloudService;
using FenneMex.Exceptions;
using FenneMex.Interfaces;
using FenneMex.Models;
using FenneMex.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.CurrentActivity;
using FenneMex.Droid.CloudService.EventListener;

[assembly: Xamarin.Forms.Dependency(typeof(FenneMex.Droid.CloudService.CloudAcquisizioneManager))]
namespace FenneMex.Droid.CloudService
{
    /// <summary>
    /// Candidate data capture on the agenda database, under autoscuole/&lt;MultisedeId&gt;: the device
    /// in "dispositivi/&lt;GUID&gt;", the office's assignment of a candidate to it in
    /// "sessioni_gestione/&lt;GUID&gt;/&lt;id pratica&gt;", the collected data in
    /// "dati_acquisiti/&lt;id pratica&gt;".
    /// </summary>
    public class CloudAcquisizioneManager : Java.Lang.Object, ICloudAcquisizioneManager
    {
        #region variabili di classe

        /// <summary>
        /// Registered under its own name, so its sign-in is separate from the agenda's app on the
        /// same database.
        /// </summary>
        readonly FirebaseApp _firebaseApp;
        FirebaseAuth _auth;

        FirebaseDatabase _database;
        DatabaseReference _databaseReference;
        DatabaseReference _sessioniGestioneReference;
        DatabaseReference _currentAnagraficaReference;

        SessioniGestioneEventListener _sessioniGestioneEventListener;
        CurrentAnagraficaEventListener _currentAnagraficaEventListener;

        string _multisedeId;

        /// <summary>
        /// The practice whose assignment CurrentAnagraficaEventListener is watching.
        /// </summary>
        string _currentCandidateId;

        /// <summary>
        /// True from a successful sign-in until Disconnect.
        /// </summary>
        bool _sessionConnected = false;
        #endregion

        #region eventi

        public event SessioniGestioneEventHandler OnSessioniGestioneChanged;
        public event CurrentAnagraficaEventHandler OnCurrentAnagraficaChanged;
        #endregion

        public CloudAcquisizioneManager()
        {
            FirebaseOptions options = new FirebaseOptions.Builder()
                                        .SetApplicationId("YOUR_FIREBASE_APP_ID")
                                        .SetApiKey("YOUR_FIREBASE_API_KEY")
                                        .SetDatabaseUrl("https://agenda-database.example")
                                        .Build();

            FirebaseApp.InitializeApp(CrossCurrentActivity.Current.AppContext, options, "acquisizione_dati");

            _firebaseApp = FirebaseApp.GetInstance("acquisizione_dati");
        }

        #region Interfaccia tipica per la connessione

        /// <summary>
        /// Signs in with the agenda's custom token unless already signed in; the branch id of the
        /// last call is used for every path.
        /// </summary>
        public async Task Authenticate(string multisedeId)
        {
            if (!_sessionConnected)
            {
                string token = await CloudTokenRegistration.GetAgendaToken();
                _auth = FirebaseAuth.GetInstance(_firebaseApp);
                IAuthResult authResult = await _auth.SignInWithCustomTokenAsync(token);
                if (authResult.User == null) { throw new AgendaException("Errore nell'autenticazione sul servizio."); }
                _sessionConnected = true;
            }

            _database = FirebaseDatabase.GetInstance(_firebaseApp);
            _databaseReference = _database.Reference;

            _multisedeId = multisedeId;
        }

        /// <summary>
        /// Removes both session listeners and signs out.
        /// </summary>
        public void Disconnect()
        {
            if (_sessioniGestioneReference != null) { _sessioniGestioneReference.RemoveEventListener(_sessioniGestioneEventListener); }
            if (_currentAnagraficaReference != null) { _currentAnagraficaReference.RemoveEventListener(_currentAnagraficaEventListener); }
            _sessioniGestioneReference = null;
            _currentAnagraficaReference = null;
            if (_auth != null) { _auth.SignOut(); }
            _sessionConnected = false;
        }

        #endregion

        #region Sessioni di gestione

        /// <summary>
        /// Live listener on what the office assigns to this device; a new call replaces the previous
        /// listener, and the current content is reported at once.
        /// </summary>
        public void SubscribeToSessioniGestione(string GUID)
        {
            if (_sessioniGestioneReference != null) { _sessioniGestioneReference.RemoveEventListener(_sessioniGestioneEventListener); }

            _sessioniGestioneReference = _databaseReference.Child("autoscuole").Child(_multisedeId).Child("sessioni_gestione").Child(GUID);
            _sessioniGestioneEventListener = new SessioniGestioneEventListener(this);
            _sessioniGestioneReference.AddValueEventListener(_sessioniGestioneEventListener);
        }

        /// <summary>
        /// Live listener on the same node, reporting whether the given practice is still the one
        /// assigned to this device.
        /// </summary>
        public void SubscribeToCurrentAnagrafica(string GUID, string candidateId)
        {
            if (_currentAnagraficaReference != null) { _currentAnagraficaReference.RemoveEventListener(_currentAnagraficaEventListener); }

            _currentCandidateId = candidateId;
            _currentAnagraficaReference = _databaseReference.Child("autoscuole").Child(_multisedeId).Child("sessioni_gestione").Child(GUID);
            _currentAnagraficaEventListener = new CurrentAnagraficaEventListener(this);
            _currentAnagraficaReference.AddValueEventListener(_currentAnagraficaEventListener);
        }

        /// <summary>
        /// A missing node (no candidate assigned) is reported as null args.
        /// </summary>
        public void InvokeSessioniGestioneReady(ParserJsonEventArgs eventArgs)
        {
            if (OnSessioniGestioneChanged != null)
            {
                if (eventArgs.ParserJson == null)
                {
                    OnSessioniGestioneChanged(this, null);
                }
                else
                {
                    OnSessioniGestioneChanged(this, new SessioniGestioneEventArgs(new SCandidate(eventArgs.ParserJson)));
                }
            }
        }

        /// <summary>
        /// Null args when the watched practice is no longer assigned to this device (removed, or
        /// replaced by another one).
        /// </summary>
        public void InvokeCurrentAnagraficaChanged(ParserJsonEventArgs eventArgs)
        {
            if (OnCurrentAnagraficaChanged != null)
            {
                SCandidate candidate = new SCandidate(eventArgs.ParserJson);
                if (candidate.IdCandidate != _currentCandidateId)
                {
                    OnCurrentAnagraficaChanged(this, null);
                }
                else
                {
                    OnCurrentAnagraficaChanged(this, new CurrentAnagraficaEventArgs(candidate));
                }
            }
        }

        /// <summary>
        /// Writes "fase" of the practice assigned to this device.
        /// </summary>
        public void UpdatePhase(string GUID, string idPratica, Enum.Enum.EPhase fase)
        {
            _databaseReference.Child("autoscuole").Child(_multisedeId).Child("sessioni_gestione").Child(GUID).Child(idPratica)
                .Child("fase").SetValue((int)fase);
        }

        #endregion

        #region Dispositivo

        /// <summary>
        /// Merges the keys of Dispositivo.ToMap into "dispositivi/&lt;GUID&gt;".
        /// </summary>
        public void AddOrUpdateDeviceToCloud(Dispositivo deviceInfo, string GUID)
        {
            _databaseReference.Child("autoscuole").Child(_multisedeId).Child("dispositivi").Child(GUID)
                .UpdateChildren(ToJavaMap(deviceInfo.ToMap()));
        }

        /// <summary>
        /// "app_libera": true while the device waits for a candidate.
        /// </summary>
        public void UpdateDeviceStatus(string GUID, bool isFree)
        {
            _databaseReference.Child("autoscuole").Child(_multisedeId).Child("dispositivi").Child(GUID)
                .Child("app_libera").SetValue(isFree);
        }

        public void RemoveDeviceFromCloud(string GUID)
        {
            _databaseReference.Child("autoscuole").Child(_multisedeId).Child("dispositivi").Child(GUID).RemoveValue();
        }

        /// <summary>
        /// Records the time of this connection of the device ("last_connection_utc", Unix seconds).
        /// </summary>
        public void SendDataForStatistic(string GUID)
        {
            _databaseReference.Child("autoscuole").Child(_multisedeId).Child("dispositivi").Child(GUID)
                .Child("last_connection_utc").SetValue(SDateParser.ToUnixDateTime(DateTime.UtcNow));
        }

        #endregion

        #region Dati acquisiti

        /// <summary>
        /// Writes the keys of SDatiAcquisiti.ToMap under "dati_acquisiti/&lt;id pratica&gt;", then
        /// marks the device free.
        /// </summary>
        public void SendCandidateData(SDatiAcquisiti sDati, string candidateId, string GUID)
        {
            _databaseReference.Child("autoscuole").Child(_multisedeId).Child("dati_acquisiti").Child(candidateId)
                .UpdateChildren(ToJavaMap(sDati.ToMap()))
                .AddOnSuccessListener(new SuccessEventListener(this))
                .AddOnFailureListener(new FailureEventListener(this))
                .AddOnCompleteListener(new CompletionEventListener(this));

            UpdateDeviceStatus(GUID, true);
        }

        #endregion

        #region Codice di utilità

        /// <summary>
        /// The models' maps hold strings, ints and bools; each becomes its Java boxed value.
        /// </summary>
        static IDictionary<string, Java.Lang.Object> ToJavaMap(Dictionary<string, object> map)
        {
            var javaMap = new Dictionary<string, Java.Lang.Object>();
            foreach (var item in map)
            {
                switch (item.Value)
                {
                    case bool value:
                        javaMap.Add(item.Key, value);
                        break;
                    case int value:
                        javaMap.Add(item.Key, value);
                        break;
                    default:
                        javaMap.Add(item.Key, (string)item.Value);
                        break;
                }
            }
            return javaMap;
        }

        #endregion
    }
}
