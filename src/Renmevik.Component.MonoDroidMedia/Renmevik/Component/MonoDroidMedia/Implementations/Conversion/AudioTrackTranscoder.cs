/*
 * Runs one audio track through a platform decoder and encoder: Setup selects the track and starts
 * the encoder before the decoder. Each DrainDecoder call moves at most one decoded PCM chunk into
 * the encoder, end of stream included. The codecs, buffer info and end-of-stream flag live in
 * TrackTranscoderBase, and Release stops only the codecs that were started before it releases
 * them.
 */
using Android.Media;
using Java.Nio;

namespace Renmevik.Component.MonoDroidMedia.Implementations.Conversion
{
    /// <summary>
    /// Re-encodes the audio track: each decoded PCM buffer is copied into an encoder input buffer
    /// with its time, so the output keeps the source's sample rate and channels.
    /// </summary>
    class AudioTrackTranscoder : TrackTranscoderBase, ITrackTranscoder
    {
        private ByteBuffer[] mDecoderOutputBuffers;
        private ByteBuffer[] mEncoderInputBuffers;

        public AudioTrackTranscoder(MediaExtractor extractor, int trackIndex, MediaFormat outputFormat, QueuedMuxer muxer) : base(QueuedMuxer.SampleType.AUDIO)
        {
            mMediaExtractor = extractor;
            mTrackIndex = trackIndex;
            mOutputFormat = outputFormat;
            mQueuedMuxer = muxer;
        }

        public void Setup()
        {
            mMediaExtractor.SelectTrack(mTrackIndex);

            mEncoder = MediaCodec.CreateEncoderByType(mOutputFormat.GetString(MediaFormat.KeyMime));
            mEncoder.Configure(mOutputFormat, null, null, MediaCodecConfigFlags.Encode);
            mEncoder.Start();
            // The started flags let Release stop only codecs that reached Start, for example when
            // creating the decoder fails after the encoder is already running.
            mIsEncoderStarted = true;
            mEncoderInputBuffers = mEncoder.GetInputBuffers();
            mEncoderOutputBuffers = mEncoder.GetOutputBuffers();

            MediaFormat inputFormat = mMediaExtractor.GetTrackFormat(mTrackIndex);
            mDecoder = MediaCodec.CreateDecoderByType(inputFormat.GetString(MediaFormat.KeyMime));
            mDecoder.Configure(inputFormat, null, null, MediaCodecConfigFlags.None);
            mDecoder.Start();
            mIsDecoderStarted = true;
            mDecoderInputBuffers = mDecoder.GetInputBuffers();
            mDecoderOutputBuffers = mDecoder.GetOutputBuffers();
        }

        /// <summary>
        /// Moves one decoded buffer into the encoder, waiting for a free encoder input buffer; the
        /// decoder's end of stream is passed on.
        /// </summary>
        protected override DrainState DrainDecoder(long timeoutUs)
        {
            if (mIsDecoderEOS)
            {
                return DrainState.None;
            }

            // A result of zero or more is an output buffer index; negative results are status
            // codes, handled by the switch.
            int result = mDecoder.DequeueOutputBuffer(mBufferInfo, timeoutUs);
            switch ((MediaCodecInfoState)result)
            {
                case MediaCodecInfoState.TryAgainLater:
                    return DrainState.None;
                // Neither status carries data, so the step is repeated at once; after a buffer
                // change the stale array must be fetched again before any index is used.
                case MediaCodecInfoState.OutputFormatChanged:
                    return DrainState.ShouldRetryImmediately;
                case MediaCodecInfoState.OutputBuffersChanged:
                    mDecoderOutputBuffers = mDecoder.GetOutputBuffers();
                    return DrainState.ShouldRetryImmediately;
            }

            // Waits with no timeout for a free encoder input buffer, so a stalled encoder blocks
            // this step.
            int encoderIndex = mEncoder.DequeueInputBuffer(-1);
            bool isEos = (mBufferInfo.Flags & MediaCodecBufferFlags.EndOfStream) != 0;
            // The end-of-stream buffer is passed on as an empty input carrying the EndOfStream
            // flag, which lets the encoder flush.
            int size = isEos ? 0 : mBufferInfo.Size;
            if (size > 0)
            {
                ByteBuffer decoded = mDecoderOutputBuffers[result];
                // Position and Limit bound the decoded bytes to their valid window, so Put copies
                // exactly size bytes; these must fit in the encoder input buffer, or Put throws
                // BufferOverflowException.
                decoded.Position(mBufferInfo.Offset);
                decoded.Limit(mBufferInfo.Offset + size);
                ByteBuffer encoderInput = mEncoderInputBuffers[encoderIndex];
                encoderInput.Clear();
                encoderInput.Put(decoded);
            }
            // The decoder's presentation time is passed to the encoder unchanged.
            mEncoder.QueueInputBuffer(encoderIndex, 0, size, mBufferInfo.PresentationTimeUs, isEos ? MediaCodecBufferFlags.EndOfStream : MediaCodecBufferFlags.None);
            // Released only after the bytes are copied; false because there is no surface to
            // render to.
            mDecoder.ReleaseOutputBuffer(result, false);
            if (isEos)
            {
                mIsDecoderEOS = true;
            }
            return DrainState.Consumed;
        }

        public override void Release()
        {
            if (mDecoder != null)
            {
                if (mIsDecoderStarted)
                {
                    mDecoder.Stop();
                    mIsDecoderStarted = false;
                }
                mDecoder.Release();
                mDecoder = null;
            }
            if (mEncoder != null)
            {
                if (mIsEncoderStarted)
                {
                    mEncoder.Stop();
                    mIsEncoderStarted = false;
                }
                mEncoder.Release();
                mEncoder = null;
            }
            base.Release();
        }
    }
}
