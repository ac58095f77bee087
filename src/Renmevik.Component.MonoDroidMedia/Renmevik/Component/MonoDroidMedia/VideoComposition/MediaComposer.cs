/*
 * Combines two source media files into one MPEG-4 file: each source is decoded from its cue-in
 * point, both video frames are drawn onto the video encoder's input surface, both audio streams
 * are summed, and the encoded output is written by a MediaMuxer. Start trims the cue-ins and
 * output duration, derives encoding parameters, then launches a video composition thread, an audio
 * composition thread and a muxing thread; each composition thread starts its own encoding thread
 * once its decoders are ready. Encoded samples come back through WriteEncodedSample, which copies
 * them into the smart queue under m_muxerLock and wakes the muxing thread through
 * m_sampleEnqueuedEvent. DoMuxing drains the queue until it reports everything dequeued, stops the
 * muxer, waits for every worker's exit event and then raises Finished. SetEncodingParameters has
 * to precede Start, and Destroy releases the components without waiting for any thread.
 */
using System;
using System.Threading;
using Android.Media;
using Android.Graphics;
using Android.Views;
using Android.Opengl;
using Java.Nio;
using GL = Android.Opengl.GLES20;


#pragma warning disable 0168 // disable warn var declared but not used

namespace Renmevik.Component.MonoDroidMedia.VideoComposition
{
	using Math = System.Math;
	/// <summary>
	/// Each encoder is constructed with this instance; AddTrack, WriteEncodedSample and
	/// SignalEndOfInput are the muxer-side entry points, and all three serialize on m_muxerLock.
	/// </summary>
	public class MediaComposer: IMediaMuxer
	{
		/// <summary>
		/// Raised once, from the muxing thread, after all worker exit events are set; it carries
		/// the cancel flag and the thread manager's error, which is null when no error was
		/// recorded.
		/// </summary>
		public event MediaComposerFinishedEvent Finished;

		/// <summary>
		/// Exactly two inputs; several places below index 0 and 1 directly, and input 0 is always
		/// drawn before input 1.
		/// </summary>
		private MediaExtractorAndDecoder[] m_mediaExtractorAndDecoders = new MediaExtractorAndDecoder[2];
		/// <summary>
		/// End-of-stream flags per input; the video flags are written only by DoVideoComposition
		/// and the audio flags only by DoAudioComposition.
		/// </summary>
		private MediaDecoderState[]        m_videoDecoderStates = new MediaDecoderState[2];
		private MediaDecoderState[]        m_audioDecoderStates = new MediaDecoderState[2];
		private string[]                   m_sourcePaths = new string[2];
		/// <summary>
		/// Cue-in offsets in microseconds, shifted by Start so that neither is negative.
		/// </summary>
		private long[]                     m_cueInsUs = new long[2];

		private VideoEncoder               m_videoEncoder;
		private AudioEncoder               m_audioEncoder;
		private MediaSampleSmartQueue      m_mediaSampleSmartQueue;

		/// <summary>
		/// Auto-reset wake-up for DoMuxing; WriteEncodedSample sets it, and so does each
		/// composition thread when it ends normally or fails.
		/// </summary>
		private AutoResetEvent             m_sampleEnqueuedEvent = new AutoResetEvent(false);

		private MediaMuxer                 m_muxer;

		private ThreadManager              m_threadManager;

		private string 			   m_outputPath;
		private int    			   m_videoWidth;
		private int    			   m_videoHeight;
		/// <summary>
		/// Key frame spacing in frames; ComputeEncodingParameters converts it to seconds using the
		/// chosen frame rate.
		/// </summary>
		private int    			   m_keyFrameInterval;
		private double 			   m_frameRate;
		private double 			   m_iFrameIntervalSecs;
		private int    			   m_videoKbps;
		private int    			   m_audioSampleRate;
		private int                        m_audioChannelCount;
		private int    			   m_audioKbps;
		private ICanvasRenderer            m_canvasRenderer;
		/// <summary>
		/// Output length after Start's corrections; it ends both composition loops and is the
		/// denominator of Progress.
		/// </summary>
		private long                       m_outputDurationUs;
		/// <summary>
		/// Set to 0.6 s in Start; it is passed to each decoder, and half of it is how far video may
		/// run ahead of audio.
		/// </summary>
		private long                       m_audioBufferDurationUs;

		private Thread                     m_videoCompositionThread;
		private Thread                     m_videoEncodingThread;
		private Thread                     m_audioCompositionThread;
		private Thread                     m_audioEncodingThread;
		private Thread                     m_muxerThread;
		/// <summary>
		/// Each exit event is set once by its own thread, or by a composition thread's catch when
		/// the matching encoding thread was never created, so DoMuxing's WaitAll also completes in
		/// that case.
		/// </summary>
		private AutoResetEvent             m_videoCompositionThreadExitEvent = new AutoResetEvent(false);
		private AutoResetEvent             m_videoEncodingThreadExitEvent = new AutoResetEvent(false);
		private AutoResetEvent             m_audioCompositionThreadExitEvent = new AutoResetEvent(false);
		private AutoResetEvent             m_audioEncodingThreadExitEvent = new AutoResetEvent(false);

		/// <summary>
		/// Created by the video encoder and made current on the video composition thread, the only
		/// thread here that draws to it and swaps it.
		/// </summary>
		private InputSurface m_inputSurface;

		private bool m_isMuxerStarted;

		/// <summary>
		/// Stays -1 until a composition thread ends its stream; it is then set to the final
		/// presentation time just before the encoder is told about end of input, so
		/// WriteEncodedSample can recognize the matching encoded sample.
		/// </summary>
		private long m_lastVideoSampleTimeSentToEncoderUs = -1;
		private long m_lastAudioSampleTimeSentToEncoderUs = -1;

