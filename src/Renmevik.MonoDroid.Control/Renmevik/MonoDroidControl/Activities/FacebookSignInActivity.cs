/*
 * Runs a Facebook login from an Android activity and turns the result into an external sign-in on
 * the app's login view model. OnCreate registers a login callback with the Facebook LoginManager,
 * and FacebookSignIn starts a login that asks for profile and email. The login result comes back
 * through OnActivityResult into the callback manager. On success, a Graph "me" request fetches the
 * email, and when id and email are both present they are passed to TryExternalLogin. Failures show
 * a modal dialog, and the Application object must implement ISignInActivityCallback.
 */
using Android.App;
using Android.OS;
using AndroidX.AppCompat.App;
using static Renmevik.Common.ExtendedDispatcher;
using Renmevik.Component.ReporterLib;
using Renmevik.DCPSecurity.Base;
using Renmevik.MonoDroidControl.Resources;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Session;
using Java.Lang;
using Org.Json;
using System;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace Renmevik.MonoDroidControl.Activities
{
	[Activity(Label = "FacebookSignInActivity")]
	public class FacebookSignInActivity : AppCompatActivity
	{
		#region GraphResponse
		/// <summary>
		/// Carries a Graph response from a Graph callback to the activity's handler as .NET event
		/// args.
		/// </summary>
		public class GraphResponseEventArgs : EventArgs
		{
			private GraphResponse m_response;

			public GraphResponseEventArgs(GraphResponse response)
			{
				m_response = response;
			}

			public GraphResponse Response { get { return m_response; } }
		}
		#endregion GraphResponse

		#region FacebookCallback
		/// <summary>
		/// Adapts the Java IFacebookCallback interface to optional C# delegates, so an unset
		/// delegate makes that outcome a no-op.
		/// </summary>
		private class FacebookCallback<TResult> : Java.Lang.Object, IFacebookCallback
			where TResult : Java.Lang.Object
		{
			public System.Action HandleCancel { get; set; }

			public System.Action<FacebookException> HandleError { get; set; }

			public System.Action<TResult> HandleSuccess { get; set; }

			public void OnCancel()
			{
				System.Action handleCancel = this.HandleCancel;
				if (handleCancel != null)
				{
					handleCancel();
				}
			}

			public void OnError(FacebookException error)
			{
				System.Action<FacebookException> handleError = this.HandleError;
				if (handleError != null)
				{
					handleError(error);
				}
			}

			public void OnSuccess(Java.Lang.Object result)
			{
				System.Action<TResult> handleSuccess = this.HandleSuccess;
				if (handleSuccess != null)
				{
					// JavaCast converts the untyped Java result to TResult, which is LoginResult
					// for the login callback.
					handleSuccess(result.JavaCast<TResult>());
				}
			}
		}
		#endregion FacebookCallback

		#region MeRequestCallback

		/// <summary>
		/// Handles the Graph "me" request and re-raises its completion as RequestCompleted, passing
		/// only the response; the handler reads the parsed JSON from Response.JSONObject.
		/// </summary>
		private class MeRequestCallback : Java.Lang.Object, GraphRequest.IGraphJSONObjectCallback
		{
			public void OnCompleted(JSONObject p0, GraphResponse p1)
			{
				if (RequestCompleted != null)
				{
					RequestCompleted(this, new GraphResponseEventArgs(p1));
				}
			}

			/// <summary>
			/// Because the event starts with an empty delegate it is never null, so the check above
			/// always passes even with no subscribers.
			/// </summary>
			public event EventHandler<GraphResponseEventArgs> RequestCompleted = delegate { };
		}
		#endregion MeRequestCallback

		#region GraphRequestCallback
		private class GraphRequestCallback : Java.Lang.Object, GraphRequest.ICallback
		{
			public void OnCompleted(GraphResponse reponse)
			{
				if (RequestCompleted != null)
				{
					RequestCompleted(this, new GraphResponseEventArgs(reponse));
				}
			}

			public event EventHandler<GraphResponseEventArgs> RequestCompleted = delegate { };
		}
		#endregion GraphRequestCallback

		public bool FacebookMakeMeRequestPending { get; set; }
		/// <summary>
		/// Receives login results forwarded by OnActivityResult; it is created in OnCreate and is
		/// null before that.
		/// </summary>
		private ICallbackManager m_callbackManager;

		private FacebookCallback<LoginResult> m_loginCallback;

		public virtual ILoginViewModel LoginViewModel { get; set; }

		public FacebookSignInActivity()
		{
		}

		protected FacebookSignInActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		protected override void OnResume()
		{
			base.OnResume();

			// The view model is fetched only when unset, so one assigned through the public
			// virtual property is kept.
			if (LoginViewModel == null)
			{
				// The cast throws InvalidCastException if the Application does not implement
				// ISignInActivityCallback.
				var callback = (ISignInActivityCallback)this.Application;
				LoginViewModel = callback.LoginViewModel;
			}
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			//FB
			m_callbackManager = CallbackManagerFactory.Create();
			m_loginCallback = new FacebookCallback<LoginResult>
			{
				HandleSuccess = (loginResult) =>
				{
				DoGetEmail(bundle, loginResult);
				},
				HandleCancel = () =>
				{
				},
				HandleError = (loginError) =>
				{
			}
			};

			// Registration ties m_loginCallback to m_callbackManager, so results reach it only
			// through OnActivityResult below.
			LoginManager.Instance.RegisterCallback(m_callbackManager, m_loginCallback);
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			if (m_callbackManager != null)
			{
				// Forwards the Facebook login screen's result; without this call the login
				// callback never fires.
				m_callbackManager.OnActivityResult(requestCode, (int)resultCode, data);
			}
		}

		//FB
		public virtual void FacebookSignIn()
		{
			DoFacebookSignIn();
		}

		private void DoFacebookSignIn()
		{
			// Logging out first clears the current access token, so each login starts from no
			// session and asks for both permissions again.
			LoginManager.Instance.LogOut();
			LoginManager.Instance.LogInWithReadPermissions(this, new string[] { "public_profile", "email" });
		}

		private void DoGetEmail(Bundle bundle, LoginResult loginResult)
		{
			// The work is queued through Dispatcher.BeginInvoke instead of running inside the
			// login callback.
			Dispatcher.BeginInvoke(() =>
			{
				// The user can decline email on the permission screen, and the check reads the
				// granted permissions from the current access token rather than from loginResult.
				if (AccessToken.CurrentAccessToken.Permissions.Contains("email"))
				{
				var callback = new MeRequestCallback();
					callback.RequestCompleted += graphRequestCallback_RequestCompleted;
					var request = GraphRequest.NewMeRequest(AccessToken.CurrentAccessToken, callback);
					Bundle newBundle = new Bundle();
					// Asks the Graph API for only the email field; the response still includes id,
					// which the handler reads.
					newBundle.PutString("fields", "email");
					request.Parameters = newBundle;
					// Runs asynchronously, and the result arrives in
					// graphRequestCallback_RequestCompleted.
					request.ExecuteAsync();
				}
				else
				{
					AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
					builder.SetTitle(MonoDroidStrings.IDS_SIGNIN_FAILED);
					builder.SetMessage(MonoDroidStrings.IDS_ACCESS_EMAIL_FACEBOOK);
					builder.SetCancelable(false);
					builder.SetPositiveButton(MonoDroidStrings.IDS_OK, (x, y) => { });
					builder.Create().Show();
				}
			});
		}

		/// <summary>
		/// There are three outcomes: a Graph error logs its code and shows the API's message, JSON
		/// with a non-empty id and email signs in, and missing JSON or a failed field read shows
		/// the email-access message.
		/// </summary>
		private void graphRequestCallback_RequestCompleted(object sender, GraphResponseEventArgs e)
		{
			if (e.Response.Error != null)
			{
				ViewModelBase.SystemUIHandlerStatic.LogError(e.Response.Error.ErrorCode.ToString());

				AndroidX.AppCompat.App.AlertDialog.Builder errorBuilder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
				errorBuilder.SetTitle(MonoDroidStrings.IDS_SIGNIN_FAILED);
				errorBuilder.SetMessage(e.Response.Error.ErrorMessage);
				errorBuilder.SetCancelable(false);
				errorBuilder.SetPositiveButton(MonoDroidStrings.IDS_OK, (x, y) => { });
				errorBuilder.Create().Show();
				return;
			}

			if (e.Response.JSONObject != null)
			{
				try
				{
					var id = e.Response.JSONObject.GetString("id");
					// GetString throws JSONException when a key is absent, for example a response
					// with id but no email, and the catch turns that into the dialog.
					var email = e.Response.JSONObject.GetString("email");

					// When either value is empty, no sign-in is attempted and no dialog is shown.
					if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(email))
					{
						FacebookSignIn(id, email);
					}
				}
				catch (System.Exception)
				{
					AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
					builder.SetTitle(MonoDroidStrings.IDS_SIGNIN_FAILED);
					builder.SetMessage(MonoDroidStrings.IDS_ACCESS_EMAIL_FACEBOOK);
					builder.SetCancelable(false);
					builder.SetPositiveButton(MonoDroidStrings.IDS_OK, (x, y) => { });
					builder.Create().Show();

					return;
				}
			}
			else
			{
				AndroidX.AppCompat.App.AlertDialog.Builder noDataBuilder = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
				noDataBuilder.SetTitle(MonoDroidStrings.IDS_SIGNIN_FAILED);
				noDataBuilder.SetMessage(MonoDroidStrings.IDS_ACCESS_EMAIL_FACEBOOK);
				noDataBuilder.SetCancelable(false);
				noDataBuilder.SetPositiveButton(MonoDroidStrings.IDS_OK, (x, y) => { });
				noDataBuilder.Create().Show();
			}
		}

		/// <summary>
		/// Passes the Facebook id and email to the view model as an external login, with client
		/// info taken from the application.
		/// </summary>
		private void FacebookSignIn(string id, string email)
		{
			var callback = (ISignInActivityCallback)this.Application;
			LoginViewModel.TryExternalLogin(new ExternalLoginInfo
			{
				ClientAppInfo = callback.ClientAppInfo,
				ProviderName = ExternalLoginProviderEnum.facebook,
				UserEmail = email,
				UserId = id
			});
		}
	}
}
