// Stands in for AndroidX.Core.App.NotificationCompat(.Builder), AndroidX.Core.Content.ContextCompat.GetColor,
// Android.App.PendingIntent and NotificationManager.FromContext/Notify, and Firebase's
// RemoteMessage.Notification (Mono.Android, Xamarin.AndroidX.Core, Xamarin.Firebase.Messaging): a
// notification is built as values; nothing is shown here.
using System;
using System.Collections.Generic;

namespace AndroidX.Core.App
{
    public partial class NotificationCompat : Java.Lang.Object
    {
        public partial class Builder : Java.Lang.Object
        {
            private readonly Android.App.Notification m_notification = new Android.App.Notification();

            public Builder(Android.Content.Context context, string channelId)
            {
                m_notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title) { m_notification.Title = title; return this; }
            public Builder SetContentText(string text) { m_notification.Text = text; return this; }
            /// <summary>
            /// SetColor, SetSmallIcon and SetAutoCancel keep nothing, unlike AndroidX, which stores
            /// each on the notification it builds.
            /// </summary>
            public Builder SetColor(int argb) { return this; }
            public Builder SetSmallIcon(int icon) { return this; }
            public Builder SetAutoCancel(bool autoCancel) { return this; }
            public Builder SetContentIntent(Android.App.PendingIntent intent) { m_notification.ContentIntent = intent; return this; }
            public Android.App.Notification Build() { return m_notification; }
        }
    }
}

namespace AndroidX.Core.Content
{
    public partial class ContextCompat : Java.Lang.Object
    {
        // Resource colours are not read here: every colour answers opaque black.
        public static int GetColor(Android.Content.Context context, int id)
        {
            return unchecked((int)0xFF000000);
        }
    }
}

namespace Android.App
{
    public partial class Notification : Java.Lang.Object
    {
        public string ChannelId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public PendingIntent ContentIntent { get; set; }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 1073741824,
        Immutable = 67108864,
        UpdateCurrent = 134217728,
    }

    public sealed partial class PendingIntent : Java.Lang.Object
    {
        public Android.Content.Intent Intent { get; private set; }

        public static PendingIntent GetActivity(Android.Content.Context context, int requestCode, Android.Content.Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent { Intent = intent };
        }
    }

    public partial class NotificationManager
    {
        public static NotificationManager FromContext(Android.Content.Context context)
        {
            return new NotificationManager();
        }

        public void Notify(int id, Notification notification)
        {
        }
    }
}

namespace Firebase.Messaging
{
    public partial class RemoteMessage
    {
        public partial class Notification : Java.Lang.Object
        {
            public string Title { get; set; }
            public string Body { get; set; }
        }

        /// <summary>
        /// Gives null for every message, unlike Firebase, which returns the notification payload
        /// whenever the message carries one.
        /// </summary>
        public Notification GetNotification()
        {
            return null;
        }
    }
}
