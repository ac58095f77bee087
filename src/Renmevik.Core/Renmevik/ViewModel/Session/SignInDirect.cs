/*
 * Signs in with a username or email and a password, picking the server from the name, and
 * completes when the session manager reports a response or an exception.
 */
using System.Threading.Tasks;
using MicroFlow;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Session
{
	public class SignInDirect : Activity<SignInResponse>
	{
		[Required]
		public LoginInfo LoginInfo { get; set; }

		[Required]
		public ISessionContext SessionContext { get; set; }

		public override Task<SignInResponse> Execute()
		{
			// A name starting with the development switch prefix, matched case-insensitively,
			// selects the development server. The prefix is then removed from the LoginInfo object
			// itself, so a name made of the prefix followed by alice is sent as alice.
			if (!string.IsNullOrEmpty(this.LoginInfo.UserNameOrEmail) && this.LoginInfo.UserNameOrEmail.StartsWith(SignInViewModel.WEBSERVICE_SWITCH_DCPDEV, true, System.Globalization.CultureInfo.InvariantCulture))
			{
				this.SessionContext.SessionManager.Server = "https://dev.videoplatform.example";
				this.LoginInfo.UserNameOrEmail = this.LoginInfo.UserNameOrEmail.Substring(SignInViewModel.WEBSERVICE_SWITCH_DCPDEV.Length);
			}
			else
			{
				this.SessionContext.SessionManager.Server = "https://www.videoplatform.example";
			}

			var tcs = new TaskCompletionSource<SignInResponse>();

			// Attached before SignIn so that a response raised during the call still completes the
			// task.
			this.SessionContext.SessionManager.SignInResponse += (sender, signInResponse, exception) =>
			{
				if (exception != null)
				{
					tcs.TrySetException(exception);
					return;
				}
				tcs.TrySetResult(signInResponse);
			};

			this.SessionContext.SessionManager.SignIn(this.LoginInfo);
			return tcs.Task;
		}
	}
}
