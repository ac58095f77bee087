using Android.Media;
using Java.Nio;

namespace Renmevik.Component.MonoDroidMedia.Implementations.Conversion
{
    /// <summary>
    /// The decode-and-encode pipeline of one track: extractor samples feed the decoder, the
    /// subclass's DrainDecoder hands decoded frames to the encoder, and the encoded samples go to
    /// the queued muxer. Samples past the end time end the input; output times are shifted so the
    /// start time is 0.
    /// </summary>
    abstract class TrackTranscoderBase
    {
        private const long DRAIN_TIMEOUT_US = 0;

        protected MediaExtractor mMediaExtractor;
        protected int mTrackIndex;
        protected MediaFormat mOutputFormat;
        protected QueuedMuxer mQueuedMuxer;
        protected MediaCodec mEncoder;
        protected MediaCodec mDecoder;
        protected bool mIsEncoderStarted;
        protected bool mIsDecoderStarted;
        protected ByteBuffer[] mEncoderOutputBuffers;
        protected ByteBuffer[] mDecoderInputBuffers;
        protected MediaCodec.BufferInfo mBufferInfo = new MediaCodec.BufferInfo();
        protected bool mIsDecoderEOS;

        private QueuedMuxer.SampleType mSampleType;
        private bool mIsExtractorEOS;
        private bool mIsEncoderEOS;
        private long mStartUs;
        private long mEndUs = long.MaxValue;
        private long mWrittenPresentationTimeUs;

        protected TrackTranscoderBase(QueuedMuxer.SampleType sampleType)
        {
            mSampleType = sampleType;
        }

        /// <summary>
        /// Hands what the decoder has produced to the encoder.
        /// </summary>
        protected abstract DrainState DrainDecoder(long timeoutUs);

        public void SetTimeRange(long startUs, long endUs)
        {
            mStartUs = startUs;
            mEndUs = endUs;
        }

        public bool IsFinished
        {
            get { return mIsEncoderEOS; }
        }

        public long WrittenPresentationTimeUs
        {
            get { return mWrittenPresentationTimeUs; }
        }

        public bool StepPipeline()
        {
            bool busy = false;

            while (DrainEncoder(DRAIN_TIMEOUT_US) != DrainState.None)
            {
                busy = true;
            }

            DrainState status;
            do
            {
                status = DrainDecoder(DRAIN_TIMEOUT_US);
                if (status != DrainState.None)
                {
                    busy = true;
                }
            }
            while (status == DrainState.ShouldRetryImmediately);

            while (DrainExtractor(DRAIN_TIMEOUT_US) != DrainState.None)
            {
                busy = true;
            }

            return busy;
        }

        /// <summary>
        /// Queues the next sample of this track into the decoder; the end of the track, or a
        /// sample past the end time, queues the end of stream instead.
        /// </summary>
        private DrainState DrainExtractor(long timeoutUs)
        {
            if (mIsExtractorEOS)
            {
                return DrainState.None;
            }

            int trackIndex = mMediaExtractor.SampleTrackIndex;
            if (trackIndex >= 0 && trackIndex != mTrackIndex)
            {
                // Another track's sample: its transcoder reads it.
                return DrainState.None;
            }

            int result = mDecoder.DequeueInputBuffer(timeoutUs);
            if (result < 0)
            {
                return DrainState.None;
            }

            long sampleTimeUs = mMediaExtractor.SampleTime;
            if (trackIndex < 0 || sampleTimeUs > mEndUs)
            {
                mIsExtractorEOS = true;
                mDecoder.QueueInputBuffer(result, 0, 0, 0, MediaCodecBufferFlags.EndOfStream);
                return DrainState.None;
            }

            int sampleSize = mMediaExtractor.ReadSampleData(mDecoderInputBuffers[result], 0);
            bool isKeyFrame = (mMediaExtractor.SampleFlags & MediaExtractorSampleFlags.SyncFrame) != 0;
            mDecoder.QueueInputBuffer(result, 0, sampleSize, sampleTimeUs - mStartUs, isKeyFrame ? MediaCodecBufferFlags.KeyFrame : MediaCodecBufferFlags.None);
            mMediaExtractor.Advance();
            return DrainState.Consumed;
        }

        /// <summary>
        /// Writes the next encoded sample to the muxer; the encoder's first output format is given
        /// to the muxer for this track.
        /// </summary>
        private DrainState DrainEncoder(long timeoutUs)
        {
            if (mIsEncoderEOS)
            {
                return DrainState.None;
            }

            int result = mEncoder.DequeueOutputBuffer(mBufferInfo, timeoutUs);
            switch ((MediaCodecInfoState)result)
            {
                case MediaCodecInfoState.TryAgainLater:
                    return DrainState.None;
                case MediaCodecInfoState.OutputFormatChanged:
                    mQueuedMuxer.SetOutputFormat(mSampleType, mEncoder.OutputFormat);
                    return DrainState.ShouldRetryImmediately;
                case MediaCodecInfoState.OutputBuffersChanged:
                    mEncoderOutputBuffers = mEncoder.GetOutputBuffers();
                    return DrainState.ShouldRetryImmediately;
            }

            if ((mBufferInfo.Flags & MediaCodecBufferFlags.EndOfStream) != 0)
            {
                mIsEncoderEOS = true;
                mBufferInfo.Set(0, 0, 0, mBufferInfo.Flags);
            }
            if ((mBufferInfo.Flags & MediaCodecBufferFlags.CodecConfig) != 0)
            {
                // The format already carries the codec configuration.
                mEncoder.ReleaseOutputBuffer(result, false);
                return DrainState.ShouldRetryImmediately;
            }

            if (mBufferInfo.Size > 0)
            {
                ByteBuffer buffer = mEncoderOutputBuffers[result];
                buffer.Position(mBufferInfo.Offset);
                buffer.Limit(mBufferInfo.Offset + mBufferInfo.Size);
                mQueuedMuxer.WriteSampleData(mSampleType, buffer, mBufferInfo);
                mWrittenPresentationTimeUs = mBufferInfo.PresentationTimeUs;
            }
            mEncoder.ReleaseOutputBuffer(result, false);
            return DrainState.Consumed;
        }

        public virtual void Release()
        {
            mMediaExtractor = null;
            mQueuedMuxer = null;
        }
    }
}
