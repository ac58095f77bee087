// Stands in for Android.Media.MediaCodec and its nested BufferInfo, Callback and CodecException,
// with the MediaCodecBufferFlags, MediaCodecConfigFlags and MediaCodecInfoState enums (Mono.Android,
// android.media.MediaCodec). There is no hardware codec here: creating a codec throws
// NotSupportedException. BufferInfo is the plain record it is on Android.
using System;
using Java.Nio;

namespace Android.Media
{
    /// <summary>
    /// Every creation path ends in NoCodec, which throws, so no codec is made. The instance members
    /// return fixed values such as InfoTryAgainLater, empty arrays or null, and do nothing else.
    /// </summary>
    [Flags]
    public enum MediaCodecBufferFlags
    {
        None = 0,
        KeyFrame = 1,
        SyncFrame = 1,
        CodecConfig = 2,
        EndOfStream = 4,
        PartialFrame = 8,
    }

    [Flags]
    public enum MediaCodecConfigFlags
    {
        None = 0,
        Encode = 1,
    }

    public enum MediaCodecInfoState
    {
        TryAgainLater = -1,
        OutputFormatChanged = -2,
        OutputBuffersChanged = -3,
    }

    public sealed partial class MediaCodec : Java.Lang.Object
    {
        public const int InfoTryAgainLater = -1;
        public const int InfoOutputFormatChanged = -2;
        public const int InfoOutputBuffersChanged = -3;

        private MediaCodec()
        {
        }

        private static MediaCodec NoCodec(string name)
        {
            throw new NotSupportedException("MediaCodec: no hardware codec on this machine (" + name + ")");
        }

        /// <summary>
        /// Android throws IOException when a codec cannot be created and IllegalArgumentException
        /// for an invalid type; here any type gives NotSupportedException.
        /// </summary>
        public static MediaCodec CreateDecoderByType(string type)
        {
            return NoCodec(type);
        }

        public static MediaCodec CreateEncoderByType(string type)
        {
            return NoCodec(type);
        }

        public static MediaCodec CreateByCodecName(string name)
        {
            return NoCodec(name);
        }

        public MediaCodecInfo CodecInfo
        {
            get { return null; }
        }

        public MediaFormat OutputFormat
        {
            get { return null; }
        }

        public void Configure(MediaFormat format, Android.Views.Surface surface, MediaCrypto crypto, MediaCodecConfigFlags flags)
        {
        }

        public void SetCallback(Callback cb)
        {
        }

        public Android.Views.Surface CreateInputSurface()
        {
            return null;
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Flush()
        {
        }

        public void Release()
        {
        }

        public void SignalEndOfInputStream()
        {
        }

        public ByteBuffer[] GetInputBuffers()
        {
            return new ByteBuffer[0];
        }

        public ByteBuffer[] GetOutputBuffers()
        {
            return new ByteBuffer[0];
        }

        public ByteBuffer GetInputBuffer(int index)
        {
            return null;
        }

        public ByteBuffer GetOutputBuffer(int index)
        {
            return null;
        }

        public int DequeueInputBuffer(long timeoutUs)
        {
            return InfoTryAgainLater;
        }

        public int DequeueOutputBuffer(BufferInfo info, long timeoutUs)
        {
            return InfoTryAgainLater;
        }

        public void QueueInputBuffer(int index, int offset, int size, long presentationTimeUs, MediaCodecBufferFlags flags)
        {
        }

        public void ReleaseOutputBuffer(int index, bool render)
        {
        }

        public void ReleaseOutputBuffer(int index, long renderTimestampNs)
        {
        }

        public sealed partial class BufferInfo : Java.Lang.Object
        {
            public MediaCodecBufferFlags Flags;
            public int Offset;
            public long PresentationTimeUs;
            public int Size;

            public void Set(int newOffset, int newSize, long newTimeUs, MediaCodecBufferFlags newFlags)
            {
                Offset = newOffset;
                Size = newSize;
                PresentationTimeUs = newTimeUs;
                Flags = newFlags;
            }
        }

        public abstract partial class Callback : Java.Lang.Object
        {
            public abstract void OnError(MediaCodec codec, CodecException e);

            public abstract void OnInputBufferAvailable(MediaCodec codec, int index);

            public abstract void OnOutputBufferAvailable(MediaCodec codec, int index, BufferInfo info);

            public abstract void OnOutputFormatChanged(MediaCodec codec, MediaFormat format);
        }

        public sealed partial class CodecException : Java.Lang.IllegalStateException
        {
            /// <summary>
            /// Fixed at false in this stub; on Android it is true when the codec can recover by
            /// being stopped, configured and started again.
            /// </summary>
            public bool IsRecoverable
            {
                get { return false; }
            }

            public bool IsTransient
            {
                get { return false; }
            }
        }
    }

    /// <summary>
    /// Stands in for Android.Media.MediaCrypto: never created here.
    /// </summary>
    public sealed partial class MediaCrypto : Java.Lang.Object
    {
        private MediaCrypto()
        {
        }
    }
}
