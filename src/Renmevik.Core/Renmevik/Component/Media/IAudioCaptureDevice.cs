namespace Renmevik.Component.Media
{
	/// <summary>
	/// A capture device that records audio.
	/// </summary>
	public interface IAudioCaptureDevice : ICaptureDevice
	{
	}
}
