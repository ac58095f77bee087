// Stands in for Xamarin.Firebase (Firebase.Analytics.FirebaseAnalytics, Firebase.Messaging's
// FirebaseMessaging, FirebaseMessagingService and RemoteMessage, Firebase.Iid's FirebaseInstanceId and
// FirebaseInstanceIdService), called members only. There is no Firebase service here: events are
// dropped, no token is issued and no message arrives.
using System;

namespace Firebase.Analytics
{
    public sealed partial class FirebaseAnalytics : Java.Lang.Object
    {
        public static FirebaseAnalytics GetInstance(Android.Content.Context context)
        {
            return new FirebaseAnalytics();
        }

        public void LogEvent(string name, Android.OS.Bundle parameters)
        {
        }
    }
}

namespace Firebase.Messaging
{
    public partial class FirebaseMessaging : Java.Lang.Object
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        // No messaging service answers: the task fails, as it does on a device without Firebase.
        public Android.Gms.Tasks.Task GetToken()
        {
            return new Android.Gms.Tasks.Task(new InvalidOperationException("No Firebase messaging service."));
        }
    }

    public partial class RemoteMessage : Java.Lang.Object
    {
        public System.Collections.Generic.IDictionary<string, string> Data { get; } = new System.Collections.Generic.Dictionary<string, string>();
    }

    public partial class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnNewToken(string token)
        {
        }

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }
}

namespace Firebase.Iid
{
    public partial class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token { get { return null; } }
    }

    public partial class FirebaseInstanceIdService : Android.App.Service
    {
        public virtual void OnTokenRefresh()
        {
        }
    }
}
