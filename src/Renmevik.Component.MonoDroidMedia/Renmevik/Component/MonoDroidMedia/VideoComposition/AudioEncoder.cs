/*
 * Encodes raw audio bytes into a compressed track with an Android MediaCodec and hands each
 * encoded buffer to an IMediaMuxer. Create configures the codec.
 * DoEncodingLoopWithClientSideEnqueue then starts it and drains its output, while samples come in
 * through EnqueueAudioSamplesForEncoding and a cut-off time arrives through
 * SignalEndOfInputStream. The drain loop adds the muxer track on the codec's format change and
 * waits for the muxer to start before writing. It stops once output reaches the cut-off or the
 * shared ThreadManager holds an error, and it calls the muxer's SignalEndOfInput when it stops.
 */
using System;
using System.Linq;
using AM = Android.Media;
using Java.Nio;
using MU = Android.Util.Log;
using System.Threading;

namespace Renmevik.Component.MonoDroidMedia.VideoComposition
{
	public class AudioEncoder : IMediaCodecCallbackListener
	{
		AM.MediaCodec m_encoder;
		IMediaMuxer m_muxer;
		/// <summary>
		/// Stays -1 until the codec reports its output format and the muxer assigns a track; it is
		/// passed to the muxer as is, even while still -1.
		/// </summary>
		int m_trackIndex;
		/// <summary>
		/// -1 means no cut-off has been given, and DrainEncoder can only finish by time once this
		/// is zero or more.
		/// </summary>
		long m_eosSampleTimeUs = -1;
		string MIME_TYPE = "audio/mp4a-latm";
		int m_audioKbps = 128;
		int m_sampleRate = 22050;
		int m_channelCount = 2;
		/// <summary>
		/// Counts format-change events since Create; a second one throws, because the muxer track
		/// is added only once.
		/// </summary>
		int m_outputFormatChangedCount;
		ThreadManager m_threadManager;
		/// <summary>
		/// Presentation time of the last buffer written to the muxer, so the loop can finish when
		/// the codec has nothing ready but the cut-off was already reached.
		/// </summary>
		long m_lastEncodedSampleTimeUs = -1;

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
			get 
			{ 
				return m_trackIndex; 
			} 
		}

		public void Create(int sampleRate, int channelCount, int audioKbps)
		{
			m_sampleRate = sampleRate;
			m_channelCount = channelCount;
			m_audioKbps = audioKbps;

			string mimeType = MIME_TYPE;

			var mediaCodecList = new AM.MediaCodecList(AM.MediaCodecListKind.RegularCodecs);
			AM.MediaCodecInfo[] mediaCodecInfos = mediaCodecList.GetCodecInfos();
			foreach (AM.MediaCodecInfo info in mediaCodecInfos)
			{
				DumpMediaCodecInfo(info, mimeType);
			}

			m_outputFormatChangedCount = 0;
			{
				AM.MediaFormat mediaFormat = AM.MediaFormat.CreateAudioFormat(MIME_TYPE, m_sampleRate, m_channelCount);
				// The bit rate is the kilobit value times 1024, so 128 gives 131072 bits per
				// second.
				mediaFormat.SetInteger(AM.MediaFormat.KeyBitRate, m_audioKbps * 1024);

				m_encoder = AM.MediaCodec.CreateEncoderByType(mimeType);
				m_encoder.Configure(mediaFormat, null, null, AM.MediaCodecConfigFlags.Encode);	    	
		    	DumpMediaCodecInfo(m_encoder.CodecInfo, mimeType);
			}
		}

		public void Start()
		{
			// Clears any cut-off from an earlier run so the drain loop cannot end at once.
			m_eosSampleTimeUs = -1;
			m_encoder.Start();
		}

		public void Stop()
		{
			m_encoder.Stop();
		}

		public void SignalEndOfInputStream_UNUSED() // this is for client side buffer queuing
		{
			m_encoder.SignalEndOfInputStream();
		}

