using System;

namespace Renmevik.Component.Media
{
	/// <summary>
	/// Passes a video failure to event handlers, with what the receiver should do about it: retry,
	/// reset the source first, or call the recovery action of the element that failed.
	/// </summary>
	public class VideoExceptionEventArgs : VideoEventArgs
	{
		public Exception ErrorException { get; set; }
		public bool ShouldRetry { get; set; }
		public bool ShouldResetSource { get; set; }
		public MediaFailedRecoveryHandler RecoveryAction { get; set; }
	}
}
