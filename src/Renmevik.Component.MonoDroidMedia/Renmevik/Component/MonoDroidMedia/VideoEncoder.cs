/*
 * Encodes video to H.264 with an Android MediaCodec fed through an input Surface, and passes the
 * encoded samples to an IMediaMuxer. Create configures the codec and returns that surface.
 * DoEncodingLoopWithInputSurface then starts the codec and blocks in DrainEncoder while another
 * producer draws frames. DrainEncoder registers the video track with the muxer on the first output
 * format change and writes samples only once the muxer has started. It returns once the end time
 * set by SignalEndOfInputStream is reached, or when the ThreadManager reports an error. Each of
 * those exits tells the muxer that this track has ended.
 */
using System;
using System.Threading;
using AM = Android.Media;
using AV = Android.Views;
using J = Java;
using System.Linq;
using Renmevik.Component.MonoDroidMedia.VideoComposition;

namespace Renmevik.Component.MonoDroidMedia
{
    public class VideoEncoder : IMediaCodecCallbackListener
    {
        string MIME_TYPE = "video/avc";    // H.264 Advanced Video Coding

        AM.MediaCodec m_encoder;
        IMediaMuxer m_muxer;
        int m_trackIndex;

        /// <summary>
        /// Defaults only; Create overwrites all five from its arguments.
        /// </summary>
        int m_videoKbps = 5000;    // video kbps
        float m_frameRate = 30; // 30 fps
        float m_iFrameIntervalSecs = 1;   // 1 second
        int m_width = 1920;
        int m_height = 1080;

        /// <summary>
        /// Create sets these equal to the requested width and height on the surface path.
        /// </summary>
        int m_bufferWidth = 1920;
        int m_bufferHeight = 1088;

        MediaCodecCallback m_callback;
        AV.Surface m_inputSurface;
        int m_outputFormatChangedCount;
        ThreadManager m_threadManager;
        /// <summary>
        /// Stored in microseconds; 0.01 s becomes 10000.
        /// </summary>
        long m_dequeueTimeoutUs;

        /// <summary>
        /// -1 means no end time has been set yet. m_eosSampleTimeUs is compared with the last
        /// written presentation time to decide when draining stops.
        /// </summary>
        long m_eosSampleTimeUs = -1;
        long m_lastEncodedSampleTimeUs = -1;

        public VideoEncoder(IMediaMuxer muxer, ThreadManager threadManager, double dequeueTimeoutSecs)
        {
            m_muxer = muxer;
            // Stays -1 until the muxer assigns a track on the first output format change.
            m_trackIndex = -1;
            m_threadManager = threadManager;
            m_dequeueTimeoutUs = Util.SecsToUs(dequeueTimeoutSecs);
        }

        /// <summary>
        /// Releases the codec but only drops the muxer reference, so the muxer's lifetime stays
        /// with its owner.
        /// </summary>
        public void Destroy()
        {
            if (m_encoder != null)
            {
                m_encoder.Release();
                m_encoder = null;
            }
            m_muxer = null;
        }

        public int TrackIndex
        {
            get{ return m_trackIndex; }
        }

