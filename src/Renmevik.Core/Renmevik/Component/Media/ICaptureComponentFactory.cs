/*
 * Factory for capture-side components: scene recorders, network streamers and audio annotation
 * recorders built for a given capture document, plus device enumerators, encoding profile
 * enumerators and data source recorders.
 */
namespace Renmevik.Component.Media
{
    public interface ICaptureComponentFactory
    {
        ISceneRecorder CreateSceneRecorder(ICaptureDocument captureDocument);

        INetworkMediaStreamer CreateNetworkMediaStreamer(ICaptureDocument captureDocument);

        IAudioAnnotationRecorder CreateAudioAnnotationRecorder(ICaptureDocument captureDocument);

        ICaptureDeviceEnumerator CreateCaptureDeviceEnumerator(CaptureDeviceEnumeratorKindEnum kind = CaptureDeviceEnumeratorKindEnum.Local);

        IEncodingProfileEnumerator CreateCaptureEncodingProfileEnumerator();

        IDataSourceRecorder CreateDataSourceRecorder();
    }
}
