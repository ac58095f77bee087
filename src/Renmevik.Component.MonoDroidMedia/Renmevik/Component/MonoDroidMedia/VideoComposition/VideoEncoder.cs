/*
 * Drives an Android H.264 MediaCodec encoder fed through an input surface and drains its encoded
 * output into one muxer track. Create configures the codec and returns the InputSurface;
 * DoEncodingLoopWithInputSurface then starts the codec, blocks in DrainEncoder, and stops it.
 * Another thread sets the end time through SignalEndOfInputStream, and the drain loop reads that
 * time on each pass. The first output format change registers the track, and samples are written
 * only after the muxer reports it has started. Each exit from the drain that does not throw calls
 * SignalEndOfInput, and an error posted on the shared ThreadManager ends the drain early.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Linq;
using AAVD = Android.Views.Display;
using AAM = Android.Media;
using AOS = Android.OS;
using AV = Android.Views;
using AGD = Android.Graphics.Drawables;
using AR = global::Android.Runtime;
using Java.Interop;
using Android.Content;
using Android.Util;
using AM = Android.Media;
using Android.Media;
using Java.Nio;

using Renmevik.Component.MonoDroidMedia;

namespace Renmevik.Component.MonoDroidMedia.VideoComposition
{
    public delegate bool BoolHandler();

    /// <summary>
    /// Mirrors the four MediaCodec asynchronous callbacks; VideoEncoder implements them with empty
    /// bodies.
    /// </summary>
    public interface IMediaCodecCallbackListener
    {
        void OnError(AM.MediaCodec codec, AM.MediaCodec.CodecException e);
        void OnInputBufferAvailable(AM.MediaCodec codec, int index);
        void OnOutputBufferAvailable(AM.MediaCodec codec, int index, AM.MediaCodec.BufferInfo info);
        void OnOutputFormatChanged(AM.MediaCodec codec, AM.MediaFormat format);
    }
    
    /// <summary>
    /// Numbered Unknown = -1, Video = 0, Audio = 1; passed to the muxer with each AddTrack and
    /// WriteEncodedSample call.
    /// </summary>
    public enum MediaType
    {
        Unknown = -1,
        Video,
        Audio,
    }    
    
    /// <summary>
    /// Shared sink for encoded tracks: AddTrack returns the index that WriteEncodedSample and
    /// SignalEndOfInput take, and the video drain polls IsMuxerStarted before writing any sample.
    /// </summary>
    public interface IMediaMuxer
    {
        int AddTrack(MediaType mediaType, AM.MediaFormat format);
        void WriteEncodedSample(MediaType mediaType, int trackIndex, Java.Nio.ByteBuffer outputBuffer, AM.MediaCodec.BufferInfo bufferInfo);        
        void SignalEndOfInput(int trackIndex);
        bool IsMuxerStarted { get; }
    }

    public struct Range {
        public int Min;
        public int Max;
    }

    public class VideoEncoder : IMediaCodecCallbackListener
    {
        string MIME_TYPE = "video/avc";    // H.264 Advanced Video Coding

        /// <summary>
        /// Bit rate in units of 1024 bits per second; Create multiplies it by 1024, so 5000 becomes
        /// 5,120,000.
        /// </summary>
        int m_videoKbps = 5000;    
        float m_frameRate = 30.0f;
        float m_iFrameIntervalSecs = 1.0f;
        int m_width = 1920;
        int m_height = 1080;
        /// <summary>
        /// Buffer dimensions; the default height 1088 is 1080 rounded up to a multiple of 16, (1080
        /// + 15) / 16 * 16. Create resets both to the requested frame size.
        /// </summary>
        int m_bufferWidth = 1920;
        int m_bufferHeight = 1088;

        AM.MediaCodec m_encoder;
        IMediaMuxer m_muxer;
        /// <summary>
        /// Muxer track index, -1 until the codec's first output format change registers the track.
        /// </summary>
        int m_trackIndex;
        MediaCodecCallback m_callback;
        InputSurface m_inputSurface;
        /// <summary>
        /// Counts output format changes since Create; a second one makes DrainEncoder throw.
        /// </summary>
        int m_outputFormatChangedCount;
        /// <summary>
        /// Presentation time of the last sample written to the muxer, -1 before any; the timeout
        /// exit compares it with the end time.
        /// </summary>
        long m_lastEncodedSampleTimeUs = -1;
        /// <summary>
        /// End-of-stream presentation time in microseconds, where -1 means not yet requested;
        /// written by SignalEndOfInputStream and copied to a local by DrainEncoder once per loop
        /// pass.
        /// </summary>
        long m_eosSampleTimeUs = -1;
        /// <summary>
        /// Shared across encoding threads; a non-null Error stops both the drain loop and its wait
        /// for the muxer.
        /// </summary>
        ThreadManager m_threadManager;

        /// <summary>
        /// No codec is created here; Create must run before Start or the encoding loop.
        /// </summary>
        public VideoEncoder(IMediaMuxer muxer, ThreadManager threadManager)
        {
            m_muxer = muxer;
            m_trackIndex = -1;
            m_threadManager = threadManager;
        }

        /// <summary>
        /// Releases the codec without stopping it and drops the muxer reference; a second call
        /// skips the release because the field is already null.
        /// </summary>
        public void Destroy()
        {
            if(m_encoder != null)
            {
                m_encoder.Release();
                m_encoder = null;
            }

            m_muxer = null;
        }

        public int TrackIndex
        {
            get { return m_trackIndex; }
        }

        /// <summary>
        /// Stores the settings, logs the capabilities of the regular codecs, builds an H.264 format
        /// with surface color input, and creates and configures the encoder. Returns the codec's
        /// input surface for the caller to render frames into; the codec is configured here but not
        /// started.
        /// </summary>
        public InputSurface Create(int width, int height, float frameRate, float iFrameIntervalSecs, int videoKbps)
        {            
            // Android 6/API23+ device MUST support at least ELevel3 AVC profile - https://source.android.com/compatibility/cdd

            m_width = width;
            m_height = height;
            m_frameRate = frameRate;
            m_iFrameIntervalSecs = iFrameIntervalSecs;
            m_videoKbps = videoKbps;

            string mimeType = MIME_TYPE;


            var list = new MediaCodecList(MediaCodecListKind.RegularCodecs);

            // Logs the capabilities of each regular codec that lists the MIME type; nothing found
            // here affects which encoder is created.
            foreach(var info in list.GetCodecInfos())
            {
                DumpMediaCodecInfo(info, mimeType);
            }

            int colorFormat = (int)MediaCodecCapabilities.Formatyuv420planar;

            MediaFormat encoderOutputVideoFormat = MediaFormat.CreateVideoFormat(MIME_TYPE, m_width, m_height);
            encoderOutputVideoFormat.SetInteger(MediaFormat.KeyColorFormat, (int)MediaCodecCapabilities.Formatsurface);
            // Example: 5000 kbps gives 5000 * 1024 = 5,120,000 bits per second.
            encoderOutputVideoFormat.SetInteger(MediaFormat.KeyBitRate, m_videoKbps * 1024);
            // If setting a float frame rate throws, the rate is stored as a rounded integer
            // instead, so 29.97 becomes 30.
            try
            {
                encoderOutputVideoFormat.SetFloat(MediaFormat.KeyFrameRate, m_frameRate);
            }
            catch (System.Exception e)
            {
                encoderOutputVideoFormat.SetInteger(MediaFormat.KeyFrameRate, (int)System.Math.Round(m_frameRate));
            }
            // The key frame interval is raised to at least one second and then rounded to whole
            // seconds; Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
            if (m_iFrameIntervalSecs < 1.0)
            {
                m_iFrameIntervalSecs = 1.0f;
            }
            encoderOutputVideoFormat.SetInteger(MediaFormat.KeyIFrameInterval, (int)System.Math.Round(m_iFrameIntervalSecs)); 
            m_callback = new MediaCodecCallback(this);

            m_bufferWidth = m_width;
            m_bufferHeight = m_height;

            // Reset so that the first format change of this codec registers a track instead of
            // throwing.
            m_outputFormatChangedCount = 0;

            int encoderMode = 2;

            if (encoderMode == 2)
            {
                // OpenGL ES can be used for RGB->YUV conversion on the GPU through the encoder's input surface,
                // this avoids a costly YUV conversion on the CPU

                encoderOutputVideoFormat.SetInteger(MediaFormat.KeyColorFormat, (int)MediaCodecCapabilities.Formatsurface);

                // Configured as an encoder with no output surface and no crypto; the input surface
                // has to be created after Configure and before Start.
                m_encoder = MediaCodec.CreateEncoderByType(mimeType);
                m_encoder.Configure(encoderOutputVideoFormat, null, null, MediaCodecConfigFlags.Encode);  // CONFIGURE_FLAG_ENCODE  

                InputSurface inputSurface = new InputSurface(m_encoder.CreateInputSurface());
                m_inputSurface = inputSurface;

                DumpMediaCodecInfo(m_encoder.CodecInfo, mimeType);

                return inputSurface;
            }
            else if (encoderMode == 1)
            {
                // flexible YUV
                encoderOutputVideoFormat.SetInteger(MediaFormat.KeyColorFormat, colorFormat);
                string encoder = list.FindEncoderForFormat(encoderOutputVideoFormat);

                m_bufferWidth = (m_width + 15) / 16 * 16;   // multiple of 16 (minimum Android AVC video block size)
                m_bufferHeight = (m_height + 15) / 16 * 16;

                encoderOutputVideoFormat.SetInteger("stride", m_bufferWidth);
                encoderOutputVideoFormat.SetInteger("slice-height", m_bufferHeight);

                m_encoder = MediaCodec.CreateByCodecName(encoder);
                m_encoder.Configure(encoderOutputVideoFormat, null, null, MediaCodecConfigFlags.Encode);  // CONFIGURE_FLAG_ENCODE  

                DumpMediaCodecInfo(m_encoder.CodecInfo, mimeType);

                return null; 
            }
            else
            {
                // async encoding to input ByteBuffers
                m_encoder = MediaCodec.CreateEncoderByType(mimeType);
                m_encoder.Configure(encoderOutputVideoFormat, null, null, MediaCodecConfigFlags.Encode);  // CONFIGURE_FLAG_ENCODE          

                DumpMediaCodecInfo(m_encoder.CodecInfo, mimeType);

                return null; 
            }
        }

        /// <summary>
        /// Clears any earlier end time so a new drain does not exit at once, then starts the codec.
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
        /// Only records the end time and sends no end-of-stream signal to the codec; DrainEncoder
        /// exits once a written sample's time comes within 10 microseconds of this value.
        /// </summary>
        public void SignalEndOfInputStream(long eosSampleTimeUs)
        {
            Log("      ********* VideoEncoder.SignalEndOfInputStream eosSampleTimeUs={0}   m_lastEncodedSampleTimeUs={1}", eosSampleTimeUs, m_lastEncodedSampleTimeUs);

            m_eosSampleTimeUs = eosSampleTimeUs;
        }

        public void DoEncodingLoop_UNUSED()
        {
            byte[] inputFrame = new byte[m_bufferWidth * m_bufferHeight * 3 / 2];

            bool done = false;

            MediaCodec.BufferInfo bufferInfo = new MediaCodec.BufferInfo();
            long pts = 0L;
            long frameTimeUs = (long)(1000000.0f / m_frameRate);

            int framesPendingCount = 0;
            long timeoutUs = 10000;

            while (done == false)
            {
                int encoderInputBufferIndex = m_encoder.DequeueInputBuffer(-1);     // wait indefinitely - note the buffer index and all buffers will still be owned by the codec until queueInputBuffer is called
                if (encoderInputBufferIndex >= 0)
                {
                    if (framesPendingCount > 500)
                    {
                        m_encoder.QueueInputBuffer(encoderInputBufferIndex, 0, 0, pts, MediaCodecBufferFlags.EndOfStream);
                        DrainEncoder(true, bufferInfo, timeoutUs);

                        done = true;
                    }
                    else
                    {
                        // fill input buffer 
                        FillBuffer(framesPendingCount, inputFrame);

                        ByteBuffer buffer = m_encoder.GetInputBuffer(encoderInputBufferIndex);
                        buffer.Clear();
                        buffer.Put(inputFrame);

                        m_encoder.QueueInputBuffer(encoderInputBufferIndex, 0, inputFrame.Length, pts, MediaCodecBufferFlags.None);
                        DrainEncoder(false, bufferInfo, timeoutUs);

                        framesPendingCount++;
                        pts += frameTimeUs;
                    }
                }
            }
        }

        /// <summary>
        /// Blocks the calling thread: resets the end time, starts the codec, drains until the end
        /// condition or an error on another thread, then stops the codec. If DrainEncoder throws,
        /// Stop is not reached.
        /// </summary>
        public void DoEncodingLoopWithInputSurface()
        {
            MediaCodec.BufferInfo bufferInfo = new MediaCodec.BufferInfo();

            // Each DequeueOutputBuffer call waits at most this long, so the loop rechecks the end
            // time and the error flag between waits.
            long timeoutUs = Util.SecsToUs(0.1);  // usec

            m_eosSampleTimeUs = -1;

            m_encoder.Start();
            DrainEncoder(false, bufferInfo, timeoutUs);  // Drain encoder until eosSampleTimeUs
            m_encoder.Stop();

            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ @@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder.DoEncodingLoopWithInputSurface EXIT");
        }


        //
        // Async encoding
        //
        void FillBuffer(int index, byte[] pixels)
        {
            // RGBA

            byte r = (byte)((index * 8) % 255);
            byte g = 0;
            byte b = 0;
            byte a = 255;

            for (int p = 0; p < pixels.Length; p += 4)
            {
                pixels[p] = a;
                pixels[p + 1] = r++;
                pixels[p + 2] = g++;
                pixels[p + 3] = b++;
            }
        }



        /// <summary>
        /// Pulls encoded buffers until the end condition holds. It returns in one of three ways,
        /// each calling SignalEndOfInput on the track: another thread reports an error, no output
        /// is ready once the last written sample has reached the end time, or a non-config buffer
        /// at or past that time has been released.
        /// </summary>
        void DrainEncoder(bool eos, AM.MediaCodec.BufferInfo bufferInfo, long timeoutUs)     // threadManager
        {
            // A sample counts as final when its time is at least the end time minus 10
            // microseconds: with an end of 1,000,000, a sample at 999,995 qualifies, one at
            // 999,980 does not.
            long eosLastSampleDistanceThresholdUs = 10L;

            // Set by the first non-config output buffer, so neither end check fires before at
            // least one real frame has been drained.
            bool lastSample = false;

            for (; ; )
            {
                int encoderOutputBufferIndex = m_encoder.DequeueOutputBuffer(bufferInfo, timeoutUs);

                if (Util.Prob())
                {
                    throw new System.Exception("VideoEncoder.DrainEncoder m_encoder.DequeueOutputBuffer");
                }

                // Error from another thread
                if (m_threadManager.Error != null)
                {
                    Log("**************  VideoEncoder.DrainEncoder EXITING m_threadManager.Error != null");
                    m_muxer.SignalEndOfInput(m_trackIndex);
                    return;
                }

                // Copied once so that both end checks in this pass see the same value even if
                // another thread changes the field.
                long eosSampleTimeUs = m_eosSampleTimeUs;

                if (encoderOutputBufferIndex == (int)MediaCodec.InfoTryAgainLater)
                {
                    //! <summary> No output available yet: exit once the last encoded sample has reached the end-of-stream time.
                    //!           The call to m_muxer.SignalEndOfInput(m_trackIndex) then wakes up the muxer and ends its loop.
                    //! </summary>

                    bool exit = eosSampleTimeUs >= 0 && !(m_lastEncodedSampleTimeUs < eosSampleTimeUs - eosLastSampleDistanceThresholdUs)
                             && lastSample;

                    // Example: end time 1,000,000 and last written time 999,995 give 999,995 <
                    // 999,990 as false, so with lastSample set the loop returns here.
                    if (exit)
                    {
                        Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 1");
                        Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 1");
                        Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 1");
                        Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder all required samples sent to muxer, EXITING");
                        Log("@@@@@@@@@@@@@@@@@@@@@@@@@ m_lastEncodedSampleTimeUs={0} eosSampleTimeUs={1}", m_lastEncodedSampleTimeUs, eosSampleTimeUs);

                        m_muxer.SignalEndOfInput(m_trackIndex);

                        Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 1");
                        Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 1");
                        Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 1");

                        return;
                    }
                }
                else if (encoderOutputBufferIndex == (int)MediaCodec.InfoOutputFormatChanged)
                {
                    // The new format is registered as the video track only on the first change; a
                    // second change throws.
                    m_outputFormatChangedCount++;
                    if (m_outputFormatChangedCount > 1)
                    {
                        throw new System.Exception("format changed twice");
                    }

                    MediaFormat newFormat = m_encoder.OutputFormat;

                    m_trackIndex = m_muxer.AddTrack(MediaType.Video, newFormat);
                }
                else if (encoderOutputBufferIndex == (int)MediaCodec.InfoOutputBuffersChanged)
                {
                    // not expected for an encoder
                }
                else if (encoderOutputBufferIndex >= 0)
                {
                    int bufferIndex = encoderOutputBufferIndex;

                    // The buffer stays owned by the codec until ReleaseOutputBuffer below returns
                    // it.
                    Java.Nio.ByteBuffer encodedDataBuffer = m_encoder.GetOutputBuffer(bufferIndex);

                    if (Util.Prob())
                    {
                        throw new System.Exception("VideoEncoder.DrainEncoder m_encoder.GetOutputBuffer");
                    }

                    // A null buffer for a valid index is treated as fatal.
                    if (encodedDataBuffer == null)
                    {
                        throw new System.Exception("encoderOutputBuffer " + bufferIndex + " was null");
                    }

                    if ((bufferInfo.Flags & MediaCodecBufferFlags.CodecConfig) != 0)
                    {
                        // The codec config data was pulled out when we got the INFO_OUTPUT_FORMAT_CHANGED status.
                        // The MediaMuxer won't accept a single big blob -- it wants separate csd-0/csd-1 chunks --
                        // so simply saving this off won't work.

                        bufferInfo.Size = 0;
                    }

                    Log("                                                                                       #### VideoEncoder.Drain received encoded sample time={0} size={1} flags={2}  eosSampleTimeUs={3}", bufferInfo.PresentationTimeUs, bufferInfo.Size, bufferInfo.Flags, eosSampleTimeUs);

                    // Zero-size buffers, including codec config buffers zeroed above, are released
                    // without being written.
                    if (bufferInfo.Size != 0)
                    {
                        // Polls every 100 ms until the muxer has started; an error posted by
                        // another thread ends the wait.
                        while(!m_muxer.IsMuxerStarted && m_threadManager.Error == null)  // muxer not yet initialized, may take longer than audio encoder
                        { 
                            Thread.Sleep(100);
                        }

                        // Error from another thread
                        if(!m_muxer.IsMuxerStarted && m_threadManager.Error != null) {
                            Log("**************  VideoEncoder.DrainEncoder EXITING !m_muxer.IsMuxerStarted && m_threadManager.Error != null");
                            m_muxer.SignalEndOfInput(m_trackIndex);
                            return;
                        }

                        // Restricts the ByteBuffer to this sample's bytes before the muxer reads
                        // it; offset 16 and size 4096 give position 16 and limit 4112.
                        encodedDataBuffer.Position(bufferInfo.Offset);
                        encodedDataBuffer.Limit(bufferInfo.Offset + bufferInfo.Size);

                        // Updated only for samples actually written, so the timeout exit compares
                        // the end time against muxed data.
                        m_lastEncodedSampleTimeUs = bufferInfo.PresentationTimeUs;

                        m_muxer.WriteEncodedSample(MediaType.Video, m_trackIndex, encodedDataBuffer, bufferInfo);
                    }


                    // Returns the buffer to the codec without rendering, after the write, since
                    // the sample data lives in the codec's buffer.
                    m_encoder.ReleaseOutputBuffer(bufferIndex, false);

                    // The end is found by sample time, not by this flag; a codec end-of-stream
                    // marker is treated as an error.
                    if ((bufferInfo.Flags & MediaCodecBufferFlags.EndOfStream) != 0)   // 0x4
                    {
                        throw new System.Exception("(bufferInfo.Flags & AM.MediaCodecBufferFlags.EndOfStream) != 0");
                    }

                    // Any non-config buffer, even one of size zero, marks that a real sample has
                    // been drained.
                    if((bufferInfo.Flags & MediaCodecBufferFlags.CodecConfig) == 0) {      //  MediaCodecBufferFlags.CodecConfig = 2
                        lastSample = true;

                    }

                    
                    // eosSampleTimeUs
                    
                    if (eosSampleTimeUs >= 0 && !(bufferInfo.PresentationTimeUs < eosSampleTimeUs - eosLastSampleDistanceThresholdUs) && lastSample)
                    {
                        // Same test as the timeout exit, applied to this buffer's own time, so the
                        // loop ends right after the final frame is released.
                        break;
                    }
                    
                }
            }

            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 2");
            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 2");
            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 2");
            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder all required samples sent to muxer, EXITING");
            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ sampleTime={0} eosSampleTimeUs={1}", bufferInfo.PresentationTimeUs, m_eosSampleTimeUs);

            // Reached only by the break above; the other exits signal the muxer and return before
            // this point.
            m_muxer.SignalEndOfInput(m_trackIndex);

            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 2");
            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 2");
            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ VideoEncoder EXIT 2");

        }

        // implement MediaCodecCallbackListener interface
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

        /// <summary>
        /// Reads the color formats, profiles, bit rate, frame rate, size ranges and CBR/VBR support
        /// of a codec that lists the MIME type; the values stay in locals, and exceptions from
        /// these queries are caught and ignored.
        /// </summary>
        static void DumpMediaCodecInfo(MediaCodecInfo mediaCodecInfo, string mimeType)
        {
            string[] supportedTypes = mediaCodecInfo.GetSupportedTypes();

            if(supportedTypes != null && supportedTypes.Contains(mimeType)) {
                try {
                    var capabilitiesForType = mediaCodecInfo.GetCapabilitiesForType(mimeType);

                    var colorFormats = capabilitiesForType.ColorFormats;
                    var profileLevels = capabilitiesForType.ProfileLevels;

                    var videoCapabilities = capabilitiesForType.VideoCapabilities;
                    var bitrateRange = Util.ToRange(videoCapabilities.BitrateRange);
                    var fpsRange = Util.ToRange(videoCapabilities.SupportedFrameRates);
                    var widths = Util.ToRange(videoCapabilities.SupportedWidths);
                    var heights = Util.ToRange(videoCapabilities.SupportedHeights);

                    var encoderCapabilities = capabilitiesForType.EncoderCapabilities;

                    if(encoderCapabilities != null) {
                        encoderCapabilities.IsBitrateModeSupported(BitrateMode.Cbr);
                        encoderCapabilities.IsBitrateModeSupported(BitrateMode.Vbr);
                    }
                }
                catch(System.Exception e) {
                }
            }
        }

        /// <summary>
        /// Formats with string.Format, so the arguments must match the placeholders, and writes the
        /// result at error priority under the tag VideoEncoder.
        /// </summary>
        public static void Log(string format, params object[] args)
        {
            string str = string.Format(format, args);
            global::Android.Util.Log.Error("VideoEncoder", str);
        } 
    }
}
