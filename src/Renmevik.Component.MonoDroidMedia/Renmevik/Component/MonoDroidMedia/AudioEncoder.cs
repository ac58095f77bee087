#define USE_AUDIO

using Android.Media;
using Android.OS;
using Android.Util;
using Renmevik.Component.Media;
using System;
using System.Linq;
using System.Threading;
using Long = System.Int64;
using AM = Android.Media;
using Renmevik.Component.MonoDroidMedia.VideoComposition;

namespace Renmevik.Component.MonoDroidMedia
{
    public class AudioEncoder : IMediaCodecCallbackListener
    {
        private long m_eosSampleTimeUs = -1;

        public static void Log(String format, params Object[] args)
        {
            Logger.LogInfo(string.Format(format, args));
        }

        private AM.MediaCodec m_encoder;
        private string MIME_TYPE = "audio/mp4a-latm";
        private int m_audioKbps = 128;
        private int m_sampleRate = 22050;
        private int m_channelCount = 2;
        private IMediaMuxer m_muxer;
        private int m_trackIndex;
        private Long m_lastEncodedSampleTimeUs = -1;
        private int m_outputFormatChangedCount;
        ThreadManager m_threadManager;

        public AudioEncoder(IMediaMuxer muxer, ThreadManager threadManager)
        {
            m_muxer = muxer;
            m_trackIndex = -1;
            m_threadManager = threadManager;
        }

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
            get { return m_trackIndex; }
        }

        public void Create(int sampleRate, int channelCount, int audioKbps)
        {
            m_sampleRate = sampleRate;
            m_channelCount = channelCount;
            m_audioKbps = audioKbps;


            var mimeType = MIME_TYPE;
            var mcInfos = new MediaCodecList(MediaCodecListKind.RegularCodecs).GetCodecInfos();
            foreach (var mcInfo in mcInfos)
            {
                DumpMediaCodecInfo(mcInfo, mimeType);
            }

            m_outputFormatChangedCount = 0;
            {
                var format = MediaFormat.CreateAudioFormat(MIME_TYPE, m_sampleRate, m_channelCount);
                format.SetInteger(MediaFormat.KeyBitRate, m_audioKbps * 1024);
                m_encoder = MediaCodec.CreateEncoderByType(mimeType);
                m_encoder.Configure(format, null, null, MediaCodecConfigFlags.Encode);

                DumpMediaCodecInfo(m_encoder.CodecInfo, mimeType);
            }
        }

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

        public void SignalEndOfInputStream(Long eosSampleTimeUs)
        {
            Log(
                "      ********* AudioEncoder.SignalEndOfInputStream eosSampleTimeUs={0}   m_lastEncodedSampleTimeUs={1}",
                eosSampleTimeUs, m_lastEncodedSampleTimeUs);
            m_eosSampleTimeUs = eosSampleTimeUs;
        }

        public void DoEncodingLoop_UNUSED()
        {
            var eosDequeued = false;
            var bufferInfo = new AM.MediaCodec.BufferInfo();
            Long presentationTimeUs = 0;
            var sampleNum = 0;
            Long timeoutUs = 10000;
            while (!eosDequeued)
            {
                var index = m_encoder.DequeueInputBuffer(-1);
                if (index >= 0)
                {
                    var bytesPerSample = 2; // s16 = signed 16
                    var inputBuffer = new byte[1024 * bytesPerSample];

                    var encoderInputBuffer = m_encoder.GetInputBuffer(index);
                    encoderInputBuffer.Clear();
                    encoderInputBuffer.Put(inputBuffer);

                    m_encoder.QueueInputBuffer(index, 0, inputBuffer.Length, presentationTimeUs, 0);

                    DrainEncoder(false, bufferInfo, timeoutUs, null);

                    ++sampleNum;
                    var durationUs = Util.SecsToUs((double)(inputBuffer.Length / bytesPerSample) / (double)m_sampleRate);
                    presentationTimeUs += durationUs;
                }
            }
        }

        public void DoEncodingLoopWithClientSideEnqueue()
        {
            var bufferInfo = new AM.MediaCodec.BufferInfo();
            var timeoutUs = Util.SecsToUs(0.1);

            m_eosSampleTimeUs = -1;
            m_encoder.Start();
            DrainEncoder(false, bufferInfo, timeoutUs, null);
            m_encoder.Stop();

            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ @@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder.DoEncodingLoopWithClientSideEnqueue EXIT");
        }

