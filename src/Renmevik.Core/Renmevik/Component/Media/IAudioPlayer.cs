using System;

namespace Renmevik.Component.Media
{
	/// <summary>
	/// This interface defines an audio player
	/// </summary>
	public interface IAudioPlayer : IDisposable, IAudioPlayerEvents, IAudioElementEvents
	{
		/// <summary>
		/// Pre-load the audio file
		/// </summary>
		/// <param name="audioUrl">The url of the file</param>
		void Preload(Uri audioUrl);

		/// <summary>
		/// Play the audio file from an url
		/// </summary>
		/// <param name="audioUrl">The url of the file</param>
		void Play(Uri audioUrl);

		/// <summary>
		/// Stop the audio file reading
		/// </summary>
		void Stop();

		/// <summary>
		/// Gets or sets the volume as a value between [0, 1]
		/// </summary>
		double Volume { get; set; }

		/// <summary>
		/// Gets or sets if the audio is mute
		/// </summary>
		bool IsMute { get; set; }

		/// <summary>
		/// Gets the audio track position in time (in ms)
		/// </summary>
		long Position { get; }

		/// <summary>
		/// Gets the audio track duration (in ms)
		/// </summary>
		long Duration { get; }

		/// <summary>
		/// Gets the audio url that is currently reading (null if none)
		/// </summary>
		Uri AudioUrl { get; }

		/// <summary>
		/// Gets the audio state
		/// </summary>
		AudioPlayerState AudioPlayerState { get; }
	}
}
