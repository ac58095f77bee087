/*
 * Demuxes one media file, decodes its video track onto an output surface and decodes its audio
 * track into an AudioBuffer, using up to three threads per instance. Create opens the source and
 * prepares the decoders. Start configures the video decoder with the surface and launches the
 * video decoding thread, which in turn starts the extraction thread; it also starts an audio
 * decoding thread when an audio decoder exists. The extraction thread feeds interleaved samples to
 * both decoders and decides where the stream ends. The decoding threads hand frames and PCM data
 * to callers through wait handles, Draw and the audio read methods, and they coordinate with the
 * extraction thread through shared flags and AutoResetEvents.
 */
using Android.Media;
using Android.Opengl;
using Android.Views;
using Java.Nio;
using System;
using System.Threading;

namespace Renmevik.Component.MonoDroidMedia.VideoComposition {
	using Math = System.Math;
	/// <summary>
	/// Each instance serves one source. m_id names its threads and decides whether Log writes
	/// anything.
	/// </summary>
	public class MediaExtractorAndDecoder {
		MediaExtractor m_mediaExtractor;
		MediaCodec m_videoDecoder;
		MediaCodec m_audioDecoder;
		/// <summary>
		/// Shared error sink. All three threads poll its Error property and pass caught exceptions
		/// to HandleError.
		/// </summary>
		ThreadManager m_threadManager;

		MediaFormat m_videoMediaFormat;
		MediaFormat m_audioMediaFormat;
		/// <summary>
		/// Each thread sets its own exit event as it leaves. The extraction thread waits on the two
		/// decoding exit events before setting its own, so its event means all three threads have
		/// ended.
		/// </summary>
		AutoResetEvent m_extractionThreadExitEvent = new AutoResetEvent(false);
		AutoResetEvent m_videoDecodingThreadExitEvent = new AutoResetEvent(false);
		AutoResetEvent m_audioDecodingThreadExitEvent = new AutoResetEvent(false);
		Thread m_extractionThread;
		Thread m_videoDecodingThread;
		Thread m_audioDecodingThread;
		/// <summary>
		/// Created on each Start. It supplies the Surface the video decoder renders into and draws
		/// the latched frame in Draw.
		/// </summary>
		OutputSurface m_outputSurface;

		int m_videoWidth;
		int m_videoHeight;
		long m_videoDurationUs;
		int m_videoRotationDeg;
		/// <summary>
		/// Read as an integer from the track format. It drives m_videoFrameDurationUs, which is
		/// 1/30 s at 30 fps.
		/// </summary>
		double m_frameRate;
		long m_videoFrameDurationUs;
		int m_audioSampleRate;
		int m_audioChannelCount;
		long m_audioDurationUs;
		/// <summary>
		/// The shorter of the video and audio track durations. The extraction thread uses it to
		/// place its end-of-stream pre-scan.
		/// </summary>
		long m_durationUs;
		/// <summary>
		/// The span of the source to decode, set by Start. Audio before m_cueInUs is trimmed, and
		/// the pre-scan runs only when m_cueOutUs is near the end.
		/// </summary>
		long m_cueInUs;
		long m_cueOutUs;
		/// <summary>
		/// Created by the audio decoding thread before it signals ready. It stays null when there
		/// is no audio track.
		/// </summary>
		AudioBuffer m_audioBuffer;

		/// <summary>
		/// The target format handed to AudioBuffer, which may differ from the source's sample rate
		/// and channel count.
		/// </summary>
		int m_outputAudioSampleRate;
		int m_outputAudioChannelCount;

		/// <summary>
		/// State shared between threads without locks. Each loop re-reads these flags on every
		/// iteration.
		/// </summary>
		bool m_isVideoExtractionAtEos;
		bool m_isAudioExtractionAtEos;
		bool m_hasReadToEndOfVideoStream;
		/// <summary>
		/// Presentation times queued to the decoders. The decoding threads compare output times
		/// with the maximum, because decoded output can come out in a different order than it was
		/// queued.
		/// </summary>
		long m_lastVideoSampleTimeSentToDecoderUs;
		long m_lastAudioSampleTimeSentToDecoderUs;
		long m_maxVideoSampleTimeSentToDecoderUs;
		long m_maxAudioSampleTimeSentToDecoderUs;
		bool m_hasVideoDecodingFinished;
		bool m_hasAudioDecodingFinished;
		bool m_isVideoFinished;
		bool m_isAudioFinished;
		bool m_hasErrorOccured;

		/// <summary>
		/// -1 means the track is absent. HasVideo and HasAudio test these values.
		/// </summary>
		int m_videoTrackIndex = -1;
		int m_audioTrackIndex = -1;
		/// <summary>
		/// Handshake events: the video thread sets the sample-ready event for each held frame and
		/// waits on the composition-done event before going on.
		/// </summary>
		AutoResetEvent m_videoCompositionDoneSyncEvent = new AutoResetEvent(false);
		AutoResetEvent m_videoSampleReadySyncEvent = new AutoResetEvent(false);
		AutoResetEvent m_videoDecodingThreadReadyEvent = new AutoResetEvent(false);
		AutoResetEvent m_audioDecodingThreadReadyEvent = new AutoResetEvent(false);

		int m_id;
		ICanvasRenderer m_canvasRenderer;
		/// <summary>
		/// Composition clock, moved by SetPosition. The video thread holds each decoded frame while
		/// the frame's time is at or after this value.
		/// </summary>
		long m_positionUs;
		/// <summary>
		/// Time of the frame last latched by AwaitNewImage. Draw passes it to DrawImage.
		/// </summary>
		long m_currentVideoSampleTimeUs;
		long m_audioBufferDurationUs = -1;
		/// <summary>
		/// Set once the first audio buffer at or past the cue-in point has been handled, so the
		/// silence or trimming path runs only once.
		/// </summary>
		bool m_firstAudioSampleWrittenToAudioBuffer;

		#region Device

		/// <summary>
		/// Only stores its arguments. Nothing is opened until Create.
		/// </summary>
		public MediaExtractorAndDecoder(int id, ThreadManager threadManager) {
			m_id = id;
			m_threadManager = threadManager;
		}

