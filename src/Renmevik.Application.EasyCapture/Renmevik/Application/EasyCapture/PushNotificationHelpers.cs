using Android.Content;

using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Android utilities to work with push notifications: the notification's data travels as the
    /// string extras of the intent that starts the app (see RenmevikFBMessagingService).
    /// </summary>
    public static class PushNotificationHelpers
    {
        /// <summary>
        /// True when the intent's extras carry a content notification.
        /// </summary>
        public static bool IsIntentPushNoticationContent(Intent intent)
        {
            if (intent == null)
            {
                return false;
            }

            return ContentPushNotification.IsA(key => intent.GetStringExtra(key));
        }

        /// <summary>
        /// Reads the content notification back from the intent's extras; null when they do not
        /// hold a complete one.
        /// </summary>
        public static ContentPushNotification IntentToContentPushNotication(Intent intent)
        {
            if (intent == null)
            {
                return null;
            }

            return PushNotification.TryUnMarshallFrom(key => intent.GetStringExtra(key)) as ContentPushNotification;
        }
    }
}
