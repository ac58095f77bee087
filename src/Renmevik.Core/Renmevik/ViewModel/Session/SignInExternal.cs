/*
 * Signs in through external login info against whatever server the session manager already has,
 * without choosing one.
 */
using System.Threading.Tasks;
using MicroFlow;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Session
{
	public class SignInExternal : Activity<SignInResponse>
	{
		[Required]
		public ExternalLoginInfo ExternalLoginInfo { get; set; }

		[Required]
		public ISessionContext SessionContext { get; set; }

		public override Task<SignInResponse> Execute()
		{
			var tcs = new TaskCompletionSource<SignInResponse>();

			// An exception faults the task; otherwise the response, even a null one, becomes its
			// result.
			this.SessionContext.SessionManager.SignInResponse += (sender, signInResponse, exception) =>
			{
				if (exception != null)
				{
					tcs.TrySetException(exception);
					return;
				}
				tcs.TrySetResult(signInResponse);
			};

			this.SessionContext.SessionManager.SignIn(this.ExternalLoginInfo);
			return tcs.Task;
		}
	}
}