		/// <summary>
		/// Only stores the cut-off and does not tell the codec; DrainEncoder compares output times
		/// against this value on each pass.
		/// </summary>
		public void SignalEndOfInputStream(long eosSampleTimeUs)
		{
			Log("      ********* AudioEncoder.SignalEndOfInputStream eosSampleTimeUs={0}   m_lastEncodedSampleTimeUs={1}", 
			    eosSampleTimeUs, m_lastEncodedSampleTimeUs);
			m_eosSampleTimeUs = eosSampleTimeUs;
		}

		public void DoEncodingLoop_UNUSED() 
		{
			bool rvEos = false;
			var bufferInfo = new AM.MediaCodec.BufferInfo(); 

			long testPresentationTimeUs = 0;
			int framesSubmitted = 0;
			int dummyTimeoutUs = 10000;

			while(!rvEos) 
			{
				int inputBufferIndex = m_encoder.DequeueInputBuffer(-1);
				if (inputBufferIndex >= 0) 
				{
					int dummyChannelCount = 2;
					var dummySamples = new byte[1024 * dummyChannelCount];
					ByteBuffer inputBuffer = m_encoder.GetInputBuffer(inputBufferIndex);
					inputBuffer.Clear();
					inputBuffer.Put(dummySamples);

					m_encoder.QueueInputBuffer(inputBufferIndex, 0, dummySamples.Length, testPresentationTimeUs, 0);
					DrainEncoder(false, bufferInfo, dummyTimeoutUs);
					framesSubmitted++;

					long dummySampleTimeUs = Util.SecsToUs((dummySamples.Length / dummyChannelCount) / (double)m_sampleRate);
					testPresentationTimeUs += dummySampleTimeUs;
				}
			}
		}


		// USED
		public void DoEncodingLoopWithClientSideEnqueue()
		{
			var bufferInfo = new AM.MediaCodec.BufferInfo();
			// Util.SecsToUs(0.1) gives 100000 µs, so a dequeue that finds nothing returns at least
			// ten times a second and the loop rechecks the cut-off and the error state.
			long dummyTimeoutUs = Util.SecsToUs(0.1);

			m_eosSampleTimeUs = -1;
			m_encoder.Start();

			{
				// Blocks here until the cut-off is reached or an error is recorded.
				DrainEncoder(false, bufferInfo, dummyTimeoutUs);
			}

			// The codec is stopped only after the drain returns, so every output buffer the drain
			// writes is still valid.
			m_encoder.Stop();
			Log("@@@@@@@@@@@@@@@@@@@@@@@@@ @@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder.DoEncodingLoopWithClientSideEnqueue EXIT");
		}

		// USED
		public void EnqueueAudioSamplesForEncoding(byte[] audioSamples, long presentationTimeUs)
		{
			// Throws only when Util.Prob() returns true, which happens at most once after each
			// ResetProb.
			if(Util.Prob())
				throw new Exception("AudioEncoder.EnqueueAudioSamplesForEncoding m_encoder.DequeueInputBuffer");

			// A timeout of -1 waits until an input buffer is free, so this call blocks while the
			// codec is full; any negative index is turned into an exception.
			int inputBufferIndex = m_encoder.DequeueInputBuffer(-1);
			if (inputBufferIndex >= 0) 
			{
				if (Util.Prob())
					throw new Exception("AudioEncoder.EnqueueAudioSamplesForEncoding m_encoder.GetInputBuffer");

				ByteBuffer inputBuffer = m_encoder.GetInputBuffer(inputBufferIndex);
				// Clear resets position and limit, so the samples are written from the start of
				// the codec buffer, and the whole array has to fit in it.
				inputBuffer.Clear();
				inputBuffer.Put(audioSamples);
				m_encoder.QueueInputBuffer(inputBufferIndex, 0, audioSamples.Length, presentationTimeUs, 0);
			}
			else 
			{
				throw new Exception(string.Format("EnqueueAudioSamplesForEncoding inputBufferIndex={0}", inputBufferIndex));
			}
		}

