/*
 * Runs device activation as a MicroFlow activity by wrapping the session manager's event-based
 * CreateActivation call in a task that completes with the first non-null result or faults with the
 * first non-null exception.
 */
using System.Threading.Tasks;
using MicroFlow;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Session
{
	public class CreateActivation : Activity<CreateActivationResult>
	{
		[Required]
		public ActivationRequest ActivationRequest { get; set; }

		[Required]
		public ISessionContext SessionContext { get; set; }

		public override Task<CreateActivationResult> Execute()
		{
			var tcs = new TaskCompletionSource<CreateActivationResult>();

			// Both handlers are attached before the call so an event raised synchronously inside
			// it is not missed; null arguments are ignored and leave the task pending.
			this.SessionContext.SessionManager.CreateActivationFailed += (sender, exception) =>
			{
				if (exception != null)
				{
					tcs.TrySetException(exception);
				}
			};

			this.SessionContext.SessionManager.CreateActivationResult += (sender, result) =>
			{
				if (result != null)
				{
					tcs.TrySetResult(result);
				}
			};

			this.SessionContext.SessionManager.CreateActivation(this.ActivationRequest.DeviceId, this.ActivationRequest.DeviceName, this.ActivationRequest.ProductId);
			return tcs.Task;
		}
	}
}
