using System;
using Android.Media;
using Android.Views;
using Renmevik.Component.MonoDroidMedia.Implementations.AndroidComponents;

namespace Renmevik.Component.MonoDroidMedia.Implementations.Conversion
{
    class VideoTrackTranscoder : TrackTranscoderBase, ITrackTranscoder
    {
        OutputSurface? mVideoDecoderOutputSurfaceWrapper;
        InputSurface? mVideoEncoderInputSurfaceWrapper;

        /// <summary>
        /// Only the video track is handled here; the muxer tags its samples as video so they can be
        /// queued until the muxer is ready.
        /// </summary>
        public VideoTrackTranscoder(MediaExtractor extractor, int trackIndex, MediaFormat outputFormat, QueuedMuxer muxer) : base(QueuedMuxer.SampleType.VIDEO)
        {
            mMediaExtractor = extractor;
            mTrackIndex = trackIndex;
            mOutputFormat = outputFormat;
            mQueuedMuxer = muxer;
        }

        /// <summary>
        /// Open the encoder and the decoder for the selected track
        /// </summary>
        public void Setup()
        {
            //Select the right track
            mMediaExtractor.SelectTrack(mTrackIndex);

            //Create the encoder
            try
            {
                mEncoder = MediaCodec.CreateEncoderByType(mOutputFormat.GetString(MediaFormat.KeyMime));
            }
            catch (Java.IO.IOException ioe)
            {
                Component.Media.Logger.Log("Cannot create video encoder: " + ioe.Cause);
                throw ioe;
            }
            mEncoder.Configure(mOutputFormat, null, null, MediaCodecConfigFlags.Encode);
            //Create Input surface for the encoder using EGL
            //The encoded data can't be accessed by the CPU since the GPU is used, byte[] is not
            //available as in the input buffer. 
            mVideoEncoderInputSurfaceWrapper = new InputSurface(mEncoder.CreateInputSurface());
            // The encoder's input surface must be the current EGL context before the decoder's
            // output surface is created, so that its GL objects are made in this context.
            mVideoEncoderInputSurfaceWrapper.MakeCurrent();
            mEncoder.Start();
            mIsEncoderStarted = true;
            // The output buffer array is read only after Start(); before that the codec has no
            // buffers to return.
            mEncoderOutputBuffers = mEncoder.GetOutputBuffers();

            //Create the decoder
            MediaFormat inputMediaFormat = mMediaExtractor.GetTrackFormat(mTrackIndex);
            if (inputMediaFormat.ContainsKey(MediaFormatExtraConstants.KEY_ROTATION_DEGREES))
            {
                //Decoded video is rotated automatically in Android 5.0 lollipop.
                //Turn off here because we don't want to encode rotated one.
                //refer: https://android.googlesource.com/platform/frameworks/av/+blame/lollipop-release/media/libstagefright/Utils.cpp
                inputMediaFormat.SetInteger((MediaFormatExtraConstants.KEY_ROTATION_DEGREES), 0);
            }
            //Output to a Surface to get OpenGL ES texture, then render the texture with OpenGL ES and
            //draw it with the encoder. This ensures the data will be able to be modified.
            mVideoDecoderOutputSurfaceWrapper = new OutputSurface();
            try
            {
                mDecoder = MediaCodec.CreateDecoderByType(inputMediaFormat.GetString(MediaFormat.KeyMime));
            }
            catch (Java.IO.IOException ioe)
            {
                throw new Java.Lang.RuntimeException("Could not create decoder: " + ioe.Cause);
            }
            // Decoding to a surface means decoded frames never reach CPU memory; each one is
            // handed over as a texture through the output surface.
            mDecoder.Configure(inputMediaFormat, mVideoDecoderOutputSurfaceWrapper.GetSurface(), null, 0);
            mDecoder.Start();
            mIsDecoderStarted = true;
            mDecoderInputBuffers = mDecoder.GetInputBuffers();
        }

        /// <summary>
        /// Release surfaces, decoder and encoder
        /// </summary>
        public void Release()
        {
            // Surfaces are released before the codecs, and each codec is stopped only if it was
            // started, so a Setup that failed partway can still be released.
            if (mVideoDecoderOutputSurfaceWrapper != null)
            {
                mVideoDecoderOutputSurfaceWrapper.Release();
                mVideoDecoderOutputSurfaceWrapper = null;
            }
            if (mVideoEncoderInputSurfaceWrapper != null)
            {
                mVideoEncoderInputSurfaceWrapper.Release();
                mVideoEncoderInputSurfaceWrapper = null;
            }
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

        protected override DrainState DrainDecoder(long timeoutUs)
        {
            // Once end of stream has been seen, further calls do nothing, so the encoder is
            // signalled only once.
            if (mIsDecoderEOS)
            {
                return DrainState.None;
            }

            int result = mDecoder.DequeueOutputBuffer(mBufferInfo, timeoutUs);
            switch ((MediaCodecInfoState)result)
            {
                case MediaCodecInfoState.TryAgainLater:
                    return DrainState.None;
                case MediaCodecInfoState.OutputFormatChanged:
                case MediaCodecInfoState.OutputBuffersChanged:
                    // A format or buffer change carries no frame, so the caller should dequeue
                    // again at once.
                    return DrainState.ShouldRetryImmediately;
            }

            // End of stream from the decoder is passed on to the encoder through its input
            // surface; the size is cleared so that this last buffer is released without being
            // drawn.
            if ((mBufferInfo.Flags & MediaCodecBufferFlags.EndOfStream) != 0)
            {
                mEncoder.SignalEndOfInputStream();
                mIsDecoderEOS = true;
                mBufferInfo.Size = 0;
            }
            bool doRender = (mBufferInfo.Size > 0);
            // NOTE: doRender will block if buffer (of encoder) is full.
            mDecoder.ReleaseOutputBuffer(result, doRender);
            if (doRender)
            {
                mVideoDecoderOutputSurfaceWrapper.AwaitNewImage();
                mVideoDecoderOutputSurfaceWrapper.DrawImage(false);
                // MediaCodec timestamps are in microseconds and EGL presentation time is in
                // nanoseconds; 33366 us becomes 33366000 ns.
                mVideoEncoderInputSurfaceWrapper.SetPresentationTime(mBufferInfo.PresentationTimeUs * 1000);
                mVideoEncoderInputSurfaceWrapper.SwapBuffers();
            }
            return DrainState.Consumed;
        }
    }
}
