namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// The platform's recorder of a capture document's audio, beside IVideoRecorder.
    /// </summary>
    public interface IAudioRecorder : IMediaRecorder
    {
    }
}
