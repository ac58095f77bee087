/*
 * Wraps one video element as a timeline object, mapping positions measured from the media
 * descriptor's CueIn onto the element and holding seek, play and pause requests as pending state
 * whenever the element is still loading or can't yet reach the target. Init binds the element and
 * visual object and resets state. Activate then sets the source or reuses it, seeks, and plays or
 * pauses, and Deactivate mutes, hides, pauses and can disconnect. A caller-driven Update tick
 * resolves pending requests once the element is playing, paused or stopped, detects cue-out and
 * end of stream, nudges stalled buffering and refreshes variable durations. Element events arrive
 * through the On... handlers, which clear the loading flags, throttle progress and either forward
 * failures or schedule a reconnect; SetSource, SetVideoPosition, Update and OnMediaOpened share
 * the flags under lock(this).
 */
using System;
using Renmevik.Common;
using Renmevik.Component.Media;

using System.Linq;
using Renmevik.Component.ReporterLib;
using System.Diagnostics;

namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// Handles generic video element functionality for a timeline object
    /// </summary>
    public class GenericVideoTimelineObject : TimelineObjectBase, ITimelineObjectAudio, IGenericVideoTimelineObject, Component.Media.IVideoElementFullscreen, Component.Media.IVideoControlEvents, Component.Media.IVideoElementEvents
    {
        #region Variables

        /// <summary>
        /// Static, so it affects every instance: while true, Deactivate leaves the element visible
        /// instead of hiding it.
        /// </summary>
        public static bool m_bTestMode = false;

        /// <summary>
        /// Lower bound for durations of variable-duration media, applied in VideoDuration and
        /// UpdateMediaDurationAndNotify; 0.1 seconds converted to reference time.
        /// </summary>
        public static long MIN_DURATION = TimeConversion.SecondsToReferenceTime(0.1);
                        
        /// <summary>
        /// Supplies the platform switches this class consults: MustStepAfterPause,
        /// SupportsAdvancedProgressiveDownload, CueOutReachedOffset and VideoTruncation.
        /// </summary>
        private IPlatformVideoCapabilities m_platformVideoCapabilities;

        /// Video element control reference
        protected IVideoElement m_videoElement;

        /// <summary>
        /// Only checked for null here: Init refuses to run twice, InitPrivate requires it, and
        /// IsInitialized needs it alongside the element.
        /// </summary>
        protected IVisualObject m_visualObject;
        
        /// <summary>
        /// Set to null by the constructor; Log and Log2 write to it only when it is non-null, in
        /// addition to the shared Logger.
        /// </summary>
        protected ILogger m_logger;

        protected Component.Media.IMediaDescriptor m_mediaDescriptor;

       	/// Preview source indicator
        private PreviewSource m_previewSource;

        protected PlayMode m_playMode;

        // Storing stream information
        protected bool m_bStreaming;

        /// <summary>
        /// Position reported by the previous Update; VideoPositionChanged is raised from Update
        /// only when the new position differs from it. InitPrivate and SetSource set it to -99999,
        /// so the next Update compares against that value.
        /// </summary>
        protected long m_oldVideoPosition;

        /// <summary>
        /// Rounded target of the last SetVideoPosition call, relative to CueIn; SmartVideoPosition
        /// uses it as a floor while playing, and Activate resets it to -1.
        /// </summary>
        long m_lastSetVideoPosition;

        /// <summary>
        /// Reset to -1 by Activate and whenever playback is started through Play, the pending-play
        /// path or a direct element Play call.
        /// </summary>
        protected long m_alignedFieldPosition;

        /// <summary>
        /// Counts consecutive Update ticks in which non-streamed media sits in Buffering with zero
        /// buffering progress; once it passes 50, Update forces a play or pause to break the stall.
        /// </summary>
        protected int m_blockedStateCounter;

        // Progressive download manager
        protected ProgressiveDownloadManager m_progressiveDownloadManager;

        /// Video file connection indicators
        protected bool m_bVideoFileExists;
        /// <summary>
        /// True from SetSource until OnMediaOpened; while set, Update returns at once, Pause only
        /// records a pending pause and SetVideoPosition stores its target as pending instead of
        /// seeking.
        /// </summary>
        protected bool m_bLoading;

        /// Pending position of media file
        protected long m_pendingVideoPosition;

        /// <summary>
        /// What VideoPosition reports while a pending position exists, so callers see the requested
        /// target rather than the element's current position.
        /// </summary>
        protected long m_pendingVideoPositionRounded;

        /// Pending playback indicator
        protected bool m_bPendingPause;
        /// <summary>
        /// Both flags are applied later: the pending pause when SetVideoPosition seeks or Update
        /// resolves a pending position, the pending play in Update or OnMediaReady.
        /// </summary>
        protected bool m_bPendingPlay;

        /// Asynchronous behaviour indicators
        protected bool m_bMediaReadyButNotOpenedYet;
        /// <summary>
        /// Set by PreloadIfRequired while the source loads in the background; cleared by
        /// OnMediaOpened (which then pauses the element), by an Activate that finds it set, or by a
        /// disconnecting Deactivate.
        /// </summary>
        protected bool m_bPreloading;

        // Attributes used during cross-fading
        protected bool m_bUseCurrentVideoPosition;
        /// <summary>
        /// Rounded target of the last SetVideoPosition call; VideoPosition reports it for streamed
        /// media while m_bUseCurrentVideoPosition is set, and OnMediaFailed reuses it as the
        /// position to reactivate at.
        /// </summary>
        protected long m_currentVideoPosition;
        /// <summary>
        /// Set when Update sees the element in Buffering; a later tick that starts in Paused or
        /// Playing then clears both this flag and m_bUseCurrentVideoPosition.
        /// </summary>
        protected bool m_bBufferedOnce;

        // Caching progress information to lower the number of progress events thrown
        protected double m_oldBufferingProgress;
        /// <summary>
        /// Start at -1 so the first progress reading of 0 or more clears the change threshold in
        /// the progress handlers and is forwarded.
        /// </summary>
        protected double m_oldDownloadProgress;

        // Last playstate
        protected TransportState m_lastPlayPauseState;

        /// ActivationPending state
        protected bool m_activationPending;

        // Static ObjectComponent global counter
        protected static int g_nextAAID = 0;

        /// <summary>
        /// Per-instance number taken from the static counter in the constructor and prefixed to
        /// every log line.
        /// </summary>
        protected int __AAID = -1;

        /// <summary>
        /// The volume sent to the element is 0 while either m_bMute or m_bInternalMute is set and
        /// m_volume otherwise; both flags start true, so a new object is silent.
        /// </summary>
        private double m_volume = 0.0;
        private bool m_bMute = true;
        private bool m_bInternalMute = true;
        private double m_playbackRate = 1.0;

        /// <summary>
        /// Static, so it is shared by every instance: once any instance has taken the initial-play
        /// path in Play, later instances that are ready but not yet opened fall through to the
        /// pending-position logic.
        /// </summary>
        private static bool m_initialPlayCalled = false;

        /// <summary>
        /// True after Init and false after Activate; exposed through RequiresInitialActivation.
        /// </summary>
        private bool m_requiresInitialActivation = false;
        /// <summary>
        /// Only used to log transport-state transitions in OnTransportStateChanged.
        /// </summary>
        private TransportState m_lastState;

        /// <summary>
        /// Set by the element's end-of-stream event and consumed by Update, which treats it like
        /// reaching cue-out; Activate, Deactivate and InitPrivate clear it.
        /// </summary>
        private bool m_bEndOfStreamReached = false;

        #endregion

        #region events

        /// <summary>
        /// Every event below is raised with this object as sender; those raised through
        /// CreateVideoEventArgs carry null arguments, MediaFailed forwards the element's arguments,
        /// and VideoDurationChanged carries a VideoDurationChangedEventArgs.
        /// </summary>
        public event VideoEventHandler MediaReady;
        public event VideoEventHandler MediaOpened;
        public event VideoExceptionEventHandler MediaFailed;

        public event VideoEventHandler TransportStateChanged;
        public event VideoEventHandler BufferingProgressChanged;
        public event VideoEventHandler DownloadProgressChanged;

        public event VideoEventHandler TimelineChanged;

        public event VideoEventHandler VideoPositionChanged;
        public event VideoEventHandler VideoDurationChanged;

        /// <summary>
        /// Raised by SetVideoPosition when a target can't be applied yet and has been stored as
        /// pending.
        /// </summary>
        public event VideoEventHandler InvalidVideoPositionRequested;

        /// <summary>
        /// Raised when a stored pending position has been applied, from SetVideoPosition after a
        /// seek or from Update.
        /// </summary>
        public event VideoEventHandler PendingVideoPositionReached;
        public event VideoEventHandler PlayToVideoPositionReached;

        /// <summary>
        /// Raised from Update after the element has been paused at the cue-out limit or at end of
        /// stream.
        /// </summary>
        public event VideoEventHandler SectionCueOutReached;        
        /// <summary>
        /// Asked by Update on each playing tick with the current position; returning true skips the
        /// cue-out check for that tick.
        /// </summary>
        public event CheckPlayToVideoPositionReachedCallback CheckPlayToVideoPositionReached;
        #endregion

        #region Private methods
        private double ToSec(long refTime)
        {
            return TimeConversion.ReferenceTimeToSeconds(refTime);
        }

        /// <summary>
        /// Used by Deactivate to express its seek-to-end margins in reference time.
        /// </summary>
        private long ToRefTime(double sec)
        {
            return TimeConversion.SecondsToReferenceTime(sec);
        }

        /// <summary>
        /// Returns null, so every event raised through this helper passes null as its arguments.
        /// </summary>
        private VideoEventArgs CreateVideoEventArgs()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public GenericVideoTimelineObject(string id, Component.Media.IMediaDescriptor mediaDescriptor, Component.Media.PreviewSource previewSource, IPlatformVideoCapabilities videoCapabilities) : base(id)
        {
            // Post-increments the static counter, so instances are numbered 0, 1, 2 and so on in
            // creation order.
            __AAID = g_nextAAID++;

            Logger.LogInfo("XXXXXXXXXXXXXXXXXXXXXXXXX Creating GenericVideoTimelineObject " + __AAID.ToString());

            m_platformVideoCapabilities = videoCapabilities;

            m_logger = null;

            m_mediaDescriptor = mediaDescriptor;
            m_previewSource = previewSource;

            // One download tracker per instance; OnDownloadProgressChanged feeds it, IsComplete
            // reads it and a disconnecting Deactivate resets it.
            m_progressiveDownloadManager = new ProgressiveDownloadManager();
            m_activationPending = false;

            // The same silent defaults as the field initializers: zero volume, both mutes on and
            // normal speed.
            m_volume = 0;
            m_bMute = true;
            m_bInternalMute = true;
            m_playbackRate = 1.0;

            m_bEndOfStreamReached = false;
        }


        /// <summary>
        /// Singleton elements have their handlers attached only between Activate and Deactivate, so
        /// only non-singleton elements, registered for the whole lifetime in InitPrivate, are
        /// unsubscribed here; the element is disposed in both cases.
        /// </summary>
        protected override void DisposeDerived()
        {
            Logger.LogInfo("XXXXXXXXXXXXXXXXXXXXXXXXX Disposing GenericVideoTimelineObject " + __AAID.ToString());

            if (m_videoElement != null)
            {
                Log2("Dispose", "m_videoElement != null");

                // We only want to unregister events if m_videoElement is NOT a singleton (since we don't need it)
                if (m_videoElement.IsSingleton == false)
                {
                    UnregisterVideoElementEvents();
                }

                m_videoElement.Dispose();
                m_videoElement = null;

                m_visualObject = null;
            }
            else
            {
                Log2("Dispose", "m_videoElement == null");
            }
        }


        #region IGenericVideoTimelineObject implementation

        #region Initialization methods

        /// <summary>
        /// Must be called once before Activate; it throws if an element or visual object is already
        /// bound. It hides the element, pushes the stored playback rate, resets state through
        /// InitPrivate and marks the object as needing initial activation.
        /// </summary>
        public virtual void Init(IVideoElement videoElement, IVisualObject visualObject)
        {
            if (m_videoElement != null || m_visualObject != null)
                throw new MediaComponentException(
                    "GenericVideoTimelineObject.Init: m_videoElement != null || m_visualObject != null");

            if (m_videoElement != null)
                throw new MediaComponentException("GenericVideoTimelineObject.Init: Init should only be called once.");
            
            m_videoElement = videoElement;
            m_visualObject = visualObject;

            m_videoElement.IsVisible = false;

            // PlaybackRate may have been set before any element existed, so the stored value is
            // pushed here.
            m_videoElement.PlaybackRate = m_playbackRate;

            InitPrivate();
            m_requiresInitialActivation = true;
        }

        /// MediaDescriptor
        public Component.Media.IMediaDescriptor MediaDescriptor
        {
            get
            {
                return m_mediaDescriptor;
            }
        }

        /// <summary>
        /// Initialization private part
        /// </summary>
        private void InitPrivate()
        {
            // Requires both references to be bound; Init assigns them immediately before calling
            // this.
            if (m_videoElement == null)
                throw new MediaComponentException("GenericVideoTimelineObject.InitPrivate: m_videoElement == null");

            if (m_visualObject == null)
                throw new MediaComponentException("GenericVideoTimelineObject.InitPrivate: m_visualObject == null");

            m_bLoading = false;
            m_bVideoFileExists = false;
            m_bMediaReadyButNotOpenedYet = false;
            m_bPreloading = false;
            m_bPendingPause = false;
            m_bPendingPlay = false;

            m_bEndOfStreamReached = false;

            m_mediaDescriptor.GetMediaPath(m_previewSource);
            // Only StreamingProxy marks the media as streamed; LocalProxy, Original and Undefined
            // clear the flag, and any other value leaves it unchanged. IsStreaming further
            // requires a non-empty source path.
            PreviewSource previewSource = m_mediaDescriptor.GetPreviewSource(m_previewSource);
            if (previewSource == PreviewSource.StreamingProxy)
            {
                m_bStreaming = true;
            }
            else if (previewSource == PreviewSource.LocalProxy)
            {
                m_bStreaming = false;
            }
            else if (previewSource == PreviewSource.Original)
            {
                m_bStreaming = false;
            }
            else if (previewSource == PreviewSource.Undefined)
            {
                m_bStreaming = false;
            }
            // Resets position tracking: no current-position override, no pending position (-1) and
            // -99999 as the previous position, so the next Update compares against it.
            m_oldVideoPosition = -99999;
            m_currentVideoPosition = 0;
            m_bBufferedOnce = false;
            m_bUseCurrentVideoPosition = false;
            m_alignedFieldPosition = -1;

            m_pendingVideoPosition = -1;
            m_pendingVideoPositionRounded = 0;

            // The play/pause state starts as Playing until Update records what the element
            // actually does.
            m_lastPlayPauseState = TransportState.Playing;

            m_oldBufferingProgress = -1.0;
            m_oldDownloadProgress = -1.0;

            // A non-singleton element belongs to this object alone and stays subscribed until
            // DisposeDerived; a singleton is subscribed only between Activate and Deactivate.
            if (m_videoElement.IsSingleton == false)
            {
                RegisterVideoElementEvents();
            }

            // Ensure video is muted before playback begins
            SetInternalMute(true);

            // Stored only; nothing else in this class reads the play mode.
            PlayMode = PlayMode.Normal;
        }
        #endregion

        #endregion

        #region IVideoElementEvents, IInternalVideoElementEvents

        /// <summary>
        /// Attaches the handlers to the element's core events and, when the element also implements
        /// the internal or fullscreen interfaces, to those events too. Each call adds the handlers
        /// again, so it must be paired with one UnregisterVideoElementEvents call.
        /// </summary>
        private void RegisterVideoElementEvents()
        {
            m_videoElement.MediaReady += OnMediaReady;
            m_videoElement.MediaOpened += OnMediaOpened;
            m_videoElement.MediaFailed += OnMediaFailed;

            m_videoElement.BufferingProgressChanged += OnBufferingProgressChanged;

            m_videoElement.DownloadProgressChanged += OnDownloadProgressChanged;

            m_videoElement.TransportStateChanged += OnTransportStateChanged;

            IInternalVideoElementEvents internalVideoElementEvents = m_videoElement as IInternalVideoElementEvents;
            if (internalVideoElementEvents != null)
            {
                internalVideoElementEvents.VideoPositionChanged += VideoElement_VideoPositionChanged;
                internalVideoElementEvents.EndOfStreamReached += VideoElement_EndOfStreamReached;
            }

            Component.Media.IVideoElementFullscreen videoElementFullscreen = m_videoElement as Component.Media.IVideoElementFullscreen;
            if (videoElementFullscreen != null)
            {
                videoElementFullscreen.VideoElementFullscreenChanged += OnVideoElementFullscreenChanged;
            }
        }

        /// <summary>
        /// Mirror of RegisterVideoElementEvents; it detaches the same handlers, including the
        /// optional-interface ones, so a later registration doesn't leave duplicates.
        /// </summary>
        private void UnregisterVideoElementEvents()
        {
            m_videoElement.MediaReady -= OnMediaReady;
            m_videoElement.MediaOpened -= OnMediaOpened;
            m_videoElement.MediaFailed -= OnMediaFailed;
            m_videoElement.BufferingProgressChanged -= OnBufferingProgressChanged;

            m_videoElement.DownloadProgressChanged -= OnDownloadProgressChanged;

            m_videoElement.TransportStateChanged -= OnTransportStateChanged;

            IInternalVideoElementEvents internalVideoElementEvents = m_videoElement as IInternalVideoElementEvents;
            if (internalVideoElementEvents != null)
            {
                internalVideoElementEvents.VideoPositionChanged -= VideoElement_VideoPositionChanged;
                internalVideoElementEvents.EndOfStreamReached -= VideoElement_EndOfStreamReached;
            }

            Component.Media.IVideoElementFullscreen videoElementFullscreen = m_videoElement as Component.Media.IVideoElementFullscreen;
            if (videoElementFullscreen != null)
            {
                videoElementFullscreen.VideoElementFullscreenChanged -= OnVideoElementFullscreenChanged;
            }
        }

        /// <summary>
        /// Log event
        /// </summary>
        [Conditional("DEBUG")]
        public void Log(string s)
        {
            // Because of the Conditional attribute, calls to Log are dropped from builds that
            // don't define DEBUG; when kept, it writes only to m_logger.
            if (m_logger != null)
            {
                m_logger.Log(__AAID.ToString() + ":" + s);
            }
        }

        public void Log2(string sProc, string sMsg)
        {
            LoggingLevel filter = Logger.LoggingLevel;
            // Returns before building the message unless Debug-level logging is enabled, so the
            // long formatted string is built only when it will be written.
            if (!Logger.MustLog(LoggingLevel.Debug))
            {
                return;
            }

            string s;
            if (m_videoElement == null)
            {
                s = __AAID.ToString() + ":" + sProc + " : " + sMsg;
            }
            else
            {
                // With an element bound, the line records the transport state, the raw element
                // position, VideoPosition, the pending position, the pending flags, loading, end
                // of stream and the media-ready flag.
                s = __AAID.ToString() + ":" + sProc + ":" + m_videoElement.TransportState.ToString() + " ve.P=" + string.Format("{0}", m_videoElement.Position)
                + " this=" + string.Format("{0}", VideoPosition) + " pend=" + string.Format("{0}", m_pendingVideoPosition)
                + " pendingPlay=" + string.Format("{0}", m_bPendingPlay) + " pendingPause=" + string.Format("{0}", m_bPendingPause) + " loading=" + string.Format("{0}", m_bLoading)
                + " eos_reached=" + string.Format("{0}", m_bEndOfStreamReached)

                + " mediaReadyButNotOpenedYet=" + string.Format("{0}", m_bMediaReadyButNotOpenedYet)
                + " : " + sMsg;
            }
            Logger.Log(s, LoggingLevel.Debug);
            if (m_logger != null)
            {
                m_logger.Log(s);
            }
        }
        #endregion

        // Methods exposed by the player
        #region IVideoControlEvents implementation
        public PlayMode PlayMode
        {
            set
            {
                m_playMode = value;
            }
            get
            {
                return m_playMode;
            }
        }
        #endregion

        #region IVideoControl implementation
        /// <summary>
        /// Pause if no pending play
        /// </summary>
        public void PauseIfNoPendingPlay()
        {
            // A queued play wins over this pause request; otherwise Pause runs normally and may
            // only record a pending pause while loading.
            if (!m_bPendingPlay)
            {
                Pause();
            }
        }
        #endregion

        #region IInternalVideoControl implementation
        public void PreloadIfRequired()
        {
            // Does nothing while a load or preload is already running.
            if (m_bLoading == false && m_bPreloading == false)
            {
                if (IsSourceSet() == false)
                {
                    // Starts a muted background load at position 0 with play off; SetSource turns
                    // that into a pending pause, and OnMediaOpened pauses the element when the
                    // load finishes.
                    m_bPreloading = true;
                    Log2("Preload->SetSource", "");
                    SetInternalMute(true);
                    SetSource(false, 0, PositioningMode.EveryFrame, VideoPositionRoundingMode.RoundToHalfField);
                }
                else
                {
                    if (m_videoElement.Position > 0)
                    {
                        // A source already exists, so it only rewinds. Position 0 here is the
                        // element's own timeline, not a position relative to CueIn.
                        m_videoElement.SetPosition(0, PositioningMode.EveryFrame);
                    }
                }
            }
        }


        /// <summary>
        /// Activate player
        /// 1) playFile
        /// 2) and position to the particular frame [received from bookmark or timeline period]
        /// Algorithm
        /// 2 cases
        ///  - when new playFile is taken (previously played one has been dropped out) then
        ///  ---- SetSource, position and Play/Pause if required
        ///  - when old playFile is still presented, then
        ///  ---- just position and Play/Pause if required
        /// </summary>
        public void Activate(long position, bool bPlay, VideoPositionRoundingMode vprm)
        {
            Logger.LogInfo(">> begin of Activate");
            Log2("Activate", "position=" + position.ToString() + " bPlay=" + bPlay.ToString());

            if (!bPlay)
            {
                Log2("XXXXX Activate ", "position=" + position.ToString() + " bPlay=" + bPlay.ToString());
            }

            // Clears the per-activation positioning state before either branch below records new
            // pending values.
            m_pendingVideoPosition = -1;
            m_lastSetVideoPosition = -1;
            m_alignedFieldPosition = -1;
            m_bEndOfStreamReached = false;

            // Check if m_mediaDescriptor was loaded before proceeding
            if (m_mediaDescriptor == null)
            {
                throw new MediaComponentException("VideoControl.Activate(): m_mediaDescriptor == null");
            }

            if (m_videoElement == null)
            {
                throw new MediaComponentException("VideoControl.Activate(): m_videoElement == null");
            }

            // Shows and internally unmutes the element; the volume it hears still depends on
            // IsMute and Volume.
            m_videoElement.IsVisible = true;

            SetInternalMute(false);

            // Singleton elements are shared, so their handlers are attached only while this object
            // is active and detached again in Deactivate.
            if (m_videoElement.IsSingleton == true)
            {
                RegisterVideoElementEvents();
            }

            // Takes the load path only when there is no source and no load or preload running. A
            // preloading object goes to the else branch, which ends the preload and positions the
            // already loading source.
            if (!IsSourceSet() && !m_bLoading && !m_bPreloading)
            {
                /// Setting source
                Log2("Activate->SetSource", string.Format("position={0} bPlay={1}", position, bPlay));
                // SetSource leaves m_bLoading true, so the SetVideoPosition call that follows
                // normally stores the position as pending and clears m_bPendingPlay instead of
                // seeking.
                SetSource(bPlay, position, PositioningMode.EveryFrame, vprm);
                Log2("Activate->after SetSource", string.Format("position={0} bPlay={1}", position, bPlay));

                Log2("Activate->SetVideoPosition:", string.Format("position={0}", position));
                SetVideoPosition(position, PositioningMode.EveryFrame, vprm);
                Log2("Activate->after SetVideoPosition:", string.Format("position={0}", position));

                // With AutoPlay the element starts by itself, so only a positive pending position
                // needs a pause followed by a queued play. Without AutoPlay a pending position of
                // 0 also gets this treatment; for example, Activate(0, true) leaves pending 0 with
                // pause and play queued, and Update later applies the queued play.
                if (m_videoElement.AutoPlay)
                {
                    if (m_pendingVideoPosition > 0)
                    {
                        m_bPendingPause = true;
                        m_bPendingPlay = bPlay;
                        Log2("Activate->AutoPlay handling:", "bPlay=" + bPlay.ToString());
                    }
                }
                else
                {
                    if (m_pendingVideoPosition >= 0)
                    {
                        m_bPendingPause = true;
                        m_bPendingPlay = bPlay;
                        Log2("Activate->AutoPlay handling:", "bPlay=" + bPlay.ToString());
                    }
                    else if (bPlay && position >= 0)
                    {
                        m_bPendingPause = false;
                        m_bPendingPlay = true;

                        m_pendingVideoPosition = position;
                        m_pendingVideoPositionRounded = RoundVideoPosition(position, vprm);

                        Log2("Activate->new AutoPlay handling:", "bPlay=" + bPlay.ToString());
                    }
                }
            }
            else
            {
                Log2("Activate", "source is set");

                // The source exists, so any earlier queued play or pause is discarded before the
                // new positioning.
                m_bPendingPause = false;
                m_bPendingPlay = false;

                // Ending the preload here means OnMediaOpened won't pause the element when the
                // load completes.
                if (m_bPreloading)
                {
                    m_bPreloading = false;
                }

                // Seeks immediately when possible; if the source is still loading or the target
                // isn't reachable yet, the target is stored as pending.
                SetVideoPosition(position, PositioningMode.EveryFrame, vprm);

                // Plays at once only when no position is pending; otherwise the play is queued for
                // Update. With AutoPlay a pending position of 0 is treated as none.
                if (bPlay)
                {
                    if (m_videoElement.AutoPlay)
                    {
                        if (m_pendingVideoPosition > 0)
                        {
                            m_bPendingPlay = true;
                        }
                        else
                        {
                            m_alignedFieldPosition = -1;
                            m_videoElement.Play();
                        }
                    }
                    else
                    {
                        if (m_pendingVideoPosition >= 0)
                        {
                            m_bPendingPlay = true;
                        }
                        else
                        {
                            m_alignedFieldPosition = -1;
                            m_videoElement.Play();
                        }
                    }
                    
                }
                else
                {
                    // If a load is still running, this only records a pending pause.
                    Pause();
                }
            }

            m_requiresInitialActivation = false;
            // IsActive also gates the fullscreen event and is checked by Update after
            // SectionCueOutReached.
            IsActive = true;
            
            Logger.LogInfo(">> end of Activate");
        }

        /// <summary>
        /// Dereferences m_videoElement without a check, so Init must have run. It mutes, hides
        /// (unless in test mode) and pauses before any optional seek or disconnect.
        /// </summary>
        public void Deactivate(bool bDisconnect, bool bSeekToEnd)
        {
            Logger.LogInfo(">> begin of Deactivate");
            Log2("Deactivate", "bDisconnect=" + bDisconnect.ToString());

            if (m_videoElement.IsSingleton == true)
            {
                UnregisterVideoElementEvents();
            }
            SetInternalMute(true);
            if (!m_bTestMode)
            {
                m_videoElement.IsVisible = false;
            }
            m_videoElement.Pause();

            // Applies only to non-streamed media on platforms with advanced progressive download,
            // and only when disconnecting with seek-to-end requested. For a 60-second duration the
            // limit is 57 seconds: an element at 10 seconds is moved to 59.9 seconds, while one at
            // 58 seconds stays where it is.
            if (IsStreaming() == false && SupportsAdvancedProgressiveDownload() == true && bDisconnect && bSeekToEnd)
            {
                long d = VideoDuration;
                if (d > 0)
                {
                    long cueOutForPlaying = d - ToRefTime(3.0);
                    if (m_videoElement.Position < cueOutForPlaying)
                    {
                        long posOfInterest = d - ToRefTime(0.1);
                        // Max keeps the target non-negative when the duration is shorter than 0.1
                        // seconds.
                        m_videoElement.SetPosition(System.Math.Max(0, posOfInterest), PositioningMode.EveryFrame);
                    }
                }
            }

            if (bDisconnect)
            {
                Log2("Deactivate", "disconnect");

                // Disconnect playFile
                m_bLoading = false;
                m_bPreloading = false;
                m_bMediaReadyButNotOpenedYet = false;
                m_videoElement.Source = null;

                m_progressiveDownloadManager.Reset();
            }
            Log2("Deactivate", "leave");
            Logger.LogInfo(">> end of Deactivate");

            // Cleared after logging so a stale end of stream can't trigger cue-out on the next
            // activation.
            m_bEndOfStreamReached = false;

            IsActive = false;
        }


        /// <summary>
        /// Update timeline object duration
        /// </summary>
        /// <param name="shift">Shift applied to the start</param>
        /// <returns>Amount of time added to the media duration</returns>
        public long UpdateDuration(long shift)
        {
            // Only variable-duration media changes. The end becomes Start (after the shift) plus
            // the media duration beyond CueIn, and the return value is the growth over the old
            // cut-out. For example, Start 10, End 30, CueIn 5 gives an old cut-out of 25; with a
            // media duration of 40 and a shift of 2, Start becomes 12, End 47, and 15 is returned.
            long ds = 0;
            if (m_videoElement != null)
            {
                if (m_videoElement.HasVariableDuration)
                {
                    long d = End - Start;
                    long oldCutOut = m_mediaDescriptor.CueIn + d;
                    long mediaDuration = VideoDuration;
                    long duration = mediaDuration - m_mediaDescriptor.CueIn;
                    Start += shift;
                    End = Start + duration;

                    ds = mediaDuration - oldCutOut;
                }
            }
            return ds;
        }
        #endregion

        #region ICorePlayerBase implementation

        public bool HasMedia
        {
            get
            {
                // Depends only on the descriptor, so it holds even before a source is set.
                return (m_mediaDescriptor.IsMedialess == false);
            }
        }

        public IVideoElement VideoElement
        {
            get
            {
                return m_videoElement;
            }
        }

        public virtual bool IsInitialized
        {
            get
            {
                // Both references are set together by Init.
                return (m_videoElement != null && m_visualObject != null);
            }
        }


        public bool IsComplete
        {
            get
            {
                // Streamed media is never reported as complete; otherwise completeness comes from
                // the download tracker fed by OnDownloadProgressChanged.
                if (IsStreaming() == true)
                {
                    return false;
                }

                return m_progressiveDownloadManager.IsComplete();
            }
        }

        public bool IsConnected
        {
            get
            {
                return IsSourceSet();
            }
        }

        /// <summary>
        /// The private setter raises TransportStateChanged only when the value actually changes;
        /// OnMediaReady sets it, OnMediaOpened clears it, and SetSource writes the field directly
        /// without raising the event.
        /// </summary>
        public bool IsMediaReadyButNotOpenedYet
        {
            get
            {
                return m_bMediaReadyButNotOpenedYet;
            }
            private set
            {
                if (m_bMediaReadyButNotOpenedYet == value)
                {
                    return;
                }
                Log2("******************************** IsMediaReadyButNotOpenedYet.set", "IsMediaReadyButNotOpenedYet setting to " + value.ToString());
                m_bMediaReadyButNotOpenedYet = value;

                if (TransportStateChanged != null)
                {
                    TransportStateChanged(this, CreateVideoEventArgs());
                }
            }
        }

        public TransportState TransportState
        {
            get
            {
                if (m_videoElement != null)
                {
                    return m_videoElement.TransportState;
                }
                return TransportState.Unknown;
            }
        }

        public TransportState LastPlayPauseState
        {
            get
            {
                return m_lastPlayPauseState;
            }
        }

        /// <summary>
        /// Checked in order: a pending position wins, then for streamed media the last requested
        /// target until Update sees a buffering cycle end, and otherwise the element position minus
        /// CueIn. For example, CueIn 5 seconds with the element at 7 seconds gives 2 seconds.
        /// </summary>
        public long VideoPosition
        {
            get
            {
                if (m_videoElement != null)
                {
                    if (m_pendingVideoPosition >= 0)
                    {
                        return m_pendingVideoPositionRounded;
                    }
                    else if (m_bUseCurrentVideoPosition && IsStreaming() == true)
                    {
                        return m_currentVideoPosition;
                    }
                    return m_videoElement.Position - m_mediaDescriptor.CueIn;
                }
                return 0;
            }
        }

        /// <summary>
        /// While playing, it never reports less than the last requested target, so a reading taken
        /// just after a seek to 4 seconds stays at 4 seconds even if the element still says 3.9. In
        /// any other state it is plain VideoPosition.
        /// </summary>
        public long SmartVideoPosition
        {
            get
            {
                long vp = VideoPosition;
                if (TransportState == TransportState.Playing)
                {
                    return System.Math.Max(vp, m_lastSetVideoPosition);
                }
                else
                {
                    return vp;
                }
            }
        }


        /// <summary>
        /// When the element reports long.MinValue, the length falls back to CueOut minus CueIn. A
        /// real value is raised to MIN_DURATION only for variable-duration media; fixed-duration
        /// values pass through unchanged.
        /// </summary>
        public long VideoDuration
        {
            get
            {
                if (m_videoElement != null)
                {
                    long d = m_videoElement.Duration;
                    if (d == long.MinValue)
                    {
                        d = (m_mediaDescriptor.CueOut - m_mediaDescriptor.CueIn);
                    }
                    else
                    {
                        if (m_videoElement.HasVariableDuration == true)
                        {
                            if (d < MIN_DURATION)
                            {
                                d = MIN_DURATION;
                            }
                        }
                    }
                    return d;
                }
                return 0;
            }
        }

        public VideoOrientationEnum VideoOrientation
        {
            get
            {
                return m_mediaDescriptor.VideoOrientation;
            }
        }

        public double PlaybackRate
        {
            get
            {
                return m_playbackRate;
            }
            // Stored even without an element so Init can push it later.
            set
            {
                m_playbackRate = value;
                if (m_videoElement != null)
                {
                    m_videoElement.PlaybackRate = m_playbackRate;
                }
            }
        }


        public bool HasPendingVideoPosition
        {
            get
            {
                // -1 marks "no pending position", so a pending target of 0 still counts.
                return m_pendingVideoPosition >= 0;
            }
        }

        public double BufferingProgress
        {
            get
            {
                if (m_videoElement != null)
                {
                    // Passed through unclamped, unlike DownloadProgress.
                    return m_videoElement.BufferingProgress;
                }
                return 0;
            }
        }

        public double DownloadProgress
        {
            get
            {
                if (m_videoElement != null)
                {
                    double progress = m_videoElement.DownloadProgress;
                    // Clamps the element's value into 0 to 1; for example, 1.2 becomes 1.0 and
                    // -0.1 becomes 0.0.
                    if (progress < 0.0)
                    {
                        progress = 0.0;
                    }
                    else if (progress > 1.0)
                    {
                        progress = 1.0;
                    }
                    return progress;
                }
                return 0;
            }
        }

        public IProgressiveDownloadManager ProgressiveDownloadManager
        {
            get
            {
                return m_progressiveDownloadManager;
            }
        }
        #endregion

        #region ICorePlayer implementation

        /// <summary>
        /// Starts the element regardless of pending positions or readiness. On advanced progressive
        /// download platforms it also drops any pending pause so a later positioning step doesn't
        /// pause again.
        /// </summary>
        public void ForcePlay()
        {

            if (m_videoElement != null)
            {
                m_videoElement.Play();
            }
            if (SupportsAdvancedProgressiveDownload() == true)
            {
                m_bPendingPause = false;
            }
        }

        /// <summary>
        /// Three paths: the first play across all instances while the media is ready but not opened
        /// goes straight to the element; otherwise a pending position turns the request into a
        /// queued play for Update, and with no pending position the element plays at once.
        /// </summary>
        public void Play()
        {
            if (m_videoElement != null)
            {
                m_alignedFieldPosition = -1;

                if (IsMediaReadyButNotOpenedYet == true && m_initialPlayCalled == false)
                {
                    Log2("Play", "INITIAL PLAY");
                    m_videoElement.Play();
                    m_bPendingPause = false;
                    m_initialPlayCalled = true;
                }
                else
                {
                    if (HasPendingVideoPosition == true)
                    {
                        m_bPendingPlay = true;
                    }
                    else
                    {
                        m_videoElement.Play();
                    }
                }

                // On advanced progressive download platforms a play cancels any pending pause.
                if (SupportsAdvancedProgressiveDownload() == true)
                {
                    m_bPendingPause = false;
                }
            }
        }

        public void Pause()
        {
            if (m_videoElement != null)
            {
                // During a load or preload the pause is recorded only and is applied by
                // SetVideoPosition or Update once the media is usable.
                if (m_bLoading == true || m_bPreloading == true)
                {
                    m_bPendingPause = true;
                }
                else
                {
                    TransportState prevState = TransportState;

                    m_videoElement.Pause();

                    // On platforms that require it, leaving Playing is followed by a one-frame
                    // step; StepFrames does nothing without native stepping support.
                    if (m_platformVideoCapabilities.MustStepAfterPause == true && prevState == TransportState.Playing)
                    {
                        StepFrames(1, PositioningMode.EveryFrame);
                    }
                }
            	Log2("Paused", "m_videoElement.Position=" + m_videoElement.Position.ToString());
            }
        }

        /// <summary>
        /// Any state other than Playing, including Buffering or Unknown, leads to Play.
        /// </summary>
        public void TogglePlayPause()
        {
            if (TransportState == TransportState.Playing)
            {
                Pause();
            }
            else
            {
                Play();
            }
        }

        /// <summary>
        /// Pauses and seeks to playRangeStart, relative to CueIn, when it lies inside the object's
        /// span End minus Start; otherwise to 0. With a 10-second span, 4 seconds is kept, while 12
        /// seconds or -1 lead to 0.
        /// </summary>
        public void Stop(long playRangeStart)
        {
            if (m_videoElement != null)
            {
                m_videoElement.Pause();

                long pos = 0;

                long ve = End - Start;
                if (playRangeStart >= 0 && playRangeStart < ve)
                {
                    pos = playRangeStart;
                }

                SetVideoPosition(pos, PositioningMode.EveryFrame, VideoPositionRoundingMode.RoundToFrame);
            }
        }
        #endregion

        #region IVideoElementFullscreen implementation

        public bool IsVideoElementFullscreen
        {
            get
            {
                // False when the element doesn't implement the fullscreen interface.
                Component.Media.IVideoElementFullscreen videoElementFullscreen = m_videoElement as Component.Media.IVideoElementFullscreen;
                return (videoElementFullscreen != null && videoElementFullscreen.IsVideoElementFullscreen);
            }
        }

        /// <summary>
        /// Re-raised by OnVideoElementFullscreenChanged only while this object is active.
        /// </summary>
        public event VideoElementFullscreenChangedHandler VideoElementFullscreenChanged;

        #endregion


        #region IVideoMultiplexer implementation

        internal bool SupportsNativeStepping
        {
            get
            {
                // This and the following internal properties dereference m_videoElement directly
                // and need Init to have run.
                return m_videoElement.SupportsNativeStepping;
            }
        }

        internal bool SupportsPreloading
        {
            get
            {
                return m_videoElement.SupportsPreloading;
            }
        }

        internal bool IsVideoElementSingleton
        {
            get
            {
                return m_videoElement.IsSingleton;
            }
        }

        internal int MaxConnectedCount
        {
            get
            {
                return m_videoElement.MaxConnectedCount;
            }
        }

        internal int MaxIncompleteCount
        {
            get
            {
                return m_videoElement.MaxIncompleteCount;
            }
        }

        #endregion


        #region Mute handling, volume handling

        /// <summary>
        /// Write-only; UpdateVolume combines it with both mute flags.
        /// </summary>
        public double Volume
        {
            set
            {
                m_volume = value;
                UpdateVolume();
            }
        }

        public bool IsMute
        {
            set
            {
                m_bMute = value;
                UpdateVolume();
            }
        }

        /// <summary>
        /// The internal mute is driven by activation and preloading and is kept separate from the
        /// user's IsMute; either one zeroes the element's volume.
        /// </summary>
        private void SetInternalMute(bool bInternalMute)
        {
            m_bInternalMute = bInternalMute;
        	UpdateVolume();
        }

        /// <summary>
        /// Without an element nothing is sent; Init later pushes the combined value through
        /// InitPrivate's SetInternalMute call.
        /// </summary>
        private void UpdateVolume()
        {
            if (m_videoElement != null)
            {
                m_videoElement.Volume = (m_bMute || m_bInternalMute) ? 0 : m_volume;
            }
        }

        #endregion

        #region Methods handling video positioning

        protected bool IsSourceSet()
        {
            // A source counts as set as soon as the element holds one, even while it is still
            // loading.
            return (m_videoElement != null && m_videoElement.Source != null);
        }

        protected void SetSource(bool bPlay, long videoPositionRelativeToStart, PositioningMode positioningMode, VideoPositionRoundingMode vprm)
        {
            // Requires a bound element and descriptor and no existing source, and throws
            // otherwise. lock(this) is reentrant, so the nested SetVideoPosition call below
            // doesn't block.
            lock (this)
            {
                if (m_videoElement == null || m_mediaDescriptor == null)
                {
                    throw new MediaComponentException("VideoControl.SetSource(): m_videoElement == null || m_mediaDescriptor == null");
                }

                if (IsSourceSet() == true)
                {
                    throw new MediaComponentException("VideoControl.SetSource(): source already set");
                }

                MediaPathList absoluteUri = m_mediaDescriptor.GetMediaPath(m_previewSource);

                // Resetting the progress caches lets the first progress events for the new source
                // clear the change thresholds.
                m_oldBufferingProgress = -1;
                m_oldDownloadProgress = -1;

                // Requesting no playback is turned into a pending pause, which SetVideoPosition or
                // Update applies once the media is usable.
                m_bPendingPause = !bPlay;
                m_blockedStateCounter = 0;
                m_oldVideoPosition = -99999;

                // Stays true until OnMediaOpened; meanwhile Update returns early and positioning
                // requests are stored as pending.
                m_bLoading = true;

                m_bMediaReadyButNotOpenedYet = false;

                Log2("SetSource", "before m_videoElement.FrameRate = " + m_mediaDescriptor.FrameRate.AverageTimePerFrame.ToString());
                m_videoElement.FrameRate = m_mediaDescriptor.FrameRate;

                if (m_videoElement is IVideoElement2)
                {
                    IVideoElement2 ve2 = (IVideoElement2)m_videoElement;

                    // Elements that accept a start position get the absolute media position, CueIn
                    // plus the relative position, rounded; with CueIn 5 seconds and position 2
                    // seconds they open at 7 seconds.
                    long mediaPosition = m_mediaDescriptor.CueIn + videoPositionRelativeToStart;
                    mediaPosition = RoundVideoPosition(mediaPosition, vprm);
                    Log2("SetSource", string.Format("before m_videoElement.SetSource({0}, pos={1})", absoluteUri, mediaPosition));
                    ve2.SetSource(absoluteUri, mediaPosition, positioningMode);
                    Log2("SetSource", string.Format("after m_videoElement.SetSource({0}, pos={1})", absoluteUri, mediaPosition));
                }
                else
                {
                    Log2("SetSource", "before m_videoElement.Source = " + absoluteUri);
                    // Other elements receive only the path and open at their own starting
                    // position.
                    m_videoElement.Source = absoluteUri;
                    Log2("SetSource", "after m_videoElement.Source = " + absoluteUri);
                }

                // While loading, this stores a pending position of 0 relative to CueIn; its
                // rounded value is 0, so no InvalidVideoPositionRequested event is raised.
                if (m_mediaDescriptor.CueIn > 0)
                {
                    SetVideoPosition(0, PositioningMode.EveryFrame, VideoPositionRoundingMode.RoundToHalfField);
                }
            }
        }

        protected bool CanSetVideoPosition(long videoPosition)
        {
            // Streaming and advanced progressive download platforms can seek anywhere; fully
            // downloaded media can too.
            if (IsStreaming() == true)
            {
                return true;
            }

            if (SupportsAdvancedProgressiveDownload() == true)
            {
                return true;
            }

            double downloadProgress = m_videoElement.DownloadProgress;

            if (downloadProgress == 1.0)
            {
                return true;
            }

            // Usable span is the downloaded fraction of the duration minus twice the element's
            // buffering time, floored at 0. For example, progress 0.5 of 60 seconds with 2 seconds
            // of buffering time gives 26 seconds; CueIn 5 plus target 20 fits, while a target of
            // 22 does not.
            long bufferedDuration = (long)(downloadProgress * VideoDuration) - 2 * m_videoElement.BufferingTime;

            if (bufferedDuration < 0)
            {
                bufferedDuration = 0;
            }

            if (m_mediaDescriptor.CueIn + videoPosition > bufferedDuration)
            {
                return false;
            }

            return true;
        }

        protected bool IsMediaStateReady()
        {
            TransportState transportState = m_videoElement.TransportState;

            // Treats Playing, Paused and Stopped as settled enough to resolve pending commands;
            // Buffering and other states are not.
            return (transportState == TransportState.Playing || transportState == TransportState.Paused || transportState == TransportState.Stopped);
        }

        protected bool IsMediaStateReadyOrShuttling()
        {
            TransportState transportState = m_videoElement.TransportState;

            // Also accepts Shuttling; SetVideoPosition uses this wider check when deciding whether
            // to seek at once.
            return (transportState == TransportState.Playing || transportState == TransportState.Paused || transportState == TransportState.Shuttling || transportState == TransportState.Stopped);
        }


        public long RoundVideoPosition(long videoPosition, VideoPositionRoundingMode vprm)
        {
            // The rounding mode is first adjusted for the media's frame rate and then applied by
            // the helper.
            VideoPositionRoundingMode roundMode = GenericCorePlayerBase.GetFixedVideoPositionRoundMode(vprm, m_mediaDescriptor.FrameRate);

            return VideoPositionHelper.RoundVideoPosition(videoPosition, m_mediaDescriptor.FrameRate, roundMode);
        }

        public long GetFieldIndex(long videoPosition, VideoPositionRoundingMode vprm)
        {
            VideoPositionRoundingMode roundMode = GenericCorePlayerBase.GetFixedVideoPositionRoundMode(vprm, m_mediaDescriptor.FrameRate);
            return VideoPositionHelperBase.GetFieldIndex(videoPosition, m_mediaDescriptor.FrameRate, roundMode);
        }


        /// <summary>
        /// SetVideoPosition
        /// </summary>
        public bool SetVideoPosition(long videoPositionRelativeToMediaCueIn, PositioningMode positioningMode, VideoPositionRoundingMode vprm)
        {
            // Returns false when there is no source or the target isn't reachable yet (stored as
            // pending); returns true after a seek, when the target is stored because the source is
            // still loading, and when the target lies outside CueIn to CueOut, in which case
            // nothing happens.
            lock (this)
            {
                Log2("SetVideoPosition_90:", string.Format("requested: {0}", videoPositionRelativeToMediaCueIn));

                if (m_videoElement == null)
                {
                    throw new MediaComponentException("SetVideoPosition(): videoElement not connected");
                }

                if (m_mediaDescriptor == null)
                {
                    throw new MediaComponentException("SetVideoPosition(): m_mediaDescriptor == null");
                }

                // Check if the playFile doesn't have a source
                MediaPathList absoluteUri = m_videoElement.Source;
                // Without a source nothing is recorded, not even m_lastSetVideoPosition.
                if (absoluteUri == null)
                {
                    Log2("SetVideoPosition_91:", "source == null");

                    return false;
                }

                Log2("SetVideoPosition_93:", string.Format("absoluteUri: {0}", absoluteUri.ToString()));
                Log2("SetVideoPosition_93:", string.Format("videoPositionRelativeToStart: {0}", videoPositionRelativeToMediaCueIn));

                // Clamp at the beginning
                if (videoPositionRelativeToMediaCueIn < 0)
                {
                    videoPositionRelativeToMediaCueIn = 0;
                }

                long mediaPositionRelativeToMediaCueIn = m_mediaDescriptor.CueIn;
                long mediaPosition = RoundVideoPosition(mediaPositionRelativeToMediaCueIn, VideoPositionRoundingMode.RoundToField);

                // Calculate the desired playFile position relative to playFile cut-in point
                mediaPosition = m_mediaDescriptor.CueIn + videoPositionRelativeToMediaCueIn;

                Log2("SetVideoPosition_0:",
                        string.Format("requested: videoPosition={0} cueIn={1} mediaPosition={2}",
                            videoPositionRelativeToMediaCueIn, mediaPositionRelativeToMediaCueIn, mediaPosition));
                // The absolute target is CueIn plus the clamped request, rounded; with CueIn 5
                // seconds and a request of 2 seconds it is 7 seconds before rounding.
                // m_lastSetVideoPosition keeps the rounded relative value for SmartVideoPosition.
                mediaPosition = RoundVideoPosition(mediaPosition, vprm);
                m_lastSetVideoPosition = RoundVideoPosition(videoPositionRelativeToMediaCueIn, vprm);
                Log2("SetVideoPosition_94:", string.Format("mediaPosition rounded: {0}", mediaPosition));

                // Reachability is checked only after loading ends; during a load the branch below
                // stores the target regardless.
                if (m_bLoading == false)
                {
                    Log2("SetVideoPosition_1:", string.Format("{0}", videoPositionRelativeToMediaCueIn));
                    // Defers when the target is beyond the downloaded span or, for non-streamed
                    // media, when the element isn't playing, paused, stopped or shuttling. A
                    // playing element is paused so it doesn't run on, and Update retries once the
                    // element is ready.
                    if (CanSetVideoPosition(videoPositionRelativeToMediaCueIn) == false || (IsStreaming() == false && IsMediaStateReadyOrShuttling() == false))
                    {
                        Log2("SetVideoPosition_2:", string.Format("{0}", videoPositionRelativeToMediaCueIn));
                        // Video file is not complete yet, steady completing procedure

                        m_pendingVideoPosition = videoPositionRelativeToMediaCueIn;
                        m_pendingVideoPositionRounded = RoundVideoPosition(videoPositionRelativeToMediaCueIn, vprm);
                        if (TransportState == TransportState.Playing)
                        {
                            m_videoElement.Pause();
                        }

                        if (InvalidVideoPositionRequested != null)
                        {
                            InvalidVideoPositionRequested(this, CreateVideoEventArgs());
                        }

                        return false;
                    }

                }

                // Recorded before any seek so streamed media reports the target until a buffering
                // cycle completes, and OnMediaFailed can reopen here.
                m_currentVideoPosition = RoundVideoPosition(videoPositionRelativeToMediaCueIn, vprm);
                m_bUseCurrentVideoPosition = true;
                m_bBufferedOnce = false;

                // If playFile is being loaded postpone video position setting
                if (m_bLoading == true)
                {
                    Log2("SetVideoPosition_6:", string.Format("{0}", videoPositionRelativeToMediaCueIn));

                    // Clears any queued play, so callers that want playback after the load, as
                    // Activate does, set m_bPendingPlay afterwards.
                    m_pendingVideoPosition = videoPositionRelativeToMediaCueIn;
                    m_pendingVideoPositionRounded = RoundVideoPosition(videoPositionRelativeToMediaCueIn, vprm);

                    m_bPendingPlay = false;

                    if (IsStreaming() == false && InvalidVideoPositionRequested != null)
                    {
                        // Non-streamed loads announce the deferral only for targets other than 0,
                        // so the implicit reset to the start of the media stays silent.
                        if (RoundVideoPosition(videoPositionRelativeToMediaCueIn, VideoPositionRoundingMode.RoundToHalfField) != 0)
                        {
                            InvalidVideoPositionRequested(this, CreateVideoEventArgs());
                        }
                    }

                    return true;
                }

                long mediaDuration = VideoDuration;

                Log2("SetVideoPosition_4:", string.Format("pos={0} / mediaPos={1} / cueIn={2} / cueOut={3} / duration={4}", videoPositionRelativeToMediaCueIn,
                    mediaPosition, m_mediaDescriptor.CueIn, m_mediaDescriptor.CueOut, mediaDuration));

                // Only targets from CueIn up to, but not including, CueOut are applied. With CueIn
                // 5 and CueOut 20 seconds, a request of 16 seconds (21 absolute) is ignored, and
                // any pending state stays as it was.
                if (mediaPosition >= m_mediaDescriptor.CueIn && mediaPosition < m_mediaDescriptor.CueOut)
                {
                    long oldPosition = m_videoElement.Position;

                    // Write pending playFile state
                    if (m_bPendingPause == true)
                    {
                        Log2("SetVideoPosition_5",":PendingPause");
                        m_bPendingPause = false;

                        Pause();
                    }

                    long actualPos = mediaPosition;
                    // The element's positioning correction is added only for non-zero targets, so
                    // seeks to the very start stay exact.
                    if (actualPos != 0 && videoPositionRelativeToMediaCueIn != 0)
                    {
                        long actualCorr = m_videoElement.CorrectionForPositioning;
                        actualPos += actualCorr;
                    }

                    Log2("SetVideoPosition_10:", "m_videoElement.Position="+m_videoElement.Position.ToString());
                    Log2("SetVideoPosition_10:", "m_videoElement.SetPosition " + actualPos.ToString());
                    m_videoElement.SetPosition(actualPos, positioningMode);

                    // Remove pending position commands, because we can assume that playFile is in valid state anymore
                    if (m_pendingVideoPosition >= 0)
                    {
                        m_pendingVideoPosition = -1;

                        // Forward event
                        if (PendingVideoPositionReached != null)
                        {
                            PendingVideoPositionReached(this, CreateVideoEventArgs());
                        }
                    }

                    // Forward event
                    if (oldPosition != actualPos && VideoPositionChanged != null)
                    {
                        VideoPositionChanged(this, CreateVideoEventArgs());
                    }
                    if (oldPosition != actualPos && BufferingProgressChanged != null)
                    {
                        // An exotic way to get information about current video element position
                        BufferingProgressChanged(this, CreateVideoEventArgs());
                    }

                    return true;
                }
            }

            return true;
        }

        protected bool SupportsAdvancedProgressiveDownload()
        {
            // Platforms with this capability can seek anywhere during a download; it also changes
            // how Play, ForcePlay and Deactivate treat pending pauses.
            return m_platformVideoCapabilities.SupportsAdvancedProgressiveDownload;
        }

        #endregion

        #region Progressive download handling
        protected bool IsStreaming()
        {
            // The flag set in InitPrivate counts only once a source with a non-empty first path is
            // attached, so before SetSource and after a disconnect this returns false.
            if (m_videoElement == null)
            {
                return false;
            }

            if (m_videoElement.Source == null || m_videoElement.Source.IsMedialess)
            {
                return false;
            }

            if (string.IsNullOrEmpty(m_videoElement.Source.GetPath(0)))
            {
                return false;
            }

            return m_bStreaming;
        }
        #endregion

        #region TimelineObjectBase overrides

        public override bool RequiresInitialActivation
        {
            get
            {
                // Lets the timeline know an Activate call is still due after Init.
                return m_requiresInitialActivation;
            }
        }

        public override long TimelinePosition
        {
            get
            {
                // The object's timeline start plus the position relative to CueIn.
                long pos = VideoPosition;
                return Start + pos;
            }
        }

        public override void Activate()
        {
            // Only the parameterized Activate and Deactivate overloads are supported; these
            // parameterless base versions always throw.
            throw new NotImplementedException("GenericCorePlayer.Activate() should never be called");
        }

        public override void Deactivate()
        {
            throw new NotImplementedException("GenericCorePlayer.Deactivate() should never be called");
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Update method
        /// </summary>
        public void Update(ICorePlayerInternal corePlayerInternal)
        {
            /// Avoid re-entrant code
            lock (this)
            {
                // Skips the whole tick while the source is loading or preloading, or before a
                // descriptor and element are bound.
                if (m_bLoading == true)
                {
                    return;
                }

                if (m_bPreloading == true)
                {
                    return;
                }

                if (m_mediaDescriptor == null)
                {
                    return;
                }

                if (m_videoElement == null)
                {
                    return;
                }

                // Captured before any pause below; the pending-command branch later sets it to
                // Paused when it applies a pending pause.
                TransportState lastState = TransportState;

                // Cue-out is checked only while playing or after the element reported end of
                // stream.
                if (lastState == TransportState.Playing || m_bEndOfStreamReached)
                {
                    long vp = VideoPosition;

                    bool playToVideoPositionReached = false;
                    if (CheckPlayToVideoPositionReached != null)
                    {
                        playToVideoPositionReached = CheckPlayToVideoPositionReached(this, vp);
                    }

                    if (!playToVideoPositionReached)
                    {
                        // The limit is CueOut minus the platform's offset, compared with the
                        // position relative to CueIn. With CueOut at 20 seconds and an offset of
                        // 0.1 seconds, fixed-duration media stops at 19.9 seconds;
                        // variable-duration media stops only at end of stream.
                        long duration = m_mediaDescriptor.CueOut - m_platformVideoCapabilities.CueOutReachedOffset;
                        if ((m_videoElement.HasVariableDuration == false && vp >= duration) || (m_bEndOfStreamReached))
                        {
                            Log2("Update:",
                                string.Format(">>>>>>>>>>>>> COR before Pause() position={0} cueOutForPlaying={1}", vp, duration));
                            Pause();
                            // Records Playing as the last play/pause state even though the element
                            // has just been paused.
                            corePlayerInternal.SetLastPlayPauseState(TransportState.Playing);
                            Log2("Update:",
                                string.Format(">>>>>>>>>>>>> COR after Pause() position={0} cueOutForPlaying={1}", vp, duration));
                            
                            // Consumed here so a single end-of-stream event leads to only one
                            // pause and notification.
                            m_bEndOfStreamReached = false;

                            if (SectionCueOutReached != null)
                            {
                                Log2("Update:",
                                    string.Format(">>>>>>>>>>>>> COR before notifying SectionCueOutReached position={0} cueOutForPlaying={1}", vp, duration));
                                SectionCueOutReached(this, CreateVideoEventArgs());
                                Log2("Update:",
                                    string.Format(">>>>>>>>>>>>> COR after notifying SectionCueOutReached position={0} cueOutForPlaying={1}", vp, duration));
                                // A SectionCueOutReached handler may deactivate or dispose this
                                // object; the tick stops rather than touch released state.
                                if (IsActive == false)
                                {
                                    return;
                                }

                                if (m_disposed == true || m_videoElement == null)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }

                long vpPositionChanged = VideoPosition;

                TransportState newState = m_videoElement.TransportState;
                double bufferingProgress = m_videoElement.BufferingProgress;
                // Stall detection for non-streamed media: Buffering with zero progress on 51
                // consecutive ticks triggers a nudge. The player resumes if it was last playing;
                // otherwise it pauses and re-seeks to the current position. Any other tick resets
                // the counter.
                if (IsStreaming() == false && newState == TransportState.Buffering && bufferingProgress == 0.0)
                {
                    m_blockedStateCounter++;
                    if (m_blockedStateCounter > 50)
                    {
                        Log2("TimerCallback2", "DeBlocking: m_bLoading=" + m_bLoading.ToString());
                        if (corePlayerInternal != null && corePlayerInternal.LastPlayPauseState == TransportState.Playing)
                        {
                            Play();
                        }
                        else
                        {
                            Pause();
                            SetVideoPosition(vpPositionChanged, PositioningMode.EveryFrame, VideoPositionRoundingMode.RoundToHalfField);
                        }

                        m_blockedStateCounter = 0;
                    }
                }
                else
                {
                    m_blockedStateCounter = 0;
                }

                // A kind of hack for indicating whether a MediaElement is connected to a source
                if (newState == TransportState.Buffering && m_bBufferedOnce == false)
                {
                    m_bBufferedOnce = true;
                }

                // Runs only when the tick started in Paused or Playing.
                if (lastState == TransportState.Paused || lastState == TransportState.Playing)
                {
                    // If video position is valid set also valid ?playstate?
                    if (HasPendingVideoPosition == false)
                    {
                        TransportState lastPlayPauseStateX = lastState;
                        if (lastState == TransportState.Playing && m_bPendingPause == true)
                        {
                            lastPlayPauseStateX = TransportState.Paused;
                        }
                        m_lastPlayPauseState = lastPlayPauseStateX;
                        if (corePlayerInternal != null)
                        {
                            corePlayerInternal.SetLastPlayPauseState(lastPlayPauseStateX);
                        }
                    }

                    // We should clear currentVideoPosition whenever media is ready
                    if (m_bBufferedOnce == true)
                    {
                        m_bUseCurrentVideoPosition = false;
                        m_bBufferedOnce = false;
                    }
                }

                // Raised only when the position differs from the previous tick.
                if (vpPositionChanged != m_oldVideoPosition && VideoPositionChanged != null && m_bLoading == false)
                {
                    VideoPositionChanged(this, CreateVideoEventArgs());
                }
                m_oldVideoPosition = vpPositionChanged;

                // Resolve pending positioning commands
                if (m_bLoading == false && m_pendingVideoPosition >= 0 && IsMediaStateReady() == true)
                {
                    TransportState videoState = m_videoElement.TransportState;

                    bool pauseState = m_bPendingPause;

                    Log2("TimerCallback_2",
                                        string.Format(":state={0} m_bPendingPause={1}", videoState, pauseState));

                    // Streamed media also needs m_bUseCurrentVideoPosition cleared, which happens
                    // after a buffering cycle is followed by Paused or Playing.
                    bool bCanSetVideoPosition = CanSetVideoPosition(m_pendingVideoPosition) &&
                        ((IsStreaming() == false) || (m_bUseCurrentVideoPosition == false));

                    if (m_bPendingPause == true)
                    {
                        // When the position can be applied and a play is queued, the queued pause
                        // is dropped instead of pausing and then restarting.
                        if (bCanSetVideoPosition == true && m_bPendingPlay == true)
                        {
                            // Ignore pendingPause
                            Log2("TimerCallback_3", ":Ignoring PendingPause, because of upcoming pendingPlay");
                            m_bPendingPause = false;
                        }
                        else
                        {
                            Log2("TimerCallback_3", ":PendingPause");
                            m_bPendingPause = false;
                            Pause();

                            lastState = TransportState.Paused;
                        }
                    }

                    if (bCanSetVideoPosition == true)
                    {
                        Log2("TimerCallback_4", ":PendingVideoPos");
                        bool pendingPlay = m_bPendingPlay;
                        // Seeks only for a positive pending position or when the tick started
                        // paused; a pending 0 on a playing element is just cleared.
                        // SetVideoPosition itself also clears the pending position and raises
                        // PendingVideoPositionReached when it seeks.
                        if (m_pendingVideoPosition > 0 || lastState == TransportState.Paused)
                        {
                            SetVideoPosition(m_pendingVideoPosition, PositioningMode.EveryFrame, VideoPositionRoundingMode.RoundToSecond);
                        }

                        if (lastState == TransportState.Playing)
                        {
                            m_alignedFieldPosition = -1;
                        }

                        m_pendingVideoPosition = -1;

                        if (pendingPlay == true)
                        {
                            Log2("TimerCallback_4b", ":before m_videoElement.Play()");

                            m_alignedFieldPosition = -1;
                            m_videoElement.Play();
                        }
                        m_bPendingPlay = false;

                        if (PendingVideoPositionReached != null)
                        {
                            PendingVideoPositionReached(this, CreateVideoEventArgs());
                        }
                    }
                }

                // Refreshes the duration of variable-length media on every tick.
                UpdateMediaDurationAndNotify();

                // Re-checks buffering progress with the same throttle the element event uses, so
                // progress updates continue even without element events.
                OnBufferingProgressChanged(null, null);
            }
        }

        /// <summary>
        /// Acts only on variable-duration media with a positive duration. It stores the duration
        /// minus the platform truncation, floored at MIN_DURATION, in the descriptor, and when that
        /// changes and VideoDurationChanged has listeners, shifts CueOut by the same amount before
        /// raising it.
        /// </summary>
        protected void UpdateMediaDurationAndNotify()
        {
            long currentMediaDuration = VideoDuration;
            if (m_mediaDescriptor != null)
            {
                if (currentMediaDuration > 0)
                {
                    if (m_videoElement == null || m_videoElement.HasVariableDuration == false)
                    {
                        return;
                    }

                    long mediaDuration = m_mediaDescriptor.MediaDuration;

                    long newCurrentMediaDuration = currentMediaDuration - m_platformVideoCapabilities.VideoTruncation;
                    if (newCurrentMediaDuration < MIN_DURATION)
                    {
                        newCurrentMediaDuration = MIN_DURATION;
                    }

                    m_mediaDescriptor.MediaDuration = newCurrentMediaDuration;

                    if (m_mediaDescriptor.MediaDuration != mediaDuration)
                    {
                        if (VideoDurationChanged != null)
                        {
                            // The event arguments capture the old and new durations before CueOut
                            // is moved.
                            VideoDurationChangedEventArgs e = new VideoDurationChangedEventArgs { VideoNodeId = Id, OldDuration = mediaDuration, NewDuration = m_mediaDescriptor.MediaDuration };

                            // Compute amount of time added
                            long ds = m_mediaDescriptor.MediaDuration - mediaDuration;

                            // Update cut out
                            m_mediaDescriptor.CueOut = m_mediaDescriptor.CueOut + ds;

                            VideoDurationChanged(this, e);

                            // A handler can return a truncation; CueOut is then set to the new
                            // media duration minus it, floored at MIN_DURATION. For example, a
                            // duration of 40 seconds with 1 second of truncation gives a CueOut of
                            // 39 seconds.
                            long videoTruncation = e.VideoTruncation;
                            if (videoTruncation > 0)
                            {
                                long newDuration = m_mediaDescriptor.MediaDuration - videoTruncation;
                                if (newDuration < MIN_DURATION)
                                {
                                    newDuration = MIN_DURATION;
                                }
                                m_mediaDescriptor.CueOut = newDuration;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event handler
        /// </summary>
        public void OnMediaReady(object sender, VideoEventArgs e)
        {
            // Marks the media as ready but not yet opened (raising TransportStateChanged),
            // forwards MediaReady, and if a play is queued calls Play, which may take the one-time
            // initial-play path.
            Log2("OnMediaReady", "");
            IsMediaReadyButNotOpenedYet = true;

            if (MediaReady != null)
            {
                MediaReady(this, CreateVideoEventArgs());
            }

            if (m_bPendingPlay == true)
            {
                Log2("OnMediaReady", "m_bPendingPlay=true, after notifying, before INITIAL PLAY");
                Play();
            }
        }

        /// <summary>
        /// Event handler
        /// </summary>
        public void OnMediaOpened(object sender, VideoEventArgs e)
        {
            Log2("OnMediaOpened", "");

            // Loading ends under the same lock that Update uses, so the next tick starts resolving
            // pending commands.
            lock (this)
            {
                m_bLoading = false;
                IsMediaReadyButNotOpenedYet = false;
                m_bVideoFileExists = true;
            }

            UpdateMediaDurationAndNotify();

            if (MediaOpened != null)
            {
                MediaOpened(this, CreateVideoEventArgs());
            }

            // A background preload shouldn't start playback, so it is paused here and the preload
            // flag is cleared for every open.
            if (m_bPreloading == true)
            {
                m_videoElement.Pause();
            }

            m_bPreloading = false;
        }

        /// <summary>
        /// Disconnects, then reactivates at position 0 paused and raises TimelineChanged;
        /// exceptions from either step are swallowed so the second step still runs.
        /// </summary>
        private void TryReopen()
        {
            try
            {
                Log2("OnMediaFailed.RecoveryAction", "before timed Deactivate");
                Deactivate(true, false);
                Log2("OnMediaFailed.RecoveryAction", "after timed Deactivate");
            }
            catch (Exception)
            {
            }

            try
            {
                Log2("OnMediaFailed.RecoveryAction", "before timed Activate");
                Activate(0, false, VideoPositionRoundingMode.RoundToHalfField);
                Log2("OnMediaFailed.RecoveryAction", "after timed Activate");

                if (TimelineChanged != null)
                {
                    TimelineChanged(this, CreateVideoEventArgs());
                }
            }
            catch (Exception)
            {
            }
        }

        public void OnMediaFailed(object sender, VideoExceptionEventArgs e)
        {
            // The failure category comes only from a MediaFailedException; other exception types,
            // or no exception, fall through to the retry or give-up branches.
            MediaFailedException mediaFailedExc = null;
            if (e.ErrorException != null)
            {
                mediaFailedExc = e.ErrorException as MediaFailedException;
                Log2("OnMediaFailed", e.ErrorException.ToString());
            }
            else
            {
                Log2("OnMediaFailed", e.ToString());
            }

            // The element can ask for its source to be dropped, which also makes IsSourceSet false
            // for a later Activate.
            if (e.ShouldResetSource)
            {
                m_videoElement.Source = null;
            }

            // plug-in explicitly says we've an unsupported format, let's give up early
            if (mediaFailedExc != null && (mediaFailedExc.ErrorType == MediaFailedErrorType.UnsupportedFormat || mediaFailedExc.ErrorType == MediaFailedErrorType.AlreadyInUse || mediaFailedExc.ErrorType == MediaFailedErrorType.InsufficientJitDownload))
            {
                if (MediaFailed != null)
                {
                    MediaFailed(this, e);
                }
            }
            else if (mediaFailedExc != null && mediaFailedExc.ErrorType == MediaFailedErrorType.SourceNotFound)
            {
                if (MediaFailed != null)
                {
                    MediaFailed(this, e);
                }
            }
            else if (m_bVideoFileExists == true && e.ShouldRetry == true)
            {
                bool bPlay = m_lastPlayPauseState == TransportState.Playing;
                long position = m_currentVideoPosition;
                Log2("OnMediaFailed", "will retry in 1000ms");
                ExtendedDispatcher.Dispatcher.TimedInvoke(1000, delegate {
                    try
                    {
                        Log2("OnMediaFailed", "before timed Deactivate");
                        Deactivate(true, /*disconnect*/    false /*bool bSeekToEnd*/);
                        Log2("OnMediaFailed", "after timed Deactivate");
                    }
                    catch (Exception)
                    {
                    }
                });

                ExtendedDispatcher.Dispatcher.TimedInvoke(2000, delegate {
                    try
                    {
                        Log2("OnMediaFailed", "before timed Activate");
                        Activate(position, bPlay, VideoPositionRoundingMode.RoundToHalfField);
                        Log2("OnMediaFailed", "after timed Activate");

                        if (TimelineChanged != null)
                        {
                            TimelineChanged(this, CreateVideoEventArgs());
                        }
                    }
                    catch (Exception)
                    {
                    }
                });

                // Listeners are told at once that the timeline changed and again after the delayed
                // reactivation.
                if (TimelineChanged != null)
                {
                    TimelineChanged(this, CreateVideoEventArgs());
                }
            }
            else
            {
                Log2("OnMediaFailed", "the video file doesn't seem to exist");

                if (MediaFailed != null)
                {
                    MediaFailed(this, e);
                }

                // After a final failure, the pending position is discarded so VideoPosition falls
                // back to the element and listeners see the changed state.
                m_pendingVideoPosition = -1;

                if (TransportStateChanged != null)
                {
                    TransportStateChanged(this, CreateVideoEventArgs());
                }
            }
        }

        /// <summary>
        /// Handle nagging buffering progress updates.
        /// </summary>
        public void OnBufferingProgressChanged(object sender, VideoEventArgs e)
        {
            // Also called by Update with null arguments. It ignores missing, medialess or
            // empty-path sources and forwards only at 0, at 1, on a drop, or on a rise of at least
            // 0.02; from 0.30, a reading of 0.31 is suppressed and 0.32 is forwarded.
            if (m_videoElement.Source == null || m_videoElement.Source.IsMedialess)
            {
                return;
            }

            if (string.IsNullOrEmpty(m_videoElement.Source.GetPath(0)))
            {
                return;
            }

            double bufferingProgress = m_videoElement.BufferingProgress;
            if (bufferingProgress == 0.0 || bufferingProgress == 1.0 || (bufferingProgress - m_oldBufferingProgress) >= 0.02 || bufferingProgress < m_oldBufferingProgress)
            {
                if (BufferingProgressChanged != null)
                {
                    BufferingProgressChanged(this, CreateVideoEventArgs());
                }
                m_oldBufferingProgress = bufferingProgress;
            }
        }

        /// <summary>
        /// Event handler
        /// </summary>
        public void OnDownloadProgressChanged(object sender, VideoEventArgs e)
        {
            // Same filtering as buffering progress but with a 0.005 step.
            if (m_videoElement.Source == null || m_videoElement.Source.IsMedialess)
            {
                return;
            }

            if (string.IsNullOrEmpty(m_videoElement.Source.GetPath(0)))
            {
                return;
            }

            double downloadProgress = m_videoElement.DownloadProgress;   // range [0-1]
            double downloadProgressOffset = m_videoElement.DownloadProgressOffset;   // range [0-1]

            // The remote flag is refreshed on every call, even when the progress change itself is
            // filtered out.
            m_progressiveDownloadManager.IsAnySourceRemote = m_videoElement.Source.IsAnyRemote;

            if (downloadProgress == 0.0 || downloadProgress == 1.0 || (downloadProgress - m_oldDownloadProgress) >= 0.005 || downloadProgress < m_oldDownloadProgress)
            {
                // The download tracker receives the element's offset and progress only for
                // readings that pass the filter.
                m_progressiveDownloadManager.OnDownloadProgressChanged(downloadProgressOffset, downloadProgress);

                if (DownloadProgressChanged != null)
                {
                    DownloadProgressChanged(this, CreateVideoEventArgs());
                }
                m_oldDownloadProgress = downloadProgress;
            }
        }

        public void OnTransportStateChanged(object sender, VideoEventArgs e)
        {
            // Logs only real state changes but forwards every notification.
            if (m_videoElement.TransportState != m_lastState)
            {
                Log2("OnCurrentStateChanged", "");
                m_lastState = m_videoElement.TransportState;
            }

            if (TransportStateChanged != null)
            {
                TransportStateChanged(this, CreateVideoEventArgs());
            }
        }

        private void VideoElement_VideoPositionChanged(object sender, VideoEventArgs e)
        {
            if (VideoPositionChanged != null)
            {
                VideoPositionChanged(this, CreateVideoEventArgs());
            }
        }

        private void VideoElement_EndOfStreamReached(object sender, VideoEventArgs videoEventArgs)
        {
            Log2("OnEndOfStreamReached", "");
            // Only records the flag; the next Update pauses the element and raises
            // SectionCueOutReached.
            m_bEndOfStreamReached = true;
        }

        private void OnVideoElementFullscreenChanged(object sender, bool isFullscreen)
        {
            // Fullscreen changes of a shared element are ignored while this object is inactive.
            if (IsActive == true && VideoElementFullscreenChanged != null)
            {
                VideoElementFullscreenChanged(this, isFullscreen);
            }
        }

        #endregion

        #region ICorePlayer Members

        public void StepFrames(int nFrames, PositioningMode positioningMode)
        {
            // The element steps in fields, two per frame, so one frame is two fields; without
            // native stepping only the position is logged.
            if (m_videoElement.SupportsNativeStepping)
            {
                m_videoElement.StepFields(2 * nFrames, positioningMode);
            }
            Log2("StepFrames ", "m_videoElement.Position=" + m_videoElement.Position.ToString());
        }

        #endregion
    }
}
