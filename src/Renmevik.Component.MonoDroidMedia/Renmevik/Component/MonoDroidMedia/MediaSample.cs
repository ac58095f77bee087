/*
 * Holds one media sample for handing between decoder, queue and muxer. The four-argument
 * constructor keeps the BufferInfo and ByteBuffer objects it is given. Update instead copies the
 * bytes into buffers that the sample owns and reuses. Each instance takes the next value of a
 * shared static counter as its Id.
 */
using System;
using AM = Android.Media;
using J = Java;
using Renmevik.Component.MonoDroidMedia.VideoComposition;

namespace Renmevik.Component.MonoDroidMedia
{
    public class MediaSample
    {
        public static int g_NextId = 0;
        public MediaType MediaType;
        public int TrackIndex;
        public long SampleTimeUs;
        public AM.MediaCodec.BufferInfo BufferInfo = null;
        public J.Nio.ByteBuffer Buffer = null;
        public byte[] Buf = null;
        /// <summary>
        /// Read and incremented without locking; the constructor field initializer runs for both
        /// constructors.
        /// </summary>
        public int Id = g_NextId++;

        public MediaSample()
        {
        }

        public MediaSample(MediaType mediaType, int trackIndex, AM.MediaCodec.BufferInfo bufferInfo, J.Nio.ByteBuffer buffer)
        {
            MediaType = mediaType;
            TrackIndex = trackIndex;
            SampleTimeUs = bufferInfo.PresentationTimeUs;
            BufferInfo = bufferInfo;
            Buffer = buffer;
        }

        /// <summary>
        /// Reads bufferInfo.Size bytes from sourceBuffer's current position and advances that
        /// position. It leaves Buffer at position 0 with limit Size, ready to be read.
        /// </summary>
        public void Update(MediaType mediaType, int trackIndex, J.Nio.ByteBuffer sourceBuffer, AM.MediaCodec.BufferInfo bufferInfo)
        {
            MediaType = mediaType;
            TrackIndex = trackIndex;
            SampleTimeUs = bufferInfo.PresentationTimeUs;

            if (BufferInfo == null)
            {
                BufferInfo = new AM.MediaCodec.BufferInfo();
            }
            BufferInfo.Set(bufferInfo.Offset, bufferInfo.Size, bufferInfo.PresentationTimeUs, bufferInfo.Flags);
            // The copy never carries end-of-stream, even if the source buffer did.
            BufferInfo.Flags &= ~AM.MediaCodecBufferFlags.EndOfStream;

            // Buf and Buffer grow only, with 30% headroom and a floor of 100000 bytes for video or
            // 1000 for audio. For example, a video Size of 200000 allocates 260000, and an audio
            // Size of 500 allocates 1000.
            if (Buf == null || Buf.Length < bufferInfo.Size)
            {
                int minSize = MediaType == MediaType.Video ? 100000 : 1000;
                int allocSize = System.Math.Max((int)(bufferInfo.Size * 1.3), minSize);
                Buf = new byte[allocSize];
                Buffer = J.Nio.ByteBuffer.Allocate(allocSize);
            }

            sourceBuffer.Get(Buf, 0, bufferInfo.Size); // get buf[0 tm bufferInfo.Size) from source buffer
            Buffer.Rewind(); // prepare our buffer for puting into
            Buffer.Limit(bufferInfo.Size); // set destination buffer valid limit
            Buffer.Put(Buf, 0, bufferInfo.Size); // copy from buf into our buffe
            Buffer.Rewind(); // prepare for reading out of
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2} size={3} buf={4} pos={5}, limit={6}", Id, MediaType, SampleTimeUs, BufferInfo.Size, (Buf == null ? null : (int?)Buf.Length), Buffer?.Position(), Buffer?.Limit());
        }
    }
}
