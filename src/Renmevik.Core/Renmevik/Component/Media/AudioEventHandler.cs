/*
 * Event signature used by IAudioElementEvents.MediaEnded and
 * IAudioPlayerEvents.AudioPlayerStateChanged.
 */
namespace Renmevik.Component.Media
{
	public delegate void AudioEventHandler(object sender, AudioEventArgs e);
}
