/*
 * Adapts MediaCodec's asynchronous callback to an IMediaCodecCallbackListener, passing each event
 * on unchanged. Destroy clears the listener, and every override checks for null, so events that
 * arrive afterwards are dropped without error.
 */
using AM = Android.Media;
using Java.Nio;

namespace Renmevik.Component.MonoDroidMedia.VideoComposition
{
	public class MediaCodecCallback : AM.MediaCodec.Callback
	{
		IMediaCodecCallbackListener m_listener;

		public MediaCodecCallback(IMediaCodecCallbackListener listener)
		{
			m_listener = listener;
		}

		public void Destroy()
		{
			m_listener = null;
		}

		public override void OnError(AM.MediaCodec codec, AM.MediaCodec.CodecException e)
		{
			if(m_listener != null)
			{
				m_listener.OnError(codec, e);
			}
		}

		public override void OnInputBufferAvailable(AM.MediaCodec codec, int index)
		{
			if(m_listener != null)
			{
				m_listener.OnInputBufferAvailable(codec, index);
			}
		}

		public override void OnOutputBufferAvailable(AM.MediaCodec codec, int index, AM.MediaCodec.BufferInfo info)
		{
			if(m_listener != null)
			{
				m_listener.OnOutputBufferAvailable(codec, index, info);
			}
		}

		public override void OnOutputFormatChanged(AM.MediaCodec codec, AM.MediaFormat format)
		{
			if(m_listener != null)
			{
				m_listener.OnOutputFormatChanged(codec, format);
			}
		}
	}
}
