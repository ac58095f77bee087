// Stands in for Silverlight's System.Windows.Media.MediaElementState: the states of a
// MediaElement (WPF's MediaElement reports none).
namespace System.Windows.Media
{
	public enum MediaElementState
	{
		Closed,
		Opening,
		Buffering,
		Playing,
		Paused,
		Stopped,
		Individualizing,
		AcquiringLicense
	}
}
