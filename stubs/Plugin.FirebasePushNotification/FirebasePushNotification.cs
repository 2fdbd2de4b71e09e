// Stands in for Plugin.FirebasePushNotification: the push messages the phone receives; the host (device stand-in)
// delivers a tapped notification through FirebasePushNotificationManager.RaiseNotificationOpened.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public delegate void FirebasePushNotificationTokenEventHandler(object source, FirebasePushNotificationTokenEventArgs e);

    public delegate void FirebasePushNotificationDataEventHandler(object source, FirebasePushNotificationDataEventArgs e);

    public delegate void FirebasePushNotificationResponseEventHandler(object source, FirebasePushNotificationResponseEventArgs e);

    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data)
        {
            Data = data;
        }

        public IDictionary<string, object> Data { get; }
    }

    public class FirebasePushNotificationResponseEventArgs : EventArgs
    {
        public FirebasePushNotificationResponseEventArgs(IDictionary<string, object> data, string identifier = "")
        {
            Data = data;
            Identifier = identifier;
        }

        public IDictionary<string, object> Data { get; }

        public string Identifier { get; }
    }

    public interface IFirebasePushNotification
    {
        event FirebasePushNotificationTokenEventHandler OnTokenRefresh;

        event FirebasePushNotificationDataEventHandler OnNotificationReceived;

        event FirebasePushNotificationResponseEventHandler OnNotificationOpened;

        event FirebasePushNotificationResponseEventHandler OnNotificationAction;

        event FirebasePushNotificationDataEventHandler OnNotificationDeleted;

        void Subscribe(string topic);
    }

    public static class CrossFirebasePushNotification
    {
        static readonly Lazy<IFirebasePushNotification> implementation =
            new Lazy<IFirebasePushNotification>(() => new FirebasePushNotificationManager(), true);

        public static IFirebasePushNotification Current => implementation.Value;
    }

    public class FirebasePushNotificationManager : IFirebasePushNotification
    {
        readonly List<string> topics = new List<string>();

        // The phone here gets no new token, and its notifications have no action buttons and are not swiped away:
        // these events are never raised.
#pragma warning disable 0067
        public event FirebasePushNotificationTokenEventHandler OnTokenRefresh;

        public event FirebasePushNotificationResponseEventHandler OnNotificationAction;

        public event FirebasePushNotificationDataEventHandler OnNotificationDeleted;
#pragma warning restore 0067

        public event FirebasePushNotificationDataEventHandler OnNotificationReceived;

        public event FirebasePushNotificationResponseEventHandler OnNotificationOpened;

        public void Subscribe(string topic)
        {
            lock (topics)
            {
                if (!topics.Contains(topic))
                {
                    topics.Add(topic);
                }
            }
        }

        /// <summary>host side: a notification carrying <paramref name="data"/> reaches the running app, and the user
        /// taps it (call on the UI thread).</summary>
        public void RaiseNotificationOpened(IDictionary<string, object> data)
        {
            OnNotificationReceived?.Invoke(this, new FirebasePushNotificationDataEventArgs(data));
            OnNotificationOpened?.Invoke(this, new FirebasePushNotificationResponseEventArgs(data));
        }
    }
}