        /// <summary>
        /// Must run before Start or DoEncodingLoopWithInputSurface, since both use m_encoder.
        /// Adjusted values, such as the clamped I-frame interval, are written back into the fields.
        /// </summary>
        public AV.Surface Create(int width, int height, float frameRate, float iFrameIntervalSecs, int videoKbps)
        {
            m_width = width;
            m_height = height;
            m_frameRate = frameRate;
            m_iFrameIntervalSecs = iFrameIntervalSecs;
            m_videoKbps = videoKbps;

            // Create a MediaCodec for the desired codec, then configure it as an encoder.
            string mimeType = MIME_TYPE;
            AM.MediaCodecList mcl = new AM.MediaCodecList(AM.MediaCodecListKind.RegularCodecs);
            foreach (AM.MediaCodecInfo mci in mcl.GetCodecInfos())
            {
                DumpMediaCodecInfo(mci, mimeType);
            }
            AM.MediaCodecCapabilities colorFormat = AM.MediaCodecCapabilities.Formatyuv420planar;
            AM.MediaFormat mf = AM.MediaFormat.CreateVideoFormat(MIME_TYPE, m_width, m_height);
            mf.SetInteger(AM.MediaFormat.KeyColorFormat, (int)AM.MediaCodecCapabilities.Formatsurface);
            // Bit rate is kbps times 1024, so 5000 gives 5120000 bits per second.
            mf.SetInteger(AM.MediaFormat.KeyBitRate, m_videoKbps * 1024);
            // If setting a fractional rate throws, the rate is rounded to an integer instead:
            // 29.97 becomes 30.
            try
            {
                mf.SetFloat(AM.MediaFormat.KeyFrameRate, m_frameRate);
            }
            catch (System.Exception) // frameRate with fraction; see https://bugzilla.xamarin.com/show_bug.cgi?id=44601
            {
                mf.SetInteger(AM.MediaFormat.KeyFrameRate, (int)System.Math.Round(m_frameRate));
            }
            // The interval is clamped to at least 1 second and then rounded: 0.5 becomes 1, and
            // 2.4 becomes 2.
            if (m_iFrameIntervalSecs < 1)
            {
                m_iFrameIntervalSecs = 1;
            }
            mf.SetInteger(AM.MediaFormat.KeyIFrameInterval, (int)System.Math.Round(m_iFrameIntervalSecs));

            m_callback = new MediaCodecCallback(this);

            m_bufferWidth = m_width;
            m_bufferHeight = m_height;

            m_outputFormatChangedCount = 0;

            int configMethodType = 2;

            AV.Surface inputSurface = null;
            // On the surface path, CreateInputSurface has to be called after Configure and before
            // the codec is started, which is the order used here.
            if (configMethodType == 2)
            {
                mf.SetInteger(AM.MediaFormat.KeyColorFormat, (int)AM.MediaCodecCapabilities.Formatsurface); // 2130708361
                m_encoder = AM.MediaCodec.CreateEncoderByType(mimeType);
                m_encoder.Configure(mf, null, null, AM.MediaCodecConfigFlags.Encode);
                inputSurface = m_encoder.CreateInputSurface();
                m_inputSurface = inputSurface;
            }
            else if (configMethodType == 1)
            {
                mf.SetInteger(AM.MediaFormat.KeyColorFormat, (int)colorFormat);

                string name = mcl.FindEncoderForFormat(mf);

                m_bufferWidth = ((m_width + 15) / 16) * 16;
                m_bufferHeight = ((m_height + 15) / 16) * 16;
                mf.SetInteger("stride", m_bufferWidth);
                mf.SetInteger("slice-height", m_bufferHeight);

                m_encoder = AM.MediaCodec.CreateByCodecName(name);
                m_encoder.Configure(mf, null, null, AM.MediaCodecConfigFlags.Encode);
            }
            else
            {
                m_encoder = AM.MediaCodec.CreateEncoderByType(mimeType);
                m_encoder.Configure(mf, null, null, AM.MediaCodecConfigFlags.Encode);
            }

            DumpMediaCodecInfo(m_encoder.CodecInfo, mimeType);
            return inputSurface;
        }

        /// <summary>
        /// Clears any earlier end time, so a restarted encoder does not stop on a stale value.
        /// </summary>
        public void Start()
        {
            m_eosSampleTimeUs = -1;
            m_encoder.Start();
        }

        public void Stop()
        {
            m_encoder.Stop();
        }