		/// <summary>
		/// Pulls encoded buffers until the cut-off or an error, writing each non-empty one to the
		/// muxer. wasEosFlagSet turns true only after the first non-config buffer in this call, so
		/// neither time-based exit fires before real audio has gone out. Example: with a cut-off of
		/// 1000000 µs and the 10 µs threshold, a buffer stamped 999990 µs or later ends the loop.
		/// </summary>
		void DrainEncoder(bool eos, AM.MediaCodec.BufferInfo bufferInfo, long timeoutUs)
		{
			long earlyThresholdUs = 10;
			bool wasEosFlagSet = false;
			int encoderOutputBufferIndex;
			long eosSampleTimeUs;

			while (true) 
			{
				encoderOutputBufferIndex = m_encoder.DequeueOutputBuffer(bufferInfo, timeoutUs /* timeoutUs */);
				if(Util.Prob())
					throw new Exception("AudioEncoder.DrainEncoder m_encoder.DequeueOutputBuffer");

				// Checked after every dequeue so an error recorded by any thread ends this loop;
				// the muxer is still told this track has ended.
				if (m_threadManager.Error != null)
				{
					Log("**************  AudioEncoder.DrainEncoder EXITING m_threadManager.Error != null");
					m_muxer.SignalEndOfInput(m_trackIndex);
					return;
				}

				// Read once per pass so all checks in this pass see the same cut-off, even if
				// SignalEndOfInputStream changes it meanwhile.
				eosSampleTimeUs = m_eosSampleTimeUs;

				if (encoderOutputBufferIndex == (int)AM.MediaCodecInfoState.TryAgainLater) 
				{
					// The codec had nothing ready: finish if the last written time already meets
					// the cut-off, otherwise poll again.
					if (eosSampleTimeUs >= 0 && m_lastEncodedSampleTimeUs >= eosSampleTimeUs - earlyThresholdUs && wasEosFlagSet)
					{
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 1");
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 1");
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 1");
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder all required samples sent to muxer, EXITING");
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ m_lastEncodedSampleTimeUs={0} eosSampleTimeUs={1}", m_lastEncodedSampleTimeUs, eosSampleTimeUs);
						m_muxer.SignalEndOfInput(m_trackIndex);
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 1");
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 1");
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 1");
						break;
					}
					continue;
				}

				if (encoderOutputBufferIndex == (int)AM.MediaCodecInfoState.OutputFormatChanged) 
				{
			        // The muxer needs the codec's real output format before any sample of this
			        // track can be written, so the track is added here.
			        m_outputFormatChangedCount++;
			        if (m_outputFormatChangedCount > 1)
			        	throw new Exception("format changed twice");	
					AM.MediaFormat newFormat = m_encoder.OutputFormat;
					m_trackIndex = m_muxer.AddTrack(MediaType.Audio, newFormat);
					continue;
				}

				if (encoderOutputBufferIndex == (int)AM.MediaCodecInfoState.OutputBuffersChanged) 
				{
					continue;
				}

				if (encoderOutputBufferIndex >= 0) 
				{
					int index = encoderOutputBufferIndex;
					ByteBuffer encoderOutputBuffer = m_encoder.GetOutputBuffer(index);
					if(Util.Prob())
						throw new Exception("AudioEncoder.DrainEncoder m_encoder.GetOutputBuffer");

					if (encoderOutputBuffer == null) 
					{
						throw new Exception("encoderOutputBuffer " + index + " was null");
					}

	                // Codec-config data is not written as a sample; a size of 0 skips the write
	                // below, but the buffer is still released.
	                if ((bufferInfo.Flags & AM.MediaCodecBufferFlags.CodecConfig) != 0) 
	                {
	                    bufferInfo.Size = 0;
	                }

	                Log(
	                		"                                                                                       #### AudioEncoder.Drain received encoded sample time={0} size={1} flags={2}  eosSampleTimeUs={3}", 
	                		bufferInfo.PresentationTimeUs, bufferInfo.Size, bufferInfo.Flags, eosSampleTimeUs);
					
	                if (bufferInfo.Size != 0) 
					{
						// Samples cannot be written before the muxer has started; poll every 100
						// ms until it has, or until an error is recorded.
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

						// Narrows the buffer view to the bytes the codec filled, so the muxer
						// reads exactly Size bytes starting at Offset.
						encoderOutputBuffer.Position(bufferInfo.Offset);
						encoderOutputBuffer.Limit(bufferInfo.Offset + bufferInfo.Size);

						m_lastEncodedSampleTimeUs = bufferInfo.PresentationTimeUs;
						m_muxer.WriteEncodedSample(MediaType.Audio, m_trackIndex, encoderOutputBuffer, bufferInfo);
					}

					// Released in every case, config buffers included, so the codec can reuse it.
					m_encoder.ReleaseOutputBuffer(index, false);

					// A codec-level end of stream is treated as an error here; the loop is meant
					// to end by cut-off time instead.
					if ((bufferInfo.Flags & AM.MediaCodecBufferFlags.EndOfStream) != 0)
					{
						throw new Exception("(bufferInfo.Flags & AM.MediaCodecBufferFlags.EndOfStream) != 0");
					}

					if ((bufferInfo.Flags & AM.MediaCodecBufferFlags.CodecConfig) == 0) 
					{
						wasEosFlagSet = true;
					}

					// Same cut-off test as in the no-output case, but using the time of the buffer
					// just handled.
					if (eosSampleTimeUs >= 0 && bufferInfo.PresentationTimeUs >= eosSampleTimeUs - earlyThresholdUs && wasEosFlagSet) 
					{
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 2");
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 2");
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 2");
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder all required samples sent to muxer, EXITING");
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ sampleTime={0} eosSampleTimeUs={1}", bufferInfo.PresentationTimeUs, eosSampleTimeUs);
						m_muxer.SignalEndOfInput(m_trackIndex);
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 2");
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 2");
						Log("@@@@@@@@@@@@@@@@@@@@@@@@@ AudioEncoder EXIT 2");
						break;
					}
				}
			}
	        	
		}

