/*
 * Signs in again with automatic-login info. It first points the session manager at the development
 * or production server, then completes when the manager reports a sign-in response or an
 * exception.
 */
using System.Threading.Tasks;
using MicroFlow;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Session
{
	public class RefreshToken : Activity<SignInResponse>
	{
		[Required]
		public string Username { get; set; }

		[Required]
		public AutomaticLoginInfo AutomaticLoginInfo { get; set; }

		[Required]
		public ISessionContext SessionContext { get; set; }

		public override Task<SignInResponse> Execute()
		{
			// The username only selects the server: a case-insensitive, invariant-culture prefix
			// match picks the development host, and anything else, including an empty name, picks
			// production; the name itself is not sent.
			if (!string.IsNullOrEmpty(this.Username) && this.Username.StartsWith(SignInViewModel.WEBSERVICE_SWITCH_DCPDEV, true, System.Globalization.CultureInfo.InvariantCulture))
			{
				this.SessionContext.SessionManager.Server = "https://dev.videoplatform.example";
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

			this.SessionContext.SessionManager.SignIn(this.AutomaticLoginInfo);
			return tcs.Task;
		}
	}
}
