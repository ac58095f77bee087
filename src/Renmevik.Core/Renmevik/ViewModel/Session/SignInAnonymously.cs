/*
 * Requests a new security token and completes with it once the session manager announces a
 * SecurityToken change.
 */
using System.Threading.Tasks;
using MicroFlow;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Session
{
	public class SignInAnonymously : Activity<string>
	{
		[Required]
		public ISessionContext SessionContext { get; set; }

		public override Task<string> Execute()
		{
			var tcs = new TaskCompletionSource<string>();

			// No failure event is watched, so the task completes only through this notification,
			// with the token read at that moment.
			this.SessionContext.SessionManager.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == "SecurityToken")
				{
					tcs.TrySetResult(this.SessionContext.SessionManager.SecurityToken);
				}
			};

			this.SessionContext.SessionManager.RefreshToken();
			return tcs.Task;
		}
	}
}
