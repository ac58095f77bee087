namespace Renmevik.Component.Media
{
	/// <summary>
	/// Defines a capture device.
	/// Typically, it can be a webcam, a video capture device (a card receiving video signal from a video source), etc..
	/// </summary>
	public interface ICaptureDevice
	{
		/// <summary>
		/// Gets the path of the capture device
		/// </summary>
		string Path { get; }

        /// <summary>
        /// Gets the name of the capture device
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Compares two capture devices to verify if they refers to the same.
        /// </summary>
        /// <param name="captureDevice">The capture device to compare.</param>
        /// <returns>true if both are refering to the same capture device</returns>
		bool RefersToSameCaptureDevice(ICaptureDevice captureDevice);

        /// <summary>
        /// Indicates wheter the capture device supports the supplied encoding profile.
        /// </summary>
        /// <param name="encodingProfile">The encoding profile to examine regarding this capture device support.</param>
        /// <returns>true if the encoding profile is supported</returns>
		bool SupportsEncodingProfile(IEncodingProfile encodingProfile);
	}
}
