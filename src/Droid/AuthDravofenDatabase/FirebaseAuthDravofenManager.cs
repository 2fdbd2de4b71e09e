/*
 * Signs in to a separate Firebase app named "authentication" with a custom token, then writes a
 * web id under one session's node in that app's database. The constructor registers the named app.
 * Authenticate signs in and binds _auth and _database to the app, Login writes the data, and
 * Disconnect signs out. Authenticate must therefore finish before Login or Disconnect is called.
 */
using Firebase;
using Firebase.Auth;
using Firebase.Database;
using Plugin.CurrentActivity;
using FenneMex.CloudService;
using FenneMex.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(FenneMex.Droid.AuthDravofenDatabase.FirebaseAuthDravofenManager))]
namespace FenneMex.Droid.AuthDravofenDatabase
{
    class FirebaseAuthDravofenManager : Java.Lang.Object, IValueEventListener, IAuthDravofen
    {
        /// <summary>
        /// Kept apart from the default Firebase app, so this sign-in and this database share no
        /// state with it.
        /// </summary>
        readonly FirebaseApp _secondFirebaseApp;
        FirebaseAuth _auth;
        FirebaseDatabase _database;

        private string _sessionId;

        public FirebaseAuthDravofenManager()
        {
            FirebaseOptions options = new FirebaseOptions.Builder()
                                        .SetApplicationId("YOUR_FIREBASE_AUTH_APP_ID")
                                        .SetApiKey("YOUR_FIREBASE_AUTH_API_KEY")
                                        .SetDatabaseUrl("https://auth-database.example/")
                                        .Build();

            // Firebase rejects a second app registered under a name already in use, so this
            // constructor can run only once per process. The name must also match the lookup
            // below.
            FirebaseApp.InitializeApp(CrossCurrentActivity.Current.AppContext, options, "authentication");

            _secondFirebaseApp = FirebaseApp.GetInstance("authentication");
        }

        public async Task<bool> Authenticate()
        {
            string token = await CloudTokenRegistration.GetAuthDravofenToken();
            _auth = FirebaseAuth.GetInstance(_secondFirebaseApp);
            IAuthResult authResult = await _auth.SignInWithCustomTokenAsync(token);
            _database = FirebaseDatabase.GetInstance(_secondFirebaseApp);
            // True only when the custom-token sign-in returned a user.
            return (authResult.User != null);

        }

        public async Task<bool> Login(string idSessione, string idcloud)
        {
            // Stored before the check, so an empty or null id is kept as well.
            _sessionId = idSessione;

            bool logok = !string.IsNullOrEmpty(_sessionId) && !string.IsNullOrEmpty(idcloud);
          
            if (logok)
            {
                // UpdateChildrenAsync writes only the "idweb" key and leaves the other children of
                // the session node as they are.
                Dictionary<string, Java.Lang.Object> updateSessionInfo = new Dictionary<string, Java.Lang.Object>()
                {
                    { "idweb", idcloud },
                };
                await _database.Reference.Child("authentication_request")
                    .Child(_sessionId).UpdateChildrenAsync(updateSessionInfo);
            }

            return logok;
        }

        public void Disconnect()
        {
            _auth.SignOut();
        }

        public void OnCancelled(DatabaseError error)
        {

        }

        public void OnDataChange(DataSnapshot snapshot)
        {

        }
    }
}
