/*
 * A device that is both a video and an audio capture device, with flags telling which streams it
 * has.
 */
namespace Renmevik.Component.Media
{
	#region IVideoAudioCaptureDevice

	public interface IVideoAudioCaptureDevice : IVideoCaptureDevice, IAudioCaptureDevice
	{
		bool					HasVideo            { get; }
		bool					HasAudio            { get; }
	}

	#endregion
}
