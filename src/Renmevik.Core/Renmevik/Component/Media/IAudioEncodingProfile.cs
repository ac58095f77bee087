namespace Renmevik.Component.Media
{
	/// <summary>
	///  Describe the encoding profile for an audio output
	/// </summary>
	public interface IAudioEncodingProfile : IEncodingProfile
	{
		/// <summary>
		/// Gets or sets the audio sampling rate
		/// </summary>
		int AudioSamplingRate { get; set; }

		/// <summary>
		/// Gets or sets the audio bitrate (in kb/s)
		/// </summary>
		int AudioKbps { get; set; }

		/// <summary>
		/// Gets or sets the number of audio channel
		/// </summary>
		int AudioChannelCount { get; set; }

		/// <summary>
		/// Gets or sets the audio format type
		/// </summary>
		AudioFormatType AudioFormatType { get; set; }
	}
}