		private object m_muxerLock = new object ();

		/// <summary>
		/// Latest presentation times handed to each encoder; written by the composition threads and
		/// read by the video pacing loop and Progress without a lock.
		/// </summary>
		private long m_videoSampleTimeSentToEncoderUs;

		private long m_audioSampleTimeSentToEncoderUs;

		/// <summary>
		/// Set in WriteEncodedSample when a sample's time matches the recorded final time of its
		/// track.
		/// </summary>
		private bool m_lastEncodedVideoSampleReceived;

		private bool m_lastEncodedAudioSampleReceived;

		/// <summary>
		/// Counts AddTrack calls; the muxer is started on the second one.
		/// </summary>
		private int m_trackAddedCount;

		public MediaComposer()
		{
		}

		/// <summary>
		/// Releases decoders, encoders, the input surface and the muxer in that order; an exception
		/// from the muxer's Release is discarded so Destroy itself does not throw on it.
		/// </summary>
		public void Destroy()
		{
			for (int i = 0; i < m_mediaExtractorAndDecoders.Length; i++) {
				if (m_mediaExtractorAndDecoders[ i ] != null) {
					m_mediaExtractorAndDecoders[ i ].Destroy();
				}
			}
			if (m_videoEncoder != null) {
				m_videoEncoder.Destroy();
				m_videoEncoder = null;
			}
			if (m_audioEncoder != null) {
				m_audioEncoder.Destroy();
				m_audioEncoder = null;
			}
			if (m_inputSurface != null) {
				m_inputSurface.Release();
				m_inputSurface = null;
			}
			if (m_muxer != null) {
				try {
					m_muxer.Release();
				}
				catch (System.Exception e) {
				}
				m_muxer = null;
			}
			m_canvasRenderer = null;
		}
		
		/// <summary>
		/// A width or height of zero makes ComputeEncodingParameters use the largest input's size,
		/// and a key frame interval of zero or less yields a one-second interval; the renderer is
		/// handed to the decoders during Start.
		/// </summary>
		public void SetEncodingParameters 
	(
		int width, 
		int height, 
		int keyFrameInterval, 
		int videoKbps,
		int audioKbps, 
		ICanvasRenderer canvasRenderer)
		{
			m_videoWidth        = width;
			m_videoHeight       = height;
			m_keyFrameInterval  = keyFrameInterval;
			m_videoKbps         = videoKbps;
			m_audioKbps         = audioKbps;
			m_canvasRenderer    = canvasRenderer;
		}

		/// <summary>
		/// Returns false when a source cannot be opened or when the corrected output duration is
		/// not positive; true only means the threads were launched, and completion is reported
		/// through Finished.
		/// </summary>
		public bool Start
	(
		string sourcePath0, 
		long   cueIn0Us,
		string sourcePath1, 
		long   cueIn1Us,
		string outputPath, 
		long outputDurationUs)
		{
			m_threadManager = new ThreadManager();
			m_outputPath    = outputPath;
			m_muxer         = new MediaMuxer(m_outputPath, MuxerOutputType.Mpeg4);
			m_isMuxerStarted = false;
			m_videoEncoder  = new VideoEncoder(this, m_threadManager);
			m_audioEncoder  = new AudioEncoder(this, m_threadManager);
			m_outputDurationUs = outputDurationUs;
			for (int i = 0; i < m_mediaExtractorAndDecoders.Length; i++) {
				m_mediaExtractorAndDecoders[i] = new MediaExtractorAndDecoder(i, m_threadManager);
				m_mediaExtractorAndDecoders[ i ].SetDrawingParameters(m_canvasRenderer);
				m_videoDecoderStates[ i ] = new MediaDecoderState();
				m_audioDecoderStates[ i ] = new MediaDecoderState();
			}
			m_sourcePaths[0] = sourcePath0;
			m_sourcePaths[1] = sourcePath1;
			m_cueInsUs[0] = cueIn0Us;
			m_cueInsUs[1] = cueIn1Us;

			if (!m_mediaExtractorAndDecoders[ 0 ].Create(sourcePath0)) {
				return false;
			}
			if (!m_mediaExtractorAndDecoders[ 1 ].Create(sourcePath1)) {
				return false;
			}

			//  duration
			long duration0Us = m_mediaExtractorAndDecoders[0].VideoDurationUs;
			long duration1Us = m_mediaExtractorAndDecoders[1].VideoDurationUs;

			//  if either of the cueIn's is negative, add the minimum to each clip
			if (cueIn0Us < 0 || cueIn1Us < 0) {
				// Example: cue-ins of -2 s and 3 s give a correction of 2 s, so the cue-ins become
				// 0 and 5 s and the output becomes 2 s shorter, keeping both clips aligned.
				long cueInCorrUs = -Math.Min(cueIn0Us, cueIn1Us);
				if (cueInCorrUs <= 0) {
					try {
						throw new System.Exception("MediaComposer.Start cueInCorrUs <= 0");
					}
					catch (System.Exception e) {}
				}
				m_cueInsUs[ 0 ] += cueInCorrUs;
				m_cueInsUs[ 1 ] += cueInCorrUs;
				m_outputDurationUs -= cueInCorrUs;
				if (m_outputDurationUs <= 0) {
					return false;
				}
			}

			//  set the effective duration (removing PadAmount)
			long padAmountUs = Util.SecsToUs(0);
			long effectiveDr0Us = duration0Us-padAmountUs;
			long effectiveDr1Us = duration1Us-padAmountUs;

			//  clip cueInCorr and outputDuration to effective clip duration (as necessary)
			long cueOut0Us = m_cueInsUs[ 0 ] + m_outputDurationUs;
			long cueOut1Us = m_cueInsUs[ 1 ] + m_outputDurationUs;
			if (cueOut0Us > effectiveDr0Us || cueOut1Us > effectiveDr1Us) {
				// Example: durations 10 s and 8 s, cue-ins 0 and 5 s, output 6 s give cue-outs 6
				// and 11 s and overshoots of -4 and 3 s; the larger, 3 s, is removed from both
				// cue-outs and from the output, leaving 3 s.
				long cueOutOvershootUs = Math.Max(cueOut0Us-effectiveDr0Us, cueOut1Us-effectiveDr1Us);
				cueOut0Us -= cueOutOvershootUs;
				cueOut1Us -= cueOutOvershootUs;
				m_outputDurationUs -= cueOutOvershootUs;
				if (m_outputDurationUs <= 0) {
					return false;
				}
			}

			Util.Log("**************************** MediaComposer START");
			Util.Log("**************************** MediaComposer START");
			Util.Log("**************************** MediaComposer START");
			Util.Log("**************************** MediaComposer START");
			// These lines log the cue-in arguments as passed in, not the corrected values stored
			// in m_cueInsUs.
			Util.Log("Duration0={0}", Util.UsToSecs(duration0Us));
			Util.Log("CueIn0   ={0}", Util.UsToSecs(cueIn0Us));
			Util.Log("CueOut0  ={0} {1}", Util.UsToSecs(cueOut0Us), (cueOut0Us>duration0Us ? "*overshoot*" : ""));
			Util.Log("Duration1={0}", Util.UsToSecs(duration1Us));
			Util.Log("CueIn1   ={0}", Util.UsToSecs(cueIn1Us));
			Util.Log("CueOut1  ={0} {1}", Util.UsToSecs(cueOut1Us), (cueOut1Us>duration1Us ? "*overshoot*" : ""));
			Util.Log("**************************** MediaComposer START");
			Util.Log("**************************** MediaComposer START");
			Util.Log("**************************** MediaComposer START");
			Util.Log("**************************** MediaComposer START");

			long maxVideoAheadUs = Util.SecsToUs(0.5);
			long maxAudioAheadUs = Util.SecsToUs(0.3);
			m_audioBufferDurationUs = Util.SecsToUs(0.6);

		        m_mediaSampleSmartQueue = new MediaSampleSmartQueue(2, maxVideoAheadUs, maxAudioAheadUs);

			
						        // Has to run after both Create calls because it reads each input's
						        // size, frame rate and audio format, and before the threads start
						        // because they use its results.
						        ComputeEncodingParameters();

			// Only three threads start here; the video and audio encoding threads are started
			// later by their composition threads.
			m_videoCompositionThread = new Thread(DoVideoComposition);
			m_videoCompositionThread.Name = "DoVideoComposition";
			m_videoCompositionThread.Start();
			m_audioCompositionThread = new Thread(DoAudioComposition);
			m_audioCompositionThread.Name = "DoAudioComposition";
			m_audioCompositionThread.Start();
			m_muxerThread = new Thread(DoMuxing);
			m_muxerThread.Name = "DoMuxing";
			m_muxerThread.Start();

			return true;
		}