        public void SignalEndOfInputStream_UNUSED()
        {
            m_encoder.SignalEndOfInputStream();
        }
        /// <summary>
        /// Only records the target time; DrainEncoder reads it on each pass and stops on its own.
        /// No end-of-stream is sent to the codec.
        /// </summary>
        public void SignalEndOfInputStream(long eosSampleTimeUs)
        {
            Log("      ********* VideoEncoder.SignalEndOfInputStream eosSampleTimeUs={0}   m_lastEncodedSampleTimeUs={1}", eosSampleTimeUs, m_lastEncodedSampleTimeUs);
            m_eosSampleTimeUs = eosSampleTimeUs;
        }

        public void DoEncodingLoop_UNUSED()
        {
            byte[] frameData = new byte[m_bufferWidth * m_bufferHeight * 3 / 2];
            bool done = false;
            int timeoutUs = 10000;
            AM.MediaCodec.BufferInfo bi = new AM.MediaCodec.BufferInfo();
            long presentationTimeUs = 0;
            long frameDurationUs = (long)(1e6f / m_frameRate);
            int encodedFrameCount = 0;
            while (!done)
            {
                int inputBufferIndex = m_encoder.DequeueInputBuffer(-1);
                if (inputBufferIndex >= 0)
                {
                    if (encodedFrameCount > 500)
                    {
                        m_encoder.QueueInputBuffer(inputBufferIndex, 0, 0, presentationTimeUs, AM.MediaCodecBufferFlags.EndOfStream);
                        DrainEncoder(true, bi, timeoutUs);
                        done = true;
                    }
                    else
                    {
                        FillBuffer(encodedFrameCount, frameData);
                        J.Nio.ByteBuffer encoderInputBuffer = m_encoder.GetInputBuffer(inputBufferIndex);

                        encoderInputBuffer.Clear();
                        encoderInputBuffer.Put(frameData);
                        m_encoder.QueueInputBuffer(inputBufferIndex, 0, frameData.Length, presentationTimeUs, 0);
                        DrainEncoder(false, bi, timeoutUs);

                        encodedFrameCount++;
                        presentationTimeUs += frameDurationUs;
                    }
                }
            }
        }

        /// <summary>
        /// Starts the codec itself, resets the end time, blocks until DrainEncoder returns, then
        /// stops the codec.
        /// </summary>
        public void DoEncodingLoopWithInputSurface()
        {
            AM.MediaCodec.BufferInfo bi = new AM.MediaCodec.BufferInfo();
            m_eosSampleTimeUs = -1;
            m_encoder.Start();
            DrainEncoder(false, bi, m_dequeueTimeoutUs);
            m_encoder.Stop();
            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ @@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder.DoEncodingLoopWithInputSurface EXIT");
        }

        void FillBuffer(int index, byte[] pixels)
        {
            // filling with semi-random colors

            byte r = (byte)((index * 8) % 255);
            byte g = 0;
            byte b = 0;
            byte a = 255;

            for (int i = 0; i < pixels.Length; i += 4)
            {
                pixels[i] = a;
                pixels[i + 1] = r++;
                pixels[i + 2] = g++;
                pixels[i + 3] = b++;
            }
        }

