/*
 * Contract for tracking progressive-download segments: progress updates, a completeness check,
 * indexed segment access with a count, a timestamp, and a flag for remote sources.
 */
namespace Renmevik.Component.Media
{
	public interface IProgressiveDownloadManager
	{
		event DownloadProgressChangedHandler DownloadProgressChanged;

		void Reset();
		bool OnDownloadProgressChanged(double progressOffset, double progress);
		bool IsComplete();
		ProgressiveDownloadSegment GetLastSegment();
		ProgressiveDownloadSegment GetDownloadSegment(int i);
		int DownloadSegmentCount { get; }
		int TimeStamp { get; }
		bool IsAnySourceRemote { get; set; }
	}
}
