/*
 * Declares the platform capture factory: enumerators for capture devices, encoding profiles and
 * data capture devices, plus video and audio recorders and a network streamer, each built from a
 * capture document.
 */
namespace Renmevik.Component.MediaCore
{
    public interface IPlatformCaptureComponentFactory
    {
        Media.ICaptureDeviceEnumerator CreateCaptureDeviceEnumerator();
        Media.IEncodingProfileEnumerator CreateCaptureEncodingProfileEnumerator();
        Media.IDataCaptureDeviceEnumerator CreateDataCaptureDeviceEnumerator();
        IVideoRecorder CreateVideoRecorder(Media.ICaptureDocument captureDocument);
        IAudioRecorder CreateAudioRecorder(Media.ICaptureDocument captureDocument);
        Renmevik.Component.Media.INetworkMediaStreamer CreateNetworkMediaStreamer(Media.ICaptureDocument captureDocument);
    }
}
