/*
 * Sits between each track transcoder and the MediaMuxer. Each transcoder hands over its encoder's
 * output format through SetOutputFormat and every encoded sample through WriteSampleData. The
 * shared state is the expected formats, the track indices and mStarted, which only the call that
 * completes the set of formats switches on. Until then, samples of either type are copied into one
 * list in arrival order. That list is flushed to the muxer before any later sample can bypass it.
 */
using System.Collections.Generic;
using Android.Media;
using Java.Nio;

namespace Renmevik.Component.MonoDroidMedia.Implementations.Conversion
{
    /// <summary>
    /// Holds back the samples written before every expected track has its output format: the
    /// muxer can only be started once all its tracks are added, so those samples are copied and
    /// written, in order, right after the start.
    /// </summary>
    class QueuedMuxer
    {
        public enum SampleType
        {
            VIDEO,
            AUDIO,
        }

        private class PendingSample
        {
            public SampleType SampleType;
            public byte[] Data;
            public MediaCodec.BufferInfo BufferInfo;
        }

        private MediaMuxer mMuxer;
        private bool mHasVideo;
        private bool mHasAudio;
        private MediaFormat mVideoFormat;
        private MediaFormat mAudioFormat;
        /// <summary>
        /// -1 until the format set is complete and the muxer has assigned a track.
        /// </summary>
        private int mVideoTrackIndex = -1;
        private int mAudioTrackIndex = -1;
        private bool mStarted;
        private List<PendingSample> mPendingSamples = new List<PendingSample>();

        public QueuedMuxer(MediaMuxer muxer, bool hasVideo, bool hasAudio)
        {
            mMuxer = muxer;
            mHasVideo = hasVideo;
            mHasAudio = hasAudio;
        }

        public void SetOutputFormat(SampleType sampleType, MediaFormat format)
        {
            if (sampleType == SampleType.VIDEO)
            {
                mVideoFormat = format;
            }
            else
            {
                mAudioFormat = format;
            }

            // Returns while any expected track still lacks a format; only the call that supplies
            // the last one goes on to start the muxer.
            if ((mHasVideo && mVideoFormat == null) || (mHasAudio && mAudioFormat == null))
            {
                return;
            }

            // When both tracks are present, video is added before audio.
            if (mHasVideo)
            {
                mVideoTrackIndex = mMuxer.AddTrack(mVideoFormat);
            }
            if (mHasAudio)
            {
                mAudioTrackIndex = mMuxer.AddTrack(mAudioFormat);
            }
            mMuxer.Start();
            mStarted = true;

            // Held samples of both types go out in the order they arrived, ahead of every sample
            // written after mStarted is set.
            foreach (var sample in mPendingSamples)
            {
                // Wrap gives a buffer with position 0 and limit equal to the copy's length, which
                // matches the offset 0 and size stored with the sample.
                ByteBuffer buffer = ByteBuffer.Wrap(sample.Data);
                mMuxer.WriteSampleData(GetTrackIndex(sample.SampleType), buffer, sample.BufferInfo);
            }
            mPendingSamples.Clear();
        }

        /// <summary>
        /// byteBuf holds the sample between its position and limit.
        /// </summary>
        public void WriteSampleData(SampleType sampleType, ByteBuffer byteBuf, MediaCodec.BufferInfo bufferInfo)
        {
            if (mStarted)
            {
                mMuxer.WriteSampleData(GetTrackIndex(sampleType), byteBuf, bufferInfo);
                return;
            }

            // The sample is copied because the caller releases the encoder's output buffer as soon
            // as this call returns.
            var data = new byte[bufferInfo.Size];
            // Reads from byteBuf's current position and advances that position by Size.
            byteBuf.Get(data, 0, bufferInfo.Size);
            var info = new MediaCodec.BufferInfo();
            // The offset is reset to 0 because the copy starts at index 0. For example, offset 16
            // and size 100 become offset 0 and size 100, with the same time and flags.
            info.Set(0, bufferInfo.Size, bufferInfo.PresentationTimeUs, bufferInfo.Flags);
            mPendingSamples.Add(new PendingSample { SampleType = sampleType, Data = data, BufferInfo = info });
        }

        private int GetTrackIndex(SampleType sampleType)
        {
            return sampleType == SampleType.VIDEO ? mVideoTrackIndex : mAudioTrackIndex;
        }
    }
}
