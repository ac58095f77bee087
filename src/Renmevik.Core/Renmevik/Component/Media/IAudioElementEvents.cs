/*
 * Failure and end-of-media events shared by audio elements and audio players.
 */
namespace Renmevik.Component.Media
{
	public interface IAudioElementEvents
	{
		event AudioExceptionEventHandler MediaFailed;

		event AudioEventHandler MediaEnded;
	}
}
