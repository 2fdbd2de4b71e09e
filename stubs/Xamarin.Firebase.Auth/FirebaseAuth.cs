// Stand-in for Xamarin.Firebase.Auth (com.google.firebase.auth.FirebaseAuth): custom-token sign-in (any non-empty token
// signs in, an empty one is rejected as by the real SDK); signing out cancels the app's database listeners.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    public interface IAuthResult
    {
        FirebaseUser User { get; }
    }

    /// <summary>
    /// Empty here; the SDK's FirebaseUser gives the signed-in user's uid and profile.
    /// </summary>
    public class FirebaseUser : Java.Lang.Object
    {
    }

    public class FirebaseAuth : Java.Lang.Object
    {
        static readonly Dictionary<FirebaseApp, FirebaseAuth> Instances = new Dictionary<FirebaseApp, FirebaseAuth>();

        readonly FirebaseApp _app;

        FirebaseAuth(FirebaseApp app)
        {
            _app = app;
        }

        public static FirebaseAuth GetInstance(FirebaseApp app)
        {
            lock (Instances)
            {
                if (!Instances.TryGetValue(app, out FirebaseAuth auth))
                {
                    auth = new FirebaseAuth(app);
                    Instances.Add(app, auth);
                }
                return auth;
            }
        }

        public Task<IAuthResult> SignInWithCustomTokenAsync(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                throw new Java.Lang.IllegalArgumentException("Given String is empty or null");
            }
            // The SDK verifies the token with its server and fails on an invalid one.
            return Task.FromResult<IAuthResult>(new AuthResult(new FirebaseUser()));
        }

        public void SignOut()
        {
            Database.CloudStore.SignedOut(_app);
        }

        sealed class AuthResult : Java.Lang.Object, IAuthResult
        {
            public AuthResult(FirebaseUser user)
            {
                User = user;
            }

            public FirebaseUser User { get; }
        }
    }
}