                /// <summary>
                /// Only forwards to the thread manager and does nothing before Start; the loops
                /// poll the cancel flag and then end their streams normally, so Finished is still
                /// raised.
                /// </summary>
                public void Cancel()
                {
		Util.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
		Util.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
		Util.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
		Util.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
		Util.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> MediaComposer.Cancel");
		Util.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
		Util.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
		Util.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
		Util.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
		                if (m_threadManager != null) {
		                        m_threadManager.Cancel();
		                }
                }

                /// <summary>
                /// Fraction of the output timeline already submitted to the video encoder; example:
                /// 3 s submitted of 6 s gives 0.5, values are clamped to 1, and it reads 0 while
                /// the duration is not positive.
                /// </summary>
                public double Progress
                {
                        get
                        {
			if (m_outputDurationUs <= 0) {
				return 0.0;
			}
			double p = (double)m_videoSampleTimeSentToEncoderUs / m_outputDurationUs;
			if (p >= 1.0) {
				p = 1.0;
			}

			return p;
                        }
                }

		/// <summary>
		/// Takes the size of the input with the largest pixel area, the lowest frame rate, and the
		/// highest sample rate and channel count among inputs that have audio; example: 1280x720
		/// and 1920x1080 inputs yield 1920x1080.
		/// </summary>
		private void ComputeEncodingParameters()
		{
		
			long videoArea;
			int  outWidth;
			int  outHeight;

			//  use the dimensions of the greatest area
			videoArea = 0;
			outWidth = outHeight = 0;
			var minFrameRate = double.MaxValue;
			var maxSampleRate = 0;
			var maxChannelCount = 0;
			for (int i = 0; i < m_mediaExtractorAndDecoders.Length; i++) {
				var vw = m_mediaExtractorAndDecoders[i].VideoWidth;
				var vh = m_mediaExtractorAndDecoders[i].VideoHeight;
				// The product is computed as long to avoid int overflow; with equal areas the
				// first input wins because the comparison is strict.
				var area = (long)vw * vh;
				var fr = m_mediaExtractorAndDecoders[i].FrameRate;
				if (area > videoArea) {
					videoArea = area;
					outWidth = vw;
					outHeight = vh;
	
				}
				minFrameRate = Math.Min (minFrameRate, fr);
				if (m_mediaExtractorAndDecoders[i].HasAudio) {
					var sr = m_mediaExtractorAndDecoders[i].AudioSampleRate;
					var cc = m_mediaExtractorAndDecoders[i].AudioChannelCount;
					maxSampleRate = Math.Max(sr, maxSampleRate);
					maxChannelCount = Math.Max(cc, maxChannelCount);
				}
			}

			if (m_videoWidth == 0 || m_videoHeight == 0) {
				m_videoWidth = outWidth;
				m_videoHeight = outHeight;
			}
			m_frameRate = minFrameRate;

			//  compute I Frame interval
			m_iFrameIntervalSecs = 1;
			if (m_keyFrameInterval > 0) {
				// Example: a key frame interval of 30 frames at 25 fps gives 1.2 s.
				m_iFrameIntervalSecs = m_keyFrameInterval/m_frameRate;
			}

			m_audioSampleRate = maxSampleRate;
			m_audioChannelCount = maxChannelCount;
			// A sample rate of zero means no input had audio, so both rate and channel count fall
			// back to 44100 Hz stereo.
			if (m_audioSampleRate == 0) {
				m_audioSampleRate = 44100;
				m_audioChannelCount = 2;
			}
		}


