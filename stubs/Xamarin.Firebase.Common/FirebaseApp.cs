// Stand-in for Xamarin.Firebase.Common (com.google.firebase.FirebaseApp / FirebaseOptions): named apps with their
// options, registered once per process.
using System.Collections.Generic;
using Android.Content;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        static readonly Dictionary<string, FirebaseApp> Apps = new Dictionary<string, FirebaseApp>();

        FirebaseApp(FirebaseOptions options)
        {
            Options = options;
        }

        public FirebaseOptions Options { get; }

        /// <summary>
        /// The context argument is ignored here; the SDK keeps the application context.
        /// </summary>
        public static FirebaseApp InitializeApp(Context context, FirebaseOptions options, string name)
        {
            string key = name.Trim();
            lock (Apps)
            {
                if (Apps.ContainsKey(key))
                {
                    throw new Java.Lang.IllegalStateException("FirebaseApp name " + key + " already exists!");
                }
                var app = new FirebaseApp(options);
                Apps.Add(key, app);
                return app;
            }
        }

        public static FirebaseApp GetInstance(string name)
        {
            lock (Apps)
            {
                if (!Apps.TryGetValue(name.Trim(), out FirebaseApp app))
                {
                    throw new Java.Lang.IllegalStateException("FirebaseApp with name " + name + " doesn't exist.");
                }
                return app;
            }
        }
    }

    public sealed class FirebaseOptions : Java.Lang.Object
    {
        FirebaseOptions(string applicationId, string apiKey, string databaseUrl)
        {
            ApplicationId = applicationId;
            ApiKey = apiKey;
            DatabaseUrl = databaseUrl;
        }

        public string ApplicationId { get; }

        public string ApiKey { get; }

        public string DatabaseUrl { get; }

        public sealed class Builder : Java.Lang.Object
        {
            string _applicationId;
            string _apiKey;
            string _databaseUrl;

            public Builder SetApplicationId(string applicationId)
            {
                _applicationId = applicationId;
                return this;
            }

            public Builder SetApiKey(string apiKey)
            {
                _apiKey = apiKey;
                return this;
            }

            public Builder SetDatabaseUrl(string databaseUrl)
            {
                _databaseUrl = databaseUrl;
                return this;
            }

            /// <summary>
            /// Builds even when no application ID was set, whereas the SDK's FirebaseOptions throws
            /// because an application ID is required.
            /// </summary>
            public FirebaseOptions Build() => new FirebaseOptions(_applicationId, _apiKey, _databaseUrl);
        }
    }
}
