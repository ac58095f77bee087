using Common;
using Renmevik.Component.ReporterLib;
using Renmevik.LibraryCore.Document;
using Renmevik.LibraryCore.DocumentCore;
using Renmevik.Library.Publishing.Jobs;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Resuming is the default value (0) of an uninitialised SchedulerState.
	/// </summary>
	public enum SchedulerState
	{
		Resuming,
		Running,
		Paused,
		Cancelled,
		Idle,
	}
}