        /// <summary>
        /// Runs the video encoder loop; on an exception it marks the video track's input ended in
        /// the sample queue and records the error, and in every case it sets its exit event.
        /// </summary>
        private void DoVideoEncoding(object parameters)
	         {

		         try {
			         m_videoEncoder.DoEncodingLoopWithInputSurface();
		         }
		         catch (System.Exception e)
		         {
			         Util.Log("????????????????????????? MediaComposer.DoVideoEncoding e={0}", e);
			         SignalEndOfInput(m_videoEncoder.TrackIndex);
			         m_threadManager.HandleError(e);
		         }
			Util.Log("**********************");
			Util.Log("**********************     MediaComposer.DoVideoEncoding exiting");
			Util.Log("**********************");

		         m_videoEncodingThreadExitEvent.Set();
	         }
	
	         /// <summary>
	         /// Composes one output frame per iteration in lockstep with the decoder threads: wait
	         /// for each active input's ready event, draw the inputs, submit the frame, then give
	         /// each decoder its next position or tell it to finish.
	         /// </summary>
	         private void DoVideoComposition(object parameters)
	         {
		         bool encodingThreadStarted = false;
		         int startedDecoderCount = 0;
		         try {
			         // The surface is created and made current here because drawing and
			         // SwapBuffers happen on this thread.
			         m_inputSurface = m_videoEncoder.Create(
									m_videoWidth, 
									m_videoHeight, 
									(float)m_frameRate, 
									(float)m_iFrameIntervalSecs, 
							    		m_videoKbps);
										         
		         	m_inputSurface.MakeCurrent();

				//  start decoding threads
				for (int i = 0; i < m_mediaExtractorAndDecoders.Length; i++) {
					// Each decoder gets its cue-in and cue-out; startedDecoderCount records how
					// many Start calls completed so the catch block knows which decoders still
					// need SignalNotStarted.
					m_mediaExtractorAndDecoders[ i ].Start(i, m_cueInsUs[i], m_cueInsUs[i]+m_outputDurationUs, m_audioBufferDurationUs, m_audioSampleRate, m_audioChannelCount);
					startedDecoderCount = i + 1;
				}
				//  wait until decoding threads are ready
				for (int i = 0; i < m_mediaExtractorAndDecoders.Length; i++) {
					// The encoding thread is started only after both decoders report their video
					// thread ready.
					m_mediaExtractorAndDecoders[ i ].WaitForVideoDecodingThreadReady();
				}

				//  start encoding thread
				m_videoEncodingThread = new Thread(DoVideoEncoding);
				m_videoEncodingThread.Name = "DoVideoEncoding";
				m_videoEncodingThread.Start();
				encodingThreadStarted = true;


				double outputTimeSecs = 0;
				// Example: at 25 fps the frame period is 0.04 s, encoderTimeUs is 40000 and
				// decoderOffsetUs is -20000, so each requested input position is half a period
				// earlier than its nominal time.
				double encoderTimeSecs = 1.0 / (double) m_frameRate;
	
				long encoderTimeUs = Util.SecsToUs(encoderTimeSecs);
				long decoderOffsetUs = Util.SecsToUs(-encoderTimeSecs*0.5);

				//  loop
                             	for (;;) {

			         	bool cancelRequested = m_threadManager.IsCancelRequested();
			         	if (cancelRequested) {
				         	Util.Log("**************  VideoComposer.DoVideoComposition CANCEL REQUEST DETECTED");
			         	}

                                 	bool[] eos = {
                                         	m_videoDecoderStates[ 0 ].IsEndOfStream, 
                                         	m_videoDecoderStates[ 1 ].IsEndOfStream
                                 	};

				        //  wait till all extractor and decoder threads are done reading samples
				        int  waitHandleCount = (eos[0] ? 0: 1) + (eos[1] ? 0: 1);
				        var waitHandles = new WaitHandle[waitHandleCount];
					int  waitHandleIndex = 0;
			         	if (!eos[ 0 ]) {
				        	waitHandles[waitHandleIndex++] = m_mediaExtractorAndDecoders[0].VideoSampleReadySyncEvent;
			         	}
			         	if (!eos[ 1 ]) {
				        	waitHandles[waitHandleIndex++] = m_mediaExtractorAndDecoders[1].VideoSampleReadySyncEvent;
					}

				        WaitHandle.WaitAll(waitHandles);

					//  exit if any error has occurred
					bool errorOccured = false;

					//  for each input
					for (int i = 0; i < m_mediaExtractorAndDecoders.Length; i++) {

						//  if not done
						if (!m_videoDecoderStates[i].IsEndOfStream) {

								// The state is refreshed before drawing, so an input that has just
								// reached its end is still drawn for this frame.
								m_videoDecoderStates[ i ].IsEndOfStream = m_mediaExtractorAndDecoders[ i ].HasReadToEndOfVideoStream();



									if (!m_mediaExtractorAndDecoders[i].HasErrorOccured()) {
										// Input 0 is always drawn first and is the only one given
										// isFirst = true.
										bool isFirst = (i == 0);
										
										//  render   
										m_mediaExtractorAndDecoders[ i ].Draw(isFirst);
									}
									else {
										errorOccured = true;
									}

						}
					}   // for inputIndex

					long outputTimeUs = Util.SecsToUs(outputTimeSecs);
					m_videoSampleTimeSentToEncoderUs = outputTimeUs;
					// The surface takes its presentation time in nanoseconds, hence the factor of
					// 1000.
					m_inputSurface.SetPresentationTime(outputTimeUs * 1000);
					m_inputSurface.SwapBuffers();

					Util.Log("                                                                                       **** Enqueue Video to encoder {0} {1}", outputTimeUs, Util.UsToSecs(outputTimeUs));

					// Frame k gets time k divided by the frame rate, accumulated in seconds and
					// converted to microseconds each frame.
					outputTimeSecs += encoderTimeSecs;

					bool areAllInputsAtEOS = false;
					long nextOutputTimeUs = Util.SecsToUs(outputTimeSecs);
					// Example: a 6 s output at 25 fps stops after the frame at 5.96 s, because the
					// next time, 6.0 s, reaches the duration; that is 150 frames.
					if (nextOutputTimeUs >= m_outputDurationUs) {
						areAllInputsAtEOS = true;
					}
					if (cancelRequested || errorOccured) {
						areAllInputsAtEOS = true;
					}

			
					//  set next video position (based on outputSampleTime)
					//  and remember when all inputs are at EOS
					bool outputResult = true;
					// Every decoder is either told its video is finished or given the next
					// position, and is then signalled that this frame's composition is done.
					for (int i = 0; i < m_mediaExtractorAndDecoders.Length; i++) {
						long vp = m_cueInsUs[i] + nextOutputTimeUs;


						if (areAllInputsAtEOS || m_videoDecoderStates[ i ].IsEndOfStream) {
							m_mediaExtractorAndDecoders[ i ].SetVideoFinished();
						}
						else {
							m_mediaExtractorAndDecoders[ i ].SetPosition(vp + decoderOffsetUs);
						}
						m_mediaExtractorAndDecoders[i].SignalVideoCompositionDone();

						if (!m_videoDecoderStates[i].IsEndOfStream) { 
							outputResult = false;
						}
					}  

					// Ending wakes the muxer and records the final frame time before signalling
					// the encoder, which is the time WriteEncodedSample later compares against.
					if (outputResult || areAllInputsAtEOS) {
						Util.Log("VideoComposer signaling input EOS to encoder");
						m_sampleEnqueuedEvent.Set();
						m_lastVideoSampleTimeSentToEncoderUs = outputTimeUs;
	                         		m_videoEncoder.SignalEndOfInputStream(outputTimeUs);
						break;
					}


					//  compute how far we want to tell the encoder it can get ahead of the audio encoding
					long overshootUs = m_audioBufferDurationUs/2;

					//  we don't want to run too far beyond audio. Otherwise we aren't under control
					//  by the data rate of audio samples and audio and video will run away from each other
					while (m_videoSampleTimeSentToEncoderUs >= m_audioSampleTimeSentToEncoderUs+overshootUs
							&& 
					       m_lastAudioSampleTimeSentToEncoderUs < 0
					       &&
					       m_threadManager.Error == null) {
						Util.Log("*************** -----------------------------------** VideoComposer.DoVideoComposition waiting for AudioComposition thread to catch up. video={0} audio={1}", m_videoSampleTimeSentToEncoderUs, m_audioSampleTimeSentToEncoderUs);
						Thread.Sleep(100);
					}
				}


		         }
		         catch (System.Exception e)
		         {
			         // On failure every decoder is marked finished and released from waiting, the
			         // video track is ended in the queue, the error is recorded and the muxer is
			         // woken.
			         Util.Log("????????????????????????? MediaComposer.DoVideoComposition e={0}", e);
			         for (int i = 0; i < m_mediaExtractorAndDecoders.Length; i++) {
				         m_mediaExtractorAndDecoders[ i ].SetVideoFinished();
				         m_mediaExtractorAndDecoders[ i ].SignalVideoCompositionDone();
			         }
			         SignalEndOfInput(m_videoEncoder.TrackIndex);
			         m_threadManager.HandleError(e);
				 m_sampleEnqueuedEvent.Set();
				 if (!encodingThreadStarted) {
					 m_videoEncodingThreadExitEvent.Set();
				 }
				 // A decoder whose Start did not complete has no threads to signal for it.
				 for (int i = startedDecoderCount; i < m_mediaExtractorAndDecoders.Length; i++) {
					 m_mediaExtractorAndDecoders[ i ].SignalNotStarted();
				 }
		         }
			Util.Log("**********************");
			Util.Log("**********************     MediaComposer.DoVideoComposition exiting");
			Util.Log("**********************");
		         m_videoCompositionThreadExitEvent.Set();
	         }





	
	         /// <summary>
	         /// Same pattern as DoVideoEncoding but for the audio encoder, whose input is enqueued
	         /// by DoAudioComposition.
	         /// </summary>
	         private void DoAudioEncoding(object parameters)
	         {
		         try {
					m_audioEncoder.DoEncodingLoopWithClientSideEnqueue();
		         }
		         catch (System.Exception e)
		         {
			         Util.Log("????????????????????????? MediaComposer.DoAudioEncoding e={0}", e);
			         SignalEndOfInput(m_audioEncoder.TrackIndex);
			         m_threadManager.HandleError(e);
		         }
			Util.Log("**********************");
			Util.Log("**********************     MediaComposer.DoAudioEncoding exiting");
			Util.Log("**********************");

		         m_audioEncodingThreadExitEvent.Set();
	         }


	
	
