/*
 * Records the frames drawn through DrawFrame into an MP4 file, optionally with microphone audio.
 * StartRecord creates a MediaMuxer, a video encoder fed through an input Surface, an audio encoder
 * and a sample queue, then starts worker threads for video encoding, microphone capture into a
 * circular buffer, audio encoding that pulls from that buffer through QueueInputAudioSamples, and
 * muxing. DrawFrame renders each frame into the encoder's window surface with timestamps that
 * leave out paused time, and it also ends the video stream on Stopping. Encoded output comes back
 * through AddTrack and WriteEncodedSample into the queue, which DoMuxing drains into the muxer.
 * DoMuxing then waits for the other threads, fills the output media properties and reports
 * RecordingStopped and the return to Idle on the dispatcher. The threads coordinate through
 * m_state, several flags and AutoResetEvents that are reset at each start.
 */
using System;
using System.IO;
using System.Threading;

using Renmevik.Math;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.Library.Base;

using AndroidX.Lifecycle;

using Android.Opengl;
using Android.Media;
using Android.OS;
using Android.Views;

using Java.Nio;
using Renmevik.Component.MonoDroidMedia.VideoComposition;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	///
	/// This class is used to record the GLX surface into a MP4 file
	///
#pragma warning disable 67		// The event 'event' is never used warning.
	class ScreenRecorder : DisposableObject, ILifecycleCallback, IVideoRecorder, IMediaMuxer, IAudioEncoderInputCallback, IFrameRenderer
	{
		// some stuff we always need
		private string m_tempDirectoryName = "ScreenRecording";
		
		/// <summary>
		/// Set on each start and on the retry give-up path; DoMuxing reads it again to find the
		/// destination descriptor that receives the output properties.
		/// </summary>
		private IRecordingDocument m_recordingDocument;
		
		/// <summary>
		/// Only its first output node is used, both for the encoding profile and as the key into
		/// the recording document's destination map.
		/// </summary>
		private ICaptureDocument m_captureDocument;

		/// <summary>
		/// Created on first read of MasterClock and kept afterwards.
		/// </summary>
		private IClock m_masterClock;

		/// <summary>
		/// Written by SetState from the dispatcher, the worker threads and DrawFrame; the audio
		/// loop and DrawFrame copy it once per pass, so every check in that pass sees the same
		/// state.
		/// </summary>
		private RecorderState m_state = RecorderState.Idle;
		
		/// <summary>
		/// Local path of the destination file; any existing file there is deleted before the muxer
		/// opens it.
		/// </summary>
		private string m_recordingPath;
		
		/// <summary>
		/// Encoded frame size, swapped from the profile's size when the orientation provider
		/// reports a non-zero orientation.
		/// </summary>
		private int m_videoWidth;
		
		private int m_videoHeight;

		/// <summary>
		/// Key frame interval in frames, divided by the encoder frame rate to get
		/// m_iFrameIntervalSecs.
		/// </summary>
		private int m_keyFrameInterval;

		/// <summary>
		/// Frame rate asked for by the profile, before it is fitted to the base frame rate.
		/// </summary>
		private double m_desiredEncodingFrameRate;

		/// <summary>
		/// Rate of the drawing loop, given by SetBaseFramerate; zero means the desired rate is used
		/// unchanged.
		/// </summary>
		private double m_baseFramerate = 0;

		/// <summary>
		/// Rate given to the video encoder, used for the segment length in DrawFrame and reported
		/// as the output frame rate.
		/// </summary>
		private double m_encoderFrameRate;

		private double m_iFrameIntervalSecs;

		private int m_videoKbps;
		
		/// <summary>
		/// Set to the rate that AudioRecord actually reports; dividing the queued sample count by
		/// it gives each audio timestamp.
		/// </summary>
		private int m_audioSampleRate;

		private int m_audioChannelCount;

		/// <summary>
		/// Bytes per sample frame: channel count times 2 for 16-bit PCM, else times 1, so stereo
		/// 16-bit gives 4.
		/// </summary>
		private int m_bytesPerAudioSample;

		private int m_audioKbps;

		/// <summary>
		/// Changed only through EnableRecording; StartRecordPrivate keeps retrying until it is
		/// true.
		/// </summary>
		private bool m_isRecordingEnabled;

		// EGL stuff owned and managed outside of the class (shared between different objects)
		private IOrientationProvider m_orientationProvider;
		/// <summary>
		/// Not owned; SetEglCore releases the window surface built on a previous core.
		/// </summary>
		private EglCore m_eglCore;
		/// <summary>
		/// Built by DrawFrame on the first recording frame and released by DrawFrame after the
		/// video encoding thread has finished, so it is created and released on the thread that
		/// calls DrawFrame.
		/// </summary>
		private WindowSurface m_videoEncoderInputWindowSurface;

		/// <summary>
		/// Surface returned by VideoEncoder.Create; DrawFrame wraps it in the window surface, and
		/// DoVideoEncoding clears it on exit.
		/// </summary>
		private Surface m_videoEncoderInputSurface;

		private bool m_videoEncoderInputSurfaceCreated = false;
		
		/// <summary>
		/// Viewport and drawing target sized to the video; set to Rect2.Invalid() once muxing ends.
		/// </summary>
		private Rect2 m_surfaceRect;

		private VideoEncoder m_videoEncoder;
		private AudioEncoder m_audioEncoder;
		/// <summary>
		/// Sits between WriteEncodedSample, called under m_muxerLock, and the muxing thread that
		/// dequeues from it.
		/// </summary>
		private MediaSampleSmartQueue m_mediaSampleSmartQueue;

		private MediaMuxer m_muxer;
		/// <summary>
		/// Set when the last expected track has been added and the muxer has been started.
		/// </summary>
		private bool m_isMuxerStarted;

		/// <summary>
		/// Holds the first error raised on a worker thread; the audio and muxing loops poll its
		/// Error to stop early.
		/// </summary>
		private ThreadManager m_threadManager;

		/// <summary>
		/// Timestamp of the last frame DrawFrame sent; it becomes the video end-of-stream time when
		/// stopping.
		/// </summary>
		private long m_videoSampleTimeSentToEncoderUs;

		private long m_audioSampleTimeSentToEncoderUs;

		/// <summary>
		/// Timestamp of the buffer most recently written to the circular buffer.
		/// </summary>
		private long m_audioSampleTimeSentToCircularBufferUs;

		/// <summary>
		/// Stays -1 until the end of input is signalled for the track; WriteEncodedSample then
		/// compares encoded times with it to find the last sample.
		/// </summary>
		private long m_lastVideoSampleTimeSentToEncoderUs = -1;

		private long m_lastAudioSampleTimeSentToEncoderUs = -1;

		/// <summary>
		/// Set by WriteEncodedSample when the matching last sample of each track arrives.
		/// </summary>
		private bool m_lastEncodedVideoSampleReceived;
		private bool m_lastEncodedAudioSampleReceived;

		private Thread m_videoEncodingThread;
		private Thread m_audioRecordingThread;
		private Thread m_audioEncodingThread;
		private Thread m_muxerThread;

		private LifecycleObserver m_lifecycleObserver;
		/// <summary>
		/// Set when the app goes to the background during a recording or a pause; OnResume then
		/// stops the recording.
		/// </summary>
		private bool m_wasRecordingBeforeSentToBackground;

		// must be static
		private static int[] mSampleRates = new int[] { 44100, 22050, 11025, 8000 };
		/// <summary>
		/// Chooses how WriteEncodedSample wraps encoder output: a pooled MediaSample over a
		/// duplicate view of the codec buffer, or a new sample with copied data and BufferInfo.
		/// DoMuxing returns pooled samples after writing them.
		/// </summary>
		private bool UseMediaSamplePool = true;
		/// <summary>
		/// One pool per media type, emptied at the end of DoMuxing.
		/// </summary>
		private ObjectPool<MediaSample> m_videoSamplePool = new ObjectPool<MediaSample>();
		private ObjectPool<MediaSample> m_audioSamplePool = new ObjectPool<MediaSample>();

		private int cc = 0;



		/// <summary>
		/// Adding this object to the static frame renderer pool is what gets DrawFrame called; it
		/// stays registered until disposal. Microphone audio is on by default.
		/// </summary>
		public ScreenRecorder(ICaptureDocument captureDocument)
		{
			m_captureDocument = captureDocument;
			m_threadManager = new ThreadManager();

			m_lifecycleObserver = new LifecycleObserver(this);
			// The render thread draws each frame again into the first renderer of the pool.
			FrameRendererPool.StaticFrameRendererPool.AddRenderer(this);

			RecordMicrophoneAudio = true;
		}

		/// <summary>
		/// Undoes the registrations made by the constructor; encoders and muxer are released by
		/// Destroy, not here.
		/// </summary>
		protected override void DisposeDerived()
		{
			m_lifecycleObserver.Destroy();
			FrameRendererPool.StaticFrameRendererPool.RemoveRenderer(this);
		}

		/// <summary>
		/// Releases whichever encoders and muxer are still present and nulls each one, so a second
		/// call does nothing; an exception from the muxer release is swallowed.
		/// </summary>
		public void Destroy()
		{
			if (m_videoEncoder != null) {
				m_videoEncoder.Destroy();
				m_videoEncoder = null;
			}
			
			if (m_audioEncoder != null) {
				m_audioEncoder.Destroy();
				m_audioEncoder = null;
			}

			if (m_muxer != null) {
				try { m_muxer.Release(); } catch (Exception) { }
				m_muxer = null;
			}
		}

		/// <summary>
		/// A recording paused by OnPause is not resumed when the app comes back; it is stopped
		/// instead.
		/// </summary>
		public void OnResume()
		{
			if (m_wasRecordingBeforeSentToBackground) {
				Logger.LogInfo("****** App is sent to foreground while recording -> Stop recording");
				m_wasRecordingBeforeSentToBackground = false;
				StopRecord(true);
			}
		}

		/// <summary>
		/// A running recording is paused; one already paused stays paused but is still flagged so
		/// OnResume stops it. In any other state the flag keeps its value.
		/// </summary>
		public void OnPause()
		{
			if (m_state == RecorderState.Recording) {
				Logger.LogInfo("****** App is sent to background while recording -> Pause recording");
				m_wasRecordingBeforeSentToBackground = true;
				PauseRecord();
			}
			else if (m_state == RecorderState.Paused) {
				Logger.LogInfo("****** App is sent to background while recording was paused");
				m_wasRecordingBeforeSentToBackground = true;
			}
		}


		#region --- Implementation of IMediaRecorder ---

		/// <summary>
		/// Raised by SetState on whichever thread changes the state.
		/// </summary>
		public event MediaRecorderStateChangedHandler StateChanged;

		// called from the MediaRecorderAndPlayer.MediaRecorder thread
		public event RecordingStoppedHandler RecordingStopped;

		/// <summary>
		/// Read only in StartRecordPrivate, where it sets the track count, the audio threads and
		/// the audio-ready gate.
		/// </summary>
		public bool RecordMicrophoneAudio { get; set; }

		public ICaptureDocument CaptureDocument { get { return m_captureDocument; } }

		public IRecordingDocument RecordingDocument { get { return m_recordingDocument; } }

		public IClock MasterClock { get { return m_masterClock == null ? (m_masterClock = new Clock()) : m_masterClock; } }

		/// <summary>
		/// Ignored unless Idle; the move to Starting makes later calls return at once while the
		/// start is still retrying.
		/// </summary>
		public void StartRecord(IRecordingDocument recordingDocument)
		{
			Log("**** ScreenRecorder.StartRecord ****");
			if (m_state != RecorderState.Idle)
				return;
			
			m_wasRecordingBeforeSentToBackground = false;

			SetState(RecorderState.Starting);

			StartRecordPrivate(recordingDocument, 0);
		}

		/// <summary>
		/// Until EnableRecording(true), this re-posts itself through the dispatcher every 200 ms.
		/// Once enabled, it resets the per-recording state, builds the muxer, encoders and queue,
		/// starts the threads and moves to Recording.
		/// </summary>
		private void StartRecordPrivate(IRecordingDocument recordingDocument, int retryCount)
		{
			if (!m_isRecordingEnabled) {
				Log("**** ScreenRecorder.StartRecordPrivate retryCount={0}", retryCount);
				// Retries with counts 0 to 300 are re-posted and count 301 gives up, about 301 ×
				// 200 ms ≈ 60 s; it then reports CannotStartRecord through RecordingStopped and
				// returns to Idle.
				if (retryCount > 300) {
					Log("**** StartRecordPrivate reporting error");
					MediaRecorderException recordException = new MediaRecorderException(MediaRecorderErrorType.CannotStartRecord);
					m_recordingDocument = recordingDocument;
					if (RecordingStopped != null)
						RecordingStopped(this, 0, 0, recordException);

					SetState(RecorderState.Idle);
				}
				else {
					ExtendedDispatcher.Dispatcher.TimedInvoke(200, (Action) (() => { StartRecordPrivate(recordingDocument, retryCount + 1); }));
				}
				return;
			}


			Log("********* ScreenRecorder.StartRecordPrivate Launching start to record process UseMediaSamplePool=" + UseMediaSamplePool.ToString());
			
			// Must be set before SetRecordingParamsFromCaptureAndRecordingDocument, which reads
			// it.
			m_recordingDocument = recordingDocument;

			// DrawFrame finds start, pause, resume and stop by comparing with m_lastState, so each
			// recording must begin from Idle.
			m_lastState = RecorderState.Idle;

			m_mustReleaseVideoEncoderInputWindowSurface = false;


			m_totalTrackCount = 0;
			m_trackAddedCount = 0;

			m_isReallyRecording = false;

			m_videoReadyForRecording = false;
			// Without microphone audio, video readiness alone starts the real recording in
			// DrawFrame.
			m_audioReadyForRecording = !RecordMicrophoneAudio;

			m_lastVideoSampleTimeSentToEncoderUs = -1;
			m_lastAudioSampleTimeSentToEncoderUs = -1;

			m_videoSampleTimeSentToEncoderUs = 0;
			m_audioSampleTimeSentToEncoderUs = 0;
			m_audioSampleTimeSentToCircularBufferUs = 0;

			m_audioInputBufferIndex = -1;
			m_audioInputBuffer = null;
			m_hasEnqueuedAudioEOS = false;
			m_totalAudioSamples = 0;
			m_lastEncodedVideoSampleReceived = false;
			m_lastEncodedAudioSampleReceived = false;

			// An AutoResetEvent can still hold a Set from the previous recording; resetting them
			// all keeps this recording's waits from passing early.
			m_sampleEnqueuedEvent.Reset();
			m_videoEncoderInputWindowSurfaceReleasedEvent.Reset();
			m_recordingReallyStartedEvent.Reset();
			m_audioEncodingThreadEntryEvent.Reset();
			m_videoEncodingThreadExitEvent.Reset();
			m_audioRecordingThreadExitEvent.Reset();
			m_audioEncodingThreadExitEvent.Reset();
			m_threadManager.Reset();

			DateTime startTime = DateTime.Now;

			// Fills the size, bitrates, frame rates and m_recordingPath that the muxer and
			// encoders below are created from.
			SetRecordingParamsFromCaptureAndRecordingDocument();
			m_totalRecordingDurationNs = 0;
			m_segmentRecordingDurationNs = 0;
			
			// The encoders receive this recorder and add their tracks through AddTrack, which uses
			// m_muxer.
			m_muxer = new MediaMuxer(m_recordingPath, Android.Media.MuxerOutputType.Mpeg4);
			m_isMuxerStarted = false;

			DateTime timeAfterMuxerCreate = DateTime.Now;

			///////////////////////////////////////////////////////////////////////////
			// create and start encoders
			m_videoEncoder = new VideoEncoder(this, m_threadManager, 0.01);
			m_audioEncoder = new AudioEncoder(this, m_threadManager);

			// Create returns the input surface that DrawFrame renders into; the audio encoder is
			// only created later, in DoAudioRecord, once the real audio format is known.
			Surface surface = m_videoEncoder.Create(m_videoWidth, m_videoHeight, (float)m_encoderFrameRate, (float)m_iFrameIntervalSecs, m_videoKbps);
			m_videoEncoderInputSurface = surface;
			m_videoEncoderInputSurfaceCreated = true;
			DateTime timeAfterVideoEncoderCreate = DateTime.Now;


			
			long maxAheadTimeToleranceUs = Util.SecsToUs(0.5);
			long maxAheadAverageTimeToleranceUs = Util.SecsToUs(0.3);
			// The smart queue is built before the threads start, with one input per track. It holds
			// back a track that runs more than 0.5 s (0.3 s on average) ahead of the others, so
			// the muxer receives samples in roughly interleaved time order.
			m_mediaSampleSmartQueue = new MediaSampleSmartQueue(RecordMicrophoneAudio ? 2 : 1, maxAheadTimeToleranceUs, maxAheadAverageTimeToleranceUs);

			m_videoEncodingThread = new Thread(DoVideoEncoding);
			m_videoEncodingThread.Name = "DoVideoEncoding";
			m_videoEncodingThread.Start();
			// AddTrack starts the muxer when m_trackAddedCount reaches this count, so each track
			// thread started here adds one.
			m_totalTrackCount++;

			DateTime timeAfterVideoEncodingThreadCreate = DateTime.Now;

			// The audio encoding thread blocks on m_audioEncodingThreadEntryEvent until the
			// recording thread has created the audio encoder.
			if (RecordMicrophoneAudio) {
				m_audioEncodingThread = new Thread(DoAudioEncoding);
				m_audioEncodingThread.Name = "DoAudioEncoding";
				m_audioEncodingThread.Start();
				m_totalTrackCount++;

				m_audioRecordingThread = new Thread(DoAudioRecording);
				m_audioRecordingThread.Name = "DoAudioRecording";
				m_audioRecordingThread.Start();
			}

			m_muxerThread = new Thread(DoMuxing);
			m_muxerThread.Name = "DoMuxing";
			m_muxerThread.Start();

			DateTime timeAfterMuxingThreadCreate = DateTime.Now;

			// allow DoMuxing and DoAudio to write to the circular buffer
			// in this way, we know that frames will be played back at the right position on ExtractorMediaPlayer
			m_recordingHasStarted = true;

			// With no audio threads, their exit events are set here so the WaitAll in DoMuxing on
			// all three events can complete.
			if (!RecordMicrophoneAudio) {
				m_audioEncodingThreadExitEvent.Set();
				m_audioRecordingThreadExitEvent.Set();
			}

			double timeStartCreateMuxer = (timeAfterMuxerCreate - startTime).TotalSeconds;
			double timeStartCreateVideoEncoder = (timeAfterVideoEncoderCreate - timeAfterMuxerCreate).TotalSeconds;
			double timeStartCreateVideoEncodingThread = (timeAfterVideoEncodingThreadCreate - timeAfterVideoEncoderCreate).TotalSeconds;
			
			double timeStartTotal = (timeAfterMuxingThreadCreate - timeAfterVideoEncoderCreate).TotalSeconds;
			

			SetState(RecorderState.Recording);
			Log("********* ScreenRecorder.StartRecordPrivate Launched all processes. State=Recording");
		}

		/// <summary>
		/// Only moves the state to Stopping; the audio loop then ends and closes the circular
		/// buffer, and DrawFrame signals the video end of stream.
		/// </summary>
		public void StopRecord(bool immediately)
		{
			SetState(RecorderState.Stopping);
		}

		public bool CanPauseRecord { get { return m_state == RecorderState.Recording || m_state == RecorderState.Paused; } }

		/// <summary>
		/// DrawFrame sees the change on its next frame, adds the finished segment to the total and
		/// sends no more frames; the audio loop drops buffers while paused.
		/// </summary>
		public void PauseRecord()
		{
			SetState(RecorderState.Paused);
		}

		/// <summary>
		/// On its next frame DrawFrame takes that frame as the new time origin, so the paused gap
		/// is left out of the timestamps.
		/// </summary>
		public void ResumeRecord()
		{
			SetState(RecorderState.Recording);
		}

		public bool IsRecording { get { return 
				m_state == RecorderState.Starting || 
				m_state == RecorderState.Stopping ||
				m_state == RecorderState.Recording ||
				m_state == RecorderState.Paused; } }

		public RecorderState State { get { return m_state; } }

		/// <summary>
		/// Adds the closed segments and the open one and converts the sum to reference time; zero
		/// outside Recording, Paused and Stopping.
		/// </summary>
		public long RecordedDuration
		{
			get
			{
				if (m_state == RecorderState.Recording
				    || m_state == RecorderState.Paused
				    || m_state == RecorderState.Stopping) {
					return Util.NsToReferenceTime(m_totalRecordingDurationNs + m_segmentRecordingDurationNs);
				}
				else
					return 0;
			}
		}

		// called from the MediaRecorderAndPlayer.MediaRecorder thread
		protected void SetState(RecorderState state)
		{
			if (m_state == state)
				return;

			RecorderState previousState = m_state;

			Log("ScreenRecorder.SetState {0} -> {1}", previousState, state);

			m_state = state;
			// raaise the event
			if (StateChanged != null)
				StateChanged(this, previousState, m_state);
		}

		/// <summary>
		/// Throws MediaComponentException when the capture document has no output node, or when the
		/// recording document has no destination for the first node's Id. A file already at the
		/// destination is deleted, and a failed delete is logged rather than thrown.
		/// </summary>
		private void SetRecordingParamsFromCaptureAndRecordingDocument()
		{
			if (m_captureDocument == null
			    || m_captureDocument.CaptureDocumentOutputNodes == null
			    || m_captureDocument.CaptureDocumentOutputNodes.Count == 0)
				throw new MediaComponentException("ScreenRecorder: m_captureDocument.CaptureDocumentOutputNodes invalid");
			
			// get the first one
			ICaptureDocumentOutputNode captureDocumentOutputNode = m_captureDocument.CaptureDocumentOutputNodes[0];


			IVideoEncodingProfile videoEncodingProfile = captureDocumentOutputNode.EncodingProfile as IVideoAudioEncodingProfile;
			if (videoEncodingProfile == null)
				throw new Exception();

			// A non-zero orientation swaps the dimensions, so a 1280x720 profile records at
			// 720x1280.
			int orientation = 0;
			if (m_orientationProvider != null)
				orientation = m_orientationProvider.GetOrientation();
			if (orientation == 0) {
				m_videoWidth = (int) videoEncodingProfile.VideoSize.Width;
				m_videoHeight = (int) videoEncodingProfile.VideoSize.Height;
			}
			else {
				m_videoWidth = (int) videoEncodingProfile.VideoSize.Height;
				m_videoHeight = (int) videoEncodingProfile.VideoSize.Width;
			}
			m_keyFrameInterval = videoEncodingProfile.KeyFrameInterval;
			m_videoKbps = videoEncodingProfile.VideoKbps;

			IAudioEncodingProfile audioEncodingProfile = videoEncodingProfile as IAudioEncodingProfile;
			m_audioKbps = audioEncodingProfile.AudioKbps;

			m_desiredEncodingFrameRate = videoEncodingProfile.FrameRate.FramesPerSec;
			// m_keyFrameInterval is set above because UpdateEncoderFramerate derives the I-frame
			// interval from it.
			UpdateEncoderFramerate();

			m_surfaceRect = new Rect2(0, 0, m_videoWidth, m_videoHeight);
			
			// get the output file
			if (m_recordingDocument == null)
				throw new MediaComponentException("ScreenRecorder: null recording document");
			
			if (m_recordingDocument.DestFileDescriptorMap == null || ! m_recordingDocument.DestFileDescriptorMap.ContainsKey(captureDocumentOutputNode.Id))
				throw new MediaComponentException("ScreenRecorder: the recording document does not contain proper destination file information");
			
			RecordingDestFileDescriptor recordingDestFileDescriptor = m_recordingDocument.DestFileDescriptorMap[captureDocumentOutputNode.Id];
			if (recordingDestFileDescriptor == null)
				throw new MediaComponentException("ScreenRecorder: the recording document contains an empty destination file information");
			
			// if the file exists, delete it
			string localPath = recordingDestFileDescriptor.DestPath.LocalPath;
			try {
				if (File.Exists(localPath)) {
					Logger.LogInfo("ScreenRecorder: Erasing " + localPath);
					File.Delete(localPath);
				}
			}
			catch (Exception e) {
				Logger.LogWarning(string.Format("SceneRecorder.SetRecordingParamsFromCaptureAndRecordingDocument: could not erase {0}. ex={1}", localPath, e));
			}

			m_recordingPath = localPath;
		}

		
		/// <summary>
		/// Returns a new GUID-named .mp4 path under the temp subfolder and creates the folder when
		/// it does not exist.
		/// </summary>
		protected string GetTmpRecordingFilePath()
		{
			string path = Path.Combine(Path.GetTempPath(), m_tempDirectoryName);
			if (! Directory.Exists(path))
				Directory.CreateDirectory(path);
			

			string recordPath = Path.Combine(path, Guid.NewGuid().ToString() + ".mp4");

			return recordPath;
		}

		/// <summary>
		/// Runs the encoder loop; on an error it closes the video input of the queue so muxing can
		/// finish, moves to Stopping and records the error. It then waits for DrawFrame to release
		/// the window surface before destroying the encoder, since that surface was created on the
		/// thread that calls DrawFrame.
		/// </summary>
		private void DoVideoEncoding(object parameters)
		{
			try {
				m_videoEncoder.DoEncodingLoopWithInputSurface();
			}
			catch (Exception e) {
				Log("????????????????????????? ScreenRecorder.DoVideoEncoding e={0}", e.Message);
				SignalEndOfInput(m_videoEncoder.TrackIndex);
				SetState(RecorderState.Stopping);
				m_threadManager.HandleError(e);

			}
			// DrawFrame acts on this flag only while Stopping, then sets the released event; the
			// wait below depends on DrawFrame still being called.
			m_mustReleaseVideoEncoderInputWindowSurface = true;
			Log("**********************");
			Log("**********************     ScreenRecorder.DoVideoEncoding exiting");
			Log("**********************");
			m_videoEncoderInputWindowSurfaceReleasedEvent.WaitOne();
			// cleanup
			m_videoEncoder.Destroy();
			m_videoEncoder = null;
			m_videoEncoderInputSurface = null;
			m_videoEncodingThreadExitEvent.Set();
		}

		/// <summary>
		/// Waits until DoAudioRecord has created the encoder, or until its failure path sets the
		/// event, before looping; the loop pulls PCM through QueueInputAudioSamples on this object.
		/// </summary>
		private void DoAudioEncoding(object parameters)
		{
			m_audioEncodingThreadEntryEvent.WaitOne();

			try {
				m_audioEncoder.DoEncodingLoopWithInputCallback(this);
			}
			catch (Exception e) {
				Log("????????????????????????? ScreenRecorder.DoAudioEncoding e={0}", e.Message);
				SignalEndOfInput(m_audioEncoder.TrackIndex);
				SetState(RecorderState.Stopping);
				m_threadManager.HandleError(e);
			}

			Log("**********************");
			Log("**********************     ScreenRecorder.DoAudioEncoding exiting");
			Log("**********************");
			// cleanup
			m_audioEncoder.Destroy();
			m_audioEncoder = null;
			m_audioEncodingThreadExitEvent.Set();
		}

		/// <summary>
		/// On a failure this releases the encoding thread's entry wait so that thread can run and
		/// exit, then moves to Stopping. The exit event is set on both paths.
		/// </summary>
		private void DoAudioRecording(object parameters)
		{
			try {
				DoAudioRecord(parameters);
			}
			catch (Exception e) {
				Log("????????????????????????? ScreenRecorder.DoAudioRecording e={0}", e.Message);
				// make sure DoAudioEncoding exits before signaling last audio sample
				m_audioEncodingThreadEntryEvent.Set();
				SetState(RecorderState.Stopping);
				m_threadManager.HandleError(e);

			}
			Log("**********************");
			Log("**********************     ScreenRecorder.DoAudioRecording exiting");
			Log("**********************");
			m_audioRecordingThreadExitEvent.Set();
		}

		private AudioRecord m_audioRecord;

		/// <summary>
		/// Audio formats we like to support
		/// </summary>
		private readonly Android.Media.Encoding[] mAudioFormats = new Android.Media.Encoding[] {
			Android.Media.Encoding.Pcm16bit, Android.Media.Encoding.Pcm8bit
		};

		/// <summary>
		/// Channel configurations we like to support
		/// </summary>
		private readonly ChannelIn[] mChannelConfigs = new ChannelIn[] {
			ChannelIn.Stereo, ChannelIn.Mono
		};
		
		public static string MIMETYPE_AUDIO_AAC = "audio/mp4a-latm";

		/// <summary>
		/// Find a suitable AudioRecord instance and setup constants
		/// </summary>
		/// <returns>
		/// AudioRecord instance
		/// </returns>
		public AudioRecord FindAudioRecord()
		{
			foreach (int rate in mSampleRates) {	// mSampleRates = 44100, 22050, 11025, 8000
				foreach (var audioFormat in mAudioFormats) {	// mAudioFormats = pcm 16 bits, 8bits
					foreach (var channelConfig in mChannelConfigs) {	// mChannelConfigs = stereo, mono
						try {
							Log("Attempting rate " + rate + "Hz, bits: " + audioFormat + ", channel: "
							    + channelConfig);
							int bufferSize = AudioRecord.GetMinBufferSize(rate, channelConfig, audioFormat);
							
							// GetMinBufferSize returns an error code for an unsupported
							// combination, so such combinations are skipped without creating a
							// recorder.
							if (bufferSize != (int)TrackStatus.ErrorBadValue) {
								// check if we can instantiate and have a success
								AudioRecord recorder = new AudioRecord(AudioSource.Default, rate, channelConfig, audioFormat, bufferSize);
								
								if (recorder.State == Android.Media.State.Initialized) {
									return recorder;
								}
							}
						}
						catch (Exception) {
						}
					}
				}
			}
			return null;
		}


		private DateTime m_startRecordTime;
		/// <summary>
		/// Set by DrawFrame once both tracks are ready and cleared on stop; the audio loop only
		/// writes to the circular buffer while it is set, so both tracks start together.
		/// </summary>
		private bool m_isReallyRecording;

		private bool m_audioReadyForRecording;

		private bool m_videoReadyForRecording;

		/// <summary>
		/// Encoder input buffer kept across QueueInputAudioSamples calls until enough PCM is
		/// buffered to fill it; the index is -1 while none is held.
		/// </summary>
		private ByteBuffer m_audioInputBuffer;

		private int m_audioInputBufferIndex = -1;

		/// <summary>
		/// Once set, QueueInputAudioSamples returns immediately.
		/// </summary>
		private bool m_hasEnqueuedAudioEOS = false;

		/// <summary>
		/// Sample frames queued so far; dividing by the sample rate gives the next audio timestamp.
		/// </summary>
		private long m_totalAudioSamples;

		private int m_totalTrackCount;
		private int m_trackAddedCount;

		private bool m_recordingHasStarted = false;

		/// <summary>
		/// The segment value covers the open segment up to the end of the last frame drawn; the
		/// total only gains a segment when it is closed by a pause or a stop.
		/// </summary>
		private long m_segmentRecordingDurationNs = 0;
		private long m_totalRecordingDurationNs = 0;

		/////// used for AudioRecord
		private CircularBuffer2 m_circularBuffer = new CircularBuffer2(1000000);

		/////// used for IFrameRenderer implementation
		private long m_zeroFrameTimeNs = long.MinValue;
		
		/// <summary>
		/// State seen by the previous DrawFrame call, used to detect transitions.
		/// </summary>
		private RecorderState m_lastState = RecorderState.Idle;
		
		private bool m_mustReleaseVideoEncoderInputWindowSurface;

		
		/// <summary>
		/// Wakes the muxing thread; it is also set on the video stop and at the audio end so the
		/// muxer wakes without a new sample.
		/// </summary>
		private AutoResetEvent m_sampleEnqueuedEvent = new AutoResetEvent(false);
		
		private AutoResetEvent m_videoEncoderInputWindowSurfaceReleasedEvent = new AutoResetEvent(false);

		private AutoResetEvent m_recordingReallyStartedEvent = new AutoResetEvent(false);
		private AutoResetEvent m_audioEncodingThreadEntryEvent = new AutoResetEvent(false);
		private AutoResetEvent m_videoEncodingThreadExitEvent = new AutoResetEvent(false);
		private AutoResetEvent m_audioRecordingThreadExitEvent = new AutoResetEvent(false);
		private AutoResetEvent m_audioEncodingThreadExitEvent = new AutoResetEvent(false);

		private int m_nextOutputFrameIndex;

		/// <summary>
		/// Serializes AddTrack, WriteEncodedSample and SignalEndOfInput, which the encoder and
		/// worker threads call.
		/// </summary>
		private object m_muxerLock = new object();

		/// <summary>
		/// Opens the microphone at 44100 Hz stereo 16-bit with the minimum buffer size and throws
		/// CannotRecordAudioFormat if it does not initialize. It creates the audio encoder from the
		/// rate and channels actually granted, then releases the encoding thread and reads one
		/// buffer per pass. Stopping or a worker error ends the loop, closing the circular buffer.
		/// </summary>
		private void DoAudioRecord(object obj)
		{
			Android.OS.Process.SetThreadPriority(Android.OS.ThreadPriority.UrgentAudio);
				
			m_audioSampleRate = 44100;
			ChannelIn channelIn = ChannelIn.Stereo;
			int minBufferSize = AudioRecord.GetMinBufferSize(m_audioSampleRate, channelIn, Android.Media.Encoding.Pcm16bit);

			AudioRecord audioRecord = new AudioRecord(
			                                          AudioSource.Mic, 
			                                          m_audioSampleRate, 
			                                          channelIn, 
			                                          Android.Media.Encoding.Pcm16bit, 
			                                          minBufferSize);
			if (audioRecord.State != Android.Media.State.Initialized) {
				Log("?????????? AudioRecord: Init failed. audioRecord.State={0}", audioRecord.State);
				throw new MediaRecorderException(MediaRecorderErrorType.CannotRecordAudioFormat, string.Format("audioRecord.State={0}", audioRecord.State));
			}

			m_audioRecord = audioRecord;

			m_audioChannelCount = m_audioRecord.ChannelCount;
			// NOTE: AudioFormat.Pcm16bit... it could be MyAudioFormat.PCM_8BIT
			m_bytesPerAudioSample = m_audioChannelCount * (m_audioRecord.Format.Encoding == Android.Media.Encoding.Pcm16bit ? 2 : 1);
			m_audioSampleRate = m_audioRecord.SampleRate;

			// init the AudioEncoder here so that the media format is ready
			m_audioEncoder.Create(m_audioSampleRate, m_audioChannelCount, m_audioKbps);

			// raise this event on encoding thread entry
			m_audioEncodingThreadEntryEvent.Set();

			m_circularBuffer.Reset(null, 0);

			double totalAudioDurationSecs = 0;
			// With a 3528-byte buffer at 44100 Hz and 4 bytes per frame, each buffer lasts 3528 /
			// 176400 = 0.02 s.
			double audioBufferDurationSecs = (double)minBufferSize / (double)(m_audioSampleRate * m_bytesPerAudioSample);	// pcm 16 bits
			int audioRecordInternalBufferSize = minBufferSize;
			byte[] audioInputTmpBuffer = new byte[audioRecordInternalBufferSize];
			
			// start recording
			audioRecord.StartRecording();
			Log(">>>>>>>>> AudioRecord: Started recording. audioRecordInternalBufferSize={0}", minBufferSize);

			// discard the first audio buffer
			audioRecord.Read(audioInputTmpBuffer, 0, audioRecordInternalBufferSize);
			audioRecord.Read(audioInputTmpBuffer, 0, audioRecordInternalBufferSize);
			audioRecord.Read(audioInputTmpBuffer, 0, audioRecordInternalBufferSize);

			// Only after these reads does audio count as ready, which lets DrawFrame begin the
			// real recording.
			m_audioReadyForRecording = true;

			int sumReadBytes = 0;
			int sumTotalBufferBytes = 0;
			
			bool isAudioBlur = false;

			double seconds = 0;
			
			m_startRecordTime = DateTime.Now;

			while (true) {
				// AudioRecord.Read will block until enough samples are available
				// it will return with (readBytes == audioRecordInternalBufferSize) always
				int readBytes = audioRecord.Read(audioInputTmpBuffer, 0, audioRecordInternalBufferSize);
				
				if (readBytes != audioRecordInternalBufferSize) {
					Log("AudioRecord: UNEXPECTED: readBytes={0} readBufferSize={1}", readBytes, audioRecordInternalBufferSize);
				}
				// simulate errors!
				if (Util.Prob())
				{
					throw new Exception("ScreenRecorder.AudioRecord error");
				}
				
				// Buffers read while Paused, or before the real start, are dropped.
				RecorderState state = m_state;
				
				if (state == RecorderState.Recording) {
					if (m_isReallyRecording) {
						if (isAudioBlur == false)
						{
							Log("**************  AudioRecord.DoAudioRecord start to write to circular buffer");
							isAudioBlur = true;
						}
						// P.S.: operation is synchronous due to critical sections area
						// it will block on the m_lock
						long timeUs = Util.SecsToUs(seconds);
						m_audioSampleTimeSentToCircularBufferUs = timeUs;
						m_circularBuffer.Write(audioInputTmpBuffer);
						seconds += audioBufferDurationSecs;
						
						sumReadBytes += audioInputTmpBuffer.Length;
					}
				}
				else if (state == RecorderState.Paused) {
					if (isAudioBlur) {
						Log("**************  AudioRecord.DoAudioRecord starting pause");
						isAudioBlur = false;
					}
				}
				else if (state == RecorderState.Stopping) {
					Log("**************  AudioRecord.DoAudioRecord stopping recording");
					break;
				}

				// Checked after every read so the loop ends as soon as any thread has failed.
				if (m_threadManager.Error != null) {
					Log("**************  AudioRecord.DoAudioRecord EXITING m_threadManager.Error != null");
					break;
				}

				totalAudioDurationSecs = (DateTime.Now - m_startRecordTime).TotalSeconds;
				
				sumTotalBufferBytes += readBytes;
			}

			// Closing lets QueueInputAudioSamples read the rest, including a short final buffer,
			// and then end the stream.
			m_circularBuffer.Close();

			double averageSampleReadFrequency = sumTotalBufferBytes / m_bytesPerAudioSample / totalAudioDurationSecs;

			// stop recording
			audioRecord.Stop();
			audioRecord.Release();
			audioRecord = null;

			Log(">>>>>>>>>>>>>>>>>>>>> AudioRecord: Stopped recording samplesPerSec={0}", averageSampleReadFrequency);

		}

		/// <summary>
		/// Called from the audio encoder loop. It takes an encoder input buffer (1 µs timeout) only
		/// when PCM is pending or the buffer is closed, holds it until a full buffer's capacity is
		/// available or the source is closed, then fills and queues it. Its timestamp comes from
		/// the frames already queued, so after 88200 frames at 44100 Hz t is 2,000,000 µs.
		/// </summary>
		public void QueueInputAudioSamples(MediaCodec encoder)
		{
			if (m_circularBuffer == null || m_hasEnqueuedAudioEOS)
				return;

			bool isBufferDrained = m_circularBuffer.IsClosedAndDrained;

			int availableReadSize = m_circularBuffer.AvailableReadSize;
			bool isClosed = m_circularBuffer.IsClosed;
			
			if (m_audioInputBuffer == null && (availableReadSize > 0 || isClosed)) {
				int inputBufferIndex = encoder.DequeueInputBuffer(1);
				if (inputBufferIndex >= 0) {
					m_audioInputBuffer = encoder.GetInputBuffer(inputBufferIndex);
					m_audioInputBufferIndex = inputBufferIndex;
				}
			}

			if (m_audioInputBuffer != null) {
				int audioInputBufferCapacity = m_audioInputBuffer.Capacity();
				int audioInputBufferSize = m_audioInputBuffer.Limit();

				// A held buffer must still be at position 0; anything else is thrown as an
				// InvalidOperationException.
				if (m_audioInputBuffer.Position() != 0)
					throw new InvalidOperationException("ScreenRecorder.QueueInputAudioSamples: input buffer position is not 0");

				// A partial read is allowed only once the buffer is closed, which is how the last,
				// shorter chunk is sent.
				if (m_circularBuffer.AvailableReadSize >= audioInputBufferCapacity || m_circularBuffer.IsClosed) {
					long t = Util.SecsToUs((double)m_totalAudioSamples / (double) m_audioSampleRate);
					
					int readBytes = m_circularBuffer.Read(m_audioInputBuffer, true);
					
					Android.Media.MediaCodecBufferFlags flags = Android.Media.MediaCodecBufferFlags.None;
					// Drained right after this read means this chunk is the last one; it is queued
					// without flags and the end is reported to the encoder below.
					if (m_circularBuffer.IsClosedAndDrained) {
						Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> IsClosedAndDrained, enqueueing EOS m_audioInputBufferIndex={0} audioOutputTimeUs={1} {2:F3}",
						    m_audioInputBufferIndex, t, ExtractorMediaPlayer.USecsToSeconds(t));
						m_hasEnqueuedAudioEOS = true;
					}

					m_audioSampleTimeSentToEncoderUs = t;
					encoder.QueueInputBuffer(m_audioInputBufferIndex,
					                         0, readBytes,
					                         t, flags);

					// Stereo 16-bit: 4096 bytes make 1024 frames, about 23.2 ms at 44100 Hz, which
					// moves the next timestamp forward by that much.
					int sampleCount = readBytes / m_bytesPerAudioSample;
					m_totalAudioSamples += sampleCount;
					m_audioInputBuffer = null;
					m_audioInputBufferIndex = -1;

					// Recording t as the last time lets WriteEncodedSample find the final encoded
					// audio sample; the encoder is then told its input ends at t.
					if (m_hasEnqueuedAudioEOS) {
						m_sampleEnqueuedEvent.Set();
						
						m_lastAudioSampleTimeSentToEncoderUs = t;
						m_audioEncoder.SignalEndOfInputStream(t);
						Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> m_hasEnqueuedAudioEOS m_lastAudioSampleTimeSentToEncoderUs={0}", m_lastAudioSampleTimeSentToEncoderUs);
					}
					
				}
			}
		}

		/// <summary>
		/// Waits for the first sample, then drains the queue into the muxer, returning pooled
		/// samples, and waits up to 40 ms or for a signal between passes. It leaves the loop when
		/// every track is finished and drained or a worker has failed. It then stops and releases
		/// the muxer, writes the output properties into the destination descriptor and posts the
		/// result to the dispatcher.
		/// </summary>
		private void DoMuxing(object parameters)
		{
			try {
				// wait for the first sample to be available
				m_sampleEnqueuedEvent.WaitOne();
				
				while (true) {
					MediaSample sample = null;
					while ((sample = m_mediaSampleSmartQueue.DequeueMediaSample()) != null) {
						m_muxer.WriteSampleData(sample.TrackIndex, sample.Buffer, sample.BufferInfo);
						
						if (UseMediaSamplePool) {
							if (sample.MediaType == MediaType.Video)
								m_videoSamplePool.ReleaseObject(sample);
							else
								m_audioSamplePool.ReleaseObject(sample);
						}
					}
					
					// True only once every input has been signalled finished and everything has
					// been dequeued.
					if (m_mediaSampleSmartQueue.IsAllDequeued)
						break;

					if (m_threadManager.Error != null) {
						Log("**************  AudioRecord.DoMuxing EXITING m_threadManager.Error != null");
						break;
					}
					
					int timeout = 40;
					m_sampleEnqueuedEvent.WaitOne(timeout);
				}

				m_muxer.Stop();


			}
			catch (Exception e) {
				Log("????????????????????????? ScreenRecorder.DoMuxing e={0}", e);
				SetState(RecorderState.Stopping);
				m_threadManager.HandleError(e);
			}

			if (m_threadManager.Error != null)
				Log("**********************     ScreenRecorder.DoMuxing exiting ERRORTHREAD={0} ERROR={1}", m_threadManager.ErrorThreadName, m_threadManager.Error);
			else if (m_threadManager.IsCancelRequested())
				Log("**********************     ScreenRecorder.DoMuxing exiting, CANCELLED BY USER");
			else
				Log("**********************     ScreenRecorder.DoMuxing exiting, SUCCESSFULLY FINISHED WRITING");
			
			Log("**********************     ScreenRecorder.DoMuxing exiting, waiting for other threads to terminate");
			// Releasing the muxer and reporting wait until the encoders are destroyed and the
			// microphone is stopped.
			WaitHandle.WaitAll(new WaitHandle[] {
				m_videoEncodingThreadExitEvent,
				m_audioEncodingThreadExitEvent,
				m_audioRecordingThreadExitEvent
			});

			// cleanup
			try {
				m_muxer.Release();
			}
			catch (Exception) {
			}
			m_muxer = null;

			// get the output media first to put it into recorderResult
			ICaptureDocumentOutputNode captureDocumentOutputNode =  m_captureDocument.CaptureDocumentOutputNodes[0];
			RecordingDestFileDescriptor recordingDestFileDescriptor = m_recordingDocument.DestFileDescriptorMap[captureDocumentOutputNode.Id];
			
			
			// update the FrameRate property since the real frame rate may be lower than the one in the decoding profile
			FrameRate encoderFrameRateRational = new FrameRate(m_encoderFrameRate);
			
			MediaProperties outputMediaProperties = new MediaProperties();
			outputMediaProperties.AverageTimePerFrame = encoderFrameRateRational.AverageTimePerFrameRoundedAsLong;
			outputMediaProperties.FrameRateNumerator = encoderFrameRateRational.Numerator;
			outputMediaProperties.FrameRateDenominator = encoderFrameRateRational.Denominator;

			System.Windows.Size recordSize = new System.Windows.Size(m_videoWidth, m_videoHeight);
			
			// Width and height are transformed by the destination's orientation before being
			// stored.
			System.Windows.Point outputRecordSize = recordingDestFileDescriptor.VideoOrientation.GetTransformedSize(recordSize);
			outputMediaProperties.Width = (int) outputRecordSize.X;
			outputMediaProperties.Height = (int) outputRecordSize.Y;
			
			// Covers closed segments only; the stop path in DrawFrame adds the last running
			// segment before the end of stream, so paused time is excluded.
			long recordedDuration = Util.NsToReferenceTime(m_totalRecordingDurationNs);
			outputMediaProperties.Duration = recordedDuration;
			outputMediaProperties.PixelAspectRatio = 1.0;
			outputMediaProperties.FrameType = MediaProperties.FrameTypeKind.Progressive;
			recordingDestFileDescriptor.OutputMediaProperties = outputMediaProperties;

			Log("**********************     ScreenRecorder RecordedDuration={0:F3} Size={1}x{2} Framerate={3:F4}",
			    TimeConversion.ReferenceTimeToSeconds(recordedDuration),
			    outputMediaProperties.Width,
			    outputMediaProperties.Height,
			    m_encoderFrameRate);

			// The error is captured here for the posted callback; the state returns to Idle only
			// when that callback runs, so StartRecord is rejected until then.
			Exception error = m_threadManager.Error;
			ExtendedDispatcher.Dispatcher.BeginInvoke((Action) delegate() {
				if (RecordingStopped != null)
					RecordingStopped(this, 0, recordedDuration, error);

				SetState(RecorderState.Idle);
			});


			m_surfaceRect = Rect2.Invalid();

			if (UseMediaSamplePool) {
				m_videoSamplePool.Clear();
				m_audioSamplePool.Clear();
			}

			Log("**********************");
			Log("**********************     ScreenRecorder.DoMuxing exiting");
			Log("**********************");
		}

		/// <summary>
		/// MediaMuxer needs all tracks added before Start, so the muxer starts only when the last
		/// expected track arrives.
		/// </summary>
		public int AddTrack(MediaType mediaType, MediaFormat format)
		{
			lock (m_muxerLock) {
				int trackIndex = m_muxer.AddTrack(format);
				m_trackAddedCount++;
				if (m_trackAddedCount == m_totalTrackCount) {
					m_isMuxerStarted = true;
					m_muxer.Start();
				}
				
				return trackIndex;
			}
		}

		/// <summary>
		/// Called with codec output; wraps it in a MediaSample, marks the last sample of a track by
		/// matching its time to the end-of-input time, enqueues it and wakes the muxing thread.
		/// </summary>
		public void WriteEncodedSample(MediaType mediaType, int trackIndex, ByteBuffer outputBuffer, MediaCodec.BufferInfo bufferInfo)
		{
			lock (m_muxerLock) {
				long timeUs = bufferInfo.PresentationTimeUs;

				// A duplicate has its own position and limit, so rewinding it leaves the codec
				// buffer's own position unchanged while sharing the same content.
				ByteBuffer duplicateOutputBuffer = outputBuffer.Duplicate();
				duplicateOutputBuffer.Rewind();


		
				MediaSample mediaSample;
				
				
				if (UseMediaSamplePool) {
					if (mediaType == MediaType.Video)
						mediaSample = m_videoSamplePool.RequestObject();
					else
						mediaSample = m_audioSamplePool.RequestObject();
					mediaSample.Update(mediaType, trackIndex, duplicateOutputBuffer, bufferInfo);
				}
				else {
					// copy the buffer
					byte[] bb = new byte[bufferInfo.Size];
					duplicateOutputBuffer.Get(bb);

					ByteBuffer buffer = ByteBuffer.Allocate(bufferInfo.Size);
					buffer.Put(bb);
					buffer.Rewind();

					MediaCodec.BufferInfo bufferInfoCopy = new MediaCodec.BufferInfo();
					bufferInfoCopy.Set(bufferInfo.Offset, bufferInfo.Size, bufferInfo.PresentationTimeUs, bufferInfo.Flags);
					// here we don't use the sample pool to avoid buffer overlaps since bufferInfo is copied
					mediaSample = new MediaSample(mediaType, trackIndex, bufferInfoCopy, buffer);

					// basic sanity check
					if ((bufferInfoCopy.Flags & Android.Media.MediaCodecBufferFlags.EndOfStream) != 0)
						throw new Exception("ScreenRecorder.WriteEncodedSample: bufferInfoCopy.Flags & Android.Media.MediaCodecBufferFlags.EndOfStream");
					bufferInfoCopy.Flags &= ~Android.Media.MediaCodecBufferFlags.EndOfStream;
				}
				
				bool isLastSample = false;
				
				// detect the last sample of the video or audio track:
				// its time matches the last sample time sent to the encoder
				
				// see also DoAudioEncoding
				// see also DoVideoEncoding
				long lastVideoSampleTimeSentToEncoderUs = m_lastVideoSampleTimeSentToEncoderUs;
				long lastAudioSampleTimeSentToEncoderUs = m_lastAudioSampleTimeSentToEncoderUs;

				// Times within 10 µs count as equal: a last video time of 2,000,000 matches an
				// encoded sample at 2,000,005.
				long deltaUs = 10;
				if (mediaType == MediaType.Video && lastVideoSampleTimeSentToEncoderUs >= 0 && System.Math.Abs(timeUs - lastVideoSampleTimeSentToEncoderUs) < deltaUs) {
					Log("@@@@@@@@@@@@@@@@@@@@@@@ ScreenRecorder.WriteEncodedSample: m_lastEncodedVideoSampleReceived = true lastVideoSampleTimeSentToEncoderUs={0}", lastVideoSampleTimeSentToEncoderUs);
					isLastSample = true;
					m_lastEncodedVideoSampleReceived = true;
				}
				else if (mediaType == MediaType.Audio && lastAudioSampleTimeSentToEncoderUs >= 0 && System.Math.Abs(timeUs - lastAudioSampleTimeSentToEncoderUs) < deltaUs ) {
					Log("@@@@@@@@@@@@@@@@@@@@@@@ ScreenRecorder.WriteEncodedSample: m_lastEncodedAudioSampleReceived = true lastAudioSampleTimeSentToEncoderUs={0}", lastAudioSampleTimeSentToEncoderUs);
					isLastSample = true;
					m_lastEncodedAudioSampleReceived = true;
				}

				if (isLastSample)
					Log("@@@@@@@@@@@@@@@@@@@@@@@ ScreenRecorder.WriteEncodedSample: isLastSample for {0} sammpleTime={1}", mediaType, mediaSample.SampleTimeUs);


				// The last-sample flag tells the queue this track is finished, which lets
				// IsAllDequeued become true.
				m_mediaSampleSmartQueue.EnqueueMediaSample(mediaSample, isLastSample);
				m_sampleEnqueuedEvent.Set();
			}
		}

		/// <summary>
		/// Used by the encoding threads' failure paths to mark a track finished without its last
		/// sample, so muxing can still end.
		/// </summary>
		public void SignalEndOfInput(int trackIndex)
		{
			lock (m_muxerLock) {
				m_mediaSampleSmartQueue.SignalEndOfInput(trackIndex);
			}
		}

		public bool IsMuxerStarted { get { return m_isMuxerStarted; } }

		public void EnableRecording(bool enable)
		{
			m_isRecordingEnabled = enable;
		}

		public void SetOrientationProvider(IOrientationProvider orientationProvider)
		{
			m_orientationProvider = orientationProvider;
		}

		/// <summary>
		/// The same core does nothing; a new one releases the old window surface, and DrawFrame
		/// builds a new one on the next recording frame while the encoder input surface exists.
		/// </summary>
		public void SetEglCore(EglCore eglCore)
		{
			if (eglCore == m_eglCore)
				return;
			
			// dispose the existing surface
			if (m_videoEncoderInputWindowSurface != null) {
				m_videoEncoderInputWindowSurface.release();
				m_videoEncoderInputWindowSurface = null;
			}
			
			// the EglCore is not owned by this class
			m_eglCore = eglCore;
		}
		#endregion

		/// <summary>
		/// Only stored; it takes effect when the next recording computes its encoder rate.
		/// </summary>
		public void SetBaseFramerate(double baseFramerate)
		{
			if (baseFramerate == m_baseFramerate)
				return;
			
			m_baseFramerate = baseFramerate;
		}

		/// <summary>
		/// Uses the base rate divided by a whole number x ≥ 1 as the encoder rate; with no base
		/// rate the desired rate is used as is, and a zero desired rate leaves the previous values
		/// unchanged.
		/// </summary>
		private void UpdateEncoderFramerate()
		{
			double desiredFramerate = m_desiredEncodingFrameRate;
			if (m_baseFramerate == 0) {
				m_encoderFrameRate = desiredFramerate;
				return;
			}

			if (desiredFramerate == 0)
				return;

			// Base 60, desired 25 gives floor(2.5) = 2, so 30 fps; desired 120 gives floor(0.6) =
			// 0, raised to 1, so 60 fps. The 0.1 lets near-divisors round up: base 59.94, desired
			// 30 gives floor(2.098) = 2, so 29.97 fps.
			double x = System.Math.Max(1.0, System.Math.Floor(m_baseFramerate / desiredFramerate + 0.1));
			m_encoderFrameRate = m_baseFramerate / x;
			// A key frame interval of 30 at 30 fps gives an I-frame every 1.0 s.
			m_iFrameIntervalSecs = (double)m_keyFrameInterval / (double)m_encoderFrameRate;
		}

		/// <summary>
		/// Gives the encoder rate only in Starting, Recording and Stopping, and zero otherwise,
		/// including while Paused.
		/// </summary>
		public double GetFramerate()
		{
			RecorderState state = m_state;
			
			if (state == RecorderState.Starting || state == RecorderState.Recording || state == RecorderState.Stopping)
				return m_encoderFrameRate;
			
			return 0;
		}

		public Rect2 GetViewPort()
		{
			return m_surfaceRect;
		}

		/// <summary>
		/// Called once per drawn frame; returns true only when a frame was rendered into the
		/// encoder. It detects transitions by comparing the current state with m_lastState.
		/// </summary>
		public bool DrawFrame(IGlDrawingDevice drawingDevice, IGlFillBufferCallback fillBufferCallback, Rect2 viewBox, long frameTimeNanoSecs)
		{
			RecorderState state = m_state;

			// first check if we need to handle pause
			if (state != RecorderState.Recording && state != RecorderState.Stopping) {
				// Closes the running segment: an origin at 1.0 s and a pausing frame at 4.5 s add
				// 3.5 s to the total.
				if (state == RecorderState.Paused && m_lastState == RecorderState.Recording) {
					long segmentRecordingDurationNs = frameTimeNanoSecs - m_zeroFrameTimeNs;
					m_totalRecordingDurationNs += segmentRecordingDurationNs;
					m_segmentRecordingDurationNs = 0;
					Log("ScreenRecorder detected Pause. segmentRecordingDurationNs={0} m_totalRecordingDurationNs={1}", Util.NsToSecs(segmentRecordingDurationNs), Util.NsToSecs(m_totalRecordingDurationNs));
				}

				m_lastState = state;
				return false;
			}

			// The first frame after a pause becomes the new origin, so frame times start again at
			// zero on top of the total.
			if (state == RecorderState.Recording && m_lastState == RecorderState.Paused) {
				Log("ScreenRecorder detected Resume");
				m_zeroFrameTimeNs = frameTimeNanoSecs;
				m_segmentRecordingDurationNs = 0;
				Log("ScreenRecorder detected Resume. m_totalRecordingDurationNs={0}", Util.NsToSecs(m_totalRecordingDurationNs));
			}
			
			if (state == RecorderState.Recording) {
				// The first recording frame wraps the encoder's input surface in an EGL window
				// surface on this thread's context.
				if (m_videoEncoderInputWindowSurface == null && m_videoEncoderInputSurface != null) {
					Log("ScreenRecorder detected Start. Creating m_videoEncoderInputWindowSurface");

					DateTime startTime = DateTime.Now;

					DateTime lastTime = DateTime.Now;

					m_videoEncoderInputWindowSurface = new WindowSurface(m_eglCore, m_videoEncoderInputSurface, true);
	
					DateTime currentTime = DateTime.Now;

					double secsToCreateWindowSurface = (lastTime - startTime).TotalSeconds;
					double secsLastTimeToCurrentTime = (currentTime - lastTime).TotalSeconds;

					m_zeroFrameTimeNs = frameTimeNanoSecs;
					m_nextOutputFrameIndex = 0;
					m_totalRecordingDurationNs = 0;
					m_segmentRecordingDurationNs = 0;

					m_videoReadyForRecording = true;
				}

				// Frames are dropped until both video and audio report ready, then the time origin
				// is reset so both tracks start at zero together. Without audio recording
				// m_audioReadyForRecording is already set true when the recording starts.
				if (!m_isReallyRecording) {
					// Frames drawn before both tracks are ready are not sent; the origin is then
					// reset so the first sent frame has time zero.
					if (m_videoReadyForRecording && m_audioReadyForRecording) {
						Log("ScreenRecorder detected video and audio ready. ************************ Starting real recording ************************");
						m_zeroFrameTimeNs = frameTimeNanoSecs;
						m_nextOutputFrameIndex = 0;
						m_totalRecordingDurationNs = 0;
						m_segmentRecordingDurationNs = 0;
						m_isReallyRecording = true;
					}
					else {
						m_lastState = state;
						return false;
					}
				}
			}
			
			// Used when no earlier path has set an origin.
			if (m_zeroFrameTimeNs == long.MinValue)
				m_zeroFrameTimeNs = frameTimeNanoSecs;
			
			long currentFrameTimeNs = frameTimeNanoSecs - m_zeroFrameTimeNs;
			
			// On the first Stopping frame after Recording or Paused, closes the segment if one was
			// running and signals the video end of stream at the last frame's timestamp. Later
			// frames only release the window surface once the video thread asks for it.
			if (state == RecorderState.Stopping) {
				if (m_lastState == RecorderState.Recording || m_lastState == RecorderState.Paused) {
					Log("ScreenRecorder signaling video input EOS to encoder");
					if (m_lastState == RecorderState.Recording) {
						long segmentRecordingDurationNs = frameTimeNanoSecs - m_zeroFrameTimeNs;
						m_totalRecordingDurationNs += segmentRecordingDurationNs;
						m_segmentRecordingDurationNs = 0;
						Log("ScreenRecorder detected Stop. segmentRecordingDurationNs={0} m_totalRecordingDurationNs={1}", Util.NsToSecs(segmentRecordingDurationNs), Util.NsToSecs(m_totalRecordingDurationNs));
					}
					else {
						Log("ScreenRecorder detected Stop while paused. m_totalRecordingDurationNs={0}", Util.NsToSecs(m_totalRecordingDurationNs));
					}

					m_isReallyRecording = false;
					m_sampleEnqueuedEvent.Set();		// needed since we don't send any new video sample to encoder
					// WriteEncodedSample compares encoded times with this value to find the final
					// video sample.
					m_lastVideoSampleTimeSentToEncoderUs = m_videoSampleTimeSentToEncoderUs;
					m_videoEncoder.SignalEndOfInputStream(m_lastVideoSampleTimeSentToEncoderUs);
					// Assert: WriteEncodedSample will set m_lastEncodedVideoSampleReceived = true when the last sample is received

					// this will allow the video encoder thread (DoVideoEncoding) to terminate
					m_lastState = state;
					return false;
				}
				else {
					// once the video encoding thread has finished, release the encoder input window surface
					if (m_mustReleaseVideoEncoderInputWindowSurface) {
						if (m_videoEncoderInputWindowSurface != null) {
							m_videoEncoderInputWindowSurface.release();
							m_videoEncoderInputWindowSurface = null;
						}
						m_mustReleaseVideoEncoderInputWindowSurface = false;
						m_videoEncoderInputWindowSurfaceReleasedEvent.Set();
					}
				}

				m_lastState = state;
				
				return false;
			}
			else {
				
				// take control of the video encoder
				long fullTimeNs = m_totalRecordingDurationNs + currentFrameTimeNs;
				long videoEncoderSampleTimeUs = fullTimeNs / 1000;

				// Though you can set the presentation timestamp with setPresentationTime(), 
				// this changes the nanosecond time to milliseconds when combined with eglSwapBuffers(EGLDisplay, EGLSurface), 
				// so you need the API below to pass the native timestamp.
				
				// This sets which surface to direct rendering commands to, and only needs to be done once for an OpenGL ES context that you have already made current.
				
				GLES20.GlViewport(0, 0, (int) m_surfaceRect.Width, (int) m_surfaceRect.Height);

				// The encoder surface must be current before the clear and the drawing so the
				// commands land in it.
				m_videoEncoderInputWindowSurface.makeCurrent();


				GLES20.GlClear(GLES20.GlColorBufferBit);

				drawingDevice.SetView(m_surfaceRect, viewBox);

				// actual drawing (gl render)
				fillBufferCallback.GlFillBuffer();
				
				m_videoSampleTimeSentToEncoderUs = videoEncoderSampleTimeUs;
				
				// The nanosecond time comes from whole microseconds, so encoded output carries
				// exactly m_videoSampleTimeSentToEncoderUs.
				long nanos = videoEncoderSampleTimeUs * 1000;
				m_videoEncoderInputWindowSurface.setPresentationTime(nanos);

				// swap the buffers with the encoder
				m_videoEncoderInputWindowSurface.swapBuffers();

				// increment output frame index
				m_nextOutputFrameIndex++;

				// update the output segment duration
				double segmentDurationSecs = 1.0 / m_encoderFrameRate;
				// The open segment ends one frame period after this frame: at 30 fps, a frame at
				// 0.5 s extends it to about 0.5333 s.
				m_segmentRecordingDurationNs = currentFrameTimeNs + Util.SecsToNs(segmentDurationSecs);

				m_lastState = state;
				return true;
			}
		}

		private void Log(string format, params object[] args)
		{
			Logger.LogInfo(string.Format(format, args));
		}

		/// <summary>
		/// Conditional on the DEBUGx symbol, so calls to it are dropped unless that symbol is
		/// defined.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUGx")]
		private void Log2(string format, params object[] args)
		{
			Logger.LogInfo(string.Format(format, args));
		}
	}
}
