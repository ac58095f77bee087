/*
 * A capture device that groups other devices, with add, remove, and selection of the first one
 * matching an encoding profile.
 */
namespace Renmevik.Component.Media
{
	#region ISwitchableCaptureDevice

    public interface ISwitchableCaptureDevice : ICaptureDevice
    {
        void AddCaptureDevice(ICaptureDevice captureDevice);
        void RemoveCaptureDevice(ICaptureDevice captureDevice);
        void SelectFirstCaptureDeviceMatchingEncodingProfile(IEncodingProfile encodingProfile);
    }

	#endregion
}