        public void DoEncodingLoopWithInputCallback(IAudioEncoderInputCallback callback)
        {
            var bufferInfo = new AM.MediaCodec.BufferInfo();
            var timeoutUs = Util.SecsToUs(0.1);

            m_eosSampleTimeUs = -1;
            m_encoder.Start();
            DrainEncoder(false, bufferInfo, timeoutUs, callback);
            m_encoder.Stop();

            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ @@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder.DoEncodingLoopWithClientSideEnqueue EXIT");
        }

        public void EnqueueAudioSamplesForEncoding(byte[] audioSamples, Long presentationTimeUs)
        {
            if (Util.Prob())
            {
                throw new Exception("AudioEncoder.EnqueueAudioSamplesForEncoding m_encoder.DequeueInputBuffer");
            }
            var inputBufferIndex = m_encoder.DequeueInputBuffer(-1);
            if (inputBufferIndex < 0)
            {
                throw new Exception(string.Format("EnqueueAudioSamplesForEncoding inputBufferIndex={0}", inputBufferIndex));
            }
            if (Util.Prob())
            {
                throw new Exception("AudioEncoder.EnqueueAudioSamplesForEncoding m_encoder.GetInputBuffer");
            }
            var encoderInputBuffer = m_encoder.GetInputBuffer(inputBufferIndex);
            encoderInputBuffer.Clear();
            encoderInputBuffer.Put(audioSamples);
            m_encoder.QueueInputBuffer(inputBufferIndex, 0, audioSamples.Length,
                presentationTimeUs, 0); // MediaCodecBufferFlags.None
        }

