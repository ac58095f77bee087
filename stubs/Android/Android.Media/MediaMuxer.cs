// Stands in for Android.Media.MediaMuxer (Mono.Android, android.media.MediaMuxer): the platform MP4
// writer. There is none here: creating a muxer throws NotSupportedException.
using System;
using Java.Nio;

namespace Android.Media
{
    public enum MuxerOutputType
    {
        Mpeg4 = 0,
    }

    public sealed partial class MediaMuxer : Java.Lang.Object
    {
        public MediaMuxer(string path, MuxerOutputType format)
        {
            throw new NotSupportedException("MediaMuxer: no media framework on this machine");
        }

        public int AddTrack(MediaFormat format)
        {
            return -1;
        }

        public void SetOrientationHint(int degrees)
        {
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Release()
        {
        }

        public void WriteSampleData(int trackIndex, ByteBuffer byteBuf, MediaCodec.BufferInfo bufferInfo)
        {
        }
    }
}
