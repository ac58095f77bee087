/*
 * Runs with no action; the sign-in flow uses it as its default cancellation handler.
 */
using MicroFlow;

namespace Renmevik.ViewModel.Session
{
	public class CancellationHandler : SyncActivity
	{
		protected override void ExecuteActivity()
		{
		}
	}
}