	         /// <summary>
	         /// Mixes blocks of 1024 sample frames from the inputs that have audio by adding their
	         /// 16-bit samples, clamping, and enqueuing each block with its presentation time.
	         /// </summary>
	         private void DoAudioComposition(object parameters)
	         {
		         bool encodingThreadStarted = false;
		         try {

		         	m_audioEncoder.Create(m_audioSampleRate, 
				         	      m_audioChannelCount,  
						      m_audioKbps);

				//  wait until decoding threads are ready
				for (int i = 0; i < m_mediaExtractorAndDecoders.Length; i++) {
					// Inputs without audio are not waited on.
					if (m_mediaExtractorAndDecoders[ i ].HasAudio) {
						m_mediaExtractorAndDecoders[ i ].WaitForAudioDecodingThreadReady();
					}
				}

				//  start encoding thread
				m_audioEncodingThread = new Thread(DoAudioEncoding);
				m_audioEncodingThread.Name = "DoAudioEncoding";
				m_audioEncodingThread.Start();
				encodingThreadStarted = true;



				int outputSampleCount = 1024;
				double outputTimeSecs = 0;
				// Example: at 44100 Hz one block lasts 1024/44100, about 0.02322 s or 23220 us.
				double encoderTimeSecs = (double) outputSampleCount / (double) m_audioSampleRate;

				//  buffers for reading audio samples from extractor/decoder
				var inputByteSize = outputSampleCount * 2 * m_audioChannelCount;
				byte[][] readBuffers = new byte[ m_mediaExtractorAndDecoders.Length ][];
				// Sums are kept in int so two 16-bit samples can be added without overflow before
				// clamping.
				var intSampleArray = new int[outputSampleCount*m_audioChannelCount];
			         for (int i = 0; i < m_mediaExtractorAndDecoders.Length; i++) {
					readBuffers[ i ] = new byte[ inputByteSize ];
			         }

				//  buffer for mixing audio samples
				var mixBuffer = new byte[inputByteSize];
				
				// Because this is positive, every read goes through TryReadAudioSamples, and a
				// false result aborts composition through the catch block.
				int sampleDuration = 10;

				long audioPresentationTimeUs;
				bool areAllAtEos;
				bool isAllInputDone;

				//  loop
                             	do {

					bool cancelRequested = m_threadManager.IsCancelRequested();
					if (cancelRequested) {
						Util.Log("**************  VideoComposer.DoAudioComposition CANCEL REQUEST DETECTED");
					}

					// Cleared for every block, so inputs without audio or already at end of stream
					// contribute silence.
					for (var i = 0; i < intSampleArray.Length; i++) {
						intSampleArray[i] = 0;
					}
		
					//  read samples from input(s) 
					ByteOrder byteOrder = ByteOrder.NativeOrder ();

					Util.Log("************************* AUDIO COMPOSITION audioOutputTimeSecs={0}", outputTimeSecs);

					bool anyInputDecodeError = false;
					for (int inputIndex = 0; inputIndex < m_mediaExtractorAndDecoders.Length; inputIndex++) {
						if (m_mediaExtractorAndDecoders[inputIndex].HasAudio 
						    && !m_audioDecoderStates[inputIndex].IsEndOfStream) {

							bool isInputEos = false;
							bool isInputDecodeError = false;
							var readBuffer = readBuffers[inputIndex];

							if (sampleDuration > 0) {
								if (!m_mediaExtractorAndDecoders[inputIndex].TryReadAudioSamples (readBuffer, inputByteSize, 
										sampleDuration, 
										out isInputEos,
										out isInputDecodeError)) {
									throw new System.Exception ("VideoComposer.DoAudioComposition: TryReadAudioSamples failed");
								}
							} else {
								m_mediaExtractorAndDecoders[inputIndex].ReadAudioSamples(readBuffer, inputByteSize, out isInputEos);
							}
							if (isInputDecodeError) {
								anyInputDecodeError = true;
							}
							// Once an input reports end of stream it is skipped for the rest of
							// the loop.
							m_audioDecoderStates[inputIndex].IsEndOfStream = isInputEos;

							//  convert to int array and add to mix buffer
							var readBufferAsShortArray = ByteBuffer.Wrap(readBuffer).Order(byteOrder).AsShortBuffer();
							readBufferAsShortArray.Rewind();
							for (int i = 0; i < inputByteSize/2; i++) {
								var s = readBufferAsShortArray.Get (i);
								intSampleArray[i] += s;
							}
						}
					}
				   
						// Example: 30000 + 10000 = 40000 is clamped to 32767; the result is then
						// split into low and high bytes in native order.
						for (var i = 0; i < intSampleArray.Length; i++) {
							int val = intSampleArray[i];
							if (val < short.MinValue) {
								val = short.MinValue;
							}
							else if (val > short.MaxValue) {
								val = short.MaxValue;
							}
							int low = val & 0xff;
							int high = (val >> 8) & 0xff;
							if (byteOrder == ByteOrder.LittleEndian) {
								mixBuffer [i*2] = (byte)low;
								mixBuffer [i*2+1] = (byte)high;
							}
							else {
								mixBuffer [i*2] = (byte)high;
								mixBuffer [i*2+1] = (byte)low;
							}
						}
			                  			
			
					//  write to output
					audioPresentationTimeUs = Util.SecsToUs(outputTimeSecs);
					// Read by the video pacing loop to decide whether video is too far ahead.
					m_audioSampleTimeSentToEncoderUs = audioPresentationTimeUs;
			
					Util.Log("                                                                                       **-- Enqueue Audio to encoder {0} {1}", audioPresentationTimeUs, Util.UsToSecs(audioPresentationTimeUs));

					m_audioEncoder.EnqueueAudioSamplesForEncoding(mixBuffer, audioPresentationTimeUs);		          	
			
					outputTimeSecs += encoderTimeSecs;

		                	//  Determine if all inputs are at EOS
					areAllAtEos = false;
					long nextTimeUs = Util.SecsToUs(outputTimeSecs);
					// Same stopping rule as the video loop: stop once the next block time reaches
					// the output duration.
					if (nextTimeUs >= m_outputDurationUs) {
						areAllAtEos = true;
					}

					if (cancelRequested || anyInputDecodeError) {
						areAllAtEos = true;
					}

					//  Set position of all inputs
					isAllInputDone = true;
					for (int i = 0; i < m_mediaExtractorAndDecoders.Length; i++) {
				
						//  next audio position is under control of the audio extraction thread (based on renderer timing)
						if (areAllAtEos) {
							m_mediaExtractorAndDecoders[ i ].SetAudioFinished();
						}
						//  remember when all inputs are at EOS
						if (!m_audioDecoderStates[i].IsEndOfStream) { 
							isAllInputDone = false;
						}
					}  


					//  If not all inputs are at EOS, then continue looping
		         	} while (!(isAllInputDone || areAllAtEos));
					// Mirrors the video end: wake the muxer, record the last block time, then
					// signal end of input to the encoder.
					Util.Log("AudioComposer signaling input EOS to encoder");
					m_sampleEnqueuedEvent.Set();
					m_lastAudioSampleTimeSentToEncoderUs = audioPresentationTimeUs;
	               			m_audioEncoder.SignalEndOfInputStream(audioPresentationTimeUs);

		         		
		         }
		         catch (System.Exception e)
		         {
			         // On failure every decoder's audio is marked finished, the audio track is
			         // ended in the queue, the error is recorded and the muxer is woken.
			         Util.Log("????????????????????????? DoAudioComposition e={0}", e);
			         for (int i = 0; i < m_mediaExtractorAndDecoders.Length; i++) {
				         m_mediaExtractorAndDecoders[ i ].SetAudioFinished();
			         }
			         SignalEndOfInput(m_audioEncoder.TrackIndex);
				 m_threadManager.HandleError(e);
				 m_sampleEnqueuedEvent.Set();
				 if (!encodingThreadStarted) {
					 m_audioEncodingThreadExitEvent.Set();
				 }
		         }
			Util.Log("**********************");
			Util.Log("**********************     MediaComposer.DoAudioComposition exiting");
			Util.Log("**********************");
		         m_audioCompositionThreadExitEvent.Set();
	         }


