/*
 * Plays a local or remote media file on Android by reading compressed samples with a
 * MediaExtractor, decoding them with MediaCodec, releasing video frames to a surface and writing
 * PCM audio to an AudioTrack. SetSource opens the extractor and creates the request/acknowledge
 * wait handles. PrepareAsync starts an extraction thread that configures the decoders and then
 * starts an audio thread and a video thread. Play, Pause, SeekTo and StepFrames only record
 * requests; the extraction loop applies them by signalling flush handles that the decoding threads
 * acknowledge. Reset signals each thread to exit, waits for it, then releases the extractor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MonoDroidMedia.Glx;
using Java.Nio;
using Exception = System.Exception;
using Thread = System.Threading.Thread;
using Uri = Android.Net.Uri;
using Renmevik.Component.MediaCore;

namespace Renmevik.Component.MonoDroidMedia
{
    public partial class ExtractorMediaPlayer : IMediaPlayerInternal
    {
        /// <summary>
        /// Error details made of a code and an optional exception; Error stays null when the
        /// one-argument constructor is used. The player's own MediaFailed event carries a
        /// MediaFailedException rather than this type.
        /// </summary>
        public class ErrorEventArgs : EventArgs
        {
            public enum ErrorCodeEnum
            {
                Unknown,
                Fatal,
                InvalidUrl,
                InvalidProgramException
            }

            ErrorCodeEnum m_errorCode;
            Exception m_error;

            public ErrorEventArgs(ErrorCodeEnum errorCode)
            {
                m_errorCode = errorCode;
            }

            public ErrorEventArgs(ErrorCodeEnum errorCode, Exception error)
            {
                m_errorCode = errorCode;
                m_error = error;
            }

            public ErrorCodeEnum ErrorCode
            {
                get { return m_errorCode; }
            }

            public Exception Error
            {
                get { return m_error; }
            }
        }

        /// <summary>
        /// Raised through ReportError on the extraction thread, which is where
        /// HandleErrorAndExtractionExitRequest and HandleSeekRequest run, so handlers run on that
        /// thread and not on the caller's. An error caught on a worker thread is reported once, and
        /// network loss is reported at most once every 20 seconds.
        /// </summary>
        public event EventHandler<MediaFailedException> MediaFailed;

        /// <summary>
        /// Raised on the extraction thread once the decoders are configured and started. State is
        /// already Prepared, the audio and video threads do not exist yet, and right afterwards
        /// State moves to Paused.
        /// </summary>
        public event EventHandler MediaPrepared;

        /// <summary>
        /// Progress is the fraction of the file covered between the start and current buffering
        /// positions: with start 1000, current 6000 and length 10000 it gives (6000 - 1000) / 10000
        /// = 0.5. The division is done in double, so a zero length yields infinity or NaN instead
        /// of throwing.
        /// </summary>
        public class BufferingUpdateEventArgs : EventArgs
        {
            private long m_bufferingStartPosition;
            private long m_bufferingCurrentPosition;
            private long m_fileLength;

            public BufferingUpdateEventArgs(long bufferingStartPosition, long bufferingCurrentPosition, long fileLength)
            {
                m_bufferingStartPosition = bufferingStartPosition;
                m_bufferingCurrentPosition = bufferingCurrentPosition;
                m_fileLength = fileLength;
            }

            public double Progress
            {
                get
                {
                    return (double) (m_bufferingCurrentPosition - m_bufferingStartPosition) / m_fileLength;
                }
            }
        }

        /// <summary>
        /// Raised from the State setter on whatever thread assigns State (caller, extraction, audio
        /// or video thread), and only when the value really changes. Paths that write
        /// m_internalState directly raise nothing.
        /// </summary>
        public event EventHandler<ExtractorMediaPlayer.InternalState> StateChanged;

        /// <summary>
        /// Raised on the video thread when the frame whose time equals the last sample time is
        /// rendered, right after State has been set to Paused.
        /// </summary>
        public event EventHandler EndOfStreamReached;

        /// <summary>
        /// Raised with null arguments on the video thread each time the renderer position is
        /// updated for a frame.
        /// </summary>
        public event EventHandler VideoPositionChanged;

        /// <summary>
        /// Raised on the extraction thread for remote sources only, with null arguments, when
        /// DownloadProgress has changed and at least 1,000,000 DateTime ticks (100 ms) have passed
        /// since the last notification.
        /// </summary>
        public event VideoEventHandler DownloadProgressChanged;

        /// <summary>
        /// Bounds for m_audioLatency in reference time, where one microsecond is 10 units, so 0.1 s
        /// is 1,000,000 and 0.35 s is 3,500,000. CreateAudioTrack clamps its computed latency into
        /// this range.
        /// </summary>
        private static long MinAudioLatency = TimeConversion.SecondsToReferenceTime(0.1);
        private static long MaxAudioLatency = TimeConversion.SecondsToReferenceTime(0.35);

		/// <summary>
		/// Raised by EndJogging when a jog stops and the positioning mode returns to SearchFrame.
		/// </summary>
		public event EventHandler PositioningModeChanged;

        /// <summary>
        /// Reference time of the last sample copied into a decoder's temp buffer; reset to -1 when
        /// a seek is handled.
        /// </summary>
        private long m_extractorPosition = -1;

        /// <summary>
        /// Position fields use reference time and -1 for unset. The renderer fields are set by
        /// RenderVideoAndReleaseOutputBuffer when a frame is shown and cleared by a video flush, so
        /// a negative value means no frame has been shown since the last seek.
        /// </summary>
        private long m_videoRendererPosition = -1;
        /// <summary>
        /// Decoder presentation time of the shown frame, before the first-frame clamp in
        /// RenderVideoAndReleaseOutputBuffer moves it to the seek target.
        /// </summary>
        private long m_uncorrectedVideoRendererPosition = -1;
        /// <summary>
        /// Display window of the shown frame: its time minus half a frame plus 100, and that plus
        /// one frame. EndJogging compares the requested position against it.
        /// </summary>
        private long m_videoRendererPositionSampleStart = -1;
        private long m_videoRendererPositionSampleEnd = -1;
        /// <summary>
        /// Media position at the moment playback started; GetPlayingPosition adds the elapsed clock
        /// time, scaled by the playback rate, to it.
        /// </summary>
        private long m_videoBasePosition = -1;
        /// <summary>
        /// Target of the last handled seek or jog fast path; Position reports it while not playing,
        /// and the State setter clears it when playback starts.
        /// </summary>
        private long m_seekToPosition = -1;
        /// <summary>
        /// Read as a position override by Position and GetPosition2 whenever it is zero or more;
        /// most rendering paths and HandleSeekRequest reset it to -1.
        /// </summary>
        private long m_stepToPosition = -1;


        /// <summary>
        /// Player clock ticks when playback started or when the rate last re-anchored it, -1 while
        /// not playing; guarded by m_audioLock.
        /// </summary>
        private long m_playStartTime = -1;
        private long m_videoRenderTicks = -1;
        /// <summary>
        /// Audio track position captured when playback started; 0 for files without an audio track.
        /// </summary>
        private long m_playStartAudioTrackPosition = -1;

        /// <summary>
        /// Position the current jog is heading to; while it is set, Position reports it instead of
        /// the renderer position.
        /// </summary>
        private long m_joggingToPosition = -1;
        /// <summary>
        /// First and last frame times released since the last video flush, whether shown or
        /// dropped. SeekToPrivate uses them to decide whether a jog target can be reached by
        /// decoding onward without a new extractor seek.
        /// </summary>
        private long m_firstReleasedVideoSampleTime = -1;
        private long m_lastReleasedVideoSampleTime = -1;
        private long m_lastReleasedVideoSampleStart = -1;
        private long m_lastReleasedVideoSampleEnd = -1;
        /// <summary>
        /// True once a frame has been released to the surface after a flush. Starts true and is
        /// cleared by HandleVideoFlushRequest; while it is false during a jog, SeekToPrivate only
        /// moves the target instead of queueing another seek.
        /// </summary>
        private bool m_hasRenderedAtLeastOneVideoSample = true;
        /// <summary>
        /// Jog target waiting to be promoted to m_joggingToPosition by
        /// CheckPendingJoggingToPosition once a frame has been shown.
        /// </summary>
        private long m_pendingJoggingToPosition = -1;
        /// <summary>
        /// Position passed to the extractor by the last seek; the first frame after a flush that
        /// decodes later than this is labelled with this time.
        /// </summary>
        private long m_extractorSeekToPosition = -1;
        /// <summary>
        /// Media time of the first sample written to the audio track after a flush; AudioPosition
        /// adds the track's playback head to it.
        /// </summary>
        private long m_audioBasePosition = -1;
        /// <summary>
        /// Highest sample position fully written to the audio track since the last flush.
        /// </summary>
        private long m_maxAudioTrackWrittenPosition = -1;
        /// <summary>
        /// Bytes of silence written after the last audio sample; -1 means the last sample has not
        /// been written yet. FillAudioTrackWithAudioSample sets it to 0 and
        /// FillAudioBufferWithSilenceIfRequired keeps padding while it is at most twice the buffer
        /// size.
        /// </summary>
        private int m_totalSilenceBytesWrittenAfterAudioLastSampleReached = -1;

        /// <summary>
        /// Last requested seek position and the sample time the extractor landed on;
        /// HandleSeekRequest reads the landing time to choose between its extractor rewind and
        /// replacement paths, and logs both.
        /// </summary>
        private long m_lastSeekToPosition = -1;
        private long m_lastSeekToExtractorPos;
        private bool m_isSeeking;
        /// <summary>
        /// Guards m_mediaExtractor while HandleSeekRequest may swap it and DownloadProgress reads
        /// it.
        /// </summary>
        private object m_mediaExtractorLock = new object();

        /// <summary>
        /// InSeekingWhilePlaying and InSeekingWhilePaused mean a seek was handled but the decoding
        /// threads have not yet shown a frame (and, with audio, filled the track); the audio or
        /// video thread then moves to Playing or Paused.
        /// </summary>
        public enum InternalState
        {
            NotInitialized,
            Initialized,
            Preparing,
            Prepared,
            Playing,
            Paused,
            EndOfStreamReached,
            InSeekingWhilePlaying,
            InSeekingWhilePaused,
            InvalidFileError,
            Destroyed
        }

        /// <summary>
        /// A worker thread moves NoError to ErrorOccurred and stores only the first error;
        /// HandleErrorAndExtractionExitRequest reports it and moves to ErrorReported. Any state
        /// other than NoError makes the exit checks wait 200 ms, so failing loops idle instead of
        /// spinning.
        /// </summary>
        enum ErrorState
        {
            NoError,
            ErrorOccurred,
            ErrorReported
        }

        /// <summary>
        /// Request left by Play or Pause and consumed by HandlePendingRequest on the extraction
        /// thread; a later call overwrites an earlier one that has not been handled.
        /// </summary>
        enum PlayPauseState
        {
            None,
            Play,
            Pause
        }

        /// <summary>
        /// m_tempSeekToPosition holds the clamped target of the latest SeekToPrivate call until a
        /// fast path clears it. The pending seek position and its jog direction are written by
        /// SeekToPrivate and taken by HandleSeekRequest, both under m_seekToLock; -1 means nothing
        /// is pending.
        /// </summary>
        PlayPauseState m_pendingPlayPauseState;
        long m_tempSeekToPosition;
        long m_pendingSeekToPosition;
        int m_pendingSeekToJoggingDir;

        object m_seekToLock;

        /// <summary>
        /// URL after content-path rewriting; GetFreshMediaExtractor reopens this value.
        /// </summary>
        string m_sourceUrl;

        /// <summary>
        /// Set for remote sources; enables the extractor rewind and replacement paths and the extra
        /// logging in HandleSeekRequest.
        /// </summary>
        bool m_mustApplyMediaExtractorFix;

        private MediaExtractor m_mediaExtractor;
        private SurfaceWrapper m_surfaceWrapper;
        private IPlayerClock m_playerClock;
        /// <summary>
        /// Decoder state per extractor track index, so DoExtraction can route each sample by
        /// SampleTrackIndex.
        /// </summary>
        private Dictionary<int, DecoderState> m_decoderStateMap;
        private DecoderState m_audioDecoderState;
        private DecoderState m_videoDecoderState;
        /// <summary>
        /// Shared buffer for ReadSampleData, allocated lazily and reallocated larger whenever a
        /// read throws.
        /// </summary>
        private ByteBuffer m_byteBuffer;
        private Thread m_clockThread;
        private Thread m_decodingThread;
        private Thread m_extractionThread;
        private Thread m_videoThread;
        private Thread m_audioThread;

        /// <summary>
        /// Auto-reset events used in request/acknowledge pairs: the requesting thread sets the
        /// Requested handle and blocks on the Handled one, and the worker sets Handled only after
        /// finishing, so each Set wakes one wait and clears itself.
        /// </summary>
        private EventWaitHandle m_clockTicked;
        private EventWaitHandle m_clockExitRequested;
        private EventWaitHandle m_clockExitHandled;
        private EventWaitHandle m_requestPending;
        private EventWaitHandle m_requestHandled;
        private EventWaitHandle m_audioFlushRequested;
        private EventWaitHandle m_audioFlushHandled;
        private EventWaitHandle m_videoFlushRequested;
        private EventWaitHandle m_videoFlushHandled;
        private EventWaitHandle m_videoExitRequested;
        private EventWaitHandle m_videoExitHandled;
        private EventWaitHandle m_audioExitRequested;
        private EventWaitHandle m_audioExitHandled;
        private EventWaitHandle m_extractionExitRequested;
        private EventWaitHandle m_extractionExitHandled;
        private WaitHandle[] m_waitHandles;

        /// <summary>
        /// Durations in reference time. PrepareExtractorAndDecoders sets the per-track ones to -1
        /// and then to each track's durationUs, and m_duration becomes the minimum over all tracks.
        /// </summary>
        long m_duration;
        long m_videoDuration;
        long m_audioDuration;

        int m_audioSampleRate;
        int m_audioChannelCount;

        bool m_hasRenderedAtLeastOneVideoSampleSinceInit;
        private int m_videoWidth;
        private int m_videoHeight;
        /// <summary>
        /// Measured distance between the first two key frames, 1.2 s when it cannot be measured.
        /// The potential interval is 1.8 times that and bounds how far ahead a jog can reach by
        /// decoding onward.
        /// </summary>
        long m_videoKeyFrameInterval;
        long m_potentialVideoKeyFrameInterval;
        private InternalState m_internalState;
        private FrameRate m_frameRate;
        private double m_playbackRate;

        private AudioTrack m_audioTrack;
        /// <summary>
        /// Audio track buffer size in bytes, twice the platform minimum. Once this many bytes have
        /// been written since a flush, the track counts as primed and may end a seek state.
        /// </summary>
        private int m_audioBufferSize;
        private int m_totalAudioBytesWritten;
        /// <summary>
        /// Guards the audio track and the play-start fields (m_playStartTime,
        /// m_playStartAudioTrackPosition, m_videoBasePosition) shared by the State setter,
        /// GetPlayingPosition and the PlaybackRate setter.
        /// </summary>
        private object m_audioLock;

        float m_volume = 1.0f;
        /// <summary>
        /// Decoded audio waiting to be written, kept in strictly increasing position order; the
        /// sample objects and their byte arrays are pooled and returned by RemoveAudioSample.
        /// </summary>
        List<AudioSample> m_audioSamples;
        private ObjectPool<AudioSample> m_audioSamplePool;
        private object m_audioSamplesLock;

        /// <summary>
        /// Set by EndJogging when a forward jog ends while not playing; the audio thread clears it
        /// and rewrites the track from its queued samples at the current position.
        /// </summary>
        bool m_mustFillAudioTrack;
        ByteBufferPool m_audioByteBufferPool;
        /// <summary>
        /// Offset subtracted from every decoded audio sample time; CreateAudioTrack replaces the
        /// 0.2 s default with a value derived from the track's minimum buffer.
        /// </summary>
        long m_audioLatency = TimeConversion.SecondsToReferenceTime(0.2);
        const int MinBufferCount = 2;

        private ErrorState m_errorState;
        private MediaFailedException m_error;


        /// <summary>
        /// Remote-source bookkeeping: connectivity is checked at most once a second in DoExtraction
        /// and a problem is reported at most once every 20 seconds.
        /// </summary>
        private bool m_isRemoteVideo;
        private bool m_hasReportedConnectionProblem;
        private DateTime m_lastConnectionCheckTime;
        private DateTime m_lastConnectionProblemReportTime;

        /// <summary>
        /// While true, GetLimitedSteppableFrames caps a step at 2 frames, and forward key-frame
        /// jogging may decode up to 1000 frames onward without a new extractor seek.
        /// </summary>
        bool m_limitJoggingSpeed = true;

        /// <summary>
        /// Current jog direction: 1 forward, -1 backward, 0 not jogging.
        /// </summary>
        private int m_joggingDir;
        private PositioningMode m_positioningMode;

        private bool m_useClock;
        /// <summary>
        /// Extractor indices of the selected audio and video tracks, -1 when absent;
        /// GetFreshMediaExtractor selects the same ones.
        /// </summary>
        private int m_audioTrackIndex = -1;
        private int m_videoTrackIndex = -1;
        /// <summary>
        /// Initial capacity of m_byteBuffer in bytes; grows by 50,000 per failed read, up to
        /// 20,000,000.
        /// </summary>
        private int m_byteBufferSize = 800000;

        private Context m_context;
        /// <summary>
        /// Per-instance number from g_nextId, used in thread names and log lines.
        /// </summary>
        public int __AAID;

        /// <summary>
        /// m_internalState starts as the enum's first value NotInitialized, so the State assignment
        /// below returns early and raises no StateChanged.
        /// </summary>
        public ExtractorMediaPlayer ()
        {
            State = InternalState.NotInitialized;
            __AAID = g_nextId++;

            m_playbackRate = 1;
            m_seekToLock = new object();
            m_audioLock = new object();
            m_audioSamplesLock = new object();
            m_audioSamples = new List<AudioSample>();
            m_audioSamplePool = new ObjectPool<AudioSample>();
            m_audioByteBufferPool = new ByteBufferPool();
        }
        /// <summary>
        /// True only while a seek is being handled and no frame has been shown since its flush; as
        /// soon as the renderer position is set again it reports false, even if the state has not
        /// left seeking yet.
        /// </summary>
        public bool IsShuttling
        {
            get
            {
                if (m_internalState == InternalState.InSeekingWhilePlaying
                    || m_internalState == InternalState.InSeekingWhilePaused)
                {
                    if (m_videoRendererPosition >= 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        public PositioningMode PositioningMode
        {
            get
            {
                return m_positioningMode;
            }
        }

        /// <summary>
        /// Direction saved by EndJogging just before it stops a jog.
        /// </summary>
        public int LastJoggingDir
        {
            get
            {
                return m_lastJoggingDir;
            }
        }

        /// <summary>
        /// The getter locks m_audioLock; the setter writes m_internalState first and only then
        /// locks, so readers may briefly see the new state before the audio track and clock anchors
        /// follow it. Setting the same value returns before any side effect or event.
        /// </summary>
        public InternalState State
        {
            get
            {
                lock (m_audioLock)
                {
                    return m_internalState;
                }
            }
            set
            {
                if (m_internalState == value)
                {
                    return;
                }
                m_internalState = value;
                if (m_audioDecoderState != null)
                {
                    lock (m_audioLock)
                    {
                        if (m_audioTrack != null)
                        {
                            // Entering Playing with audio: volume and rate are applied before Play
                            // so the first samples sound at the right level, and clearing the seek
                            // and jog targets makes Position and GetPosition follow the clock and
                            // the audio head instead.
                            if (m_internalState == InternalState.Playing && m_audioTrack.PlayState != Android.Media.PlayState.Playing)
                            {
                                SetAudioTrackVolume(m_volume);
                                UpdateAudioTrackPlaybackRate();
                                m_audioTrack.Play();
                                m_playStartTime = m_playerClock.Ticks;
                                m_playStartAudioTrackPosition = AudioTrackPosition;
                                m_seekToPosition = -1;
                                m_joggingToPosition = -1;
                                m_pendingJoggingToPosition = -1;
                                // The clock extrapolation in GetPlayingPosition starts at the
                                // audio head; for example, base 50,000,000 (5 s) plus 0.5 s
                                // elapsed at rate 1 gives 55,000,000.
                                m_videoBasePosition = AudioPosition;
                                if (m_videoBasePosition < 0)
                                {
                                    throw new MediaComponentException("State.set: m_videoBasePosition < 0 (with audio)");
                                }
                            }
                            else if (m_internalState != InternalState.Playing && m_audioTrack.PlayState == Android.Media.PlayState.Playing)
                            {
                                // Leaving Playing: the track is paused and muted, and the -1
                                // anchors make GetPlayingPosition fall back to AudioPosition until
                                // playback starts again.
                                m_audioTrack.Pause();
                                SetAudioTrackVolume(0.0f);
                                m_playStartTime = -1;
                                m_playStartAudioTrackPosition = -1;
                                m_videoBasePosition = -1;
                            }
                        }
                    }
                }
                else
                {
                    lock (m_audioLock)
                    {
                        // Without audio the anchors are set only if not already set, with a zero
                        // audio position. The base is the shown frame, which HandlePendingRequest
                        // and DoVideo require to exist before they choose Playing.
                        if (m_internalState == InternalState.Playing && m_playStartTime < 0)
                        {
                            m_playStartTime = m_playerClock.Ticks;
                            m_playStartAudioTrackPosition = 0;
                            m_videoBasePosition = m_videoRendererPosition;
                            if (m_videoBasePosition < 0)
                            {
                                throw new MediaComponentException("State.set: m_videoBasePosition < 0 (no audio)");
                            }
                            m_seekToPosition = -1;
                            m_joggingToPosition = -1;
                            m_pendingJoggingToPosition = -1;
                        }
                        else if (m_internalState != InternalState.Playing && m_playStartTime >= 0)
                        {
                            m_playStartTime = -1;
                            m_playStartAudioTrackPosition = -1;
                            m_videoBasePosition = -1;
                        }
                    }
                } 
                // Raised outside m_audioLock on the thread that changed the state.
                if (StateChanged != null)
                {
                    StateChanged(this, m_internalState);
                }
            }
        }

        public FrameRate FrameRate
        {
            get
            {
                return m_frameRate;
            }
        }

        // Setup

        public void SetSource(string url, FrameRate frameRate, SurfaceWrapper surfaceWrapper, IPlayerClock playerClock, Context context)
        {
            // Allowed only from NotInitialized, so a used player must go through Reset first. On
            // failure the extractor is released, State becomes InvalidFileError and a
            // MediaFailedException is thrown; on success State becomes Initialized and the
            // extraction thread exists but has not been started.
            if (State != InternalState.NotInitialized)
            {
                throw new InvalidProgramException();
            }

            m_context = context;
            // A remote source with no active network fails at once with NetworkUnavailable, before
            // any extractor is created.
            m_isRemoteVideo = url != null && MediaPathList.IsRemote(url);
            if (m_isRemoteVideo && !IsNetworkAvailable())
            {
                throw new MediaFailedException(MediaFailedErrorType.NetworkUnavailable);
            }

            var sdkNumber = Build.VERSION.SdkInt;
            if (m_isRemoteVideo)
            {
                m_mustApplyMediaExtractorFix = true;
            }

            m_mediaExtractor = new MediaExtractor();

            try
            {
                Logger.LogInfo(string.Format("BEFORE m_mediaExtractor.SetDataSource() ID={0} url={1}", __AAID, url));
                // content: URIs are rewritten by MediaPropertiesRetriever.GetFixedContentPath and
                // opened through the application context with no headers; anything else goes to
                // SetDataSource as a path or URL string.
                if (url.StartsWith("content:"))
                {
                    Context appContext = global::Android.App.Application.Context;

                    url = MediaPropertiesRetriever.GetFixedContentPath(url);
                    m_mediaExtractor.SetDataSource(appContext, Uri.Parse(url), new Dictionary<string, string>());
                }
                else
                {
                    m_mediaExtractor.SetDataSource(url);
                }
                Logger.LogInfo(string.Format("AFTER  m_mediaExtractor.SetDataSource() ID={0} url={1}", __AAID, url));
            }
            catch (Exception exc)
            {
                // An IOException is reported as NetworkError for remote sources or FileNotValid
                // for local ones, without the inner exception; any other exception becomes
                // FileNotValid wrapping the original.
                m_mediaExtractor.Release();
                m_mediaExtractor = null;
                LogError("ExtractorMediaPlayer.SetSource failed for {0} with exception {1}", url, exc.Message);
                State = InternalState.InvalidFileError;

                var errorCode = MediaPathList.IsRemote(url) ?  MediaFailedErrorType.NetworkError : MediaFailedErrorType.FileNotValid;
                if (exc is Java.IO.IOException)
                {
                    throw new MediaFailedException(errorCode);
                }
                throw new MediaFailedException(MediaFailedErrorType.FileNotValid, "SetSource", exc);
            }

            // An opened source with no tracks is rejected as UnsupportedFileType, with the same
            // cleanup as a failed open.
            if (m_mediaExtractor.TrackCount == 0)
            {
                m_mediaExtractor.Release();
                m_mediaExtractor = null;
                LogError("ExtractorMediaPlayer.SetSource m_mediaExtractor.TrackCount == 0 for {0}", url);
                State = InternalState.InvalidFileError;
                throw new MediaFailedException(MediaFailedErrorType.UnsupportedFileType, "m_mediaExtractor.TrackCount == 0");
            }
            Logger.LogInfo(string.Format("AFTER m_mediaExtractor.TrackCount={0} ID={1}",
                    m_mediaExtractor.TrackCount, __AAID
                ));
 
            m_decoderStateMap = new Dictionary<int, DecoderState>();

            m_surfaceWrapper = surfaceWrapper;
            m_playerClock = playerClock;
            // The clock thread and its three handles exist only when m_useClock is set; with
            // m_clockThread null, PrepareAsync and Reset skip it.
            if (m_useClock)
            {
                m_clockThread = new Thread(DoClock);
                m_clockThread.Name = "Clock_" + __AAID.ToString();
                m_clockTicked = new EventWaitHandle(false, EventResetMode.AutoReset);
                m_clockExitRequested = new EventWaitHandle(false, EventResetMode.AutoReset);
                m_clockExitHandled = new EventWaitHandle(false, EventResetMode.AutoReset);
            }
            m_requestPending = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_requestHandled = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_videoFlushRequested = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_videoFlushHandled = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_audioFlushRequested = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_audioFlushHandled = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_videoExitRequested = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_videoExitHandled = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_audioExitRequested = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_audioExitHandled = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_extractionExitRequested = new EventWaitHandle(false, EventResetMode.AutoReset);
            m_extractionExitHandled = new EventWaitHandle(false, EventResetMode.AutoReset);
            // Array of waitable handles that holds only m_requestPending.
            m_waitHandles = new WaitHandle[] { m_requestPending };

            // Both connection timestamps start one second in the past, so the first
            // once-per-second network check in DoExtraction is due almost immediately and a first
            // problem can be reported without delay.
            DateTime pastTime = DateTime.Now-new TimeSpan(0, 0, 1);
            m_lastConnectionCheckTime = pastTime;
            m_lastConnectionProblemReportTime = pastTime;
            m_hasReportedConnectionProblem = false;

            m_sourceUrl = url;
            m_frameRate = frameRate;
            // Created here but started by PrepareAsync; Reset checks the Unstarted flag to decide
            // whether to wait for it.
            m_extractionThread = new Thread(DoExtraction);
            m_extractionThread.Name = "Extract_" + __AAID.ToString();

            State = InternalState.Initialized;
        }

        /// <summary>
        /// Rejects NotInitialized, Preparing, InvalidFileError and Destroyed with
        /// InvalidProgramException, then starts the preparation thread. m_decodingThread is started
        /// instead of the extraction thread when it is set, and the clock thread starts too when
        /// present. The result arrives later through MediaPrepared on success or MediaFailed on
        /// failure.
        /// </summary>
        public void PrepareAsync()
        {
            if (State == InternalState.NotInitialized
                || State == InternalState.Preparing
                || State == InternalState.InvalidFileError
                || State == InternalState.Destroyed)
            {
                throw new InvalidProgramException();
            }

            State = InternalState.Preparing;
            if (m_decodingThread != null)
            {
                m_decodingThread.Start();
            }
            else if (m_extractionThread != null)
            {
                m_extractionThread.Start();
            }
            if (m_clockThread != null)
            {
                m_clockThread.Start();
            }
        }

        // Public playback API

        public void Play()
        {
            // Only records the request; the extraction thread applies it in HandlePendingRequest,
            // usually within its 10 ms idle sleep. Calls made before preparation finishes are
            // dropped, and a Pause made before this is handled replaces it.
            if (State == InternalState.NotInitialized
                || State == InternalState.Preparing
                || State == InternalState.InvalidFileError
                || State == InternalState.Destroyed)
            {
                return;
            }
            if (State == InternalState.Playing)
            {
                return;
            }
            m_pendingPlayPauseState = PlayPauseState.Play;
        }

        /// <summary>
        /// Counterpart of Play: records a pause request unless the player is not ready or already
        /// Paused. When handled, seeking states become InSeekingWhilePaused and other states become
        /// Paused.
        /// </summary>
        public void Pause()
        {
            if (State == InternalState.NotInitialized
                || State == InternalState.Preparing
                || State == InternalState.InvalidFileError
                || State == InternalState.Destroyed)
            {
                return;
            }
            if (State == InternalState.Paused)
            {
                return;
            }
            m_pendingPlayPauseState = PlayPauseState.Pause;
        }

        /// <summary>
        /// Compares the target with the current position, pending jog target included. In a jog
        /// mode the direction comes from that comparison and a target equal to the current position
        /// is ignored; SearchFrame passes direction 0 and always proceeds. For example, current
        /// 10,000,000 and target 12,000,000 in a jog mode give direction 1.
        /// </summary>
        public void SeekTo(long position, PositioningMode positioningMode)
        {
            int joggingDir = 0;
            long sourcePosition = GetPosition(true, false, false);
            if (positioningMode != PositioningMode.SearchFrame)
            {
                if (position == sourcePosition)
                {
                    return;
                }
                joggingDir = position >= sourcePosition ? 1 : -1;
            }
            SeekToPrivate(position, positioningMode, joggingDir, true);
        }


        /// <summary>
        /// Moves by whole frames: the target is the source position plus nFrames times the average
        /// frame time, after GetLimitedSteppableFrames caps the count. At 25 fps (400,000 per
        /// frame) from 4,000,000, a request of 5 frames is capped to 2 while m_limitJoggingSpeed
        /// holds, giving 4,800,000. Zero frames does nothing.
        /// </summary>
        public void StepFrames(int nFrames, PositioningMode positioningMode)
        {
            if (State == InternalState.NotInitialized
                || State == InternalState.Preparing
                || State == InternalState.InvalidFileError
                || State == InternalState.Destroyed)
            {
                return;
            }
            // Pause only records a request, whereas a seek already running while playing is
            // switched to its paused variant directly on the field, so no StateChanged is raised
            // for that switch.
            if (State == InternalState.Playing)
            {
                Pause();
            }
            else if (State == InternalState.InSeekingWhilePlaying)
            {
                m_internalState = InternalState.InSeekingWhilePaused;
            }
            long sourcePosition = 0;
            // Forward key-frame stepping starts from the frame actually on screen (its uncorrected
            // decoder time first) rather than from a pending or requested target.
            if (positioningMode == PositioningMode.JogForwardKeyFrames && nFrames > 0)
            {
                sourcePosition = GetPosition(false, true, false);
            }
            else
            {
                sourcePosition = GetPosition(true, false, false);
            }
            long avgTimePerFrame = AverageTimePerFrame;
            nFrames = GetLimitedSteppableFrames(nFrames);
            if (nFrames > 0)
            {
                long destPosition = sourcePosition + nFrames * avgTimePerFrame;
                SeekToPrivate(destPosition, positioningMode, 1, true);
            }
            else if (nFrames < 0)
            {
                long destPosition = sourcePosition + nFrames * avgTimePerFrame;
                SeekToPrivate(destPosition, positioningMode, -1, true);
            }
        }

        // Returns the number of frames that can be stepped by StepFrames
        public int GetLimitedSteppableFrames(int nFrames)
        {
            // The limit is two key-frame intervals expressed in frames, at least 15: with a 1.2 s
            // interval (12,000,000) and 400,000 per frame it is 60. m_limitJoggingSpeed overrides
            // it with 2. The sign of nFrames is kept and only its size is clamped.
            long avgTimePerFrame = AverageTimePerFrame;

            int limitedSteppableFrames = (int)(2.0 * m_videoKeyFrameInterval / avgTimePerFrame);
            if (limitedSteppableFrames < 15)
            {
                limitedSteppableFrames = 15;
            }
            if (m_limitJoggingSpeed)
            {
                limitedSteppableFrames = 2;
            }
            if (nFrames > 0)
            {
                if (nFrames > limitedSteppableFrames)
                {
                    nFrames = limitedSteppableFrames;
                }
            }
            else if (nFrames < 0)
            {
                if (nFrames < - limitedSteppableFrames)
                {
                    nFrames = - limitedSteppableFrames;
                }
            }
            return nFrames;
        }

        // Returns the number of frames that can be stepped by StepFrames
        public int GetSteppableFrames(int nFrames)
        {
            // Counts frames up to the last frame on the frame grid (duration minus one frame,
            // floored) or back to zero, rounding to the nearest frame by adding half a frame
            // before dividing. With duration 100,000,000, 400,000 per frame and position
            // 99,000,000, the last frame is 99,600,000, so (600,000 + 200,000) / 400,000 = 2 and a
            // request of 5 returns 2; from 800,000 a request of -5 returns -2.
            long position = GetPosition(true, false, false);

            long avgTimePerFrame = AverageTimePerFrame;
            long maxVideoPosition = this.m_videoDuration - avgTimePerFrame;
            maxVideoPosition = VideoPositionHelperBase.RoundVideoPosition(maxVideoPosition, avgTimePerFrame, VideoPositionRoundingMode.ToFloor);

            if (nFrames > 0)
            {
                int numStepableFrames = (int)((maxVideoPosition - position + avgTimePerFrame / 2) / avgTimePerFrame);
                if (numStepableFrames < nFrames)
                {
                    return numStepableFrames;
                }
                else
                {
                    return nFrames;
                }
            }
            else if (nFrames < 0)
            {
                int numStepableFrames = (int)((position + avgTimePerFrame / 2) / avgTimePerFrame);
                if (numStepableFrames < -nFrames)
                {
                    return -numStepableFrames;
                }
                else
                {
                    return nFrames;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Clamped target of the latest SeekToPrivate call, set even when the call takes a jog fast
        /// path.
        /// </summary>
        public long TheoreticalPosition
        {
            get
            {
                return m_theoreticalPosition;
            }
        }

        public long VideoRendererPosition
        {
            get
            {
                return m_videoRendererPosition;
            }
        }

        public long UncorrectedVideoRendererPosition
        {
            get
            {
                return m_uncorrectedVideoRendererPosition;
            }
        }

        public int JoggingDir
        {
            get
            {
                return m_joggingDir;
            }
        }

        /// <summary>
        /// Normalises the direction to 1 or -1 and throws ArgumentException for 0. Reversing an
        /// active jog drops the current jog target and cancels the pending end-of-jog timer, so
        /// frames decoded for the old direction cannot end the new jog.
        /// </summary>
        public void BeginJogging(int joggingDir, PositioningMode positioningMode)
        {
            if (joggingDir == 0)
            {
                throw new ArgumentException();
            }
            if (joggingDir > 0)
            {
                joggingDir = 1;
            }
            else if (joggingDir < 0)
            {
                joggingDir = -1;
            }

            if (joggingDir != m_joggingDir && m_joggingDir != 0)
            {
                m_joggingToPosition = -1;
                m_endJoggingTimer.Cancel();
            }

            m_joggingDir = joggingDir;
            m_positioningMode = positioningMode;
        }

        /// <summary>
        /// Ends jogging once the shown frame matches the current position, or falls back to a real
        /// seek when it does not. Timer callbacks pass the request id they were scheduled with; if
        /// a newer timer has been started since, the stale callback only schedules another one.
        /// Direct callers pass long.MaxValue to skip that check.
        /// </summary>
        private void EndJogging(long requestId, bool forceSeek)
        {
            if (requestId < m_endJoggingRequestId)
            {
                StartEndJoggingTimer();
                return;
            }

            long position = GetPosition(true, false, false);
            long videoRendererPosition = m_videoRendererPosition;
            long videoRendererPositionSampleStart = m_videoRendererPositionSampleStart;
            long videoRendererPositionSampleEnd = m_videoRendererPositionSampleEnd;
            // With no renderer position yet, the first released frame stands in for it, with its
            // window start computed as in RenderVideoAndReleaseOutputBuffer; if nothing has been
            // released either, the check is retried by a new timer.
            if (videoRendererPosition < 0)
            {
                videoRendererPosition = m_firstReleasedVideoSampleTime;
                if (videoRendererPosition < 0)
                {
                    StartEndJoggingTimer();
                    return;
                }
                else
                {
                    long avgTimePerSample = this.AverageTimePerFrame;
                    videoRendererPositionSampleStart = videoRendererPosition - avgTimePerSample / 2 + 100;
                }
            }
            // A seek is needed when the position lies before the shown frame's window, or at least
            // one potential key-frame interval past the shown frame. For example, with a frame at
            // 4,800,000 whose window starts at 4,600,100, position 4,500,000 forces a seek and
            // 5,000,000 does not.
            bool bSeekBasedOnPosition = false;
            if (m_joggingDir != 0
                && position >= 0
                && position < videoRendererPositionSampleStart
                )
            {
                bSeekBasedOnPosition = true;
                m_joggingToPosition = -1;
            }
            else if (m_joggingDir != 0
                && position >= 0
                && position >= videoRendererPosition + m_potentialVideoKeyFrameInterval
                )
            {
                bSeekBasedOnPosition = true;
                m_joggingToPosition = -1;
            }
            if (forceSeek)
            {
                bSeekBasedOnPosition = true;
            }
            // The seek uses SearchFrame with handleJoggingMode false, so it does not call back
            // into EndJogging.
            if (bSeekBasedOnPosition)
            {
                m_endJoggingTimer.Cancel();
                SeekToPrivate(position, PositioningMode.SearchFrame, 0, false);
            }
            else
            {
                // Jogging is only stopped after a frame has been shown since the last flush;
                // otherwise nothing changes here and a later rendered frame or timer calls
                // EndJogging again.
                if (m_hasRenderedAtLeastOneVideoSample)
                {
                    var state = State;
                    // Ending a forward jog while not playing asks the audio thread to rewrite the
                    // track, so the queued audio starts from the new position.
                    if (m_joggingDir > 0 && state != InternalState.Playing && state != InternalState.InSeekingWhilePlaying)
                    {
                        m_mustFillAudioTrack = true;
                    }
                    m_lastJoggingDir = m_joggingDir;
                    m_joggingDir = 0;
                    m_joggingToPosition = -1;
                    m_positioningMode = PositioningMode.SearchFrame;
                    if (PositioningModeChanged != null)
                    {
                        PositioningModeChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Posts EndJogging to the dispatcher with long.MaxValue, so it runs regardless of timers
        /// scheduled later; the video thread uses this so that jogging state changes run on the
        /// dispatcher thread.
        /// </summary>
        void DispatchEndJogging(bool forceSeek)
        {
            ExtendedDispatcher.Dispatcher.BeginInvoke(
                new Action(() => EndJogging(long.MaxValue, forceSeek))
            );
        }

        /// <summary>
        /// Each call raises m_endJoggingRequestId and schedules EndJogging with the new id on
        /// m_endJoggingTimer with a delay argument of 100, so only the callback from the latest
        /// call passes EndJogging's staleness check.
        /// </summary>
        void StartEndJoggingTimer()
        {
            m_endJoggingRequestId++;
            long requestId = m_endJoggingRequestId;
            m_endJoggingTimer.TimedInvoke(100,
                () => EndJogging(requestId, false)
            );
        }
        LastActionDispatcherTimer m_endJoggingTimer = new LastActionDispatcherTimer();

        /// <summary>
        /// Replaces any running interval timer with one that calls CheckPendingJoggingToPosition
        /// with an interval argument of 100, until that method cancels it.
        /// </summary>
        void StartPendingJoggingToPositionTimer()
        {
            CancelPendingJoggingToPositionTimer();
            m_checkPendingJoggingToPositionTimer = new IntervalDispatcherTimer(
                100,
                CheckPendingJoggingToPosition
            );
        }

        void CancelPendingJoggingToPositionTimer()
        {
            if (m_checkPendingJoggingToPositionTimer != null)
            {
                m_checkPendingJoggingToPositionTimer.Cancel();
                m_checkPendingJoggingToPositionTimer = null;
            }
        }

        /// <summary>
        /// Stops polling once jogging has ended, and promotes the pending jog target to the active
        /// one as soon as a frame has been shown since the last flush.
        /// </summary>
        void CheckPendingJoggingToPosition()
        {
            if (m_joggingDir == 0)
            {
                m_pendingJoggingToPosition = -1;
                CancelPendingJoggingToPositionTimer();
                return;
            }
            if (m_pendingJoggingToPosition >= 0
                && m_hasRenderedAtLeastOneVideoSample)
            {
                m_joggingToPosition = m_pendingJoggingToPosition;
                m_pendingJoggingToPosition = -1;
                CancelPendingJoggingToPositionTimer();
            }
        }

        private IntervalDispatcherTimer m_checkPendingJoggingToPositionTimer;
        private long m_endJoggingRequestId = 0;
        private int m_lastJoggingDir = 0;

        /// <summary>
        /// Central seek path used by SeekTo, StepFrames, EndJogging and HandleAudioError. It clamps
        /// the target, then during a jog tries to reach it by letting the video thread decode
        /// onward, changing only the targets and leaving the end-of-jog timer to decide later. Only
        /// otherwise does it leave a pending request for HandleSeekRequest on the extraction
        /// thread.
        /// </summary>
        private void SeekToPrivate(long position2, PositioningMode positioningMode, int joggingDir, bool handleJoggingMode)
        {
            if (State == InternalState.NotInitialized
                || State == InternalState.Preparing
                || State == InternalState.InvalidFileError
                || State == InternalState.Destroyed)
            {
                return;
            }
            m_tempSeekToPosition = position2;
            // With handleJoggingMode, SearchFrame ends any jog at once, and a jog mode starts or
            // continues a jog in the given direction.
            if (handleJoggingMode)
            {
                if (positioningMode == PositioningMode.SearchFrame)
                {
                    EndJogging(long.MaxValue, false);
                }
                else
                {
                    BeginJogging(joggingDir, positioningMode);
                }
            }
            long position = position2;
            long avgTimePerFrame = AverageTimePerFrame;
            long maxVideoPosition = this.m_videoDuration - avgTimePerFrame;

            // Clamps to [0, duration - one frame]: with duration 100,000,000 and 400,000 per
            // frame, 120,000,000 becomes 99,600,000 and a negative request becomes 0.
            if (position < 0)
            {
                position = 0;
            }
            else if (position > maxVideoPosition)
            {
                position = maxVideoPosition;
            }
            m_theoreticalPosition = position;
            m_tempSeekToPosition = position;

			if (m_joggingDir > 0)
            {
                // Forward fast path: the target lies between the last released frame and one
                // potential key-frame interval after the first released frame, so the decoder
                // already streaming from the last seek will reach it. Only the targets move, and
                // the end-of-jog timer later decides whether a seek is needed.
                if (m_firstReleasedVideoSampleTime >= 0 && m_lastReleasedVideoSampleTime >= 0
                    && position >= m_lastReleasedVideoSampleTime && position < m_firstReleasedVideoSampleTime + m_potentialVideoKeyFrameInterval)
                {
                    m_seekToPosition = position;
                    m_tempSeekToPosition = -1;
                    m_joggingToPosition = position;
                    m_pendingJoggingToPosition = -1;
                    CancelPendingJoggingToPositionTimer();
                    StartEndJoggingTimer();
                    return;
                }

                // How far past the last released frame decoding onward is still accepted: 10
                // frames for local sources, 100 for remote ones, 1000 for key-frame jogging while
                // the speed limit holds. At 400,000 per frame, a local target up to 4,000,000
                // beyond the last frame avoids a new seek.
                long tooLongDuration = 10 * AverageTimePerFrame;
                if (m_isRemoteVideo)
                {
                    tooLongDuration = 100 * AverageTimePerFrame;
                }
                if (positioningMode == PositioningMode.JogForwardKeyFrames
                    && m_limitJoggingSpeed)
                {
                    tooLongDuration = 1000 * AverageTimePerFrame;
                }
                if (m_lastReleasedVideoSampleTime >= 0
                    && position >= m_lastReleasedVideoSampleTime
					&& position < m_lastReleasedVideoSampleTime + tooLongDuration
                    )
                {
                    m_seekToPosition = position;
                    m_tempSeekToPosition = -1;
                    m_joggingToPosition = position;
                    m_pendingJoggingToPosition = -1;
                    CancelPendingJoggingToPositionTimer();
                    StartEndJoggingTimer();
                    return;
                }
                // Nothing shown since the last flush means a seek is already under way, so the new
                // target replaces its target instead of starting another flush.
                if (!m_hasRenderedAtLeastOneVideoSample)
                {
                    m_seekToPosition = position;
                    m_tempSeekToPosition = -1;
                    m_joggingToPosition = position;
                    StartEndJoggingTimer();
                    return;
                }
            }
            else if (m_joggingDir < 0)
            {
                // A backward target equal to the current jog target stops the jog on the spot,
                // without raising PositioningModeChanged.
                if (position == m_joggingToPosition)
                {
                    m_tempSeekToPosition = -1;
                    m_joggingDir = 0;
                    m_joggingToPosition = -1;
                    return;
                }
                // Backward fast path: a target at or just after the last released frame, within
                // one potential key-frame interval, is reached by the decoding already under way.
                if (m_lastReleasedVideoSampleTime >= 0
                    && position >= m_lastReleasedVideoSampleTime
                    && position < m_lastReleasedVideoSampleTime + m_potentialVideoKeyFrameInterval
                    )
                {
                    m_seekToPosition = position;
                    m_tempSeekToPosition = -1;
                    m_joggingToPosition = position;
                    m_pendingJoggingToPosition = -1;
                    CancelPendingJoggingToPositionTimer();
                    StartEndJoggingTimer();
                    return;
                }
                if (!m_hasRenderedAtLeastOneVideoSample)
                {
                    m_seekToPosition = position;
                    m_tempSeekToPosition = -1;
                    m_joggingToPosition = position;
                    StartEndJoggingTimer();
                    return;
                }
            }
            // Real seek: jog targets are dropped, and a SearchFrame request for the position
            // already sought is ignored. Otherwise the request replaces any pending one under
            // m_seekToLock, so rapid calls collapse into the last target.
            m_joggingToPosition = -1;
            m_pendingJoggingToPosition = -1;
            if (m_joggingDir == 0 && position == m_seekToPosition)
            {
                m_tempSeekToPosition = -1;
                return;
            }
            lock (m_seekToLock)
            {
                m_pendingSeekToPosition = position;
                m_pendingSeekToJoggingDir = m_joggingDir;
            }
        }

        /// <summary>
        /// Volume is binary: any positive value becomes 1 and anything else 0. The track receives
        /// it only while Playing; otherwise the track stays muted and the State setter applies
        /// m_volume when playback starts.
        /// </summary>
        public void SetVolume(float volume)
        {
            lock (m_audioLock)
            {
                if (volume > 0)
                {
                    volume = 1f;
                }
                else
                {
                    volume = 0.0f;
                }
                m_volume = volume;
                if (m_audioTrack != null)
                {
                    if (State == InternalState.Playing)
                    {
                        SetAudioTrackVolume(m_volume);
                    }
                    else
                    {
                        SetAudioTrackVolume(0f);
                    }
                }
            }
        }

        /// <summary>
        /// Stops all threads and returns to NotInitialized so SetSource can be called again. The
        /// caller blocks until the extraction, clock and decoding threads have acknowledged exit;
        /// the extraction thread goes first, so it can no longer be waiting on a flush that the
        /// decoding threads would have to answer.
        /// </summary>
        public void Reset()
        {
            if (State == InternalState.NotInitialized)
            {
                return;
            }
            // A failed SetSource leaves nothing to release, so the state is reset directly on the
            // field, without StateChanged.
            if (State == InternalState.InvalidFileError)
            {
                m_internalState = InternalState.NotInitialized;
                return;
            }
            m_extractionExitRequested.Set();
            // The wait does not return until the extraction thread has exited. A thread that was
            // never started has nothing to wait for.
            if ((m_extractionThread.ThreadState & System.Threading.ThreadState.Unstarted) == 0)
            {
                m_extractionExitHandled.WaitOne();
            }
            if (m_clockThread != null)
            {
                m_clockExitRequested.Set();
                m_clockExitHandled.WaitOne();
            }
            if (m_audioThread != null && m_videoThread != null)
            {
                m_videoExitRequested.Set();
                m_audioExitRequested.Set();
                WaitHandle.WaitAll(new WaitHandle[] { m_audioExitHandled, m_videoExitHandled });
            }
            else if (m_videoThread != null)
            {
                m_videoExitRequested.Set();
                m_videoExitHandled.WaitOne();
            }
            else if (m_audioThread != null)
            {
                m_audioExitRequested.Set();
                m_audioExitHandled.WaitOne();
            }
            else
            {
                // No decoding thread was created because preparation never finished or failed, so
                // any decoder state is reset here instead of on its own thread.
                if (m_videoDecoderState != null)
                {
                    m_videoDecoderState.Reset(false);
                }
                if (m_audioDecoderState != null)
                {
                    m_audioDecoderState.Reset(false);
                }
            }
            // The extractor is released only after every thread that reads it has exited.
            m_mediaExtractor.Release();
            m_mediaExtractor = null;
            m_surfaceWrapper = null;

            m_decodingThread = null;
            m_clockThread = null;
            m_audioThread = null;
            m_videoThread = null;
            m_extractionThread = null;

            m_requestPending = null;
            m_requestHandled = null;
            m_clockTicked = null;
            m_clockExitRequested = null;
            m_clockExitHandled = null;
            m_videoFlushRequested = null;
            m_videoFlushHandled = null;
            m_audioFlushRequested = null;
            m_audioFlushHandled = null;
            m_videoExitRequested = null;
            m_videoExitHandled = null;
            m_audioExitRequested = null;
            m_audioExitHandled = null;
            m_extractionExitRequested = null;
            m_extractionExitHandled = null;
            m_waitHandles = null;

            // Clears the request, position and duration fields so a following SetSource and
            // PrepareAsync start from the same values as a new instance; m_totalAudioBytesWritten
            // stays -1 until CreateAudioTrack zeroes it.
            m_decoderStateMap.Clear();
            m_pendingSeekToPosition = -1;
            m_tempSeekToPosition = -1;
            m_pendingPlayPauseState = PlayPauseState.None;
            m_pendingSeekToJoggingDir = 0;

            m_duration = 0;
            m_videoDuration = 0;
            m_audioDuration = 0;
            m_videoRendererPosition = -1;
            m_uncorrectedVideoRendererPosition = -1;
            m_videoRendererPositionSampleStart = -1;
            m_videoRendererPositionSampleEnd = -1;
            m_seekToPosition = -1;
            m_joggingToPosition = -1;
            m_pendingJoggingToPosition = -1;
            m_joggingDir = 0;
            m_extractorPosition = -1;
            m_audioBasePosition = -1;
            m_videoBasePosition = -1;
            m_maxAudioTrackWrittenPosition = -1;
            m_playStartAudioTrackPosition = -1;
            m_totalAudioBytesWritten = -1;

            m_totalSilenceBytesWrittenAfterAudioLastSampleReached = -1;
            m_frameRate = new FrameRate(0, 0);
            m_videoWidth = 0;
            m_videoHeight = 0;
            m_lastDownloadProgress = -1;
            m_audioByteBufferPool.Clear();
            m_errorState = ErrorState.NoError;
            m_error = null;

            State = InternalState.NotInitialized;
        }

        /// <summary>
        /// Resets if needed and leaves the player in Destroyed, which PrepareAsync rejects, which
        /// Play, Pause and seeks ignore, and which SetSource rejects because it is not
        /// NotInitialized.
        /// </summary>
        public void Destroy()
        {
            if (State != InternalState.NotInitialized)
            {
                Reset();
            }
            State = InternalState.Destroyed;
        }

        public string SourceUrl
        {
            get
            {
                return m_sourceUrl;
            }
        }

        /// <summary>
        /// Estimates how much of the media is available as (current sample time + cached duration)
        /// / Duration, clamped to [0, 1]; sample 20 s with 10 s cached and a 60 s duration gives
        /// 0.5. A value lower than the previous one is replaced by it until HandleSeekRequest
        /// resets m_lastDownloadProgress. Negative extractor values, a zero duration or an
        /// exception give 0. It reads under m_mediaExtractorLock because HandleSeekRequest may
        /// replace the extractor.
        /// </summary>
        public double DownloadProgress
        {
            get
            {
                lock (m_mediaExtractorLock)
                {
                    try
                    {
                        if (m_mediaExtractor != null)
                        {
                            long refTime = m_mediaExtractor.SampleTime;
                            if (refTime < 0)
                            {
                                return 0.0;
                            }
                            long cachedDuration = m_mediaExtractor.CachedDuration;
                            if (cachedDuration < 0)
                            {
                                return 0.0;
                            }
                            long duration = this.Duration;
                            if (duration <= 0)
                            {
                                return 0.0;
                            }
                            double downloadProgress = (double)(USecsToReferenceTime(refTime) + USecsToReferenceTime(cachedDuration)) / (double)(duration);
                            downloadProgress = System.Math.Max(0.0, System.Math.Min(1.0, downloadProgress));
                            if (m_lastDownloadProgress >= 0 && downloadProgress < m_lastDownloadProgress)
                            {
                                downloadProgress = m_lastDownloadProgress;
                            }
                            m_lastDownloadProgress = downloadProgress;
                            return downloadProgress;
                        }
                    }
                    catch (Exception)
                    {
                        return 0.0;
                    }
                }
                return 0.0;
            }
        }
        double m_lastDownloadProgress = -1;

        public double DownloadProgressOffset
        {
            get
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Position for the UI. Fields written by other threads are read once into locals, then
        /// chosen by priority: pending seek, pending jog target, jog target, seek target while not
        /// playing (capped at the last sample time once the stream's end is reached), step target,
        /// shown frame, seek target, clamped request, else 0. When playing with nothing pending it
        /// reports the shown frame rather than the clock.
        /// </summary>
        public long Position
        {
            get
            {
                var state = State;
                long stepToPosition = m_stepToPosition;
                long videoRendererPosition = m_videoRendererPosition;
                long tempSeekToPosition = m_tempSeekToPosition;
                long seekToPosition = m_seekToPosition;
                long joggingToPosition = m_joggingToPosition;
                long pendingJoggingToPosition = m_pendingJoggingToPosition;
                long pendingSeekToPosition = m_pendingSeekToPosition;


                if (pendingSeekToPosition >= 0)
                {
                    return pendingSeekToPosition;
                }

                if (pendingJoggingToPosition >= 0)
                {
                    return pendingJoggingToPosition;
                }

                if (joggingToPosition >= 0)
                {
                    return joggingToPosition;
                }

                if (state != InternalState.Playing && seekToPosition >= 0)
                {
                    if (m_videoDecoderState != null)
                    {
                        bool eosReached;
                        long maxSampleTime;
                        m_videoDecoderState.GetEosReachedAndMaxSampleTime(
                            out eosReached,
                            out maxSampleTime
                        );
                        if (eosReached && seekToPosition > maxSampleTime)
                        {
                            return maxSampleTime;
                        }
                    }
                    return seekToPosition;
                }

                if (stepToPosition >= 0)
                {
                    return stepToPosition;
                }
                if (videoRendererPosition >= 0)
                {
                    return videoRendererPosition;
                }
                if (seekToPosition >= 0)
                {
                    return seekToPosition;
                }

                if (tempSeekToPosition >= 0)
                {
                    return tempSeekToPosition;
                }
                return 0;
            }
        }

        /// <summary>
        /// Position used for decisions on the worker threads. It takes GetPosition2 and caps it:
        /// after the end of the stream at the last sample time, otherwise at the last frame on the
        /// grid shifted by how far the last released frame sits off the grid. With 400,000 per
        /// frame and duration 100,000,000 the cap is 99,600,000; a last released frame at
        /// 99,600,123 raises it to 99,600,123.
        /// </summary>
        private long GetPosition(bool considerPendingJoggingToPosition, bool considerVideoRendererPosition, bool considerPlayerClock)
        {
            long position = GetPosition2(considerPendingJoggingToPosition, considerVideoRendererPosition, considerPlayerClock);
            long avgTimePerFrame = AverageTimePerFrame;
            long position2 = position;
            long maxVideoPosition = m_videoDuration - avgTimePerFrame;
            maxVideoPosition = VideoPositionHelperBase.RoundVideoPosition(maxVideoPosition, avgTimePerFrame, VideoPositionRoundingMode.ToFloor);

            bool eosReached = false;
            long maxSampleTime = -1;
            if (m_videoDecoderState != null)
            {
                m_videoDecoderState.GetEosReachedAndMaxSampleTime(
                    out eosReached,
                    out maxSampleTime
                );
                if (eosReached && maxSampleTime >= 0)
                {
                    eosReached = true;
                }
            }
            if (eosReached && position > maxSampleTime)
            {
                position2 = maxSampleTime;
            }
            else if (position2 > maxVideoPosition)
            {
                if (m_lastReleasedVideoSampleTime >= 0)
                {
                    long lastFrameTimeInRefTimeFloor = VideoPositionHelperBase.RoundVideoPosition(m_lastReleasedVideoSampleTime, avgTimePerFrame, VideoPositionRoundingMode.ToFloor);
                    long diff = m_lastReleasedVideoSampleTime-lastFrameTimeInRefTimeFloor;
                    maxVideoPosition += diff;
                }
                position2 = maxVideoPosition;
            }

            return position2;
        }

        /// <summary>
        /// While playing, defers to the clock or the audio head. Otherwise it returns the first set
        /// value among the pending jog target (when asked), the shown frame (when asked,
        /// uncorrected time first), the jog target, the step target and the seek target; with none
        /// of these, a video-only file gives the shown frame or 0, and a file with audio gives the
        /// audio position.
        /// </summary>
        private long GetPosition2(bool considerPendingJoggingToPosition, bool considerVideoRendererPosition, bool considerPlayerClock)
        {
            if (State == InternalState.Playing)
            {
                return GetPlayingPosition(considerPlayerClock);
            }

            long joggingToPosition = m_joggingToPosition;
            long stepToPosition = m_stepToPosition;
            long videoRendererPosition = m_videoRendererPosition;
            long uncorrectedVideoRendererPosition = m_uncorrectedVideoRendererPosition;
            long seekToPosition = m_seekToPosition;
            if (considerPendingJoggingToPosition)
            {
                long pendingJoggingToPosition = m_pendingJoggingToPosition;
                if (pendingJoggingToPosition >= 0)
                {
                    return pendingJoggingToPosition;
                }
            }
            if (considerVideoRendererPosition)
            {
                if (uncorrectedVideoRendererPosition >= 0)
                {
                    return uncorrectedVideoRendererPosition;
                }
                if (videoRendererPosition >= 0)
                {
                    return videoRendererPosition;
                }
            }
            if (joggingToPosition >= 0)
            {
                return joggingToPosition;
            }
            if (stepToPosition >= 0)
            {
                return stepToPosition;
            }
            if (seekToPosition >= 0)
            {
                return seekToPosition;
            }
            else
            {
                if (m_audioDecoderState == null)
                {
                    if (m_videoRendererPosition >= 0)
                    {
                        return m_videoRendererPosition;
                    }
                    return 0;
                }
                else
                {
                    return AudioPosition;
                }
            }
        }

        /// <summary>
        /// With audio and considerPlayerClock, extrapolates base + (composition ticks - start
        /// ticks) * rate; base 10,000,000, start 1,000, now 5,001,000 and rate 2 give 20,000,000.
        /// It returns AudioPosition instead when considerPlayerClock is false or the anchors or
        /// ticks are missing. Without audio it uses the clock's Ticks, and returns 0 when playback
        /// has not been anchored; that exception is caught here and never reaches the caller.
        /// </summary>
        private long GetPlayingPosition(bool considerPlayerClock)
        {
            if (m_audioDecoderState != null)
            {
                lock (m_audioLock)
                {
                    long playStartTime = m_playStartTime;
                    long videoBasePosition = m_videoBasePosition;
                    if (playStartTime >= 0 && videoBasePosition >= 0)
                    {
                        if (considerPlayerClock)
                        {
                            long ticks = m_playerClock.CompositionTimeTicks;
                            if (ticks >= 0)
                            {
                                long elapsed = ticks - playStartTime;
                                return videoBasePosition + (long)(elapsed * m_playbackRate);
                            }
                        }
                    }
                    return AudioPosition;
                }
            }
            else
            {
                lock (m_audioLock)
                {
                    long playStartTime = m_playStartTime;
                    long videoBasePosition = m_videoBasePosition;
                    if (playStartTime >= 0 && videoBasePosition >= 0)
                    {
                        var elapsed = ((m_playerClock.Ticks - playStartTime) * m_playbackRate);
                        return (long) (elapsed)
                               + videoBasePosition;
                    }
                    else
                    {
                        try
                        {
                            throw new MediaComponentException("GetPlayingPosition: !(playStartTime >= 0 && videoBasePosition >= 0) (no audio)");
                        }
                        catch (Exception)
                        {
                        }
                        return 0;
                    }
                }
            }
        }
        
        /// <summary>
        /// Media time of the audio being heard: playback head time plus the position of the first
        /// sample written since the flush. Before anything has been written the base is -1 and only
        /// the head time is returned.
        /// </summary>
        private long AudioPosition
        {
            get
            {
                lock (m_audioLock) 
                {
                    long position = AudioTrackPosition;
                    long audioBasePosition = m_audioBasePosition;
                    if (audioBasePosition >= 0)
                    {
                        position += audioBasePosition;
                    }
                    return position;
                }
            }
        }
        /// <summary>
        /// Converts the head from frames to reference time: 22,050 frames at 44,100 Hz are 0.5 s,
        /// i.e. 5,000,000. Returns 0 without an initialized track, and a zero sample rate counts as
        /// 0 seconds.
        /// </summary>
        private long AudioTrackPosition
        {
            get
            {
                lock (m_audioLock) 
                {
                    if (m_audioTrack != null && m_audioTrack.State == AudioTrackState.Initialized)
                    {
                        // The playback head position is the number of frames played by the audio hardware
                        double playbackHeadPositionInSecs = 0;
                        int playbackHeadPositionInFrames = m_audioTrack.PlaybackHeadPosition;
                        if (m_audioTrack.SampleRate > 0)
                        {
                            playbackHeadPositionInSecs = (double)playbackHeadPositionInFrames / (double)(m_audioTrack.SampleRate);
                        }
                        return TimeConversion.SecondsToReferenceTime(playbackHeadPositionInSecs);
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }

        /// <summary>
        /// Prefers the video duration, then the audio one; the -1 values set during preparation
        /// count as unknown and give 0.
        /// </summary>
        public long Duration
        {
            get
            {
                if (m_videoDuration > 0)
                {
                    return m_videoDuration;
                }
                else if (m_audioDuration > 0)
                {
                    return m_audioDuration;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Dimensions are reported only once preparation is over; before that they read as 0.
        /// </summary>
        public int VideoWidth
        {
            get
            {
                if (State == InternalState.NotInitialized
                    || State == InternalState.Initialized
                    || State == InternalState.Preparing)
                {
                    return 0;
                }
                return m_videoWidth;
            }
        }

        public int VideoHeight
        {
            get
            {
                if (State == InternalState.NotInitialized
                    || State == InternalState.Initialized
                    || State == InternalState.Preparing)
                {
                    return 0;
                }
                return m_videoHeight;
            }
        }

        /// <summary>
        /// Setting the rate mutes the track when it differs from 1 (SetAudioTrackVolume reapplies
        /// the stored volume), changes the track's sample rate and, when the clock asks for it,
        /// re-anchors the clock extrapolation at the current position. At 30 s after playing at
        /// rate 1, switching to 2 moves the base to 30 s and the start to now; without that, all
        /// time since the original start would be scaled by 2.
        /// </summary>
        public double PlaybackRate
        {
            get
            {
                return m_playbackRate;
            }
            set
            {
                m_playbackRate = value;
                SetAudioTrackVolume(m_audioTrackVolume);
                UpdateAudioTrackPlaybackRate();
                if (m_playerClock != null && m_playerClock.UpdateVideoBasePositionWhenSwitchingPlaybackRate)
                {
                    if (m_audioDecoderState != null)
                    {
                        lock (m_audioLock)
                        {
                            if (m_audioTrack != null && m_internalState == InternalState.Playing && m_audioTrack.PlayState == Android.Media.PlayState.Playing)
                            {
                                m_playStartTime = m_playerClock.Ticks;
                                m_playStartAudioTrackPosition = AudioTrackPosition;
                                m_videoBasePosition = AudioPosition;
                            }
                        }
                    }
                    else
                    {
                        lock (m_audioLock)
                        {
                            {
                                if (m_internalState == InternalState.Playing && m_playStartTime >= 0)
                                {
                                    m_playStartTime = m_playerClock.Ticks;
                                    m_playStartAudioTrackPosition = 0;
                                    m_videoBasePosition = m_videoRendererPosition;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the end of the stream has been reached and the shown frame is the last sample.
        /// </summary>
        bool IsOnLastVideoFrame
        {
            get
            {
                if (m_videoDecoderState != null)
                {
                    bool eosReached;
                    long maxSampleTime;
                    m_videoDecoderState.GetEosReachedAndMaxSampleTime(
                        out eosReached,
                        out maxSampleTime
                    );
                    if (eosReached && m_videoRendererPosition == maxSampleTime)
                    {
                        // Last frame reached
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Runs on the extraction thread on every loop pass: applies a pending Play or Pause, then
        /// a pending seek. Play needs a frame on screen; without one the player enters
        /// InSeekingWhilePlaying and a decoding thread switches to Playing once ready. A Play on
        /// the last frame is consumed without effect.
        /// </summary>
        private void HandlePendingRequest()
        {
            if (m_pendingPlayPauseState == PlayPauseState.Play)
			{
				if (m_videoRendererPosition >= 0)
				{
					if (!IsOnLastVideoFrame)
					{
						if (State == InternalState.InSeekingWhilePaused
							|| State == InternalState.InSeekingWhilePlaying)
						{
							State = InternalState.InSeekingWhilePlaying;
						}
						else
						{
							State = InternalState.Playing;
						}
					}
                    else
                    {
                        // Cannot play, we are on the last frame!
                    }
                }
                else
                {
                    LogInfo("*********************** HandlePendingRequest m_videoRendererPosition < 0, setting this.State = InternalState.InSeekingWhilePlaying");
                    State = InternalState.InSeekingWhilePlaying;
                }
                m_pendingPlayPauseState = PlayPauseState.None;
            }
            else if (m_pendingPlayPauseState == PlayPauseState.Pause)
            {
                if (State == InternalState.InSeekingWhilePaused
                        || State == InternalState.InSeekingWhilePlaying)
                {
                    State = InternalState.InSeekingWhilePaused;
                }
                else
                {
                    State = InternalState.Paused;
                }
                m_pendingPlayPauseState = PlayPauseState.None;
            }

            HandleSeekRequest();
        }

        /// <summary>
        /// Performs a pending seek on the extraction thread: takes the request under m_seekToLock,
        /// clears renderer and audio positions, asks the audio and video threads to flush and
        /// blocks until they acknowledge, enters a seeking state, then moves the extractor to the
        /// key frame at or before the target. The video thread then drops frames until the target
        /// is reached.
        /// </summary>
        private void HandleSeekRequest()
        {
            {
                // These first reads are replaced by the values taken under the lock below.
                long position = m_pendingSeekToPosition;
                int jogDir = m_pendingSeekToJoggingDir;

                lock(m_seekToLock)
                {
                    if (m_pendingSeekToPosition < 0)
                    {
                        return;
                    }
                    // With a video track, no seek is handled until a frame has been shown since
                    // setup (an audio-only file has no frame to wait for). The request
                    // stays pending, so rapid early seeks collapse into the last one.
                    if (m_videoDecoderState != null && !m_hasRenderedAtLeastOneVideoSampleSinceInit)
                    {
                        // Stop as long there is no sample!
                        return;
                    }                    
                    position = m_pendingSeekToPosition;
                    jogDir = m_pendingSeekToJoggingDir;
                    m_pendingSeekToPosition = -1;
                }
                // Cleared before the flush so no position from before the seek is used while the
                // decoders are emptied.
                bool requestHasReallyFlushed = false;
                m_audioBasePosition = -1;
                m_extractorPosition = -1;
                m_maxAudioTrackWrittenPosition = -1;
                m_videoRendererPosition = -1;
                m_uncorrectedVideoRendererPosition = -1;
                m_videoRendererPositionSampleStart = -1;
                m_videoRendererPositionSampleEnd = -1;
                m_stepToPosition = -1;
                m_lastDownloadProgress = -1;
                // Both threads flush in parallel, and WaitAll returns only after each has set its
                // handled event, so neither still holds buffers from the old position when the
                // extractor moves.
                if (m_videoDecoderState != null && m_audioDecoderState != null)
                {
                    m_audioFlushRequested.Set();
                    m_hasVideoReallyFlushed = false;
                    m_videoFlushRequested.Set();
                    WaitHandle.WaitAll(new WaitHandle[] { m_audioFlushHandled, m_videoFlushHandled });
                    requestHasReallyFlushed = m_hasVideoReallyFlushed;
                }
                else if (m_audioDecoderState != null)
                {
                    m_audioFlushRequested.Set();
                    m_audioFlushHandled.WaitOne();
                    requestHasReallyFlushed = true;
                }
                else if (m_videoDecoderState != null)
                {
                    m_hasVideoReallyFlushed = false;
                    m_videoFlushRequested.Set();
                    m_videoFlushHandled.WaitOne();
                    requestHasReallyFlushed = m_hasVideoReallyFlushed;
                }
                // Playing and Paused become their seeking variants; the decoding threads turn them
                // back once the new position is shown and, with audio, the track is filled.
                m_seekToPosition = position;
                var state = this.State;
                if (state == InternalState.Playing)
                {
                    State = InternalState.InSeekingWhilePlaying;
                }
                else if (state == InternalState.Paused)
                {
                    State = InternalState.InSeekingWhilePaused;
                }

                if (requestHasReallyFlushed)
                {
                    MediaExtractorSeekTo seekToOption;

                    // Remote source without network: the seek is dropped and the error reported at
                    // most once every 20 seconds, while the state remains in its seeking variant.
                    if (m_isRemoteVideo && !IsNetworkAvailable())
                    {
                        m_seekToPosition = -1;
                        DateTime now = DateTime.Now;
                        if (!m_hasReportedConnectionProblem || (now - m_lastConnectionProblemReportTime).TotalSeconds > 20)
                        {
                            this.ReportError(this, new MediaFailedException(MediaFailedErrorType.NetworkUnavailable)); ;
                            m_hasReportedConnectionProblem = true;
                            m_lastConnectionProblemReportTime = now;

                        }
                        return;
                    }

                    // PreviousSync lands on the key frame at or before the target, from which the
                    // decoder can reach the target frame.
                    seekToOption = MediaExtractorSeekTo.PreviousSync;

                    // Remembered so RenderVideoAndReleaseOutputBuffer can label the first decoded
                    // frame after this seek with the requested time.
                    m_extractorSeekToPosition = position;
                    m_isSeeking = true;

                    // Remote sources only, and only when seeking ahead of the extractor's current
                    // sample: if the previous seek landed within the first 5 seconds, the
                    // extractor is replaced at once; otherwise it is first rewound to 0 and
                    // replaced only if the cached duration did not shrink after that rewind.
                    if (m_mustApplyMediaExtractorFix)
                    {
                        // A negative cached duration is treated as an empty cache.
                        long cachedDuration = m_mediaExtractor.CachedDuration;
                        if (cachedDuration < 0)
                        {
                            // This is the case when extractor has 0.0 as a download proress, i.e. no data in cache
                            cachedDuration = 0;
                        }
                        var cachedDurationInRefTime = ExtractorMediaPlayer.USecsToReferenceTime(cachedDuration);
                        var sampleTimeInRefTime = ExtractorMediaPlayer.USecsToReferenceTime(m_mediaExtractor.SampleTime);

                        if (position > sampleTimeInRefTime)
                        {
                            {
                                bool mustApplyHardFix = m_lastSeekToExtractorPos <= TimeConversion.SecondsToReferenceTime(5);

                                if (!mustApplyHardFix)
                                {
                                    LogInfo("*** MUST APPLY SOFT FIX seekTo(0) arm64-v8a seeking bug requestedPosition={0} extractorPosition={1} m_lastSeekToPosition={2} m_lastSeekToExtractorPos={3} cachedDuration={4} (NuCachedSource2)",
                                        TimeConversion.ReferenceTimeToSeconds(position),
                                        TimeConversion.ReferenceTimeToSeconds(sampleTimeInRefTime),
                                        TimeConversion.ReferenceTimeToSeconds(m_lastSeekToPosition),
                                        TimeConversion.ReferenceTimeToSeconds(m_lastSeekToExtractorPos),
                                        TimeConversion.ReferenceTimeToSeconds(cachedDurationInRefTime)
                                        );
                                    m_mediaExtractor.SeekTo(0, MediaExtractorSeekTo.PreviousSync);
                                    var cachedDurationAfter = ExtractorMediaPlayer.USecsToReferenceTime(m_mediaExtractor.CachedDuration);
                                    LogInfo("*** AFTER APPLYING SOFT FIX FOR   arm64-v8a seeking bug requestedPosition={0} extractorPosition={1} m_lastSeekToPosition={2} m_lastSeekToExtractorPos={3} cachedDuration={4} (NuCachedSource2)",
                                        TimeConversion.ReferenceTimeToSeconds(position),
                                        ExtractorMediaPlayer.USecsToSeconds(m_mediaExtractor.SampleTime),
                                        TimeConversion.ReferenceTimeToSeconds(m_lastSeekToPosition),
                                        TimeConversion.ReferenceTimeToSeconds(m_lastSeekToExtractorPos),
                                        ExtractorMediaPlayer.USecsToSeconds(m_mediaExtractor.CachedDuration)
                                        );
                                    
                                    if (cachedDurationAfter >= cachedDurationInRefTime)
                                    {
                                        LogInfo("*** AFTER APPLYING SOFT FIX: CACHE NOT CLEARED!!! arm64-v8a seeking bug requestedPosition={0} extractorPosition={1} m_lastSeekToPosition={2} m_lastSeekToExtractorPos={3} cachedDuration={4} (NuCachedSource2)",
                                            TimeConversion.ReferenceTimeToSeconds(position),
                                            ExtractorMediaPlayer.USecsToSeconds(m_mediaExtractor.SampleTime),
                                            TimeConversion.ReferenceTimeToSeconds(m_lastSeekToPosition),
                                            TimeConversion.ReferenceTimeToSeconds(m_lastSeekToExtractorPos),
                                            TimeConversion.ReferenceTimeToSeconds(cachedDurationAfter)
                                        );
                                        mustApplyHardFix = true;
                                        cachedDurationInRefTime = cachedDurationAfter;
                                    }
                                }
                                if (mustApplyHardFix)
                                {
                                    LogInfo("*** MUST APPLY HARD FIX (reallocate) arm64-v8a seeking bug requestedPosition={0} extractorPosition={1} m_lastSeekToPosition={2} m_lastSeekToExtractorPos={3} cachedDuration={4} (NuCachedSource2)",
                                        TimeConversion.ReferenceTimeToSeconds(position),
                                        ExtractorMediaPlayer.USecsToSeconds(m_mediaExtractor.SampleTime),
                                        TimeConversion.ReferenceTimeToSeconds(m_lastSeekToPosition),
                                        TimeConversion.ReferenceTimeToSeconds(m_lastSeekToExtractorPos),
                                        TimeConversion.ReferenceTimeToSeconds(cachedDurationInRefTime)
                                        );
                                    // The new extractor is opened and given the same tracks before
                                    // the old one is released, and the swap happens under
                                    // m_mediaExtractorLock, so DownloadProgress never reads a
                                    // released instance.
                                    lock (m_mediaExtractorLock)
                                    {
                                        var newExtractor = GetFreshMediaExtractor();
                                        m_mediaExtractor.Release();
                                        m_mediaExtractor = newExtractor;
                                    }
                                    LogInfo("*** AFTER APPLYING HARD FIX FOR      arm64-v8a seeking bug requestedPosition={0} extractorPosition={1} m_lastSeekToPosition={2} m_lastSeekToExtractorPos={3} cachedDuration={4} (NuCachedSource2)",
                                        TimeConversion.ReferenceTimeToSeconds(position),
                                        ExtractorMediaPlayer.USecsToSeconds(m_mediaExtractor.SampleTime),
                                        TimeConversion.ReferenceTimeToSeconds(m_lastSeekToPosition),
                                        TimeConversion.ReferenceTimeToSeconds(m_lastSeekToExtractorPos),
                                        ExtractorMediaPlayer.USecsToSeconds(m_mediaExtractor.CachedDuration)
                                        );
                                }
                            }
                        }
                    }

                    // Logging only; any exception from reading extractor properties here is
                    // ignored, so it cannot abort the seek.
                    try
                    {
                        if (m_mustApplyMediaExtractorFix)
                        {
                        LogInfo("***************** before m_mediaExtractor.SeekTo {0} jog={1} CACHE={2} cacheAtEos={3} lastSeekPos={4} extractorPos={5} (NuCachedSource2)",
                                TimeConversion.ReferenceTimeToSeconds(position),
                                jogDir,
                                ExtractorMediaPlayer.USecsToSeconds(m_mediaExtractor.CachedDuration),
                                m_mediaExtractor.HasCacheReachedEndOfStream,
                                TimeConversion.ReferenceTimeToSeconds(m_lastSeekToPosition),
                                ExtractorMediaPlayer.USecsToSeconds(m_mediaExtractor.SampleTime)
                                );
                        }
                    }
                    catch (Exception)
                    {
                    }

                    m_mediaExtractor.SeekTo(ExtractorMediaPlayer.ReferenceTimeToUSecs(position), seekToOption);
                    // The time the extractor actually landed on, which the next seek uses to
                    // choose between rewinding and replacing.
                    m_lastSeekToExtractorPos = USecsToReferenceTime(m_mediaExtractor.SampleTime);

                    try
                    {
                        if (m_mustApplyMediaExtractorFix)
                        {
                            LogInfo("***************** after  m_mediaExtractor.SeekTo {0} jog={1} CACHE={2} cacheAtEos={3} lastSeekPos={4} extractorPos={5} (NuCachedSource2)",
                                    TimeConversion.ReferenceTimeToSeconds(position),
                                    jogDir,
                                    ExtractorMediaPlayer.USecsToSeconds(m_mediaExtractor.CachedDuration),
                                    m_mediaExtractor.HasCacheReachedEndOfStream,
                                    TimeConversion.ReferenceTimeToSeconds(m_lastSeekToPosition),
                                    ExtractorMediaPlayer.USecsToSeconds(m_mediaExtractor.SampleTime)
                                );
                        }
                    }
                    catch (Exception)
                    {
                    }
                    m_isSeeking = false;
                    m_lastSeekToPosition = position;
                }
                else
                {
                    // Reached only when no decoder exists, because every handled video flush sets
                    // m_hasVideoReallyFlushed; the exception goes to DoExtraction's catch and
                    // becomes a reported error.
                    throw new NotImplementedException("this should never happen anymore, since we have removed the logic from the VideoFlush method");
                }
            }
        }

        /// <summary>
        /// Polls the audio flush request without blocking. On a request it flushes the decoder,
        /// zeroes the write counters, mutes and pauses the track, empties it and the sample queue,
        /// then acknowledges. Returns true so the caller restarts its loop rather than using
        /// buffers from before the seek.
        /// </summary>
        private bool HandleAudioFlushRequest()
        {
            if (m_audioDecoderState != null && m_audioFlushRequested.WaitOne(0))
            {
                m_audioDecoderState.Flush();
                lock (m_audioLock)
                {
                    m_audioBasePosition = -1;
                    m_totalAudioBytesWritten = 0;
                    m_maxAudioTrackWrittenPosition = -1;
                    m_totalSilenceBytesWrittenAfterAudioLastSampleReached = -1;
                    // necessary in case we are trying to seek when playing or pausing
                    SetAudioTrackVolume(0);
                    // AudioTrack.flush discards data only while the track is paused or stopped,
                    // hence the pause first; the Play and Pause pair afterwards leaves the track
                    // paused.
                    m_audioTrack.Pause();
                    FlushAudio();
                    m_audioTrack.Play();
                    m_audioTrack.Pause();
                }
                // Signalled last, so the extraction thread cannot move the extractor while this
                // thread is still flushing.
                m_audioFlushHandled.Set();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Polls the exit request; after an error it waits up to 200 ms per call, so the audio loop
        /// idles. Errors from decoder and track cleanup are ignored so that Reset is not left
        /// waiting because of them.
        /// </summary>
        private bool HandleAudioExitRequest()
        {
            if (m_audioDecoderState != null)
            {
                int millisecondsTimeout = m_errorState != ErrorState.NoError ? 200 : 0;
                if (m_audioExitRequested.WaitOne(millisecondsTimeout))
                {
                    try
                    {
                        m_audioDecoderState.Reset(true);
                    }
                    catch (Exception)
                    {
                        
                    }
                    try
                    {
                        DestroyAudioTrack();
                    }
                    catch (Exception)
                    {
                    }
                    RemoveAllAudioSamples();
                    m_audioExitHandled.Set();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Set by the video thread when it handles a flush and read by the extraction thread after
        /// its wait.
        /// </summary>
        bool m_hasVideoReallyFlushed = false;

        /// <summary>
        /// Polls the video flush request without blocking. Handling it flushes the decoder and
        /// clears every renderer, released-frame and jog field, so the next decoded frame is
        /// treated as the first after the seek, and SeekToPrivate defers further jog seeks until it
        /// is shown.
        /// </summary>
        private bool HandleVideoFlushRequest()
        {
            bool flushed = false;
            if (m_videoDecoderState != null && m_videoFlushRequested.WaitOne(0))
            {
                m_videoDecoderState.Flush();
                m_videoRendererPosition = -1;
                m_uncorrectedVideoRendererPosition = -1;
                m_videoRendererPositionSampleStart = -1;
                m_videoRendererPositionSampleEnd = -1;
                m_firstReleasedVideoSampleTime = -1;
                m_lastReleasedVideoSampleTime = -1;
                m_lastReleasedVideoSampleStart = -1;
                m_lastReleasedVideoSampleEnd = -1;
                m_joggingToPosition = -1;
                m_extractorSeekToPosition = -1;
                m_hasRenderedAtLeastOneVideoSample = false;
                m_hasVideoReallyFlushed = true;
                flushed = true;
                m_videoFlushHandled.Set();
            }
            return flushed;
        }

        /// <summary>
        /// Polls the video exit request, waiting up to 200 ms per call after an error; a failing
        /// decoder reset is ignored so the acknowledgement still reaches Reset.
        /// </summary>
        private bool HandleVideoExitRequest()
        {
            if (m_videoDecoderState != null)
            {
                int millisecondsTimeout = m_errorState != ErrorState.NoError ? 200 : 0;
                if (m_videoExitRequested.WaitOne(millisecondsTimeout))
                {
                    try
                    {
                        m_videoDecoderState.Reset(true);
                    }
                    catch (Exception)
                    {
                    }
                    m_videoExitHandled.Set();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports a stored error once (ErrorOccurred to ErrorReported), then checks the extraction
        /// exit request, waiting up to 200 ms if an error has been recorded. Returns true after
        /// acknowledging the exit, which releases Reset's wait.
        /// </summary>
        private bool HandleErrorAndExtractionExitRequest()
        {
            ErrorState prevErrorState = m_errorState;
            if (prevErrorState == ErrorState.ErrorOccurred)
            {
                m_errorState = ErrorState.ErrorReported;
                ReportError(this, m_error);
            }
            int millisecondsTimeout = prevErrorState != ErrorState.NoError ? 200 : 0;
            if (m_extractionExitRequested.WaitOne(millisecondsTimeout))
            {
                m_extractionExitHandled.Set();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens a new extractor on m_sourceUrl through the path-string overload and selects the
        /// same video and audio tracks, without seeking it.
        /// </summary>
        private MediaExtractor GetFreshMediaExtractor()
        {
            MediaExtractor freshMediaExtractor = new MediaExtractor();
            freshMediaExtractor.SetDataSource(this.m_sourceUrl);
            if (m_videoTrackIndex >= 0)
            {
                freshMediaExtractor.SelectTrack(m_videoTrackIndex);
            }
            if (m_audioTrackIndex >= 0)
            {
                freshMediaExtractor.SelectTrack(m_audioTrackIndex);
            }
            return freshMediaExtractor;
        }

        /// <summary>
        /// Managed thread ids recorded at each thread's start, so Log1 can indent messages by
        /// thread.
        /// </summary>
        int m_extractionThreadId;
        int m_audioThreadId;
        int m_videoThreadId;

        /// <summary>
        /// Body of the extraction thread. It prepares the decoders, starts the decoding threads,
        /// seeks to 0, then loops: check for errors and exit, read one sample into its decoder's
        /// temp queue unless that queue is full or the stream has ended, publish download progress,
        /// and apply pending requests. Exceptions inside the loop are recorded and reported on the
        /// next pass instead of ending the thread.
        /// </summary>
        private void DoExtraction(object parameters)
        {
            m_extractionThreadId = Thread.CurrentThread.ManagedThreadId;

            m_errorState = ErrorState.NoError;
            bool prepareFailed;
            try
            {
                prepareFailed = PrepareExtractorAndDecoders();
            }
            catch (Exception exc)
            {
                LogError("************ exception in PrepareExtractorAndDecoders ex={0}", exc);
                // Preparation threw: every decoder created so far is reset, errors from that are
                // ignored, and the player keeps no decoder state.
                foreach (DecoderState decoderState in m_decoderStateMap.Values)
                {
                    try
                    {
                        decoderState.Reset(true);
                    }
                    catch (Exception)
                    {
                    }
                }
                m_videoDecoderState = null;
                m_audioDecoderState = null;
                m_errorState = ErrorState.ErrorOccurred;
                m_error = new MediaFailedException(MediaFailedErrorType.Unknown, "PrepareExtractorAndDecoders", exc);
                // The error is reported and the thread waits for the exit request.
                while (!HandleErrorAndExtractionExitRequest())
                {
                }
                return;
            }
            // PrepareExtractorAndDecoders returns true only after
            // HandleErrorAndExtractionExitRequest has acknowledged an exit, so the thread can
            // simply return.
            if (prepareFailed)
            {
                return;
            }

            State = InternalState.Prepared;
            if (MediaPrepared != null)
            {
                MediaPrepared(this, new EventArgs());
            }

            // The audio thread is started before the video thread; the audio thread creates its
            // AudioTrack on itself.
            if (m_audioDecoderState != null)
            {
                m_audioThread = new Thread(DoAudio);
                m_audioThread.Name = "Audio_" + __AAID.ToString();
                m_audioThread.Start();
            }

            if (m_videoDecoderState != null)
            {
                m_videoThread = new Thread(DoVideo);
                m_videoThread.Name = "Video_" + __AAID.ToString();
                m_videoThread.Start();
            }

            State = InternalState.Paused;

            // Initial position: the extractor goes to the key frame at or before 0, Position shows
            // 0, and with a video track seeks stay pending until the first frame has been shown.
            long oldSeekToPosition = TimeConversion.SecondsToReferenceTime(0);

            m_videoRendererPosition = -1;
            m_pendingSeekToPosition = -1;
            m_tempSeekToPosition = -1;
            m_pendingPlayPauseState = PlayPauseState.None;
            m_pendingSeekToJoggingDir = 0;
            m_lastDownloadProgress = -1;

            m_extractorSeekToPosition = oldSeekToPosition;

            m_hasRenderedAtLeastOneVideoSampleSinceInit = false;

            m_mediaExtractor.SeekTo(
                ReferenceTimeToUSecs(oldSeekToPosition),
                Android
                .Media
                .MediaExtractorSeekTo
                .PreviousSync
            );
            m_seekToPosition = 0;

            long lastNotifiedTicks = 0;
            long lastDownloadProgressNotificationTicks = 0;
            double lastDownloadProgressValue = 0;

            for (; ; )
            {
                if (State == InternalState.Playing)
                {
                    long ticks = DateTime.Now.Ticks;
                    if (ticks - lastNotifiedTicks > TimeConversion.SecondsToReferenceTime(1))
                    {
                        lastNotifiedTicks = ticks;
                    }
                }
                if (HandleErrorAndExtractionExitRequest())
                {
                    return;
                }
                try
                {
                    int sampleTrackIndex = m_mediaExtractor.SampleTrackIndex;

                    bool extractorReachedEos = false;
                    // A SampleTrackIndex of -1 means the extractor has no more samples; both
                    // decoder states are marked so that the last queued sample can carry the
                    // end-of-stream flag.
                    if (sampleTrackIndex == -1)
                    {
                        extractorReachedEos = true;
                        if (m_videoDecoderState != null)
                        {
                            bool eosReached;
                            long maxSampleTime;
                            m_videoDecoderState.GetEosReachedAndMaxSampleTime(
                                out eosReached,
                                out maxSampleTime
                            );
                            m_videoDecoderState.SetEosReached();
                        }
                        if (m_audioDecoderState != null)
                        {
                            bool eosReached;
                            long maxSampleTime;
                            m_audioDecoderState.GetEosReachedAndMaxSampleTime(
                                out eosReached,
                                out maxSampleTime
                            );
                            m_audioDecoderState.SetEosReached();
                        }
                    }

                    // Back-pressure: reading pauses while the decoder's temp queue holds 10 or
                    // more samples. With an audio track only the audio queue is checked; otherwise
                    // the video queue is.
                    bool tempbufferFull = false;
                    if (m_audioDecoderState != null)
                    {
                        int maxTempBufferCount = 10;
                        tempbufferFull = m_audioDecoderState.TempBufferCount >= 10;
                        bool maxAudioBufferContainment = m_totalAudioBytesWritten < m_audioBufferSize || State == InternalState.Playing;
						int inputBufferCount = m_audioDecoderState.InputBufferCount;
                    }
                    else
                    {
                        int maxTempBufferCount = 10;
                        tempbufferFull = m_videoDecoderState.TempBufferCount >= 10;
                    }

                    if (!tempbufferFull && !extractorReachedEos)
                    {
                        // Remote sources: connectivity is checked at most once a second, and a
                        // lost connection reported at most once every 20 seconds.
                        if (m_isRemoteVideo)
                        {
                            DateTime now = DateTime.Now;
                            if ((now - m_lastConnectionCheckTime).TotalSeconds > 1)
                            {
                                m_lastConnectionCheckTime = now;
                                if (!IsNetworkAvailable())
                                {
                                    if (!m_hasReportedConnectionProblem || (now - m_lastConnectionProblemReportTime).TotalSeconds > 20)
                                    {
                                        this.ReportError(this, new MediaFailedException(MediaFailedErrorType.NetworkUnavailable)); ;
                                        m_hasReportedConnectionProblem = true;
                                        m_lastConnectionProblemReportTime = now;
                                    }
                                }
                            }
                        }

                        // Routes the sample by its track index; an index without a decoder throws
                        // and is handled by the catch below.
                        if (m_decoderStateMap.ContainsKey(sampleTrackIndex))
                        {
                            DecoderState decoderState = m_decoderStateMap[sampleTrackIndex];
                            extractorReachedEos = ReadSampleDataToTempBuffer(
                                decoderState
                            );
                            if (extractorReachedEos)
                            {
                                // go on
                            }
                        }
                        else
                        {
                            throw new MediaComponentException("DoExtraction: !m_decoderStateMap.ContainsKey(sampleTrackIndex)");
                        }
                    }
                    // Download progress is polled on each pass but published only when it changed
                    // and at least 1,000,000 DateTime ticks (100 ms) have passed.
                    if (m_isRemoteVideo)
                    {
                        long now = DateTime.Now.Ticks;
                        double downloadProgress = DownloadProgress;
                        if (downloadProgress != lastDownloadProgressValue
                            && (now - lastDownloadProgressNotificationTicks) > ExtractorMediaPlayer.USecsToReferenceTime(100000))
                        {
                            if (DownloadProgressChanged != null)
                            {
                                DownloadProgressChanged(this, null);
                            }
                            lastDownloadProgressValue = downloadProgress;
                            lastDownloadProgressNotificationTicks = now;
                        }
                    }
                    // Requests are applied after the read, so a seek acts between two samples and
                    // never while ReadSampleData runs.
                    HandlePendingRequest();
                    // Sleeps 10 ms per pass when neither jogging nor playing; otherwise the loop
                    // runs without sleeping.
                    if (m_joggingDir == 0)
                    {
                        if (State != InternalState.Playing)
                        {
                            System.Threading.Thread.Sleep(10);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Only the first error is kept; the thread carries on and reports it at the
                    // top of the next pass.
                    LogError("************ exception in DoExtraction ex={0}", exc);
                    if (m_errorState == ErrorState.NoError)
                    {
                        m_errorState = ErrorState.ErrorOccurred;
                        m_error = new MediaFailedException(MediaFailedErrorType.Unknown, "DoExtraction", exc);
                        System.Threading.Thread.Sleep(10);
                    }
                }
            }
        }

        /// <summary>
        /// Body of the video thread: moves temp buffers into free decoder input buffers, then takes
        /// decoded frames and renders or drops them against the current position. A flush request
        /// is checked after almost every step and, when handled, restarts the loop, so nothing from
        /// before the seek is queued or rendered.
        /// </summary>
        private void DoVideo(object decodingThreadParameters)
        {
            m_videoThreadId = Thread.CurrentThread.ManagedThreadId;
            bool requestHasBeenHandled = false;
            DecoderState decoderState = m_videoDecoderState;

            for (; ; )
            {
                if (HandleVideoExitRequest())
                {
                    return;
                }
                try
                {
                    HandleVideoFlushRequest();

                    // Collects the decoder's free input buffer indices into the decoder state;
                    // returns true if a flush was handled meanwhile.
                    requestHasBeenHandled = DequeueInputBuffers(decoderState, 0);
                    if (requestHasBeenHandled)
                    {
                        continue;
                    }
                    bool keepPumping = true;
                    // Moves temp buffers into input buffers until either runs out or a flush
                    // arrives.
                    while (keepPumping)
                    {
                        keepPumping = QueueInputBufferFromTempBuffer(decoderState);
                        requestHasBeenHandled = HandleVideoFlushRequest();
                        if (requestHasBeenHandled)
                        {
                            break;
                        }
                    }
                    if (requestHasBeenHandled)
                    {
                        continue;
                    }

                    int aReturn = 0;
                    do
                    {
                        // For files without audio, this thread ends the seeking states once a
                        // frame is shown; with audio, the audio thread does it.
                        if (this.m_audioDecoderState == null)
                        {
                            if (this.m_videoRendererPosition >= 0)
                            {
                                if (State == InternalState.InSeekingWhilePaused)
                                {
                                    State = InternalState.Paused;
                                }
                                else if (State == InternalState.InSeekingWhilePlaying)
                                {
                                    State = InternalState.Playing;
                                }
                            }
                        }
                        bool keepDequeueingAll = true;
                        while (keepDequeueingAll)
                        {
                            bool frameSkipped = false;
                            // Runs at most once: dequeues one output buffer, then the loop update
                            // checks for a flush.
                            for (int nSkip = 0; nSkip < 1 && !requestHasBeenHandled; requestHasBeenHandled = HandleVideoFlushRequest(), nSkip++)
                            {
                                aReturn = DequeueOutputBuffer(decoderState);
                            }
                            if (requestHasBeenHandled)
                            {
                                break;
                            }
                            bool bDropped2;
                            bool bOutputBufferAvailable;
                            if (!frameSkipped)
                            {
                                // Uses the clock-based position so frames are timed against the
                                // composition clock while playing. A dropped frame keeps the inner
                                // loop going, so the decoder catches up without waiting for the
                                // next outer pass.
                                long position = GetPosition(false, false, true);
                                RenderVideoAndReleaseOutputBuffer(decoderState, position, out bDropped2, out bOutputBufferAvailable);
                                keepDequeueingAll = bDropped2;
                                requestHasBeenHandled = this.HandleVideoFlushRequest();
                                if (requestHasBeenHandled)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    while (!requestHasBeenHandled && (aReturn >= 0 || (aReturn == -3 || aReturn == -2)));

                    // Sleeps 1 ms per pass when neither jogging nor playing.
                    if (m_joggingDir == 0)
                    {
                        if (State != InternalState.Playing)
                        {
                            System.Threading.Thread.Sleep(1);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Only the first error is kept; the thread keeps running until Reset asks it
                    // to exit.
                    LogError("************ exception in DoVideo ex={0}", exc);
                    if (m_errorState == ErrorState.NoError)
                    {
                        m_errorState = ErrorState.ErrorOccurred;
                        m_error = new MediaFailedException(MediaFailedErrorType.Unknown, "DoVideo", exc);
                        System.Threading.Thread.Sleep(10);
                    }
                }
            }
        }

        /// <summary>
        /// Body of the audio thread. It creates the AudioTrack on this thread, then like DoVideo
        /// feeds input buffers, but turns each decoded buffer into a queued AudioSample and writes
        /// queued samples to the track, trimming them against the current position. It also ends
        /// the seeking states once the track holds a full buffer and a video frame has been shown.
        /// </summary>
        private void DoAudio(object decodingThreadParameters)
        {
            m_audioThreadId = Thread.CurrentThread.ManagedThreadId;
            CreateAudioTrack();
            bool requestHasBeenHandled = false;
            DecoderState decoderState = m_audioDecoderState;

            for (; ; )
            {
                if (HandleAudioExitRequest())
                {
                    return;
                }
                try
                {
                    HandleAudioFlushRequest();
                    requestHasBeenHandled = DequeueInputBuffers(decoderState, 0);
                    if (requestHasBeenHandled)
                    {
                        continue;
                    }                    
                    bool keepPumping = true;
                    while (keepPumping)
                    {
                        keepPumping = QueueInputBufferFromTempBuffer(decoderState);
                        requestHasBeenHandled = HandleAudioFlushRequest();
                        if (requestHasBeenHandled)
                        {
                            break;
                        }
                    }
                    if (requestHasBeenHandled)
                    {
                        continue;
                    }
                    int aReturn = 0;
                    do
                    {
                        if (m_totalAudioBytesWritten >= m_audioBufferSize && m_videoRendererPosition >= 0)
                        {
                            if (State == InternalState.InSeekingWhilePaused)
                            {
                                State = InternalState.Paused;
                            }
                            else if (State == InternalState.InSeekingWhilePlaying)
                            {
                                State = InternalState.Playing;
                            }
                        }

                        aReturn = DequeueOutputBuffer(decoderState);

                        requestHasBeenHandled = HandleAudioFlushRequest();
                        if (requestHasBeenHandled)
                        {
                            break;
                        }

                        // After the last sample has been written, pads the track with silence so
                        // the final audio reaches the output.
                        FillAudioBufferWithSilenceIfRequired(
                            decoderState
                        );

                        // Position without the clock: the seek or jog target while paused, the
                        // audio head while playing.
                        long position = GetPosition(false, false, false);
                        
                        // While a forward jog has not shown its target frame yet, writing
                        // continues past the full-buffer stop below, so audio up to the target is
                        // available.
                        bool mustFillAudioBuffer = false;
                        if (m_joggingDir > 0 && m_joggingToPosition >= 0 && this.m_lastReleasedVideoSampleTime < m_joggingToPosition)
                        {
                            mustFillAudioBuffer = true;
                        }
                        // Not playing: samples that end before the position are discarded so the
                        // track starts at the sought time. Playing: only samples written
                        // completely are removed.
                        if (State != InternalState.Playing)
                        {
                            RemoveAudioSamplesBeforePosition(position);
                        }
                        else
                        {
                            RemoveConsumedAudioSamples();
                        }
                        // One-shot request from EndJogging: rewrite the whole queue into an
                        // emptied track.
                        if (m_mustFillAudioTrack)
                        {
                            m_mustFillAudioTrack = false;
                            FillAudioTrack(decoderState, position);
                        }
                        AddAudioSampleAndReleaseOutputBuffer(
                            decoderState,
                            position
                        );
                        // While not playing, stops once a full track buffer has been written since
                        // the flush, so the paused track is not filled further.
                        if (!mustFillAudioBuffer)
                        {
                            if (State != InternalState.Playing
                                && m_totalAudioBytesWritten >= m_audioBufferSize)
                            {
                                break;
                            }
                        }
                        // While playing, only the oldest sample is written per pass, so flush and
                        // exit requests are checked between writes; otherwise every queued sample
                        // is tried, stopping at the first one the track did not take completely.
                        int numAudioSamplesToProcess = m_audioSamples.Count;
                        if (State == InternalState.Playing
                            && numAudioSamplesToProcess > 1)
                        {
                            numAudioSamplesToProcess = 1;
                        }
                        for (int i = 0; i < numAudioSamplesToProcess; i++)
                        {
                            AudioSample audioSample = m_audioSamples[i];
                            if (audioSample.RemainingBytes > 0)
                            {
                                FillAudioTrackWithAudioSample(
                                    decoderState,
                                    position,
                                    audioSample
                                );
                                if (audioSample.RemainingBytes > 0)
                                {
                                    break;
                                }
                            }
                        }

                        if (m_internalState == InternalState.Playing)
                        {
                            var playState = m_audioTrack.PlayState;
                        }

                        requestHasBeenHandled = HandleAudioFlushRequest();
                    }
                    while (!requestHasBeenHandled && (aReturn >= 0 || (aReturn == -3 || aReturn == -2)));

                    if (m_joggingDir == 0)
                    {
                        if (State != InternalState.Playing)
                        {
                            System.Threading.Thread.Sleep(1);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Only the first error is kept; the thread keeps running until Reset asks it
                    // to exit.
                    LogError("************ exception in DoAudio ex={0}", exc);
                    if (m_errorState == ErrorState.NoError)
                    {
                        m_errorState = ErrorState.ErrorOccurred;
                        m_error = new MediaFailedException(MediaFailedErrorType.Unknown, "DoAudio", exc);
                        System.Threading.Thread.Sleep(10);
                    }
                }
            }
        }

        private void DoPeriodicNotification(AudioTrack track)
        {
            return;
        }

        /// <summary>
        /// Measures the distance between the first two key frames of the first video track: seek to
        /// the key frame at or before 0, then to the next key frame after it plus 10 µs. Key frames
        /// at 0 and 2 s give 20,000,000 and a potential interval of 36,000,000; a distance of 0.001
        /// s or less keeps the 1.2 s default. Without a video track it returns before setting the
        /// potential interval, which stays 0. DoExtraction later seeks the extractor back to 0.
        /// </summary>
        private void ComputeVideoKeyFrameInterval()
        {
            m_videoKeyFrameInterval = TimeConversion.SecondsToReferenceTime(1.2);
            bool found = false;
            for (int i = 0; i < this.m_mediaExtractor.TrackCount; i++)
            {
                MediaFormat mediaFormat = this.m_mediaExtractor.GetTrackFormat(i);
                string mime = mediaFormat.GetString("mime");
                if (mime.StartsWith("video/"))
                {
                    this.m_mediaExtractor.SelectTrack(i);
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                return;
            }
            m_mediaExtractor.SeekTo(
                0,
                Android
                .Media
                .MediaExtractorSeekTo
                .PreviousSync
            );
            int sampleTrackIndex = m_mediaExtractor.SampleTrackIndex;
            long position1 = USecsToReferenceTime(m_mediaExtractor.SampleTime);
            m_mediaExtractor.SeekTo(
                ReferenceTimeToUSecs(position1) + 10,
                Android
                .Media
                .MediaExtractorSeekTo
                .NextSync
            );
            long position2 = USecsToReferenceTime(m_mediaExtractor.SampleTime);
            long dif = position2 - position1;
            if (dif > TimeConversion.SecondsToReferenceTime(0.001))
            {
                m_videoKeyFrameInterval = dif;
            }
            m_potentialVideoKeyFrameInterval = (long)(1.8 * m_videoKeyFrameInterval);
        }

        /// <summary>
        /// Creates and configures one MediaCodec per audio or video track, records size, duration
        /// and audio format, and starts the decoders. Returns true when the thread must stop (exit
        /// requested, or no usable track, already acknowledged) and false when playback can begin;
        /// an audio configuration error propagates to DoExtraction.
        /// </summary>
        private bool PrepareExtractorAndDecoders()
        {
            m_audioDecoderState = null;
            m_videoDecoderState = null;
            m_videoTrackIndex = -1;
            m_audioTrackIndex = -1;
            m_videoDuration = -1;
            m_audioDuration = -1;
            // m_duration starts at long.MaxValue so Math.Min picks the shortest track.
            this.m_duration = long.MaxValue;
            ComputeVideoKeyFrameInterval();

            for (int i = 0; i < m_mediaExtractor.TrackCount; i++)
            {
                MediaFormat mediaFormat = m_mediaExtractor.GetTrackFormat(i);
                string mime = mediaFormat.GetString("mime");
                if (mime.StartsWith("video/"))
                {
                    m_mediaExtractor.SelectTrack(i);
                    m_videoTrackIndex = i;

                    var mediaCodec = MediaCodec.CreateDecoderByType(mime);

                    // Video configuration is retried every 500 ms until it succeeds; between
                    // attempts an exit request releases the codec and ends preparation.
                    var notConfigured = true;
                    while (notConfigured)
                    {
                        try
                        {
                            mediaCodec.Configure(
                                mediaFormat,
                                m_surfaceWrapper.Surface,
                                null,
                                MediaCodecConfigFlags.None
                            );

                            notConfigured = false;
                        }
                        catch (Exception)
                        {
                            if (HandleErrorAndExtractionExitRequest())
                            {
                                try
                                {
                                    mediaCodec.Release();
                                }
                                catch (Exception)
                                {
                                }
                                return true;
                            }
                            notConfigured = true;
                            Thread.Sleep(500);
                        }
                    }

                    DecoderState videoDecoderState = new DecoderState(mediaCodec);
                    videoDecoderState.m_isVideo = true;
                    m_decoderStateMap.Add(i, videoDecoderState);
                    this.m_videoWidth = mediaFormat.GetInteger("width");
                    this.m_videoHeight = mediaFormat.GetInteger("height");
                    this.m_videoDuration = ExtractorMediaPlayer.USecsToReferenceTime(mediaFormat.GetLong("durationUs"));
                    this.m_duration = System.Math.Min(this.m_duration, this.m_videoDuration);
                    videoDecoderState.m_duration = this.m_videoDuration;
                    // With a valid frame rate, the decoder state's sample duration is the rounded
                    // frame duration.
                    if (m_frameRate.IsValid)
                    {
                        videoDecoderState.m_sampleDuration = m_frameRate.AverageTimePerFrameRoundedAsLong;
                    }
                    // A second video or audio track gets its own decoder and map entry too, and
                    // the later one replaces m_videoDecoderState or m_audioDecoderState.
                    m_videoDecoderState = videoDecoderState;
                }
                else if (mime.StartsWith("audio/"))
                {
                    m_mediaExtractor.SelectTrack(i);
                    m_audioTrackIndex = i;

                    MediaCodec mediaCodec = MediaCodec.CreateDecoderByType(mime);

                    try
                    {
                        mediaCodec.Configure(
                            mediaFormat,
                            null,
                            null,
                            MediaCodecConfigFlags.None
                        );
                    }
                    catch (Exception)
                    {
                        mediaCodec.Release();
                        throw;
                    }

                    m_audioSampleRate = mediaFormat.GetInteger("sample-rate");
                    m_audioChannelCount = mediaFormat.GetInteger("channel-count");
                    DecoderState audioDecoderState = new DecoderState(mediaCodec);
                    audioDecoderState.m_isVideo = false;
                    m_decoderStateMap.Add(i, audioDecoderState);
                    this.m_audioDuration = ExtractorMediaPlayer.USecsToReferenceTime(mediaFormat.GetLong("durationUs"));
                    this.m_duration = System.Math.Min(this.m_duration, this.m_audioDuration);
                    audioDecoderState.m_duration = this.m_audioDuration;
                    m_audioDecoderState = audioDecoderState;
                }
            }
            // With both tracks, the audio decoder's duration is capped at the video duration.
            if (this.m_videoDecoderState != null && this.m_audioDecoderState != null)
            {
                if (m_audioDecoderState.m_duration > m_videoDecoderState.m_duration)
                {
                    m_audioDecoderState.m_duration = m_videoDecoderState.m_duration;
                }
            }

            if (m_decoderStateMap.Count == 0)
            {
                m_errorState = ErrorState.ErrorOccurred;
                m_error = new MediaFailedException(MediaFailedErrorType.UnsupportedFileType, "m_decoderStateMap.Count == 0");
                // The error is reported and the thread waits for the exit request.
                while (!HandleErrorAndExtractionExitRequest())
                {
                }
                return true;
            }

            // A last exit check before the decoders start, so a Reset during preparation does not
            // start them.
            if (HandleErrorAndExtractionExitRequest())
            {
                return true;
            }

            foreach (DecoderState decoderState in m_decoderStateMap.Values)
            {
                decoderState.Start();
            }

            return false;
        }

        /// <summary>
        /// Drains every free input buffer index from the decoder into its decoder state, polling
        /// with the given timeout (0 at both call sites) until none is left. After each dequeue it
        /// checks the matching flush request and returns true at once if one was handled;
        /// exceptions pass on to the thread's catch.
        /// </summary>
        private bool DequeueInputBuffers(DecoderState decoderState, long timeOutInUSecs)
        {
            bool isVideo = decoderState.m_isVideo;
            int inputBufferIndex = 0;
            do
            {
                try
                {
                    inputBufferIndex = decoderState.DequeueInputBuffer(timeOutInUSecs);
                    if (!isVideo)
                    {
                        if (HandleAudioFlushRequest())
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (HandleVideoFlushRequest())
                        {
                            return true;
                        }
                    }
                }
                catch (Exception)
                {
                    inputBufferIndex = -1;
                    throw;
                }
            }
            while (inputBufferIndex >= 0);
            return false;
        }

        /// <summary>
        /// Reads the extractor's current sample into the shared buffer, copies it with its time
        /// into the decoder's temp queue, and advances. Returns true when the stream has ended: no
        /// data read, or Advance returning false.
        /// </summary>
        private bool ReadSampleDataToTempBuffer(
            DecoderState decoderState
        )
        {
            bool isVideo = decoderState.m_isVideo;

            bool eosReached;
            long maxSampleTime;
            decoderState.GetEosReachedAndMaxSampleTime(
                out eosReached,
                out maxSampleTime
            );

            int size = 0;
            if (m_byteBuffer == null)
            {
                m_byteBuffer = ByteBuffer.Allocate(m_byteBufferSize);
            }
            ((Java.Nio.Buffer)m_byteBuffer).Rewind();

            // Any read exception grows the buffer by 50,000 bytes and retries, e.g. 800,000
            // becomes 850,000; beyond 20,000,000 it gives up with MediaComponentException.
            bool success = true;
            do
            {
                try
                {
                    size = m_mediaExtractor.ReadSampleData(m_byteBuffer, 0);
                    success = true;
                }
                catch (Exception)
                {
                    m_byteBufferSize = m_byteBufferSize + 50000;
                    if (m_byteBufferSize > 20000000)
                    {
                        throw new MediaComponentException("m_byteBufferSize > 20000000");
                    }
                    m_byteBuffer = ByteBuffer.Allocate(m_byteBufferSize);
                    success = false;
                }
            }
            while (!success);
            if (size > 0)
            {
                long presentationTimeUs = m_mediaExtractor.SampleTime;
                long refTimeInInt64 = USecsToReferenceTime(presentationTimeUs);
                m_extractorPosition = refTimeInInt64;

                var sampleFlags = m_mediaExtractor.SampleFlags;

	            long lastSampleDuration = decoderState.m_sampleDuration;

                decoderState.AddTempBuffer(
                    refTimeInInt64,
                    m_byteBuffer,
                    size
                );
                // The player copies the decoder state's duration when it differs, and rebuilds
                // m_frameRate from 10000000 and the video sample duration when that value changed
                // during AddTempBuffer and is positive.
                if (decoderState.m_isVideo)
                {
                    if (decoderState.m_duration != m_videoDuration)
                    {
                        m_videoDuration = decoderState.m_duration;
                    }
                }
                else
                {
                    if (decoderState.m_duration != m_audioDuration)
                    {
                        m_audioDuration = decoderState.m_duration;
                    }
                }
                if (decoderState.m_sampleDuration != lastSampleDuration && decoderState.m_sampleDuration > 0 && decoderState.m_isVideo)
                {
                    m_frameRate = new FrameRate(10000000, (int)decoderState.m_sampleDuration);
                }
                decoderState.GetEosReachedAndMaxSampleTime(
                    out eosReached,
                    out maxSampleTime
                );
                if (eosReached)
                {
                    // go on
                }
            }
            else
            {
                return true;
            }
            success = m_mediaExtractor.Advance();
            if (!success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves one temp buffer into a free decoder input buffer and queues it. Both are needed;
        /// when either is missing it returns false, ending the caller's pump loop. After end of
        /// stream, the sample whose time equals the last sample time is queued with the EndOfStream
        /// flag. Times go back to microseconds by dividing by 10.
        /// </summary>
        private bool QueueInputBufferFromTempBuffer(DecoderState decoderState)
        {
            bool isVideo = decoderState.m_isVideo;
            TempBuffer tempBuffer = null;
            int inputBufferIndex = -1;
            if (!decoderState.DequeueTempBufferAndInputBufferIndex(
                    out tempBuffer,
                    out inputBufferIndex
                ))
            {
                if (inputBufferIndex < 0)
                {
                    if (tempBuffer != null)
                    {
                        // go on with empty temp buffer
                    }
                    else
                    {
                        // go on with empty temp buffer and inputbufferindex
                    }
                }
                else
                {
                    if (tempBuffer != null)
                    {
                        // go on with -1 as inputbufferindex, there are no available temp buffers
                    }
                }
                return false;
            }
            else
            {
                // go on
            }
            bool eosReached;
            long maxSampleTime;
            decoderState.GetEosReachedAndMaxSampleTime(
                out eosReached,
                out maxSampleTime
            );

            long sampleTime = tempBuffer.m_sampleTime;
            long timestampInMicroSecs = ReferenceTimeToUSecs(tempBuffer.m_sampleTime);
            int size = tempBuffer.m_size;
            tempBuffer.CopyTo(
                decoderState.m_inputBuffers[inputBufferIndex]
            );
            decoderState.ReleaseTempBuffer(
                tempBuffer
            );
            tempBuffer = null;
            MediaCodecBufferFlags flags = MediaCodecBufferFlags.None;
            if (eosReached && sampleTime == maxSampleTime)
            {
                flags = MediaCodecBufferFlags.EndOfStream;
            }

            try
            {
                decoderState.m_decoder.QueueInputBuffer(inputBufferIndex, 0, size, timestampInMicroSecs, flags);
            }
            catch (Exception)
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// Polls the decoder for one output buffer without waiting. A buffer index is stored with
        /// its BufferInfo in the decoder state for later peeking, and an OutputBuffersChanged code
        /// makes the state refresh its buffer array. The raw index or info code is returned for the
        /// caller's loop condition.
        /// </summary>
        private int DequeueOutputBuffer(DecoderState decoderState)
        {
            bool isVideo = decoderState.m_isVideo;
            MediaCodec.BufferInfo bufferInfo = decoderState.GetBufferInfo();
            long timeOutInUSecs = 0;

            int outputBufferIndex = -1;
            try
            {
                outputBufferIndex = decoderState.m_decoder.DequeueOutputBuffer(bufferInfo, timeOutInUSecs);
            }
            catch (Exception)
            {
                throw;
            }
            if (outputBufferIndex >= 0)
            {
                decoderState.AddOutputBuffer(
                    outputBufferIndex,
                    bufferInfo
                );
                return outputBufferIndex;
            }
            else
            {
                MediaCodecInfoState mediaCodecInfoState = (MediaCodecInfoState)outputBufferIndex;
                if (mediaCodecInfoState == MediaCodecInfoState.OutputBuffersChanged)
                {
                    decoderState.RefreshOutputBuffers();
                }
            }
            return outputBufferIndex;
        }

        /// <summary>
        /// Decides for the frame PeekOutputBuffer returns whether to show it, drop it or leave it
        /// queued, by comparing its display window with position. A frame at 4,000,000 with 400,000
        /// per frame spans 3,800,100 to 4,200,100. When there is a gap after the previous frame,
        /// the start is pulled back to that frame's end so windows touch. Shown frames update the
        /// renderer and released-frame fields and raise VideoPositionChanged.
        /// </summary>
        private void RenderVideoAndReleaseOutputBuffer(DecoderState decoderState, long position,
            out bool bDroppedSample, out bool bOutputBufferAvailable)
        {
            bDroppedSample = false;
            bOutputBufferAvailable = false;
            OutputBufferState outputBufferState = decoderState.PeekOutputBuffer();
            if (outputBufferState == null)
            {
                return;
            }
            bOutputBufferAvailable = true;
            bool eosReached;
            long maxSampleTime;
            decoderState.GetEosReachedAndMaxSampleTime(
                out eosReached,
                out maxSampleTime
            );
            // Past the end of the stream the position is held at the last sample, so the last
            // frame can still be shown.
            if (eosReached && position > maxSampleTime)
            {
                position = maxSampleTime;
            }
            int bufferIndex = outputBufferState.m_bufferIndex;
            MediaCodec.BufferInfo bufferInfo = outputBufferState.m_bufferInfo;

            var presentationTimeUs = bufferInfo.PresentationTimeUs;
            long presentationTimeUsInRefTime = USecsToReferenceTime(presentationTimeUs);
            long absolutePresentationTimeUsInRefTime = presentationTimeUsInRefTime;

            long decoderStateMinSampleTime = decoderState.m_minSampleTime;
            long minSampleTime = decoderStateMinSampleTime;
            // The earliest expected time is the smaller of the decoder state's minimum and the
            // extractor seek target.
            if (m_extractorSeekToPosition >= 0 && m_extractorSeekToPosition < minSampleTime)
            {
                minSampleTime = m_extractorSeekToPosition;
            }

            if (m_firstReleasedVideoSampleTime < 0 && presentationTimeUsInRefTime > minSampleTime)
            {
                // Presentation time fix
                presentationTimeUsInRefTime = minSampleTime;
            }

            long avgTimePerSample = this.AverageTimePerFrame;
            long sampleStart = presentationTimeUsInRefTime - avgTimePerSample / 2 + 100;
            long sampleEnd = sampleStart + avgTimePerSample;

            bool playing = this.m_internalState == InternalState.Playing;


            if (m_lastReleasedVideoSampleEnd >= 0)
            {
                if (m_lastReleasedVideoSampleEnd < sampleStart)
                {
                    var diff = sampleStart - m_lastReleasedVideoSampleEnd;
                    sampleStart = m_lastReleasedVideoSampleEnd;
                }
            }

            // Jogging with nothing shown since the flush and the frame still ahead of the
            // position: it is shown anyway so the screen changes, and EndJogging, posted to the
            // dispatcher, checks whether it is close enough or a seek is needed.
            if (m_joggingDir != 0 && sampleStart > position && !m_hasRenderedAtLeastOneVideoSample && !playing)
            {
                decoderState.ReleaseOutputBuffer(
                    bufferIndex,
                    true
                );

                if (m_firstReleasedVideoSampleTime < 0)
                {
                    m_firstReleasedVideoSampleTime = presentationTimeUsInRefTime;
                }
                m_lastReleasedVideoSampleTime = presentationTimeUsInRefTime;
                m_lastReleasedVideoSampleStart = sampleStart;
                m_lastReleasedVideoSampleEnd = sampleEnd;
                m_hasRenderedAtLeastOneVideoSample = true;
                m_hasRenderedAtLeastOneVideoSampleSinceInit = true;
                m_stepToPosition = -1;
                m_videoRendererPosition = presentationTimeUsInRefTime;
                m_uncorrectedVideoRendererPosition = absolutePresentationTimeUsInRefTime;
                m_videoRendererPositionSampleStart = sampleStart;
                m_videoRendererPositionSampleEnd = sampleEnd;

                DispatchEndJogging(false);
                NotifyVideoPositionChanged();
            }
            else if (sampleEnd <= position && !playing)
            {
                // The frame ends before the position while not playing. It is normally dropped
                // without rendering, and bDroppedSample makes DoVideo fetch the next one at once.
                // Forward jogging shows it instead in JogForwardKeyFrames mode, or in
                // JogForwardAllFrames mode while nothing has been shown since the flush, since &&
                // binds tighter than || in that condition.
                bool renderedWhileJogging = false;
                if (m_joggingDir > 0)
                {
                    if (m_positioningMode == PositioningMode.JogForwardKeyFrames || m_positioningMode == PositioningMode.JogForwardAllFrames && !m_hasRenderedAtLeastOneVideoSample)
                    {
                        {
                            decoderState.ReleaseOutputBuffer(
                                bufferIndex,
                                true
                            );
                            m_hasRenderedAtLeastOneVideoSample = true;
                            m_hasRenderedAtLeastOneVideoSampleSinceInit = true;

                            m_videoRendererPosition = presentationTimeUsInRefTime;
                            m_uncorrectedVideoRendererPosition = absolutePresentationTimeUsInRefTime;
                            m_videoRendererPositionSampleStart = sampleStart;
                            m_videoRendererPositionSampleEnd = sampleEnd;

                            if (m_positioningMode == PositioningMode.JogForwardKeyFrames)
                            {
                                // we are not sure that a next frame with a keyframe will come, so it
                                // is better to let the clock end while jogging and not count only on that
                                // the next frame will SHORTLY be shown
                                StartEndJoggingTimer();
                            }
                            else
                            {
                                DispatchEndJogging(false);
                            }

                            NotifyVideoPositionChanged();
                            renderedWhileJogging = true;
                        }
                    }
                }
                if (!renderedWhileJogging)
                {
                    decoderState.ReleaseOutputBuffer(
                        bufferIndex,
                        false
                    );
                    // Backward jogging more than two potential key-frame intervals behind the
                    // position: counts a frame as shown and forces EndJogging to seek straight to
                    // the position.
                    if (m_joggingDir < 0 && (presentationTimeUsInRefTime + 2 * m_potentialVideoKeyFrameInterval) < position)
                    {
                        // Render frame in JogBackwardModes when you cannot decided if the next frame is a key frame
                        m_hasRenderedAtLeastOneVideoSample = true;
                        m_hasRenderedAtLeastOneVideoSampleSinceInit = true;
                        DispatchEndJogging(true);
                    }
                    else if (m_joggingDir != 0)
                    {
                        StartEndJoggingTimer();
                    }
                }
                if (m_firstReleasedVideoSampleTime < 0)
                {
                    m_firstReleasedVideoSampleTime = presentationTimeUsInRefTime;
                }
                m_lastReleasedVideoSampleTime = presentationTimeUsInRefTime;
                m_lastReleasedVideoSampleStart = sampleStart;
                m_lastReleasedVideoSampleEnd = sampleEnd;
                bDroppedSample = true;
                return;
            }
            else if (sampleStart <= position || (sampleEnd <= position && playing))
            {

                // The window has reached the position. While playing, a frame whose window has
                // already ended is released without rendering; otherwise the thread waits up to
                // 2000 ms for the surface wrapper's TextureUpdatedEvent, when it has one, and then
                // renders.
                long ticks = m_playerClock.Ticks;

                if (position >= sampleEnd && playing)
                {
                    decoderState.ReleaseOutputBuffer(
                        bufferIndex,
                        false
                    );
                }
                else
                {
                    // WAIT FOR TEXTURE UPDATE			
                    if (m_surfaceWrapper.TextureUpdatedEvent != null)
                    {
                        m_surfaceWrapper.TextureUpdatedEvent.WaitOne(2000);
                    }
                    decoderState.ReleaseOutputBuffer(
                        bufferIndex,
                        true
                    );
                }

                Renmevik.Component.MonoDroidMedia.Glx.GlRenderer.w10.Start();
                if (m_firstReleasedVideoSampleTime < 0)
                {
                    m_firstReleasedVideoSampleTime = presentationTimeUsInRefTime;
                }
                m_lastReleasedVideoSampleTime = presentationTimeUsInRefTime;
                m_lastReleasedVideoSampleStart = sampleStart;
                m_lastReleasedVideoSampleEnd = sampleEnd;
                m_hasRenderedAtLeastOneVideoSample = true;
                m_hasRenderedAtLeastOneVideoSampleSinceInit = true;
                m_stepToPosition = -1;
                m_videoRendererPosition = presentationTimeUsInRefTime;
                m_uncorrectedVideoRendererPosition = absolutePresentationTimeUsInRefTime;
                m_videoRendererPositionSampleStart = sampleStart;
                m_videoRendererPositionSampleEnd = sampleEnd;
                if (m_joggingDir != 0)
                {
                    StartEndJoggingTimer();
                }
                NotifyVideoPositionChanged();
                // Showing the last sample pauses playback and raises EndOfStreamReached.
                if (eosReached && presentationTimeUsInRefTime == maxSampleTime)
                {
                    State = InternalState.Paused;
                    if (EndOfStreamReached != null)
                    {
                        EndOfStreamReached(this, new EventArgs());
                    }
                }
                m_videoRenderTicks = ticks;
                return;
            }
            else if (m_joggingDir > 0)
            {
                // Forward key-frame jogging with the frame still ahead and the shown frame already
                // behind the position: the frame is not released, but the renderer, jog and seek
                // positions move to the position itself, as if a frame there had been shown.
                if (m_positioningMode == PositioningMode.JogForwardKeyFrames && sampleStart > position)
                {
                    if (m_videoRendererPositionSampleEnd >= 0 && m_videoRendererPositionSampleEnd < position && sampleStart > position && !playing)
                    {
                        // during seeking there could be a gap of frames that are almost added but not yet displayed
                        presentationTimeUsInRefTime = position;
                        sampleStart = presentationTimeUsInRefTime - avgTimePerSample / 2 + 100;
                        sampleEnd = sampleStart + avgTimePerSample;
                        absolutePresentationTimeUsInRefTime = position;

                        if (m_firstReleasedVideoSampleTime < 0)
                        {
                            m_firstReleasedVideoSampleTime = presentationTimeUsInRefTime;
                        }
                        m_lastReleasedVideoSampleTime = presentationTimeUsInRefTime;
                        m_lastReleasedVideoSampleStart = sampleStart;
                        m_lastReleasedVideoSampleEnd = sampleEnd;
                        m_hasRenderedAtLeastOneVideoSample = true;
                        m_hasRenderedAtLeastOneVideoSampleSinceInit = true;
                        m_stepToPosition = -1;
                        if (m_joggingToPosition < presentationTimeUsInRefTime)
                        {
                            m_joggingToPosition = presentationTimeUsInRefTime;
                        }
                        if (m_seekToPosition < presentationTimeUsInRefTime)
                        {
                            m_seekToPosition = presentationTimeUsInRefTime;
                        }
                        
                        m_videoRendererPosition = presentationTimeUsInRefTime;
                        m_uncorrectedVideoRendererPosition = absolutePresentationTimeUsInRefTime;
                        m_videoRendererPositionSampleEnd = sampleEnd;
                        if (m_joggingDir != 0)
                        {
                            StartEndJoggingTimer();
                        }
                        if (eosReached && presentationTimeUsInRefTime == maxSampleTime)
                        {
                            State = InternalState.Paused;
                            if (EndOfStreamReached != null)
                            {
                                EndOfStreamReached(this, new EventArgs());
                            }
                        }
                    }
                }
            }
        }

        private void NotifyVideoPositionChanged()
        {
            if (VideoPositionChanged != null)
            {
                VideoPositionChanged(this, null);
            }
        }

        /// <summary>
        /// Frame duration in reference time: 400,000 (40 ms, i.e. 25 fps) by default, else the
        /// valid frame rate's rounded value, else the video decoder state's sample duration when
        /// positive.
        /// </summary>
        private long AverageTimePerFrame
        {
            get
            {
                long avgTimePerSample = Renmevik
                    .Common
                    .TimeConversion
                    .SecondsToReferenceTime(40.0 / 1000d);
                FrameRate frameRate = m_frameRate;
                if (frameRate.IsValid)
                {
                    avgTimePerSample = frameRate.AverageTimePerFrameRoundedAsLong;
                }
                else if (m_videoDecoderState != null && m_videoDecoderState.m_sampleDuration > 0)
                {
                    avgTimePerSample = m_videoDecoderState.m_sampleDuration;
                }
                return avgTimePerSample;
            }
        }




        /// <summary>
        /// Pads with zeros when no decoded output is waiting and the last sample has been written.
        /// Each call writes m_audioBufferSize bytes while the silence total is at most twice that:
        /// with 8,192 bytes it writes at totals 0, 8,192 and 16,384 and stops at 24,576. A write of
        /// 0 bytes marks the track as primed and stops padding; a negative result stops it as well.
        /// </summary>
        private void FillAudioBufferWithSilenceIfRequired(DecoderState decoderState)
        {
            if (decoderState.m_isVideo)
            {
                throw new MediaComponentException("FillAudioBufferWithSilenceIfRequired called for videoDecoderState");
            }
            OutputBufferState outputBufferState = decoderState.PeekOutputBuffer();
            if (outputBufferState == null)
            {
                // all audio data is buffered
                if (m_totalSilenceBytesWrittenAfterAudioLastSampleReached >= 0
                    && m_totalSilenceBytesWrittenAfterAudioLastSampleReached <= 2*m_audioBufferSize)
                {
                    int frameCount = m_audioBufferSize;
                    byte[] audioData = new byte[frameCount];
                    int writtenByteCount = m_audioTrack.Write(audioData, 0, frameCount);
                    if (writtenByteCount == 0)
                    {
                        m_totalAudioBytesWritten = m_audioBufferSize+2;
                        m_totalSilenceBytesWrittenAfterAudioLastSampleReached = -1;
                    }
                    else if (writtenByteCount > 0)
                    {
                        m_totalAudioBytesWritten += writtenByteCount;
                        if (m_totalSilenceBytesWrittenAfterAudioLastSampleReached >= 0)
                        {
                            m_totalSilenceBytesWrittenAfterAudioLastSampleReached += writtenByteCount;
                        }
                    }
                    else
                    {
                        // writtenByteCount <0 Error
                        m_totalSilenceBytesWrittenAfterAudioLastSampleReached = -1;
                    }
                }
            }
            else
            {
                // go on
            }
        }

        /// <summary>
        /// Copies the peeked decoded audio buffer into a pooled byte array, queues it as an
        /// AudioSample and releases the codec buffer. While 30 samples are queued it returns early
        /// and leaves the buffer with the decoder. An EndOfStream buffer is relabelled with the
        /// last sample time, and an empty buffer becomes a data-less end marker.
        /// </summary>
        private void AddAudioSampleAndReleaseOutputBuffer(
            DecoderState decoderState,
            long position
            )
        {
            OutputBufferState outputBufferState = decoderState.PeekOutputBuffer();
            if (outputBufferState == null)
            {
                return;
            }
            if (m_audioSamples.Count >= 30)
            {
                return;
            }
            int bufferIndex = outputBufferState.m_bufferIndex;
            MediaCodec.BufferInfo bufferInfo = outputBufferState.m_bufferInfo;
            long presentationTimeUs = bufferInfo.PresentationTimeUs;
            long presentationTimeUsInRefTime = USecsToReferenceTime(presentationTimeUs);
            bool eosReached;
            long maxSampleTime;

            decoderState.GetEosReachedAndMaxSampleTime(
                out eosReached,
                out maxSampleTime
            );
            if (bufferInfo.Flags == MediaCodecBufferFlags.EndOfStream && eosReached && presentationTimeUsInRefTime != maxSampleTime)
            {
                presentationTimeUsInRefTime = maxSampleTime;
            }
            if (bufferInfo.Size > 0)
            {
                ByteBuffer audioByteBuffer = decoderState.m_outputBuffers[bufferIndex].Duplicate();
                ((Java.Nio.Buffer)audioByteBuffer).Rewind();
                byte[] destByteBuffer = m_audioByteBufferPool.RequestBuffer(bufferInfo.Size);
                audioByteBuffer.Get(destByteBuffer, 0, bufferInfo.Size);
                var offset = outputBufferState.m_offset;
                var byteLength = bufferInfo.Size - offset;
                // Duration from whole 16-bit frames: 4,096 bytes of stereo at 44,100 Hz are 1,024
                // frames, about 0.02322 s or roughly 232,200 units; the integer division drops any
                // trailing partial frame.
                var bytesPerSampleFrame = (m_audioChannelCount * 2);
                var duration = TimeConversion.SecondsToReferenceTime(byteLength / bytesPerSampleFrame / (double)(m_audioSampleRate));
                // We apply a delay on audio because when playing back audio, we could hear clicks or glitches on seek operations
                // or when the position goes back
                AudioSample audioSample = m_audioSamplePool.RequestObject();
                audioSample.Init(presentationTimeUsInRefTime - m_audioLatency, duration,
                    destByteBuffer, offset, byteLength);
                AddAudioSample(audioSample);
            }
            else
            {
                AudioSample audioSample = m_audioSamplePool.RequestObject();
                audioSample.Init(presentationTimeUsInRefTime, 0, null, 0, 0);
                AddAudioSample(audioSample);
            }
            decoderState.ReleaseOutputBuffer(bufferIndex, false);
            return;
        }

        /// <summary>
        /// Writes one sample's remaining bytes to the track. A sample starting before the position
        /// is skipped by marking all its bytes consumed. The first write after a flush sets
        /// m_audioBasePosition to the sample's time, anchoring AudioPosition. Returns false when
        /// the track took nothing or only part, and true when the sample is done; a negative write
        /// result goes to HandleAudioError and also returns true.
        /// </summary>
        private bool FillAudioTrackWithAudioSample(
            DecoderState decoderState,
            long position,
            AudioSample audioSample
            )
        {
            bool eosReached;
            long maxSampleTime;
            decoderState.GetEosReachedAndMaxSampleTime(
                out eosReached,
                out maxSampleTime
            );
            long audioSamplePosition = audioSample.Position;
            bool audioProcessed = true;
            if (audioSample.AudioBuffer != null)
            {
                int writtenByteCount = 0;
                var remainingBytes = audioSample.RemainingBytes;
                if (audioSample.Position < position)
                {
                    audioSample.ByteOffset = audioSample.ByteLength;
                }
                else
                {
                    writtenByteCount = m_audioTrack.Write(
                        audioSample.AudioBuffer,
                        audioSample.ByteOffset,
                        audioSample.RemainingBytes
                    );
                    if (m_audioBasePosition < 0)
                    {
                        m_audioBasePosition = audioSample.Position;
                    }
                }
                if (writtenByteCount == 0)
                {
                    audioProcessed = false;
                }
                else if (writtenByteCount < 0)
                {
                    int errorCode = writtenByteCount;
                    HandleAudioError(errorCode);
                    return true;
                }
                else
                {
                    m_totalAudioBytesWritten += writtenByteCount;
                    if (writtenByteCount < audioSample.RemainingBytes)
                    {
                        audioProcessed = false;
                    }
                    audioSample.ByteOffset += writtenByteCount;
                }
            }
            else
            {
                // A data-less end marker takes the last sample time when nothing has been fully
                // written since the flush, so reaching the end still starts the silence padding.
                if (eosReached && m_maxAudioTrackWrittenPosition < 0 && maxSampleTime >= 0)
                {
                    audioSamplePosition = maxSampleTime;
                }
            }
            if (audioProcessed)
            {
                if (audioSamplePosition > m_maxAudioTrackWrittenPosition)
                {
                    m_maxAudioTrackWrittenPosition = audioSamplePosition;
                }
                if (eosReached && audioSamplePosition == maxSampleTime)
                {
                    m_totalSilenceBytesWrittenAfterAudioLastSampleReached = 0;
                }
            }
            return audioProcessed;
        }

        /// <summary>
        /// Appends only when the sample's position is later than the last queued one, keeping the
        /// list in strictly increasing order; an end marker may share the last position but is not
        /// put into an empty list. Any other sample is not added.
        /// </summary>
        public void AddAudioSample(AudioSample audioSample)
        {
            lock (m_audioSamplesLock)
            {
                long lastPosition = long.MinValue;
                int count = m_audioSamples.Count;
                if (count > 0)
                {
                    lastPosition = m_audioSamples[count - 1].Position;
                }
                else
                {
                    if (audioSample.AudioBuffer == null)
                    {
                        // List is empty and there is an EOS marking.
                        // We don't need such an EOS marking at the beginning of the list! 
                        return;
                    }
                }
                if (audioSample.Position > lastPosition)
                {
                    m_audioSamples.Add(audioSample);
                }
                else if (audioSample.Position == lastPosition)
                {
                    if (audioSample.AudioBuffer == null)
                    {
                        m_audioSamples.Add(audioSample);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the sample's byte array to m_audioByteBufferPool and the cleared object to
        /// m_audioSamplePool.
        /// </summary>
        public void RemoveAudioSample(int index)
        {
            AudioSample audioSample = m_audioSamples[index];
            if (audioSample.AudioBuffer != null)
            {
                m_audioByteBufferPool.ReleaseBuffer(audioSample.AudioBuffer);               
                audioSample.AudioBuffer = null;
            }
            m_audioSamples.RemoveAt(index);
            audioSample.ByteLength = 0;
            audioSample.ByteOffset = 0;
            audioSample.Position = 0;
            audioSample.Duration = 0;
            m_audioSamplePool.ReleaseObject(audioSample);
        }

        /// <summary>
        /// Removes from the end so the remaining indices stay valid.
        /// </summary>
        public void RemoveAllAudioSamples()
        {
            for (int i = m_audioSamples.Count - 1; i >= 0; i--)
            {
                RemoveAudioSample(i);
            }
        }

        /// <summary>
        /// Drops leading samples that end before the position: a sample at 1,000,000 lasting
        /// 232,200 ends at 1,232,200 and is dropped for position 1,300,000.
        /// </summary>
        public void RemoveAudioSamplesBeforePosition(long position)
        {
            lock (m_audioSamplesLock)
            {
                AudioSample audioSample;
                while (m_audioSamples.Count > 0
                    && position > (audioSample = m_audioSamples[0]).Position + audioSample.Duration
                    )
                {
                    RemoveAudioSample(0);
                }
            }
        }

        /// <summary>
        /// Drops leading samples whose bytes have all been written.
        /// </summary>
        public void RemoveConsumedAudioSamples()
        {
            lock (m_audioSamplesLock)
            {
                while (m_audioSamples.Count > 0 && m_audioSamples[0].RemainingBytes == 0)
                {
                    RemoveAudioSample(0);
                }
            }
        }

        /// <summary>
        /// Empties the track and the queue and clears the base, so the next write re-anchors
        /// AudioPosition.
        /// </summary>
        public void FlushAudio()
        {
            m_audioBasePosition = -1;
            m_audioTrack.Flush();
            lock (m_audioSamplesLock)
            {
				RemoveAllAudioSamples();
            }
        }

        public bool IsAudioTrackFull
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Rewrites the whole queue into an emptied, muted, paused track. The list is copied under
        /// the lock, every offset is reset to 0 so data written before is written again, and
        /// writing stops at the first sample the track did not take completely;
        /// FillAudioTrackWithAudioSample skips samples before the position.
        /// </summary>
        private void FillAudioTrack(DecoderState decoderState, long position)
        {
            List<AudioSample> audioSamples = new List<AudioSample>();
            lock (m_audioSamplesLock)
            {
                audioSamples.AddRange(m_audioSamples);
            }
            m_audioBasePosition = -1;
            m_totalAudioBytesWritten = 0;
            SetAudioTrackVolume(0);
            m_audioTrack.Flush();
            m_audioTrack.Play();
            m_audioTrack.Pause();
            System.Threading.Thread.Sleep(10);
            for (int i = 0; i < audioSamples.Count; i++)
            {
                audioSamples[i].ByteOffset = 0;
            }
            for (int i = 0; i < audioSamples.Count; i++)
            {
                AudioSample audioSample = audioSamples[i];
                FillAudioTrackWithAudioSample(decoderState, position, audioSample);
                if (audioSample.RemainingBytes > 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Volume last requested through SetAudioTrackVolume, which the PlaybackRate setter
        /// reapplies.
        /// </summary>
        private float m_audioTrackVolume = 1.0f;

        /// <summary>
        /// Stores the requested volume, but the track gets 0 whenever the playback rate is not 1.
        /// </summary>
        private void SetAudioTrackVolume(float volume)
        {
            lock (m_audioLock)
            {
                m_audioTrackVolume = volume;
                if (m_audioTrack != null)
                {
                    if (m_playbackRate != 1)
                    {
                        volume = 0.0f;
                    }
                    m_audioTrack.SetStereoVolume(volume, volume);
                }
            }
        }

        /// <summary>
        /// Track rate in Hz is the sample rate times the playback rate, e.g. 44,100 * 0.5 = 22,050;
        /// it is set only when it differs from the current one.
        /// </summary>
        private void UpdateAudioTrackPlaybackRate()
        {
            lock (m_audioLock)
            {
                if (m_audioTrack != null)
                {
                    int newPlaybackRate = (int)(m_audioTrack.SampleRate * m_playbackRate);
                    if (newPlaybackRate != m_audioTrack.PlaybackRate)
                    {
                        m_audioTrack.SetPlaybackRate(newPlaybackRate);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces any track with a 16-bit PCM streaming track, stereo for two channels and mono
        /// otherwise, at the decoded sample rate or 44,100 Hz when unknown. The buffer is twice the
        /// platform minimum; the latency is twice the minimum buffer time plus 0.04 s, clamped to
        /// 0.1–0.35 s, so 3,528 bytes at 44,100 Hz stereo (0.02 s) give 0.08 s, raised to 0.1 s.
        /// Write counters and the base are reset.
        /// </summary>
        private void CreateAudioTrack()
        {
            lock (m_audioLock)
            {
                DestroyAudioTrack();

                Android.Media.Encoding audioFormat = Android.Media.Encoding.Pcm16bit;
                ChannelOut channelConfiguration = (m_audioChannelCount == 2 ? ChannelOut.Stereo : ChannelOut.Mono);
                int bytesPerFrame = m_audioChannelCount * 2;
                int sampleRate = 44100;
                if (m_audioSampleRate > 0)
                {
                    sampleRate = m_audioSampleRate;
                }

                // Calculate the minimum buffer size that may be used in the
                // AudioTrack constructor.
                // The min buffer size is the minimum amount of bytes the audio track is allowed to store
                // before the audioTrack.write method blocks
                int minBufferSizeInBytes
                    = AudioTrack.GetMinBufferSize(
                        sampleRate,
                        channelConfiguration,
                        audioFormat
                    );

                int bufferSizeInBytes = 2 * minBufferSizeInBytes;
                m_audioBufferSize = bufferSizeInBytes;

                double minBufferSizeInSeconds = (double)minBufferSizeInBytes / (sampleRate * bytesPerFrame);
                double bufferSizeInSeconds = (double)bufferSizeInBytes / (sampleRate * bytesPerFrame);

                Logger.LogInfo(string.Format("=================== before Create AudioTrack(B). sampleRate={0} channelCount={1} bufferSizeInBytes={2} bufferDuration={3:F4}",
                    m_audioSampleRate, m_audioChannelCount, bufferSizeInBytes, bufferSizeInSeconds));
                m_audioTrack = new AudioTrack(
                    Android.Media.Stream.Music,
                    sampleRate,
                    channelConfiguration,
                    audioFormat,
                    bufferSizeInBytes,
                    AudioTrackMode.Stream
                );
                SetAudioTrackVolume(this.m_volume);
                UpdateAudioTrackPlaybackRate();
                m_audioTrackCount++;

                long audioLatencyInRefTime = TimeConversion.SecondsToReferenceTime(minBufferSizeInSeconds);
                audioLatencyInRefTime *= 2;
                audioLatencyInRefTime += TimeConversion.SecondsToReferenceTime(1.0 / 25.0);
                if (audioLatencyInRefTime < MinAudioLatency) audioLatencyInRefTime = MinAudioLatency;
                if (audioLatencyInRefTime > MaxAudioLatency) audioLatencyInRefTime = MaxAudioLatency;
                m_audioLatency = audioLatencyInRefTime;

                Logger.LogInfo(string.Format("=================== AudioLatency={0:F4}",
                    TimeConversion.ReferenceTimeToSeconds(audioLatencyInRefTime)));

                m_totalAudioBytesWritten = 0;
                m_audioBasePosition = -1;
                m_maxAudioTrackWrittenPosition = -1;
            }
        }

        /// <summary>
        /// Releases the track under m_audioLock; does nothing when there is none.
        /// </summary>
        private void DestroyAudioTrack()
        {
            lock (m_audioLock)
            {
                if (m_audioTrack != null)
                {
                    m_audioTrack.Release();
                    m_audioTrack = null;
                }
            }
        }

        /// <summary>
        /// Recovers from a failed track write with any code other than -4: captures the position,
        /// recreates the track, leaves the seeking states, then on the dispatcher stops jogging and
        /// seeks to the captured position so audio and video restart together. InSeekingWhilePaused
        /// is changed on the field, without StateChanged.
        /// </summary>
        private void HandleAudioError(int errorCode)
        {
            if (errorCode != -4)
            {
                long position = GetPosition(false, false, false);
                lock (m_audioLock)
                {
                    CreateAudioTrack();
                    if (State == InternalState.InSeekingWhilePaused)
                    {
                        this.m_internalState = InternalState.Paused;
                    }
                    else if (State == ExtractorMediaPlayer.InternalState.InSeekingWhilePlaying)
                    {
                        State = ExtractorMediaPlayer.InternalState.Playing;
                    }
                }
                ExtendedDispatcher.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        m_joggingDir = 0;
                        m_positioningMode = PositioningMode.SearchFrame;
                        SeekToPrivate(position, PositioningMode.SearchFrame, 0, true);
                    })
                );
            }
        }

        private void ReportError(object sender, MediaFailedException e)
        {
            if (MediaFailed != null)
            {
                MediaFailed(sender, e);
            }
        }

        /// <summary>
        /// Uses the Context given to SetSource; any active network counts as available.
        /// </summary>
        bool IsNetworkAvailable()
        {
            Android.Net.ConnectivityManager connectivityManager = (Android.Net.ConnectivityManager)m_context.GetSystemService (global::Android.Content.Context.ConnectivityService);

            return connectivityManager != null && connectivityManager.ActiveNetworkInfo != null;
        }

        public static double USecsToSeconds(long useconds)
        {
            return TimeConversion.ReferenceTimeToSeconds(useconds * 10);
        }

        /// <summary>
        /// Reference time is microseconds times 10: 1,500,000 µs become 15,000,000.
        /// </summary>
        public static long USecsToReferenceTime(long useconds)
        {
            return useconds * 10;
        }

        /// <summary>
        /// Divides by 10 and truncates, so 15 units become 1 µs.
        /// </summary>
        public static long ReferenceTimeToUSecs(long referenceTime)
        {
            return referenceTime / 10;
        }

        /// <summary>
        /// Returns the part of an object's text that starts at its first 0x, with closing braces
        /// removed, for log lines; null gives 0x00000000, and text without 0x is returned whole.
        /// </summary>
        public static string Hex(object p)
        {
            string ret = "0x00000000";
            if (p != null)
            {
                try
                {
                    ret = p.ToString();
                    if (ret.Contains("0x"))
                    {
                        ret = ret.Substring(ret.IndexOf("0x"));
                        ret = ret.Replace("}", "");
                    }
                }
                catch (Exception)
                {
                }
            }
            return ret;
        }

        // m_theoreticalPosition is the position exactly as passed to the seek method
        long m_theoreticalPosition = -1;

        /// <summary>
        /// Conditional("DEBUG") means calls to it are compiled only into DEBUG builds. Prints the
        /// audio position, the time since play start and, when the audio position changed while
        /// playing, their difference.
        /// </summary>
        [Conditional("DEBUG")]
        void LogAudioTime(string s)
        {
            int playbackHeadPositionInFrames = 0;
            lock (m_audioLock)
            {
                playbackHeadPositionInFrames = m_audioTrack.PlaybackHeadPosition;
            }
            long audioPosition = AudioPosition;
            long playTime = (m_playerClock.Ticks - m_playStartTime);
            long renderTicks = m_videoRenderTicks;
            if (audioPosition != m_lastAudioTimeForLogging && State == InternalState.Playing)
            {
                System.Console.WriteLine(
                    "{0} {4} audiotime={1,7:##.0000} playtime={2,7:##.0000} playtime-audiottime={3,7:##.0000}",
                    s,
                    TimeConversion.ReferenceTimeToSeconds(audioPosition),
                    TimeConversion.ReferenceTimeToSeconds(playTime),
                    TimeConversion.ReferenceTimeToSeconds(playTime - audioPosition),
                    playbackHeadPositionInFrames
                    );
                m_lastAudioTimeForLogging = audioPosition;
            }
            else
            {
                System.Console.WriteLine(
                    "{0} {3} audiotime={1,7:##.0000} playtime={2,7:##.0000}",
                    s,
                    TimeConversion.ReferenceTimeToSeconds(audioPosition),
                    TimeConversion.ReferenceTimeToSeconds(playTime),
                    playbackHeadPositionInFrames
                    );
            }
        }

        long m_lastAudioTimeForLogging = -1;

        private DateTime m_lastTime = DateTime.Now;

        public List<string> m_logs = new List<string>();

        /// <summary>
        /// Formats a log line with the time since the previous Log1 call, the current second and
        /// millisecond, an indent that puts video-thread and audio-thread messages in their own
        /// columns, and a snapshot of the audio head, state, seek, jog and renderer positions.
        /// Returns the text, and also writes it to the Android log under a fixed tag when asked.
        /// </summary>
        private string Log1(string msg, bool logToAndroidLog = true)
        {
            DateTime now = DateTime.Now;
            TimeSpan span = now - m_lastTime;
            m_lastTime = now;
            msg = string.Format("{0,2}.{1:0000} {2,2}.{3:000} {4}",
                span.Seconds,
                span.Ticks / 1000,
                now.Second,
                now.Millisecond,
                msg);
            var threadId = Thread.CurrentThread.ManagedThreadId;
            if (threadId == m_videoThreadId)
            {
                msg = "               " + msg;
            }
            if (threadId == m_audioThreadId)
            {
                msg = "                                       " + msg;
            }

            double apHr = 0;
            int playbackHeadPositionInFrames = 0;
            lock (m_audioLock)
            {
                if (m_audioTrack != null && m_audioTrack.State == AudioTrackState.Initialized && m_audioTrack.SampleRate > 0)
                {
                    playbackHeadPositionInFrames = m_audioTrack.PlaybackHeadPosition;
                    apHr = (double)playbackHeadPositionInFrames / (double)(m_audioTrack.SampleRate);
                }
            }

            var ticks = m_playerClock != null ? m_playerClock.Ticks : DateTime.Now.Ticks;
            var playTime = (ticks - m_playStartTime);
            var r2 = TimeConversion.SecondsToReferenceTime(apHr);

            string logMsg = string.Format(
                "____({0}) ap={3,7:##.0000} ap_abs={4,7:##.0000} {6,23} ac={8} seekTo={10} jogTo={11} rend={12}  jog={9} {7} ",
                __AAID,
                threadId,
                Hex(m_surfaceWrapper?.Surface),
                apHr,
                TimeConversion.ReferenceTimeToSeconds(AudioPosition),
                playbackHeadPositionInFrames,
                State,
                msg,
                m_audioTrackCount,
                m_joggingDir,
                RefToSec(m_seekToPosition),
                RefToSec(m_joggingToPosition),
                RefToSec(m_videoRendererPosition)
                );

            if (logToAndroidLog)
            {
                global::Android.Util.Log.Info("renmevik", logMsg);
            }

            return logMsg;
        }

        double RefToSec(long refTime)
        {
            return TimeConversion.ReferenceTimeToSeconds(refTime);
        }

        [Conditional("DEBUG")]
        void Log2(string msg, long deltaThreshold)
        {
            return;
        }

        [Conditional("DEBUG")]
        void Log3(string msg)
        {
            return;
        }

        [Conditional("DEBUG")]
        void Log9(string format, params object[] args)
        {
        }

        [Conditional("DEBUG")]
        void Log8(string format, params object[] args)
        {
        }

        [Conditional("DEBUG")]
        void Log7(string format, params object[] args)
        {
        }

        [Conditional("DEBUG")]
        void Log17(string format, params object[] args)
        {
            var s = string.Format(format, args);
            Log1(s);
        }

        /// <summary>
        /// Builds the Log1 line without writing it to the Android log, then passes it to Logger.
        /// </summary>
        void LogInfo(string format, params object[] args)
        {
            string msg = string.Format(format, args);
            msg = Log1(msg, false);
            Logger.LogInfo(msg);
        }

        [Conditional("DEBUG")]
        void Log6(string format, params object[] args)
        {
        }

        [Conditional("DEBUG")]
        void Log16(string format, params object[] args)
        {
        }

        [Conditional("DEBUG")]
        void Log5(string format, params object[] args)
        {
        }

        [Conditional("DEBUG")]
        void Log4(string format, params object[] args)
        {
        }

        [Conditional("DEBUG")]
        void Log(string format, params object[] args)
        {
        }

        /// <summary>
        /// Writes the Log1 line to the Android log and to Logger, and the bare message to the
        /// Android error log.
        /// </summary>
        void LogError(string format, params object[] args)
        {
            string msg = string.Format(format, args);
            var msg1 = Log1("ERROR " + msg, true);
            Logger.LogError("ExtractorMediaPlayer " + msg1);

            global::Android.Util.Log.Error("ExtractorMediaPlayer", msg);
        }
        /// <summary>
        /// Static counters shared by all instances: g_nextId gives each instance its __AAID in
        /// construction order, and m_audioTrackCount counts created tracks for log lines.
        /// </summary>
        private static int g_nextId = 0;
        private static int m_audioTrackCount = 0;
    }
}
