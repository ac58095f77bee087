/*
 * Scheduler states; Resuming comes first, so it is the enum's default value.
 */
using Renmevik.Component.ReporterLib;

namespace Renmevik.Library.Publishing
{
	public enum SchedulerState
	{
		Resuming,
		Running,
		Paused,
		Cancelled,
		Idle,
	}
}
