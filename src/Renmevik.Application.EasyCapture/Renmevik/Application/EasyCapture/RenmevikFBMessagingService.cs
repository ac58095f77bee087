/*
 * Sets up and receives Firebase Cloud Messaging push messages. SetUp checks for Google Play
 * services, creates the notification channel and fetches the current registration token; it
 * returns null if the token cannot be fetched. OnNewToken passes later token changes to
 * ApplicationCoreState. OnMessageReceived turns each message that carries a notification payload
 * into a system notification on the content channel. Tapping that notification opens
 * SplashScreenActivity with the message's data as intent extras.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Extensions;
using Firebase.Messaging;
using Android.App;
using AndroidX.Core.Content;
using Android.Graphics;
using Android.OS;
using Renmevik.Application.EasyCaptureBase.Resources;
using Java.Util;
using AndroidX.Core.App;

namespace Renmevik.Application.EasyCapture
{

    [Service(Exported = false), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class RenmevikFBMessagingService : FirebaseMessagingService
    {

        // The channel created in CreateNotificationChannel and the notification builder both use
        // this id, so they must match for notifications to be posted to that channel.
        public const string NOTIFICATION_CHANNEL_CONTENT_ID = "df.content";

		public static async Task<string> SetUp(Context context)
		{


            // Missing Play services only logs an error. Setup still continues, and the token
            // request that follows may then land in the catch block.
            if (!IsPlayServicesAvailable(context))
            {
                ApplicationCoreState.Instance.ApplicationController?.ApplicationViewModel?.SystemUIHandler?.LogError("Google Play service is not available on this device. Renmevik Push notifications will not work");
            }
            CreateNotificationChannel(context);
            string token = null;
            // Get Token
            try
            {
                var task = await FirebaseMessaging.Instance.GetToken();
                // GetToken yields a Java object, and ToString gives the token text. Any failure is
                // logged and leaves token null.
                token = task.ToString();
            }
            catch (Exception ex)
            {
                ApplicationCoreState.Instance.ApplicationController?.ApplicationViewModel?.SystemUIHandler?.LogError("Firebase instance NOT initialized (is null) - no Firebase token (yet) available");
            }

            return token;
		}

        public override void OnNewToken(string token)
        {
            base.OnNewToken(token);
            // A null or empty token is ignored, so the stored token is not replaced with nothing.
            if (!String.IsNullOrEmpty(token))
            {
                ApplicationCoreState.Instance.UpdateFireBaseToken(token);
            }
        }

        public static bool IsPlayServicesAvailable(Context context)
        {
            try
            {
                int resultCode = Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(context);
                // Any result other than Success counts as unavailable, and so does an exception
                // thrown by the check.
                if (resultCode == Android.Gms.Common.ConnectionResult.Success)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public static void CreateNotificationChannel(Context context)
        {
            // Notification channels exist only from API 26 (Android 8.0), so earlier versions need
            // nothing here. Calling this again with the same id updates the name and description
            // and does not add a second channel.
            if ((int)Build.VERSION.SdkInt < 26)
            {
                return;
            }

            var channel = new NotificationChannel(NOTIFICATION_CHANNEL_CONTENT_ID,
                                                    EasyCaptureStrings.IDS_NOTIFICATION_CHANNEL_CONTENT_NAME,
                                                    NotificationImportance.Default)
            {

                Description = EasyCaptureStrings.IDS_NOTIFICATION_CHANNEL_DESCRIPTION
            };

            (context.GetSystemService(Context.NotificationService) as NotificationManager).CreateNotificationChannel(channel);
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
            // Data-only messages, which have no notification payload, produce no notification
            // here.
            if (message?.GetNotification() != null)
            {
                SendNotification(message.GetNotification().Title, message.GetNotification().Body, message.Data);
            }

        }

        void SendNotification(string title, string messageBody, IDictionary<string, string> data)
        {
            var intent = new Intent(this, typeof(SplashScreenActivity));
            // ClearTop closes any activities above an existing SplashScreenActivity in the task
            // instead of stacking a new one.
            intent.AddFlags(ActivityFlags.ClearTop);
            foreach (string key in data.Keys)
            {
                intent.PutExtra(key, data[key]);
            }
            // Request code 0 with UpdateCurrent reuses one PendingIntent and replaces its extras
            // with the latest message's data. OneShot lets it fire only once.
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
            var colorValue = ContextCompat.GetColor(this, Resource.Color.df_blue);

            var notificationBuilder = new NotificationCompat.Builder(this, NOTIFICATION_CHANNEL_CONTENT_ID)
                .SetContentTitle(title)
                .SetContentText(messageBody)
                .SetColor(colorValue)
                .SetSmallIcon(Resource.Drawable.android_notification_logo)
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent);
            NotificationManager notificationManager = NotificationManager.FromContext(this);
            // Every notification uses the fixed id 0, so each new one replaces the one shown
            // before instead of stacking.
            notificationManager.Notify(0, notificationBuilder.Build());
        }

    }
}