        /// <summary>
        /// Polls output buffers in a loop, using timeoutUs for each DequeueOutputBuffer wait.
        /// bufferInfo is reused and overwritten by every dequeue.
        /// </summary>
        void DrainEncoder(bool eos, AM.MediaCodec.BufferInfo bufferInfo, long timeoutUs)
        {
            // big reason: to give audio a chance to be produced and queued in the interleaver
            // at the beginning of encoding, to reserve a chunk in queue, so that time ordering is not violated
            const long lagUs = 10;
            bool gotOutputBuffer = false;

            while (true)
            {
                int encoderDataStatus = m_encoder.DequeueOutputBuffer(bufferInfo, timeoutUs);
                // Throws when the one-shot Util.Prob chance fires; unless ResetProb has armed it,
                // this never happens.
                if (Util.Prob())
                {
                    throw new Exception("VideoEncoder.DrainEncoder m_encoder.DequeueOutputBuffer");
                }
                // Another thread has failed, so the muxer is told this track is done and the loop
                // exits without releasing anything further.
                if (m_threadManager.Error != null)
                {
                    Log("**************  VideoEncoder.DrainEncoder EXITING m_threadManager.Error != null");
                    m_muxer.SignalEndOfInput(m_trackIndex);
                    return;
                }

                // Read once per pass, so both end tests below use the same value even if
                // SignalEndOfInputStream runs meanwhile.
                long eosSampleTimeUs = m_eosSampleTimeUs;

                if (encoderDataStatus == (int)AM.MediaCodecInfoState.TryAgainLater)
                {
                    // Exits on an idle timeout only when an end time is set, the last written
                    // sample is within lagUs of it, and at least one non-config buffer has been
                    // seen.
                    if (eosSampleTimeUs >= 0 && m_lastEncodedSampleTimeUs >= eosSampleTimeUs - lagUs && gotOutputBuffer)
                    {
                        Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 1");
                        Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder all required samples sent to muxer, EXITING");
                        Log("@@@@@@@@@@@@@@@@@@@@@@@@@ m_lastEncodedSampleTimeUs={0} eosSampleTimeUs={1}", m_lastEncodedSampleTimeUs, eosSampleTimeUs);
                        m_muxer.SignalEndOfInput(m_trackIndex);
                        return;
                    }
                }
                else if (encoderDataStatus == (int)AM.MediaCodecInfoState.OutputFormatChanged)
                {
                    Log("============ VideoEncoder OutputFormatChanged");
                    m_outputFormatChangedCount++;
                    // A second format change is logged and skipped, so AddTrack runs only for the
                    // first.
                    if (m_outputFormatChangedCount > 1)
                    {
                        Log("============ VideoEncoder OutputFormatChanged TWICE");
                        try
                        {
                            throw new Exception();
                        }
                        catch (Exception)
                        {
                            // it's OK, just for muxer debugging
                            continue;
                        }
                    }
                    AM.MediaFormat format = m_encoder.OutputFormat;
                    m_trackIndex = m_muxer.AddTrack(MediaType.Video, format);
                }
                else if (encoderDataStatus == (int)AM.MediaCodecInfoState.OutputBuffersChanged)
                {
                    continue;
                }
                else if (encoderDataStatus < 0)
                {
                    continue;
                }
                else
                {
                    int encoderOutputBufferIndex = encoderDataStatus;
                    J.Nio.ByteBuffer encoderOutputBuffer = m_encoder.GetOutputBuffer(encoderOutputBufferIndex);
                    if (Util.Prob())
                    {
                        throw new Exception("VideoEncoder.DrainEncoder m_encoder.GetOutputBuffer");
                    }
                    if (encoderOutputBuffer == null)
                    {
                        throw new Exception("encoderOutputBuffer " + encoderOutputBufferIndex
                                                + " was null");
                    }

                    // Config buffers get size 0, so they are not written but are still released
                    // below.
                    if ((bufferInfo.Flags & AM.MediaCodecBufferFlags.CodecConfig) != 0)
                    {
                        // The codec config data was pulled out and fed to the muxer when we got
                        // the INFO_OUTPUT_FORMAT_CHANGED status. Ignore it.
                        bufferInfo.Size = 0;
                    }

                    // Polls every 100 ms until the muxer starts or an error appears, because
                    // samples cannot be written before the muxer has started.
                    if (bufferInfo.Size != 0)
                    {
                        // muxer must be started first, wait
                        while (!m_muxer.IsMuxerStarted && m_threadManager.Error == null)
                        {
                            Thread.Sleep(100);
                        }
                        if (!m_muxer.IsMuxerStarted && m_threadManager.Error != null)
                        {
                            Log("**************  VideoEncoder.DrainEncoder EXITING !m_muxer.IsMuxerStarted && m_threadManager.Error != null");
                            m_muxer.SignalEndOfInput(m_trackIndex);
                            return;
                        }

                        // adjust the ByteBuffer values to match BufferInfo (not needed?)
                        encoderOutputBuffer.Position(bufferInfo.Offset);
                        encoderOutputBuffer.Limit(bufferInfo.Offset + bufferInfo.Size);

                        // Recorded before writing, so the idle-timeout exit test sees this sample.
                        m_lastEncodedSampleTimeUs = bufferInfo.PresentationTimeUs;

                        m_muxer.WriteEncodedSample(MediaType.Video, m_trackIndex, encoderOutputBuffer, bufferInfo);
                    }

                    // Returns the buffer to the codec; false means nothing is rendered.
                    m_encoder.ReleaseOutputBuffer(encoderOutputBufferIndex, false);

                    // An output buffer flagged end-of-stream raises an exception; draining ends
                    // only through the end-time tests.
                    if ((bufferInfo.Flags & AM.MediaCodecBufferFlags.EndOfStream) != 0)
                    {
                        throw new Exception("(bufferInfo.Flags & AM.MediaCodecBufferFlags.EndOfStream) != 0");
                    }

                    // Config-only output does not count as a real frame for the end tests.
                    if ((bufferInfo.Flags & AM.MediaCodecBufferFlags.CodecConfig) == 0)
                    {
                        gotOutputBuffer = true;
                    }

                    // Ends as soon as a written buffer reaches the end time within lagUs. Example:
                    // with end 2000000, a buffer at 1999990 breaks.
                    if (eosSampleTimeUs >= 0 && bufferInfo.PresentationTimeUs >= eosSampleTimeUs - lagUs && gotOutputBuffer)
                    {
                        break;
                    }
                }
            }

            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 2");
            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder all required samples sent to muxer, EXITING");
            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ sampleTime={0} eosSampleTimeUs={1}", bufferInfo.PresentationTimeUs, m_eosSampleTimeUs);
            m_muxer.SignalEndOfInput(m_trackIndex);
        }