        private void DrainEncoder(bool eos, AM.MediaCodec.BufferInfo bufferInfo, Long timeoutUs, IAudioEncoderInputCallback inputCallback)
        {
            var last10msecUs = (Long)10;
            var eosDequeued = false;
            Long eosSampleTimeUs;
            while (true)
            {
                if (inputCallback != null)
                {
                    inputCallback.QueueInputAudioSamples(m_encoder);
                }
                var encoderStatus = m_encoder.DequeueOutputBuffer(bufferInfo, timeoutUs);

                if (Util.Prob())
                {
                    throw new Exception("AudioEncoder.DrainEncoder m_encoder.DequeueOutputBuffer");
                }

                if (m_threadManager.Error != null)
                {
                    Log("**************  AudioEncoder.DrainEncoder EXITING m_threadManager.Error != null");

                    m_muxer.SignalEndOfInput(m_trackIndex);

                    return;
                }

                eosSampleTimeUs = m_eosSampleTimeUs;

                if (encoderStatus == (Long)AM.MediaCodec.InfoTryAgainLater)
                {
                    // no output available yet
                    if (!(
                        eosSampleTimeUs >= 0 && !(m_lastEncodedSampleTimeUs < (eosSampleTimeUs - last10msecUs)) &&
                        eosDequeued))
                    {
                        continue;
                    }

                    Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 1");
                    Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder all required samples sent to muxer, EXITING");
                    Log("@@@@@@@@@@@@@@@@@@@@@@@@@ m_lastEncodedSampleTimeUs={0} eosSampleTimeUs={1}", m_lastEncodedSampleTimeUs, eosSampleTimeUs);
                    m_muxer.SignalEndOfInput(m_trackIndex);

                    return;
                }
                if (encoderStatus == (Long)AM.MediaCodec.InfoOutputFormatChanged)
                {
                    Log("============ AudioEncoder OutputFormatChanged");

                    m_outputFormatChangedCount++;
                    if (m_outputFormatChangedCount > 1)
                    {
                        Log("============ AudioEncoder OutputFormatChanged TWICE");

                        try
                        {
                            throw new Exception();
                        }
                        catch (Exception)
                        {
                        }

                        continue;
                    }
#if USE_AUDIO
                    var newFormat = m_encoder.OutputFormat;
                    m_trackIndex = m_muxer.AddTrack(MediaType.Audio, newFormat);
#endif
                }
                else if (encoderStatus == (Long)AM.MediaCodec.InfoOutputBuffersChanged)
                {
                    // not expected for an encoder
                }
                else if (encoderStatus >= 0)
                {
#if USE_AUDIO
                    var encodedDataBufferIndex = encoderStatus;
                    var encodedData = m_encoder.GetOutputBuffer(encodedDataBufferIndex);

                    if (Util.Prob())
                    {
                        throw new Exception("AudioEncoder.DrainEncoder m_encoder.GetOutputBuffer");
                    }

                    if (encodedData == null)
                    {
                        throw new Exception("encoderOutputBuffer " + encodedDataBufferIndex + " was null");
                    }

                    if ((bufferInfo.Flags & MediaCodecBufferFlags.CodecConfig) != 0)
                    {
                        // The codec config data was pulled out when we got
                        // INFO_OUTPUT_FORMAT_CHANGED, so ignore it.
                        bufferInfo.Size = 0;
                    }
                    if (bufferInfo.Size != 0)
                    {
                        while (!m_muxer.IsMuxerStarted && m_threadManager.Error == null)
                        {
                            Thread.Sleep(100);
                        }

                        if (!m_muxer.IsMuxerStarted && m_threadManager.Error != null)
                        {
                            Log("**************  AudioEncoder.DrainEncoder EXITING !m_muxer.IsMuxerStarted && m_threadManager.Error != null");

                            m_muxer.SignalEndOfInput(m_trackIndex);

                            return;
                        }

                        // adjust the ByteBuffer values to match BufferInfo
                        encodedData.Position(bufferInfo.Offset);
                        encodedData.Limit(bufferInfo.Offset + bufferInfo.Size);

                        m_lastEncodedSampleTimeUs = bufferInfo.PresentationTimeUs;
                        m_muxer.WriteEncodedSample(MediaType.Audio, m_trackIndex, encodedData, bufferInfo);
                    }

                    m_encoder.ReleaseOutputBuffer(encodedDataBufferIndex, false);
#endif
                    if ((bufferInfo.Flags & MediaCodecBufferFlags.EndOfStream) != 0)
                    {
                        throw new Exception("(bufferInfo.Flags & AM.MediaCodecBufferFlags.EndOfStream) != 0");
                    }

                    if ((bufferInfo.Flags & MediaCodecBufferFlags.CodecConfig) == 0)
                    {
                        eosDequeued = true;
                    }

                    if (
                        (
                            eosSampleTimeUs >= 0 &&
                            !(bufferInfo.PresentationTimeUs < (eosSampleTimeUs - last10msecUs))
                        ) &&
                        eosDequeued
                    )
                    {
                        break;
                    }
                }
            }

#if USE_AUDIO
            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 2");
            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder all required samples sent to muxer, EXITING");
            Log("@@@@@@@@@@@@@@@@@@@@@@@@@ sampleTime={0} eosSampleTimeUs={1}", bufferInfo.PresentationTimeUs, eosSampleTimeUs);
            m_muxer.SignalEndOfInput(m_trackIndex);
#endif
        }

        public void OnError(MediaCodec codec, MediaCodec.CodecException e)
        {
        }

        public void OnInputBufferAvailable(MediaCodec codec, int index)
        {
        }

        public void OnOutputBufferAvailable(MediaCodec codec, int index, MediaCodec.BufferInfo info)
        {
        }

        public void OnOutputFormatChanged(MediaCodec codec, MediaFormat format)
        {
        }

        private static void DumpMediaCodecInfo(MediaCodecInfo mediaCodecInfo, string mimeType)
        {
            if (mediaCodecInfo.GetSupportedTypes().Contains(mimeType))
            {
                //
                // MediaCodecCapabilities
                //
                var capabilities = mediaCodecInfo.GetCapabilitiesForType(mimeType);
                var profileLevels = capabilities.ProfileLevels; // API 16
                //
                // CodecAudioCapabilities
                //
                var audioCapabilities = capabilities.AudioCapabilities; // API 21
                var bitrateRange = Util.ToRange(audioCapabilities.BitrateRange);

                //
                // CodecCapabilities.EncoderCapabilities
                //
                var encoderCapabilities = capabilities.EncoderCapabilities; // API 21
                if (encoderCapabilities != null)
                {
                    var bitrateConstant = encoderCapabilities.IsBitrateModeSupported(AM.BitrateMode.Cbr);  // CBR
                    var bitrateVariable = encoderCapabilities.IsBitrateModeSupported(AM.BitrateMode.Vbr);  // VBR
                }
            }
        }

    }
}
