namespace Renmevik.Component.Media
{
	/// <summary>
	/// A media buffer device, created by the video component factory.
	/// </summary>
	public interface IMediaBufferDevice
	{
	}
}
