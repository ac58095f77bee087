namespace Renmevik.Component.Media
{
	/// <summary>
	/// Defines a set of event common to audio player
	/// </summary>
	public interface IAudioPlayerEvents : IAudioElementEvents
	{
		/// <summary>
		/// Raised when the audio player state changed
		/// </summary>
		event AudioEventHandler AudioPlayerStateChanged;
	}
}
