/*
 * Relays the four MediaCodec asynchronous callbacks to an IMediaCodecCallbackListener with their
 * arguments unchanged. The listener sits in one field that Destroy sets to null, and each override
 * checks that field first, so after Destroy any callback the codec still delivers is dropped
 * instead of reaching the listener.
 */
using Renmevik.Component.MonoDroidMedia.VideoComposition;
namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Forwards codec callbacks to a listener. After Destroy they are silently dropped.
    /// </summary>
    public class MediaCodecCallback : Android.Media.MediaCodec.Callback
    {
        private IMediaCodecCallbackListener m_listener;

        public MediaCodecCallback(IMediaCodecCallbackListener listener)
        {
            m_listener = listener;
        }

        /// <summary>
        /// Detaches the listener so any late codec callbacks do nothing.
        /// </summary>
        public void Destroy()
        {
            m_listener = null;
        }

        public override void OnError(Android.Media.MediaCodec codec, Android.Media.MediaCodec.CodecException e)
        {
            if (m_listener != null)
            {
                m_listener.OnError(codec, e);
            }
        }

        public override void OnInputBufferAvailable(Android.Media.MediaCodec codec, int index)
        {
            if (m_listener != null)
            {
                // Nothing here queues the input buffer at index back to the codec; that is left to
                // the listener.
                m_listener.OnInputBufferAvailable(codec, index);
            }
        }

        public override void OnOutputBufferAvailable(Android.Media.MediaCodec codec, int index, Android.Media.MediaCodec.BufferInfo info)
        {
            if (m_listener != null)
            {
                // index and info are passed through as received; releasing the output buffer is
                // left to the listener.
                m_listener.OnOutputBufferAvailable(codec, index, info);
            }
        }

        public override void OnOutputFormatChanged(Android.Media.MediaCodec codec, Android.Media.MediaFormat format)
        {
            if (m_listener != null)
            {
                m_listener.OnOutputFormatChanged(codec, format);
            }
        }
    }
}
