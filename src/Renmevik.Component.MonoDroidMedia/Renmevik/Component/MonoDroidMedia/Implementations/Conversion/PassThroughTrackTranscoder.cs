/*
 * Copies one track sample by sample from the shared extractor straight into the QueuedMuxer, and
 * Setup registers the source track format as the output format. The extractor interleaves all
 * selected tracks, so each StepPipeline call handles only a sample of its own track. It shifts
 * that sample's time so the start time maps to 0, then advances the extractor.
 */
using Android.Media;
using Java.Nio;

namespace Renmevik.Component.MonoDroidMedia.Implementations.Conversion
{
    /// <summary>
    /// Copies a track's samples unchanged from the extractor to the muxer between the start and
    /// end times (a trim without re-encoding).
    /// </summary>
    class PassThroughTrackTranscoder : ITrackTranscoder
    {
        private MediaExtractor mMediaExtractor;
        private int mTrackIndex;
        private QueuedMuxer mQueuedMuxer;
        private QueuedMuxer.SampleType mSampleType;
        private MediaCodec.BufferInfo mBufferInfo = new MediaCodec.BufferInfo();
        private ByteBuffer mBuffer;
        private bool mIsEOS;
        private long mStartUs;
        /// <summary>
        /// Without a SetTimeRange call there is no end time.
        /// </summary>
        private long mEndUs = long.MaxValue;
        private long mWrittenPresentationTimeUs;

        public PassThroughTrackTranscoder(MediaExtractor extractor, int trackIndex, QueuedMuxer muxer, QueuedMuxer.SampleType sampleType)
        {
            mMediaExtractor = extractor;
            mTrackIndex = trackIndex;
            mQueuedMuxer = muxer;
            mSampleType = sampleType;
        }

        public void Setup()
        {
            mMediaExtractor.SelectTrack(mTrackIndex);
            MediaFormat format = mMediaExtractor.GetTrackFormat(mTrackIndex);
            // Uses the track's largest sample size when the format gives one, otherwise 1 MiB.
            int bufferSize = format.ContainsKey(MediaFormat.KeyMaxInputSize) ? format.GetInteger(MediaFormat.KeyMaxInputSize) : 1024 * 1024;
            mBuffer = ByteBuffer.AllocateDirect(bufferSize).Order(ByteOrder.NativeOrder());
            mQueuedMuxer.SetOutputFormat(mSampleType, format);
        }

        public void SetTimeRange(long startUs, long endUs)
        {
            mStartUs = startUs;
            mEndUs = endUs;
        }

        public bool IsFinished
        {
            get { return mIsEOS; }
        }

        public long WrittenPresentationTimeUs
        {
            get { return mWrittenPresentationTimeUs; }
        }

        public bool StepPipeline()
        {
            if (mIsEOS)
            {
                return false;
            }

            int trackIndex = mMediaExtractor.SampleTrackIndex;
            // The current sample belongs to another selected track; leaving it for that track's
            // transcoder keeps the extractor's order.
            if (trackIndex >= 0 && trackIndex != mTrackIndex)
            {
                return false;
            }

            long sampleTimeUs = mMediaExtractor.SampleTime;
            // A negative track index means the extractor has no samples left, and a sample past
            // the end time also ends the track; both return true, so the loop counts the step as
            // work.
            if (trackIndex < 0 || sampleTimeUs > mEndUs)
            {
                mIsEOS = true;
                return true;
            }

            mBuffer.Clear();
            int sampleSize = mMediaExtractor.ReadSampleData(mBuffer, 0);
            bool isKeyFrame = (mMediaExtractor.SampleFlags & MediaExtractorSampleFlags.SyncFrame) != 0;
            // Output time is relative to the start: with a start of 4,200,000 µs, a sample at
            // 4,233,333 µs is written at 33,333 µs; sync samples are marked as key frames.
            mBufferInfo.Set(0, sampleSize, sampleTimeUs - mStartUs, isKeyFrame ? MediaCodecBufferFlags.KeyFrame : MediaCodecBufferFlags.None);
            mBuffer.Position(0);
            mBuffer.Limit(sampleSize);
            mQueuedMuxer.WriteSampleData(mSampleType, mBuffer, mBufferInfo);
            mWrittenPresentationTimeUs = mBufferInfo.PresentationTimeUs;
            mMediaExtractor.Advance();
            return true;
        }

        /// <summary>
        /// Only drops the references; the extractor and muxer are released by
        /// AndroidMediaTranscoder.
        /// </summary>
        public void Release()
        {
            mMediaExtractor = null;
            mQueuedMuxer = null;
        }
    }
}
