/*
 * Event signature used by IAudioElementEvents.MediaFailed to report audio playback failures.
 */
namespace Renmevik.Component.Media
{
	public delegate void AudioExceptionEventHandler(object sender, AudioExceptionEventArgs e);
}
