/*
 * Holds the fault's Exception and runs with no action; the sign-in flow uses it as its default
 * fault handler.
 */
using System;

using MicroFlow;

namespace Renmevik.ViewModel.Session
{
	public class FaultHandler : SyncActivity, IFaultHandlerActivity
	{
		public Exception Exception { get; set; }

		protected override void ExecuteActivity()
		{
		}
	}
}