		/// <summary>
		/// Returns false when the source cannot be opened, has no tracks or has no video track.
		/// When preparing the decoders throws, everything is released and the exception is
		/// rethrown.
		/// </summary>
		public bool Create(string sourcePath) {
			m_mediaExtractor = new MediaExtractor();
			try {
				m_mediaExtractor.SetDataSource(sourcePath);
			}
			catch (Exception) {
				m_mediaExtractor.Release();
				m_mediaExtractor = null;
				return false;
			}

			if (m_mediaExtractor.TrackCount == 0) {
				m_mediaExtractor.Release();
				m_mediaExtractor = null;
				return false;
			}
			try {
				PrepareExtractorAndDecoders();
			}
			catch (Exception) {
				Destroy();
				throw;
			}
			if (m_videoTrackIndex < 0) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Stop failures are swallowed so that Release still runs. Each field is nulled after
		/// release, so a repeated call skips it.
		/// </summary>
		public void Destroy() {
			if (m_videoDecoder != null) {
				try {
					m_videoDecoder.Stop();
				}
				catch (Exception) {
				}
				m_videoDecoder.Release();
				m_videoDecoder = null;
			}
			if (m_audioDecoder != null) {
				try {
					m_audioDecoder.Stop();
				}
				catch (Exception) {
				}
				m_audioDecoder.Release();
				m_audioDecoder = null;
			}
			if (m_mediaExtractor != null) {
				m_mediaExtractor.Release();
				m_mediaExtractor = null;
			}
			if (m_outputSurface != null) {
				m_outputSurface.Release();
				m_outputSurface = null;
			}
		}

		/// <summary>
		/// The renderer is passed to the OutputSurface built in Start, so this must be called
		/// before Start.
		/// </summary>
		public void SetDrawingParameters(ICanvasRenderer canvasRenderer) {
			m_canvasRenderer = canvasRenderer;
		}

		/// <summary>
		/// Requires a successful Create and prior SetDrawingParameters. It resets the per-run
		/// flags, builds the surface, then configures and starts the video decoder before any
		/// decoding thread runs.
		/// </summary>
		public void Start(int index, long cueInUs, long cueOutUs, long audioBufferDurationUs, int outputAudioSampleRate, int outputAudioChannelCount) {
			m_cueInUs = cueInUs;
			m_cueOutUs = cueOutUs;
			m_audioBufferDurationUs = audioBufferDurationUs;
			m_outputAudioSampleRate = outputAudioSampleRate;
			m_outputAudioChannelCount = outputAudioChannelCount;
			if (m_cueInUs < 0) {
				try {
					throw new Exception("VideoDecoder.Start m_cueInUs < 0");
				}
				catch (Exception) {
				}
			}
			long eosOffset = Util.SecsToUs(0.0);
			if (m_cueOutUs > (m_videoDurationUs - eosOffset)) {
				try {
					throw new Exception("VideoDecoder.Start m_cueInUs >= m_durationUs - eosOffset");
				}
				catch (Exception) {
				}
			}
			// The clock starts at cue-in. Frames decoded from the earlier sync point come out
			// before this time and are not held for composition.
			SetPosition(cueInUs);
			m_isVideoFinished = false;
			m_isAudioFinished = false;
			m_hasVideoDecodingFinished = false;
			m_hasAudioDecodingFinished = false;

			m_outputSurface = new OutputSurface(index, m_canvasRenderer, m_videoRotationDeg);
			Surface surface = m_outputSurface.GetSurface();

			m_isVideoExtractionAtEos = false;
			m_isAudioExtractionAtEos = false;

			// Video is configured here, not in PrepareExtractorAndDecoders, because it needs the
			// output surface. The audio decoder was configured when it was created.
			m_videoDecoder.Configure(m_videoMediaFormat, surface, (MediaCrypto) null, 0);
			m_videoDecoder.Start();

			// The video thread creates and starts the extraction thread itself.
			m_videoDecodingThread = new Thread(DoVideoDecoding);
			m_videoDecodingThread.Name = "DoVideoDecoding-" + m_id;
			m_videoDecodingThread.Start();

			if (m_audioDecoder != null) {
				m_audioDecoder.Start();
				m_audioDecodingThread = new Thread(DoAudioDecoding);
				m_audioDecodingThread.Name = "DoAudioDecoding-" + m_id;
				m_audioDecodingThread.Start();
			} else {
				// With no audio decoder, the audio exit event is set here so that the extraction
				// thread's WaitAll on both decoding exit events can finish.
				m_audioDecodingThreadExitEvent.Set();
			}
		}

		/// <summary>
		/// The video thread re-reads this value in its hold loop, so moving it forward releases the
		/// current frame.
		/// </summary>
		public void SetPosition(long position) {
			m_positionUs = position;
		}

		#endregion Device

		#region Sync

		/// <summary>
		/// Returns once the video thread has started the extraction thread.
		/// </summary>
		public void WaitForVideoDecodingThreadReady() {
			m_videoDecodingThreadReadyEvent.WaitOne();
		}

		/// <summary>
		/// Returns once the AudioBuffer exists, so call it before reading audio. Without an audio
		/// track, only SignalNotStarted sets this event.
		/// </summary>
		public void WaitForAudioDecodingThreadReady() {
			m_audioDecodingThreadReadyEvent.WaitOne();
		}

		/// <summary>
		/// The extraction thread reads this flag to mark the next queued video sample as end of
		/// stream. The video thread reads it in its hold loop to stop.
		/// </summary>
		public void SetVideoFinished() {
			Log("  ******************** VideoDecoder.SetVideoFinished()");
			m_isVideoFinished = true;
		}

		/// <summary>
		/// The audio thread stops after the buffer it is handling, and the AudioBuffer is told as
		/// well.
		/// </summary>
		public void SetAudioFinished() {
			Log("  ******************** VideoDecoder.SetAudioFinished()");
			m_isAudioFinished = true;
			if (m_audioBuffer != null) {
				m_audioBuffer.SetFinished();
			}
		}

		/// <summary>
		/// Releases the video thread from its wait on the composition-done event so it can check
		/// the position again.
		/// </summary>
		public void SignalVideoCompositionDone() {
			m_videoCompositionDoneSyncEvent.Set();
		}

		/// <summary>
		/// For a Start that did not complete: sets the events its threads would set, so the
		/// audio composition and the muxing thread waiting on them go on.
		/// </summary>
		public void SignalNotStarted() {
			m_audioDecodingThreadReadyEvent.Set();
			m_extractionThreadExitEvent.Set();
		}

		/// <summary>
		/// Set for each frame ready for Draw, and also when the video thread ends or fails. Waiters
		/// should check HasReadToEndOfVideoStream after waking.
		/// </summary>
		public AutoResetEvent VideoSampleReadySyncEvent => m_videoSampleReadySyncEvent;

		public AutoResetEvent ExtractionThreadExitEvent => m_extractionThreadExitEvent;

		/// <summary>
		/// Becomes true when the final video frame is decoded, or when the video thread stops
		/// because of an error.
		/// </summary>
		public bool HasReadToEndOfVideoStream() {
			return m_hasReadToEndOfVideoStream;
		}

		/// <summary>
		/// True only when the video stream is marked finished and the extraction thread has
		/// recorded an error.
		/// </summary>
		public bool HasErrorOccured() {
			return m_hasReadToEndOfVideoStream && m_hasErrorOccured;
		}

		#endregion Sync

		#region Properties

		public int VideoWidth => m_videoWidth;

		public int VideoHeight => m_videoHeight;

		public long VideoDurationUs => m_videoDurationUs;

		public double FrameRate => m_frameRate;

		public int AudioSampleRate => m_audioSampleRate;

		public int AudioChannelCount => m_audioChannelCount;

		public long AudioDurationUs => m_audioDurationUs;

		public bool HasVideo => m_videoTrackIndex >= 0;

		public bool HasAudio => m_audioTrackIndex >= 0;


		#endregion Properties

		#region Sample Access

		/// <summary>
		/// Draws the frame latched most recently. The video thread is blocked waiting for
		/// composition-done at that point, so the frame stays put during the call.
		/// </summary>
		public void Draw(bool clear) {
			m_outputSurface.DrawImage(m_currentVideoSampleTimeUs, clear);
		}

		#endregion Sample Access

		#region Internal

		/// <summary>
		/// Walks every track. If there are several video or audio tracks, the last one of each kind
		/// replaces the earlier decoders and fields.
		/// </summary>
		void PrepareExtractorAndDecoders() {
			m_durationUs = long.MaxValue;
			for (int i = 0; i < m_mediaExtractor.TrackCount; i++) {
				MediaFormat mediaFormat = m_mediaExtractor.GetTrackFormat(i);
				string mime = mediaFormat.GetString(MediaFormat.KeyMime);
				if (mime.StartsWith("video/")) {
					Log("TrackIndex video={0}  mime={1}", i, mime);
					m_videoDecoder = MediaCodec.CreateDecoderByType(mime);
					m_videoWidth = mediaFormat.GetInteger(MediaFormat.KeyWidth);
					m_videoHeight = mediaFormat.GetInteger(MediaFormat.KeyHeight);
					try {
						// Read by key name with a fallback of 0.
						m_videoRotationDeg = mediaFormat.GetInteger("rotation-degrees");
					}
					catch (Exception) {
						m_videoRotationDeg = 0;
						// Note: Exception may occur on some devices if the video does not have a rotation
					}
					m_videoDurationUs = mediaFormat.GetLong(MediaFormat.KeyDuration);
					m_durationUs = Math.Min(m_durationUs, m_videoDurationUs);
					m_frameRate = mediaFormat.GetInteger(MediaFormat.KeyFrameRate);
					// One frame's duration. At 30 fps this is 1/30 s, about 33,333 µs.
					m_videoFrameDurationUs = Util.SecsToUs(1.0 / m_frameRate);

					Log("  VIDEO: {0}x{1}  duration={2} mime={3}", m_videoWidth, m_videoHeight, m_videoDurationUs, mime);
					m_videoMediaFormat = mediaFormat;
					m_videoTrackIndex = i;
				} else if (mime.StartsWith("audio/")) {
					m_audioDecoder = MediaCodec.CreateDecoderByType(mime);
					m_audioDecoder.Configure(mediaFormat, null, (MediaCrypto) null, 0);
					m_audioSampleRate = mediaFormat.GetInteger(MediaFormat.KeySampleRate);
					m_audioChannelCount = mediaFormat.GetInteger(MediaFormat.KeyChannelCount);
					m_audioDurationUs = mediaFormat.GetLong(MediaFormat.KeyDuration);
					// m_durationUs ends up as the shorter track duration.
					m_durationUs = Math.Min(m_durationUs, m_audioDurationUs);

					m_audioMediaFormat = mediaFormat;
					m_audioTrackIndex = i;

					Log("  AUDIO: samplerate={0} duration={1} mime={2}", m_audioSampleRate, m_audioDurationUs, mime);
				}
			}
		}

		/// <summary>
		/// Runs the demux loop. On each pass it takes the sample at the extractor head, queues it
		/// to the matching decoder and decides end of stream. On exit, it waits for both decoding
		/// threads to end before signalling its own exit.
		/// </summary>
		void DoExtraction(object parameters) {
			try {
				// Duration of 1024 audio samples at the track rate. At 44,100 Hz this is about
				// 0.0232 s.
				long audioFrameDurationUs = Util.SecsToUs((double) 1024 / m_audioSampleRate);
				long timeOutUs = Util.SecsToUs(0.1);
				bool hasSentVideoEosToDecoder = false;
				bool hasSentAudioEosToDecoder = false;
				// Only the video track is selected for the pre-scan, so the scan sees video
				// samples alone.
				m_mediaExtractor.SelectTrack(m_videoTrackIndex);


				// Pre-process extraction to detect end-of-stream
				long eosVideoSampleTimeUs = -1;
				// Ten frames before the end. For a 10 s clip at 30 fps this is 10,000,000 −
				// 333,330 = 9,666,670 µs, and the scan runs only when cue-out is at or beyond that
				// point.
				long eosExtractorReadPositionUs = m_durationUs - 10 * m_videoFrameDurationUs;
				if (m_cueOutUs >= eosExtractorReadPositionUs) {
					m_mediaExtractor.SeekTo(eosExtractorReadPositionUs, MediaExtractorSeekTo.PreviousSync);
					// Reads to the end of the extractor. eosVideoSampleTimeUs keeps the time of
					// the last video sample it saw.
					while (m_mediaExtractor.SampleTrackIndex >= 0) {
						Log("DoExtraction Preprocessing: trackIndex={0} sampleTime={1} flags={2}", m_mediaExtractor.SampleTrackIndex, m_mediaExtractor.SampleTime, m_mediaExtractor.SampleFlags);
						if (m_mediaExtractor.SampleTrackIndex == m_videoTrackIndex) {
							eosVideoSampleTimeUs = m_mediaExtractor.SampleTime;
						}
						bool ok2 = m_mediaExtractor.Advance();
						if (!ok2) {
							Log("DoExtraction.Preprocessing, !ok2 trackIndex = {0}", m_mediaExtractor.SampleTrackIndex);
						}
					}
				}
				Log("DoExtraction after Preprocessing: eosVideoSampleTimeUs={0}", eosVideoSampleTimeUs);

				// Seeks video to the sync sample at or before cue-in, then selects audio and seeks
				// again to that sample's time so both tracks start together.
				m_mediaExtractor.SeekTo(m_cueInUs, MediaExtractorSeekTo.PreviousSync);
				long seekTimeUs = m_mediaExtractor.SampleTime;
				if (m_audioTrackIndex >= 0) {
					m_mediaExtractor.SelectTrack(m_audioTrackIndex);
				}
				m_mediaExtractor.SeekTo(seekTimeUs, MediaExtractorSeekTo.PreviousSync);
				while (true) {
					if (m_isVideoExtractionAtEos && m_isAudioExtractionAtEos) {
						Log("**************  DoExtraction EXITING m_isVideoExtractionAtEos && m_isAudioExtractionAtEos");
						break;
					}
					if (m_hasVideoDecodingFinished && m_hasAudioDecodingFinished) {
						Log("**************  DoExtraction EXITING m_hasVideoDecodingFinished && m_hasAudioDecodingFinished");
						break;
					}
					if (hasSentVideoEosToDecoder && hasSentAudioEosToDecoder) {
						Log("**************  DoExtraction EXITING hasSentVideoEosToDecoder && hasSentAudioEosToDecoder");
						break;
					}
					if (m_hasErrorOccured || m_threadManager.Error != null) {
						Log("********************  DoExtraction.Video EXITING m_hasErrorOccured || m_threadManager.Error != null");
						break;
					}
					// Snapshot taken so that one pass uses consistent values, even if the caller
					// changes the flags during it.
					bool isVideoFinished = m_isVideoFinished;
					bool isAudioFinished = m_isAudioFinished;
					int trackIndex = m_mediaExtractor.SampleTrackIndex;
					bool reachedEosPosition = false;
					if (trackIndex == m_videoTrackIndex) {
						// After video end of stream has been queued, the remaining video samples
						// are only skipped. Reaching the extractor end sets both at-EOS flags and
						// leaves the loop.
						if (hasSentVideoEosToDecoder) {
							Log("  DoExtraction.Video already finished, just advancing extractor. isVideoFinished={0} isAudioFinished={1} hasSentVideoEosToDecoder={2} hasSentAudioEosToDecoder={3} extractor.Time={4}", isVideoFinished, isAudioFinished, hasSentVideoEosToDecoder, hasSentAudioEosToDecoder, m_mediaExtractor.SampleTime);

							bool ok3 = m_mediaExtractor.Advance();
							if (!ok3) {
								Log("  DoExtraction.Video already finished, !ok2 trackIndex = {0}", m_mediaExtractor.SampleTrackIndex);
							}
							if (m_mediaExtractor.SampleTrackIndex >= 0) {
								continue;
							} else {
								Log("  DoExtraction.Video already finished, reached EOS on extractor. exiting extraction loop. isVideoFinished={0} isAudioFinished={1} extractor.Time={2}", isVideoFinished, isAudioFinished, m_mediaExtractor.SampleTime);
								m_isVideoExtractionAtEos = true;
								m_isAudioExtractionAtEos = true;
								break;
							}
						}
						Log("  DoExtraction.Video before DequeueInputBuffer isVideoFinished={0} isAudioFinished={1} hasSentVideoEosToDecoder={2} hasSentAudioEosToDecoder={3} extractor.Time={4}", isVideoFinished, isAudioFinished, hasSentVideoEosToDecoder, hasSentAudioEosToDecoder, m_mediaExtractor.SampleTime);
						if (Util.Prob()) {
							throw new Exception("m_videoDecoder.DequeueInputBuffer");
						}
						// Retries happen only when DequeueInputBuffer throws, up to 50 times with
						// 100 ms pauses. A plain timeout does not count.
						int maxRetries = 50;
						int currentRetryCount = 0;
						int videoInputBufferIndex = -1;
						// A plain timeout (-1) leaves this loop, so the index < 0 branch below can
						// check whether the decoding threads have finished.
						while (videoInputBufferIndex < 0) {
							try {
								videoInputBufferIndex = m_videoDecoder.DequeueInputBuffer(timeOutUs);
								if (videoInputBufferIndex < 0) {
									break;
								}
							}
							catch (Exception e) {
								if (currentRetryCount >= maxRetries) {
									Log("  ******************* DoExtraction.Video DequeueInputBuffer exception, retried {1} times, ABORT. e={0}", e, currentRetryCount);
									throw;
								} else {
									Log("  ******************* DoExtraction.Video DequeueInputBuffer exception, will retry n={1}. e={0}", e, currentRetryCount);
									currentRetryCount++;
									Thread.Sleep(100);
								}
							}
						}


						Log("  DoExtraction.Video after DequeueInputBuffer index={0}  isVideoFinished={1} isAudioFinished={2} extractor.Time={3}", videoInputBufferIndex, isVideoFinished, isAudioFinished, m_mediaExtractor.SampleTime);
						// On a timeout the extractor is not advanced, so the same sample is tried
						// again on the next pass. The exceptions are when both decoding threads
						// are done, which exits the loop, or when video decoding has ended, which
						// marks video end of stream as sent.
						if (videoInputBufferIndex < 0) {
							if (timeOutUs < 0) {
								throw new Exception("Video inputBufferIndex < 0 for infinite timeout. not expected");
							} else if (m_hasVideoDecodingFinished && m_hasAudioDecodingFinished) {
								Log("**************  Video after DequeueInputBuffer FINISHED detected. index={0}  isVideoFinished={1} isAudioFinished={2}", videoInputBufferIndex, isVideoFinished, isAudioFinished);
								break;
							} else if (m_hasVideoDecodingFinished) {
								hasSentVideoEosToDecoder = true;
								continue;
							} else {
								continue;
							}
						}

						// Time and flags are read before Advance, which moves the extractor to the
						// next sample.
						long sampleTimeUs = m_mediaExtractor.SampleTime;
						MediaExtractorSampleFlags sampleFlags = m_mediaExtractor.SampleFlags;
						ByteBuffer videoInputBuffer = m_videoDecoder.GetInputBuffer(videoInputBufferIndex);
						if (Util.Prob()) {
							throw new Exception("m_videoDecoder.GetInputBuffer");
						}
						int videoSampleSize = m_mediaExtractor.ReadSampleData(videoInputBuffer, 0);
						if (videoSampleSize < 0) {
							throw new Exception("Video sampleSize < 0. not expected ?");
						}
						Log("************************************* xxxx Video Sample read: sampleTimeUs={0} sampleSize={1} trackIndex={2} sampleFlags={3}", sampleTimeUs, videoSampleSize, trackIndex, sampleFlags);

						// We can now remove it from the extractor.
						bool ok2 = m_mediaExtractor.Advance();
						if (!ok2) {
							Log("  ******************* DoExtraction.Video after Advance, !ok2 trackIndex = {0}", m_mediaExtractor.SampleTrackIndex);
						}
						Log("xxxx Video after Advance: sampleTrackIndex={0} time={1} flags={2}", m_mediaExtractor.SampleTrackIndex, m_mediaExtractor.SampleTime, m_mediaExtractor.SampleFlags);
						// When the extractor is exhausted, both tracks count as at end of stream.
						if (m_mediaExtractor.SampleTrackIndex < 0) {
							Log("  DoExtraction.Video reached EOS on extractor. isVideoFinished={0} isAudioFinished={1} extractor.Time={2}", isVideoFinished, isAudioFinished, m_mediaExtractor.SampleTime);
							m_isVideoExtractionAtEos = true;
							m_isAudioExtractionAtEos = true;
							reachedEosPosition = true;
						}

						m_lastVideoSampleTimeSentToDecoderUs = sampleTimeUs;
						if (sampleTimeUs > m_maxVideoSampleTimeSentToDecoderUs) {
							m_maxVideoSampleTimeSentToDecoderUs = sampleTimeUs;
						}
						// Stretches a duration that is shorter than the samples. With a duration
						// of 10,000,000 µs and a frame of 33,333 µs, a sample at 9,980,000 exceeds
						// 9,966,667, so the duration becomes 10,013,333.
						if (sampleTimeUs > (m_videoDurationUs - m_videoFrameDurationUs)) {
							Log("  DoExtraction.Video correcting video duration from {0} to {1}", m_videoDurationUs, sampleTimeUs + m_videoFrameDurationUs);
							m_videoDurationUs = sampleTimeUs + m_videoFrameDurationUs;
						}
						if (eosVideoSampleTimeUs >= 0) {
							// An exact match with the last video sample found by the pre-scan.
							if (sampleTimeUs == eosVideoSampleTimeUs) {
								Log("  DoExtraction.Video detected EOS (eosVideoSampleTime match) on extractor. isVideoFinished={0} isAudioFinished={1} sampleTime={2} eosVideoSampleTimeUs={3} m_videoDurationUs={4}", isVideoFinished, isAudioFinished, sampleTimeUs, eosVideoSampleTimeUs, m_videoDurationUs);
								m_isVideoExtractionAtEos = true;
								reachedEosPosition = true;
							}
						} else {
							// If m_cueOutUs is near the end, then we cannot find the eosVideoSampleTimeUs ahead of time
							// In that case, we use a tolerace of a few half frames
							long eosPosition = m_videoDurationUs - (long) (1.5 * m_videoFrameDurationUs);
							if (sampleTimeUs >= eosPosition) {
								Log("  DoExtraction.Video detected EOS (position near end) on extractor. isVideoFinished={0} isAudioFinished={1} sampleTime={2} eosPosition={3} m_videoDurationUs={4}", isVideoFinished, isAudioFinished, sampleTimeUs, eosPosition, m_videoDurationUs);
								m_isVideoExtractionAtEos = true;
								reachedEosPosition = true;
							}
						}
						MediaCodecBufferFlags mediaCodecBufferFlags = 0;
						// Carries the extractor's sync flag over to the decoder as a key frame
						// flag.
						if ((sampleFlags & MediaExtractorSampleFlags.SyncFrame) != 0) {
							mediaCodecBufferFlags = MediaCodecBufferFlags.KeyFrame;
						}
						// The end-of-stream flag rides on this real sample rather than an empty
						// buffer. After this, later video samples are skipped.
						if ((reachedEosPosition || isVideoFinished)) {
							mediaCodecBufferFlags |= MediaCodecBufferFlags.EndOfStream;
							hasSentVideoEosToDecoder = true;
							Log("************************************************************************************** EOS Video after QueueInputBuffer [{0}] {1} sampleSize={2} flags={3}", videoInputBufferIndex, sampleTimeUs, videoSampleSize, mediaCodecBufferFlags);
						}
						if (Util.Prob()) {
							throw new Exception("m_videoDecoder.QueueInputBuffer");
						}
						m_videoDecoder.QueueInputBuffer(videoInputBufferIndex, 0, videoSampleSize, sampleTimeUs, mediaCodecBufferFlags);
					} else if (trackIndex == m_audioTrackIndex) {
						if (hasSentAudioEosToDecoder) {
							Log("  DoExtraction.Audio already finished, just advancing extractor. isVideoFinished={0} isAudioFinished={1} hasSentVideoEosToDecoder={2} hasSentAudioEosToDecoder={3} extractor.Time={4}", isVideoFinished, isAudioFinished, hasSentVideoEosToDecoder, hasSentAudioEosToDecoder, m_mediaExtractor.SampleTime);

							bool ok3 = m_mediaExtractor.Advance();
							if (!ok3) {
								Log("  ******************* DoExtraction.Audio already finished, !ok2 trackIndex = {0}", m_mediaExtractor.SampleTrackIndex);
							}
							if (m_mediaExtractor.SampleTrackIndex >= 0) {
								continue;
							} else {
								Log("  DoExtraction.Audio already finished, reached EOS on extractor. exiting extraction loop. isVideoFinished={0} isAudioFinished={1} hasSentVideoEosToDecoder={2} hasSentAudioEosToDecoder={3} extractor.Time={4}", isVideoFinished, isAudioFinished, hasSentVideoEosToDecoder, hasSentAudioEosToDecoder, m_mediaExtractor.SampleTime);
								m_isVideoExtractionAtEos = true;
								m_isAudioExtractionAtEos = true;
								break;
							}
						}
						Log("  DoExtraction.Audio before DequeueInputBuffer isVideoFinished={0} isAudioFinished={1} hasSentVideoEosToDecoder={2} hasSentAudioEosToDecoder={3} extractor.Time={4}", isVideoFinished, isAudioFinished, hasSentVideoEosToDecoder, hasSentAudioEosToDecoder, m_mediaExtractor.SampleTime);
						if (Util.Prob()) {
							throw new Exception("m_audioDecoder.DequeueInputBuffer");
						}
						int maxRetries = 50;
						int currentRetryCount = 0;
						int audioInputBufferIndex = -1;
						while (audioInputBufferIndex < 0) {
							try {
								audioInputBufferIndex = m_audioDecoder.DequeueInputBuffer(timeOutUs);
								if (audioInputBufferIndex < 0) {
									break;
								}
							}
							catch (Exception e) {
								if (currentRetryCount >= maxRetries) {
									Log("  ******************* DoExtraction.Audio DequeueInputBuffer exception, retried {1} times, ABORT. e={0}", e, currentRetryCount);
									throw;
								} else {
									Log("  ******************* DoExtraction.Audio DequeueInputBuffer exception, will retry n={1}. e={0}", e, currentRetryCount);
									currentRetryCount++;
									Thread.Sleep(100);
								}
							}
						}
						Log("  DoExtraction.Audio after DequeueInputBuffer index={0}  isVideoFinished={1} isAudioFinished={2}", audioInputBufferIndex, isVideoFinished, isAudioFinished);
						if (audioInputBufferIndex < 0) {
							if (timeOutUs < 0) {
								throw new Exception("Audio inputBufferIndex < 0 for infinite timeout. not expected");
							} else if (m_hasVideoDecodingFinished && m_hasAudioDecodingFinished) {
								Log("**************  DoExtraction.Audio after DequeueInputBuffer FINISHED detected. index={0}  isVideoFinished={1} isAudioFinished={2}", audioInputBufferIndex, isVideoFinished, isAudioFinished);
								break;
							} else if (m_hasAudioDecodingFinished) {
								hasSentAudioEosToDecoder = true;
								continue;
							} else {
								continue;
							}
						}

						long sampleTimeUs = m_mediaExtractor.SampleTime;
						MediaExtractorSampleFlags sampleFlags = m_mediaExtractor.SampleFlags;
						ByteBuffer audioInputBuffer = m_audioDecoder.GetInputBuffer(audioInputBufferIndex);
						if (Util.Prob()) {
							throw new Exception("m_audioDecoder.GetInputBuffer");
						}
						int audioSampleSize = m_mediaExtractor.ReadSampleData(audioInputBuffer, 0);
						if (audioSampleSize < 0) {
							throw new Exception("Audio sampleSize < 0. not expected ?");
						}
						// At 44,100 Hz the frame is about 23,219 µs, so for a 10,000,000 µs track
						// any sample at or after about 9,965,172 µs ends audio.
						long eosPosition = m_audioDurationUs - (long) (1.5 * audioFrameDurationUs);
						Log("  ************************************* DoExtraction.Audio Sample read: sampleTimeUs={0} sampleSize={1} trackIndex={2} sampleFlags={3} eosPositionUs={4}", sampleTimeUs, audioSampleSize, trackIndex, sampleFlags, eosPosition);

						// We can now remove it from the extractor.
						bool ok2 = m_mediaExtractor.Advance();
						if (!ok2) {
							Log("  DoExtraction.Audio after Advance, !ok2 trackIndex = {0}", m_mediaExtractor.SampleTrackIndex);
						}
						Log("xxxx Audio after Advance: sampleTrackIndex={0} time={1} flags={2}", m_mediaExtractor.SampleTrackIndex, m_mediaExtractor.SampleTime, m_mediaExtractor.SampleFlags);
						if (m_mediaExtractor.SampleTrackIndex < 0) {
							Log("  DoExtraction.Audio reached EOS on extractor. isVideoFinished={0} isAudioFinished={1} extractor.Time={2}", isVideoFinished, isAudioFinished, m_mediaExtractor.SampleTime);
							m_isVideoExtractionAtEos = true;
							m_isAudioExtractionAtEos = true;
							reachedEosPosition = true;
						}

						m_lastAudioSampleTimeSentToDecoderUs = sampleTimeUs;
						if (sampleTimeUs > m_maxAudioSampleTimeSentToDecoderUs) {
							m_maxAudioSampleTimeSentToDecoderUs = sampleTimeUs;
						}
						if (sampleTimeUs > (m_audioDurationUs - audioFrameDurationUs)) {
							Log("  DoExtraction.Audio correcting audio duration from {0} to {1}", m_audioDurationUs, sampleTimeUs + audioFrameDurationUs);
							m_audioDurationUs = sampleTimeUs + audioFrameDurationUs;
						}
						// Unlike reaching the extractor end, this marks only audio as finished.
						if (sampleTimeUs >= eosPosition) {
							Log("  DoExtraction.Audio detected EOS (position near end) on extractor. isVideoFinished={0} isAudioFinished={1} sampleTime={2} eosPosition={3} m_audioDurationUs={4}", isVideoFinished, isAudioFinished, sampleTimeUs, eosPosition, m_audioDurationUs);
							m_isAudioExtractionAtEos = true;
							reachedEosPosition = true;
						}

						MediaCodecBufferFlags mediaCodecBufferFlags = 0;
						if (reachedEosPosition || isAudioFinished) {
							// Audio buffers carry only the end-of-stream flag and never a key
							// frame flag.
							mediaCodecBufferFlags = MediaCodecBufferFlags.EndOfStream;
							hasSentAudioEosToDecoder = true;
							Log("************************************************************************************** EOS Audio after QueueInputBuffer [{0}] {1} sampleSize={2} flags={3}", audioInputBufferIndex, sampleTimeUs, audioSampleSize, mediaCodecBufferFlags);
						}
						if (Util.Prob()) {
							throw new Exception("m_audioDecoder.QueueInputBuffer");
						}
						m_audioDecoder.QueueInputBuffer(audioInputBufferIndex, 0, audioSampleSize, sampleTimeUs, mediaCodecBufferFlags);
					} else {
						// Any other track index, including -1 from an exhausted extractor, goes to
						// the handler as an error.
						throw new Exception("trackIndex == -1. not expected");
					}
				}
			}
			catch (Exception e)
			{
				Util.Log("????????????????????????? VideoDecoder.DoExtraction e={0}", e);
				// Setting this flag makes both decoding loops exit on their next poll.
				m_hasErrorOccured = true;
				m_threadManager.HandleError(e);
			}

			Log("**********************     VideoDecoder.DoExtraction exiting, waiting for other threads to terminate");
			// Waits for the decoding exit events so that ExtractionThreadExitEvent marks the end
			// of all three threads.
			WaitHandle.WaitAll(new WaitHandle[] { m_videoDecodingThreadExitEvent, m_audioDecodingThreadExitEvent });
			m_extractionThreadExitEvent.Set();
			Log("**********************");
			Log("**********************     VideoDecoder.DoExtraction exiting");
			Log("**********************");
		}

	/// <summary>
	/// Polls video output. Each frame at or after the clock is latched on the surface and held
	/// until the caller has composed it, and the loop ends at the final frame, on an error, or when
	/// video is marked finished.
	/// </summary>
	void DoVideoDecoding(object parameters) {
			m_extractionThread = new Thread(DoExtraction);
			m_extractionThread.Name = "DoExtraction-" + m_id;
			m_extractionThread.Start();
			// Set only after the extraction thread is running.
			m_videoDecodingThreadReadyEvent.Set();
			try {
				// ================ START LOOP ================
				long timeoutUs = Util.SecsToUs(0.01);
				for (;;) {
					MediaCodec.BufferInfo bufferInfo = new MediaCodec.BufferInfo();
					int outputBufferIndex = m_videoDecoder.DequeueOutputBuffer(bufferInfo, timeoutUs);
					if (Util.Prob()) {
						throw new Exception("m_videoDecoder.DequeueOutputBuffer");
					}
					// On an error, the video stream is marked finished and any waiter is woken
					// before the loop ends.
					if (m_hasErrorOccured || m_threadManager.Error != null) {
						Log("**************  VideoDecoder.DoVideoDecoding EXITING m_hasErrorOccured || m_threadManager.Error != null");
						m_hasReadToEndOfVideoStream = true;
						m_videoSampleReadySyncEvent.Set();
						break;
					}

					// Negative dequeue results are status codes, compared by casting to the enum.
					MediaCodecInfoState decoderStatus = (MediaCodecInfoState) outputBufferIndex;
					if (decoderStatus == MediaCodecInfoState.TryAgainLater) {
					} else if (decoderStatus == MediaCodecInfoState.OutputBuffersChanged) {
						Log("  Video OutputBuffersChanged");
					} else if (decoderStatus == MediaCodecInfoState.OutputFormatChanged) {
						Log("  Video OutputFormatChanged {0}", m_videoDecoder.OutputFormat);
					} else if (outputBufferIndex >= 0) {
						long sampleTime = bufferInfo.PresentationTimeUs;
						// Empty buffers and frames before the clock are not held. For example,
						// with the clock at 1,000,000 µs, a frame at 966,667 µs passes through
						// without a handshake.
						bool doRender = bufferInfo.Size > 0;
						if (doRender &&  sampleTime < m_positionUs) {
							doRender = false;
						}
						Log("**{4}  Video DequeueOutputBuffer index={0}  sampleTime={1}  size={2} flags={3}", outputBufferIndex, sampleTime, bufferInfo.Size, bufferInfo.Flags, (doRender) ? "**" : "--");
						// Every output buffer is released with render set to true. The thread
						// waits for the image only when doRender holds.
						m_videoDecoder.ReleaseOutputBuffer(outputBufferIndex, true);

						bool isEosVideoSample = false;
						// The final frame is the one at or after the largest time queued, once
						// extraction has reached end of stream.
						if (m_isVideoExtractionAtEos && sampleTime >= m_maxVideoSampleTimeSentToDecoderUs) {
							Log("  ******************** VideoDecoder.DoVideoDecoding - extraction eos detected and decoded eosVideoSample  m_isVideoFinished={0} m_isAudioFinished={1} sampleTimeUs={2} m_lastVideoSampleTimeSentToDecoderUs={3} m_maxVideoSampleTimeSentToDecoderUs={4}", m_isVideoFinished, m_isAudioFinished, sampleTime, m_lastVideoSampleTimeSentToDecoderUs, m_maxVideoSampleTimeSentToDecoderUs);
							isEosVideoSample = true;
							m_hasReadToEndOfVideoStream = true;
						}
						if (doRender) {
							Log("################## before await **{4}  Video DequeueOutputBuffer index={0}  sampleTime={1}  size={2} flags={3}", outputBufferIndex, sampleTime, bufferInfo.Size, bufferInfo.Flags, (doRender) ? "**" : "--");
							m_outputSurface.AwaitNewImage();
							Log("################## after await **{4}  Video DequeueOutputBuffer index={0}  sampleTime={1}  size={2} flags={3}", outputBufferIndex, sampleTime, bufferInfo.Size, bufferInfo.Flags, (doRender) ? "**" : "--");
							m_currentVideoSampleTimeUs = sampleTime;
							bool isLoopBroken = false;
							// Offers the same frame on each round until the clock passes it. For a
							// frame at 1,000,000 µs, rounds run at clock values 966,667 and
							// 1,000,000, and the loop leaves at 1,033,333.
							while (sampleTime >= m_positionUs) {
								m_videoSampleReadySyncEvent.Set();
								m_videoCompositionDoneSyncEvent.WaitOne();
								if (m_isVideoFinished) {
									Log("  ******************** VideoDecoder.DoVideoDecoding - media composer VideoIsFinished detected  m_isVideoFinished={0} m_isAudioFinished={1}", m_isVideoFinished, m_isAudioFinished);
									isLoopBroken = true;
									break;
								}
							}
							if (isLoopBroken) {
								break;
							}
						}
						// Ends after the final frame even when that frame was not held.
						if (isEosVideoSample) {
							Log("  ******************** VideoDecoder.DoVideoDecoding exiting - extraction eos detected and decoded eosVideoSample  m_isVideoFinished={0} m_isAudioFinished={1} sampleTimeUs={2} m_lastVideoSampleTimeSentToDecoderUs={3}", m_isVideoFinished, m_isAudioFinished, sampleTime, m_lastVideoSampleTimeSentToDecoderUs);
							break;
						}
					}
				}
				// ================ END LOOP ================
				m_videoSampleReadySyncEvent.Set();

				// If we break the looper/loop above, there may still be a GEOS video sample waiting in the decoder. Wash it away or it will crash the next decoder
				try {
					for (;;) {
						long timeoutUs2 = Util.SecsToUs(0.1);
						MediaCodec.BufferInfo bufferInfo = new MediaCodec.BufferInfo();
						int outputBufferIndex = m_videoDecoder.DequeueOutputBuffer(bufferInfo, timeoutUs2);
						Log("     VideoDecoder.DoVideoDecoding draining outputBufferIndex={0}", outputBufferIndex);
						// A timeout or any status code ends the drain.
						if (outputBufferIndex < 0) {
							break;
						}
						// Released without rendering, so nothing more reaches the surface.
						m_videoDecoder.ReleaseOutputBuffer(outputBufferIndex, false);
					}
				}
				catch (Exception) {
					// throws ObjectDisposedException
				}
			}
			catch (Exception e) {
				Util.Log("????????????????????????? VideoDecoder.DoVideoDecoding e={0}", e);
				m_threadManager.HandleError(e);
				// Marks the video stream finished and wakes any waiter, so the composer does not
				// block forever.
				m_hasReadToEndOfVideoStream = true;
				m_videoSampleReadySyncEvent.Set();
			}

			Log("**********************");
			Log("**********************     VideoDecoder.DoVideoDecoding exiting");
			Log("**********************");
			// Set before the exit event. The extraction loop tests this flag to stop.
			m_hasVideoDecodingFinished = true;
			m_videoDecodingThreadExitEvent.Set();
		}

		/// <summary>
		/// Creates the AudioBuffer, then writes decoded PCM into it. The first buffer is aligned to
		/// cue-in by padding with silence or by cutting its leading bytes, and end of stream is
		/// marked on exit.
		/// </summary>
		void DoAudioDecoding(object parameters) {
			try {
				// Capacity from the requested duration. For 500,000 µs at 44,100 Hz stereo this is
				// 88,200 bytes.
				int audioByteCount = GetAudioByteCountFromUs(m_audioBufferDurationUs, m_audioSampleRate, m_audioChannelCount);
				m_audioBuffer = new AudioBuffer(audioByteCount, m_audioSampleRate, m_audioChannelCount, m_outputAudioSampleRate, m_outputAudioChannelCount);
				m_audioDecodingThreadReadyEvent.Set();
				// ================ START LOOP ================
				long timeoutUs = Util.SecsToUs(0.01);				
				for (;;) {
					MediaCodec.BufferInfo bufferInfo = new MediaCodec.BufferInfo();
					int outputBufferIndex = m_audioDecoder.DequeueOutputBuffer(bufferInfo, timeoutUs);
					if (Util.Prob()) {
						throw new Exception("m_audioDecoder.DequeueOutputBuffer");
					}
					if (m_hasErrorOccured || m_threadManager.Error != null) {
						Log("**************  VideoDecoder.DoAudioDecoding EXITING m_hasErrorOccured || m_threadManager.Error != null");
						break;
					}
					MediaCodecInfoState decoderStatus = (MediaCodecInfoState) outputBufferIndex;
					if (decoderStatus == MediaCodecInfoState.TryAgainLater) {
					} else if (decoderStatus == MediaCodecInfoState.OutputBuffersChanged) {
						Log("  Audio OutputBuffersChanged");
					} else if (decoderStatus == MediaCodecInfoState.OutputFormatChanged) {
						Log("  Audio OutputFormatChanged {0}", m_audioDecoder.OutputFormat);
					} else if (outputBufferIndex >= 0) {
						// Assumes 16-bit samples. 4096 bytes at 44,100 Hz stereo last 4096 /
						// 176,400 ≈ 0.0232 s.
						long bufferDurationUs = Util.SecsToUs(GetAudioDurationSecs(bufferInfo.Size, m_audioSampleRate, m_audioChannelCount));

						long startUs = bufferInfo.PresentationTimeUs;
						long endUs = startUs + bufferDurationUs;
						if (bufferInfo.Size == 0) {
							Log("            ************************");
							Log("            ************************");
							Log("            ************************ DoAudioDecoding: bufferInfo.Size == 0 outputBufferIndex={0}  sampleTime={1}", outputBufferIndex, startUs);
							Log("            ************************");
							Log("            ************************");
						}

						// The value passed to TryWrite.
						int timeout = 10;
						ByteBuffer byteBuffer = m_audioDecoder.GetOutputBuffer(outputBufferIndex);
						if (!m_firstAudioSampleWrittenToAudioBuffer) {
							if (startUs > m_cueInUs) {
								// Zeros cover the gap from cue-in to this buffer's start. A start
								// of 1,050,000 µs with cue-in at 1,000,000 µs gives 0.05 s, or
								// 8,820 bytes at 44,100 Hz stereo.
								int silenceByteCount = GetAudioByteCountFromUs(startUs - m_cueInUs, m_audioSampleRate, m_audioChannelCount);
								ByteBuffer silenceBytes = ByteBuffer.Wrap(new byte[silenceByteCount]);
								Log("            ****** DoAudioDecoding.AudioWrite silence sample=[{0}, {1}] size={2}", Util.UsToSecs(startUs), Util.UsToSecs(endUs), silenceByteCount);
								if (timeout <= 0) {
									m_audioBuffer.Write(silenceBytes, 0, silenceByteCount);
								} else {
									m_audioBuffer.TryWrite(silenceBytes, 0, silenceByteCount, timeout);
								}
								m_firstAudioSampleWrittenToAudioBuffer = true;
							} else if (endUs > m_cueInUs) {
								// Bytes to cut from the front. A buffer starting 10,000 µs before
								// cue-in at 44,100 Hz stereo skips 1,764 bytes, so 2,332 of 4,096
								// bytes remain.
								int headerOffset = GetAudioByteCountFromUs(m_cueInUs - startUs, m_audioSampleRate, m_audioChannelCount);
								int count = bufferInfo.Size - headerOffset;
								// At least one 16-bit sample per channel must remain.
								if (count >= 2 * m_audioChannelCount) {
									Log("            ****** DoAudioDecoding.AudioWrite FIRST PARTIAL SAMPLE sample=[{0}, {1}] size={2}", Util.UsToSecs(startUs), Util.UsToSecs(endUs), count);
									if (timeout <= 0) {
										m_audioBuffer.Write(byteBuffer, headerOffset, count);
									} else {
										m_audioBuffer.TryWrite(byteBuffer, headerOffset, count, timeout);
									}
								} else {
									// Sample size isn't large enough to carry audio data (skip or else the Write (audio buffer) will throw an exception)
								}
								m_firstAudioSampleWrittenToAudioBuffer = true;
							} else {								
								// The buffer ends at or before cue-in and is dropped entirely.
								Log("            ****** DoAudioDecoding.AudioWrite IGNORING EARLY SAMPLE sample=[{0}, {1}]", Util.UsToSecs(startUs), Util.UsToSecs(endUs));
							}
						} else {
							Log("            ****** DoAudioDecoding.AudioWrite NORMAL sample=[{0}, {1}] size={2}", Util.UsToSecs(startUs), Util.UsToSecs(endUs), bufferInfo.Size);
							if (timeout <= 0) {
								m_audioBuffer.Write(byteBuffer, 0, bufferInfo.Size);
							} else {
								m_audioBuffer.TryWrite(byteBuffer, 0, bufferInfo.Size, timeout);
							}
						}

						Log("----  VideoDecoder.DoAudioDecoding DequeueOutputBuffer index={0}  sampleTime={1}  size={2} flags={3}", outputBufferIndex, startUs, bufferInfo.Size, bufferInfo.Flags);
						m_audioDecoder.ReleaseOutputBuffer(outputBufferIndex, false);

						// Stops after handling the current buffer once the caller marks audio
						// finished.
						if (m_isAudioFinished) {
							Log("  ******************** VideoDecoder.DoAudioDecoding - media composer AudioIsFinished detected  m_isVideoFinished={0} m_isAudioFinished={1}", m_isVideoFinished, m_isAudioFinished);
							break;
						}

						// The final audio buffer is the one at or after the largest time queued,
						// once extraction has reached end of stream.
						if (m_isAudioExtractionAtEos && startUs >= m_maxAudioSampleTimeSentToDecoderUs) {
							Log("  ******************** VideoDecoder.DoAudioDecoding - extraction eos detected  m_isVideoFinished={0} m_isAudioFinished={1} sampleTimeUs={2} m_lastVideoSampleTimeSentToDecoderUs={3} m_maxAudioSampleTimeSentToDecoderUs={4}", m_isVideoFinished, m_isAudioFinished, startUs, m_lastAudioSampleTimeSentToDecoderUs, m_maxAudioSampleTimeSentToDecoderUs);
							break;
						}
					}
				}
				// ================ END LOOP ================
				m_audioBuffer.SetEndOfStream();
				// If we break the looper/loop above, there may still be a GEOS video sample waiting in the decoder. Wash it away
				try {
					for (;;) {
						long timeoutUs2 = Util.SecsToUs(0.1);
						MediaCodec.BufferInfo bufferInfo = new MediaCodec.BufferInfo();
						int outputBufferIndex = m_audioDecoder.DequeueOutputBuffer(bufferInfo, timeoutUs2);
						Log("     VideoDecoder.DoAudioDecoding draining outputBufferIndex={0}", outputBufferIndex);
						if (outputBufferIndex < 0) {
							break;
						}
						m_audioDecoder.ReleaseOutputBuffer(outputBufferIndex, false);
					}
				}
				catch (Exception) {
					// throws ObjectDisposedException
				}
			}
			catch (Exception e) {
				Util.Log("????????????????????????? VideoDecoder.DoAudioDecoding e={0}", e);
				m_threadManager.HandleError(e);
			}
			Log("**********************");
			Log("**********************     VideoDecoder.DoAudioDecoding exiting");
			Log("**********************");
			// Set before the exit event, because the extraction loop tests this flag.
			m_hasAudioDecodingFinished = true;
			m_audioDecodingThreadExitEvent.Set();
		}

		/// <summary>
		/// Blocks in the AudioBuffer. m_audioBuffer must exist, so wait for the audio thread to be
		/// ready first.
		/// </summary>
		public void ReadAudioSamples(byte[] destBuffer, int count, out bool hasReadToEndOfStream) {
			m_audioBuffer.Read(destBuffer, count, out hasReadToEndOfStream);
		}

		/// <summary>
		/// Passed to the AudioBuffer as a callback so a waiting read can stop when any thread has
		/// reported an error.
		/// </summary>
		bool HasErrorOccurredPrivate() {
			if (m_threadManager.Error != null) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// When an error is reported, end of stream is also set, so the caller's read loop stops.
		/// </summary>
		public bool TryReadAudioSamples(byte[] destBuffer, int count, int retryIntervalMs, out bool hasReadToEndOfStream, out bool hasErrorOccurred) {
			bool result = m_audioBuffer.TryRead(destBuffer, count, retryIntervalMs, out hasReadToEndOfStream, out hasErrorOccurred, HasErrorOccurredPrivate);
			if (hasErrorOccurred) {
				hasReadToEndOfStream = true;
			}
			return result;
		}

		/// <summary>
		/// Creates one texture on unit 0, bound as an external OES texture with linear filtering
		/// and edge clamping, and returns its name.
		/// </summary>
		int CreateTexture() {
			// Generate a texture object
			int[] textures = new int[1];
			GLES20.GlActiveTexture(Android.Opengl.GLES20.GlTexture0);
			GLES20.GlGenTextures(1, textures, 0);

			// Bind it
			GLES20.GlBindTexture(GLES11Ext.GlTextureExternalOes, textures[0]);
			GLES20.GlTexParameterf(GLES11Ext.GlTextureExternalOes, GLES20.GlTextureMinFilter, GLES20.GlLinear);
			GLES20.GlTexParameterf(GLES11Ext.GlTextureExternalOes, GLES20.GlTextureMagFilter, GLES20.GlLinear);
			GLES20.GlTexParameteri(GLES11Ext.GlTextureExternalOes, GLES20.GlTextureWrapS, GLES20.GlClampToEdge);
			GLES20.GlTexParameteri(GLES11Ext.GlTextureExternalOes, GLES20.GlTextureWrapT, GLES20.GlClampToEdge);
			return textures[0];
		}

		#endregion Internal

		#region Utils
		/// <summary>
		/// Assumes 16-bit samples and rounds down to whole frames. 0.0001 s at 44,100 Hz stereo
		/// gives 17 bytes, which is aligned to 16.
		/// </summary>
		static public int GetAudioByteCountFromSecs(double secs, int audioSampleRate, int audioChannelCount) {
			int bytesPerSample = 2 * audioChannelCount;
			int byteCount = (int) (secs * (audioSampleRate * bytesPerSample));
			int alignedByteCount = byteCount - (byteCount % bytesPerSample);
			return alignedByteCount;
		}

		static public int GetAudioByteCountFromUs(long us, int audioSampleRate, int audioChannelCount) {
			return GetAudioByteCountFromSecs(Util.UsToSecs(us), audioSampleRate, audioChannelCount);
		}

		/// <summary>
		/// The inverse of the byte count, with no alignment applied.
		/// </summary>
		static public double GetAudioDurationSecs(int byteCount, int audioSampleRate, int audioChannelCount) {
			int bytesPerSample = 2 * audioChannelCount;
			return (double) byteCount / (audioSampleRate * bytesPerSample);
		}

		/// <summary>
		/// The instance with id 1 writes nothing. Others log under the "VideoDecoder" tag, with the
		/// id prefixed to the message.
		/// </summary>
		public void Log(string format, params object[] args) {
			if (m_id == 1) {
				return;
			}
			string message = string.Format(format, args);
			Android.Util.Log.Debug("VideoDecoder", string.Format("[id={0}] {1}", m_id, message));
		}
		#endregion Utils
	}
}