		#region "IMediaCodecCallbackListener"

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
		#endregion

		//for debugging purposes:
		static void DumpMediaCodecInfo(AM.MediaCodecInfo mediaCodecInfo, string mimeType)
		{
			// Only codecs that list the mime type are queried; GetCapabilitiesForType is asked
			// only for that type.
			if (mediaCodecInfo.GetSupportedTypes().Contains(mimeType))
			{
				AM.MediaCodecInfo.CodecCapabilities cc = mediaCodecInfo.GetCapabilitiesForType(mimeType);
				AM.MediaCodecInfo.CodecProfileLevel[] profileLevels = cc.ProfileLevels;

				AM.MediaCodecInfo.AudioCapabilities audioCapabilities = cc.AudioCapabilities;
				Range bitrate = audioCapabilities.BitrateRange.ToRange();

				AM.MediaCodecInfo.EncoderCapabilities encoderCapabilities = cc.EncoderCapabilities;

				if (encoderCapabilities != null)
				{
					{ bool ignore = encoderCapabilities.IsBitrateModeSupported(AM.BitrateMode.Cbr); }
					{ bool ignore = encoderCapabilities.IsBitrateModeSupported(AM.BitrateMode.Vbr); }
				}
			}
		}

		/// <summary>
		/// Formats with string.Format and writes at error level under the AudioEncoder tag.
		/// </summary>
		public static void Log(string format, params object[] args)
		{
			string s = string.Format(format, args);
			MU.Error("AudioEncoder", s);
		}
	}
}