        /// <summary>
        /// The asynchronous callbacks do nothing; output is drained by polling in DrainEncoder.
        /// </summary>
        public void OnError(AM.MediaCodec codec, AM.MediaCodec.CodecException e)
        {
        }

        public void OnInputBufferAvailable(AM.MediaCodec codec, int index)
        {
        }

        public void OnOutputBufferAvailable(AM.MediaCodec codec, int index, AM.MediaCodec.BufferInfo info)
        {
        }

        public void OnOutputFormatChanged(AM.MediaCodec codec, AM.MediaFormat format)
        {
        }

        // output info about the device's media codecs
        static void DumpMediaCodecInfo(AM.MediaCodecInfo mediaCodecInfo, string mimeType)
        {
            var supportedTypes = mediaCodecInfo.GetSupportedTypes();
            if (supportedTypes != null && supportedTypes.Contains(mimeType))
            {
                // has mime type
                try
                {
                    var caps = mediaCodecInfo.GetCapabilitiesForType(mimeType);
                    var cf = caps.ColorFormats; // colors
                    var levels = caps.ProfileLevels;

                    var vc = caps.VideoCapabilities;
                    var bitrate = vc.BitrateRange.ToRange();
                    var frates = vc.SupportedFrameRates.ToRange();
                    var widths = vc.SupportedWidths.ToRange();
                    var heights = vc.SupportedHeights.ToRange();

                    var ec = caps.EncoderCapabilities;
                    if (ec != null)
                    {
                        ec.IsBitrateModeSupported(AM.BitrateMode.Cbr);
                        ec.IsBitrateModeSupported(AM.BitrateMode.Vbr);
                    }
                }
                catch (Exception)
                {
                }

            }
        }

        /// <summary>
        /// Unlike Util.Log, writes at info level through the shared Logger.
        /// </summary>
        public static void Log(string format, params object[] args)
        {
            Renmevik.Component.Media.Logger.LogInfo(string.Format(format, args));
        }
    }
}