	         /// <summary>
	         /// Waits without timeout for the first sample signal, then drains the queue until it
	         /// reports everything dequeued, stops the muxer, waits for every worker and raises
	         /// Finished.
	         /// </summary>
	         private void DoMuxing(object parameters)
	         {
		         try {

		                for (;;) {


					//  wait for samples
		                        m_sampleEnqueuedEvent.WaitOne(-1);

		                	for (;;) {
			                	MediaSample sample = null;
			                	// Samples are written in whatever order the smart queue releases
			                	// them.
			                	while ((sample = m_mediaSampleSmartQueue.DequeueMediaSample()) != null) {
				                	m_muxer.WriteSampleData(sample.TrackIndex, sample.Buffer, sample.BufferInfo);
			                	}
			                	if (m_mediaSampleSmartQueue.IsAllDequeued) {
				                	break;
			                	}
						const int POLLING_PERIOD_MS = 40;
                                		// The 40 ms timeout guarantees another drain pass even
                                		// without a new signal.
                                		m_sampleEnqueuedEvent.WaitOne(POLLING_PERIOD_MS);

		                	}
					m_muxer.Stop();
					break;
		                }
		         }
		         catch (System.Exception e) {
			         Util.Log("????????????????????????? MediaComposer.DoMuxing e={0}", e);
				m_threadManager.HandleError(e);
		         }


			if (m_threadManager.Error != null) {
				Util.Log("**********************     MediaComposer.DoMuxing exiting ERRORTHREAD={0} ERROR={1}", m_threadManager.ErrorThreadName, m_threadManager.Error);
			}
			else if (m_threadManager.IsCancelRequested()) {
				Util.Log("**********************     MediaComposer.DoMuxing exiting, CANCELLED BY USER");
			}
			else {
				Util.Log("**********************     MediaComposer.DoMuxing exiting, SUCCESSFULLY FINISHED WRITING");
			}
			Util.Log("**********************     MediaComposer.DoMuxing exiting, waiting for other threads to terminate");
			// Besides the four composition and encoding threads, both decoders' extraction threads
			// must signal exit before Finished is raised.
			WaitHandle.WaitAll(new WaitHandle[]  { 
				m_videoCompositionThreadExitEvent, 
				m_videoEncodingThreadExitEvent,
				m_audioCompositionThreadExitEvent, 
				m_audioEncodingThreadExitEvent,
				m_mediaExtractorAndDecoders[ 0 ].ExtractionThreadExitEvent,
				m_mediaExtractorAndDecoders[ 1 ].ExtractionThreadExitEvent
			});

			if (Finished != null) {
				Finished(this, m_threadManager.IsCancelRequested(), m_threadManager.Error);
			}
			Util.Log("**********************");
			Util.Log("**********************     MediaComposer.DoMuxing exiting");
			Util.Log("**********************");
	         }



