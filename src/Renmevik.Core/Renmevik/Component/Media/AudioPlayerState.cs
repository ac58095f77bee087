namespace Renmevik.Component.Media
{
	/// <summary>
	/// This type gives the states of an audio player
	/// </summary>
	public enum AudioPlayerState
	{
		/// <summary>
		/// The audio player is not yet initialized
		/// </summary>
		NotInit = -1,
		/// <summary>
		/// The audio player is stopped
		/// </summary>
		Stopped = 0,
		/// <summary>
		/// The audio player is playing
		/// </summary>
		Playing = 1,
	}
}
