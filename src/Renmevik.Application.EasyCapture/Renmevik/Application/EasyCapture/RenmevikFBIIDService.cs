/*
 * Android service that listens for the Firebase instance-ID event and passes each refreshed token
 * to the shared application state.
 */
using Android.App;
using Android.Content;

using Firebase.Iid;


namespace Renmevik.Application.EasyCapture
{
	[Service]
	[IntentFilter(new string[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
	public class RenmevikFBIIDService : FirebaseInstanceIdService
	{
		public override void OnTokenRefresh ()
		{
			// Get updated InstanceID token.
            var refreshedToken = FirebaseInstanceId.Instance?.Token;
            // A null Instance or an empty token is ignored, so the application state is not
            // updated.
            if (!string.IsNullOrEmpty(refreshedToken))
            {
                ApplicationCoreState.Instance.UpdateFireBaseToken(refreshedToken);
            }
		}
	}
}