		/// <summary>
		/// Called by each encoder; the muxer is started when the second track is added, so the
		/// output expects exactly one video and one audio track, and the audio encoder is always
		/// created because a default sample rate is used when no input has audio.
		/// </summary>
		public int AddTrack(MediaType mediaType, MediaFormat format)
		{
			lock (m_muxerLock) {
				var trackIndex = 	m_muxer.AddTrack (format);
				m_trackAddedCount += 1;
				if (m_trackAddedCount == 2) {
					m_isMuxerStarted = true;
					m_muxer.Start ();
				}
				return trackIndex;
			}
		}

		/// <summary>
		/// Copies bufferInfo.Size bytes from the start of the encoder's buffer into a newly
		/// allocated ByteBuffer and copies the BufferInfo, so the queued sample shares neither
		/// object with the encoder.
		/// </summary>
		public void WriteEncodedSample(MediaType mediaType, int trackIndex, Java.Nio.ByteBuffer outputBuffer, MediaCodec.BufferInfo bufferInfo)
		{
			lock (m_muxerLock) {
				long sampleTimeUs = bufferInfo.PresentationTimeUs;

				Java.Nio.ByteBuffer workCopy = outputBuffer.Duplicate ();
				workCopy.Rewind ();
				byte[] withOffset = new byte[bufferInfo.Size];
				workCopy.Get (withOffset);
				var copyOut = Java.Nio.ByteBuffer.Allocate (bufferInfo.Size);
				copyOut.Put (withOffset);
				copyOut.Rewind ();

				var bufferInfoCopy = new MediaCodec.BufferInfo ();
				bufferInfoCopy.Set (bufferInfo.Offset, bufferInfo.Size, bufferInfo.PresentationTimeUs, bufferInfo.Flags);
				MediaSample sample = new MediaSample (mediaType, trackIndex, bufferInfoCopy, copyOut);



				var bufferInfoFlags = bufferInfoCopy.Flags;
				// A buffer flagged end of stream is rejected with an exception instead of being
				// queued.
				if ((bufferInfoFlags & MediaCodecBufferFlags.EndOfStream) != 0) {
					throw new System.Exception ("Mediacomposer.WriteEncodedSample: bufferInfoCopy.Flags & Android.Media.MediaCodecBufferFlags.EndOfStream");
				}
				bufferInfoCopy.Flags &= ~MediaCodecBufferFlags.EndOfStream;


				bool isLastSample = false;
				var lastVideoSampleTimeSentToEncoderUs = m_lastVideoSampleTimeSentToEncoderUs;
				var lastAudioSampleTimeSentToEncoderUs = m_lastAudioSampleTimeSentToEncoderUs;
				long earlyThresholdUs = 10;
				// Example: after video ends at 5960000 us, an encoded video sample at 5960000
				// differs by 0 < 10 and is marked last; before a track ends its recorded time is
				// -1 and no sample matches.
				if (mediaType == MediaType.Video && lastVideoSampleTimeSentToEncoderUs >= 0 && Math.Abs(sampleTimeUs-lastVideoSampleTimeSentToEncoderUs) < earlyThresholdUs) {
					Util.Log("@@@@@@@@@@@@@@@@@@@@@@@ MediaComposer.WriteEncodedSample: m_lastEncodedVideoSampleReceived = true lastVideoSampleTimeSentToEncoderUs={0}", lastVideoSampleTimeSentToEncoderUs);
					isLastSample = true;
					m_lastEncodedVideoSampleReceived = true;
				}
				else if (mediaType == MediaType.Audio && lastAudioSampleTimeSentToEncoderUs >= 0 && Math.Abs(sampleTimeUs-lastAudioSampleTimeSentToEncoderUs) < earlyThresholdUs) {
					Util.Log("@@@@@@@@@@@@@@@@@@@@@@@ MediaComposer.WriteEncodedSample: m_lastEncodedAudioSampleReceived = true lastAudioSampleTimeSentToEncoderUs={0}", lastAudioSampleTimeSentToEncoderUs);
					isLastSample = true;
					m_lastEncodedAudioSampleReceived = true; 
				}
				if (isLastSample) {
					Util.Log("@@@@@@@@@@@@@@@@@@@@@@@ MediaComposer.WriteEncodedSample");
					Util.Log("@@@@@@@@@@@@@@@@@@@@@@@ MediaComposer.WriteEncodedSample");
					Util.Log("@@@@@@@@@@@@@@@@@@@@@@@ MediaComposer.WriteEncodedSample");
					Util.Log("@@@@@@@@@@@@@@@@@@@@@@@ MediaComposer.WriteEncodedSample");
					Util.Log("@@@@@@@@@@@@@@@@@@@@@@@ MediaComposer.WriteEncodedSample: isLastSample for {0} sammpleTime={1}", mediaType, sample.SampleTimeUs);
					Util.Log("@@@@@@@@@@@@@@@@@@@@@@@ MediaComposer.WriteEncodedSample");
					Util.Log("@@@@@@@@@@@@@@@@@@@@@@@ MediaComposer.WriteEncodedSample");
					Util.Log("@@@@@@@@@@@@@@@@@@@@@@@ MediaComposer.WriteEncodedSample");
				}

				Util.Log("@@@@@ MediaComposer.WriteEncodedSample: Enqueue {0} sample to SmartQueue. sampleTime={1} ", mediaType, sample.SampleTimeUs);
				// Enqueued under the same lock as SignalEndOfInput, so end markers and samples
				// reach the queue one at a time.
				m_mediaSampleSmartQueue.EnqueueMediaSample(sample, isLastSample);
			


				m_sampleEnqueuedEvent.Set();
			}
		}

		/**
	         * Called when an encoder produces its last output sample.  We need to wait until
	         * the other track finishes before we signal the muxer that we're done.
	         */
	         public void SignalEndOfInput(int trackIndex)
	         {
			// Shares m_muxerLock with WriteEncodedSample, so the end marker is queued after any
			// sample enqueued before the lock was taken.
			lock (m_muxerLock) {
				m_mediaSampleSmartQueue.SignalEndOfInput(trackIndex);
			}
	         }

		/// <summary>
		/// Becomes true on the second AddTrack and is reset only by Start.
		/// </summary>
		public bool IsMuxerStarted 
		{
			get { return m_isMuxerStarted; }
		}
	}
}
