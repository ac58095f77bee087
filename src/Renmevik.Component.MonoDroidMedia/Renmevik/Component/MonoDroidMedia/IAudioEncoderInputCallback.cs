using Android.Media;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Feeds an audio encoder from its drain loop: called before each output dequeue, it queues
    /// whatever input samples are ready into the encoder.
    /// </summary>
    public interface IAudioEncoderInputCallback
    {
        void QueueInputAudioSamples(MediaCodec encoder);
    }
}
