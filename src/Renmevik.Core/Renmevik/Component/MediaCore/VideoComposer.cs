/*
 * Puts a drawing document on top of an ICorePlayer and passes almost every transport, range,
 * capability, audio and settings member straight through to that player. The player's events are
 * raised again from this object. The object also registers itself as the player's fill-buffer
 * callback, so FillBuffer draws the current document for each frame. SetDrawingDocument tears down
 * and rebuilds the per-document state: the drawing object maps, the timeline objects, the engine
 * and the repaint timer. It does this under one lock, which FillBuffer and the repaint tick also
 * take. When the player has no timed render loop, an extra animation-detection device redraws the
 * document off screen every 40 ms during playback and asks for a repaint when that device reports
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Renmevik.Component.Media;
using Renmevik.Common;

using Model = Renmevik.Model;

namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// Reference counted: disposing it also disposes the ICorePlayer passed to the constructor, so
    /// the composer owns that player from construction on.
    /// </summary>
    public class VideoComposer :
        RefCountedDisposableObject,
        IVideoComposer,
        IFillBufferCallback
    {
        /////////////////////////////////////////////////////////////////////////
        // Constructor and destructor
        /////////////////////////////////////////////////////////////////////////

        #region Constructor and destructor

        public VideoComposer(ICorePlayer corePlayer)
        {
            // Created before the fill-buffer callback is registered below, because FillBuffer
            // locks this object on every call.
            m_lockObject = new object();

            m_corePlayer = corePlayer;

            // Whether this device is null is the switch for the off-screen animation pass. When it
            // is set, SetDrawingDocument also builds a second object map and starts the repaint
            // timer, and FillBuffer draws into the device on each frame.
            if (!m_corePlayer.HasTimedRenderLoop)
                m_animationDetectionDrawingDevice = new AnimationDetectionDrawingDevice();

            // -1 means no virtual position. Any value of zero or more replaces the player's time
            // in FillBuffer and in the reported composer positions.
            m_virtualComposerPosition = -1;

            // From here on the player calls FillBuffer to get each frame drawn.
            m_corePlayer.SetFillBufferCallback(this);

            // Hooks the On* and corePlayer_* handlers, which raise the player's events again from
            // this composer.
            RegisterEvents(m_corePlayer);
        }

        /// <summary>
        /// Teardown runs in reverse order of setup. Events are unhooked first, so nothing is
        /// forwarded during disposal. SetDrawingDocument(null) then stops the engine, cancels the
        /// timer and disposes the maps while the player still exists. Only after that is the
        /// callback cleared and the player disposed.
        /// </summary>
        protected override void DisposeDerived()
        {
            UnregisterEvents(m_corePlayer);

            SetDrawingDocument(null);

            m_corePlayer.SetFillBufferCallback(null);

            // The composer disposes the player it was given, so callers must not dispose that
            // player themselves.
            m_corePlayer.Dispose();
            m_corePlayer = null;

            m_lockObject = null;
        }
        #endregion

        /////////////////////////////////////////////////////////////////////////
        // IVideoComposer implementation
        /////////////////////////////////////////////////////////////////////////

        #region IVideoComposer implementation
        public void SetDrawingDocument(Model.Drawing.IDocument drawingDocument)
        {
            lock (m_lockObject) // avoid Dictionary synchronization issues
            {
                // Teardown of the previous document runs before anything is replaced. The timer is
                // cancelled, the engine is stopped and reset, and each map's visual objects are
                // removed from their device and disposed. StopEngine2 is called last. Passing the
                // same document again still goes through this full teardown and rebuild. Passing
                // null only tears down.
                if (m_drawingDocument != null)
                {
                    if (m_animationDetectionDrawingDevice != null && m_repaintTimer != null)
                    {
                        m_repaintTimer.Cancel();
                        m_repaintTimer = null;
                    }

                    m_corePlayer.StopEngine();
                    m_corePlayer.Reset();

                    DisposeDrawingObjectMap(m_drawingObjectMap, m_corePlayer.DrawingDevice);
                    m_drawingObjectMap = null;

                    if (m_animationDetectionDrawingDevice != null)
                    {
                        DisposeDrawingObjectMap(m_animationDetectionDrawingObjectMap, m_animationDetectionDrawingDevice);
                        m_animationDetectionDrawingObjectMap = null;
                    }

                    m_corePlayer.StopEngine2();
                }

                // After this, FillBuffer returns false without drawing while the document is null.
                m_drawingDocument = drawingDocument;

                if (m_drawingDocument != null)
                {
                    // Empty maps for the new document, keyed by string. The preload and drawing
                    // visitors in FillBuffer fill them as frames are drawn.
                    m_drawingObjectMap = new Dictionary<String, DrawingObject>();

                    if (m_animationDetectionDrawingDevice != null)
                    {
                        m_animationDetectionDrawingObjectMap = new Dictionary<String, DrawingObject>();
                    }

                    // The player builds its timeline objects from the document before the engine
                    // starts, so FillBuffer finds TimelineObjects ready.
                    m_corePlayer.CreateTimelineObjects(m_drawingDocument);

                    m_corePlayer.StartEngine();

                    if (m_animationDetectionDrawingDevice != null)
                    {
                        int intervalInMsec = 40; // ~25 frames per second
                        // At this interval the tick gives 25 runs per second (1000 / 40). The tick
                        // returns early unless the transport state is Play.
                        m_repaintTimer = new IntervalDispatcherTimer((long)intervalInMsec, m_repaintTimer_Tick);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the document last set by SetDrawingDocument, which is null if none is set.
        /// </summary>
        public void UpdateTimeline(Boolean isShiftingTimelineObjects)
        {
            m_corePlayer.UpdateTimelineObjects(m_drawingDocument, isShiftingTimelineObjects);
        }

        public void UpdateTimelineObjectFlags()
        {
            // Same as UpdateTimeline: the current document, possibly null, is handed to the player
            // unchanged.
            m_corePlayer.UpdateTimelineObjectFlags(m_drawingDocument);
        }

        public void RepaintVideo()
        {
            m_corePlayer.RepaintVideo();
        }

        public void PreloadMedia(MediaDescriptor mediaDescriptor)
        {
            m_corePlayer.PreloadMedia(mediaDescriptor);
        }

        public FrameRate FrameRate
        {
            get
            {
                return m_corePlayer.FrameRate;
            }
            set
            {
                m_corePlayer.FrameRate = value;
            }
        }

        public IProgressiveDownloadManager GetProgressiveDownloadManager(String id)
        {
            return m_corePlayer.GetProgressiveDownloadManager(id);
        }

        #endregion IVideoComposer implementation

        /////////////////////////////////////////////////////////////////////////
        // IDocumentLocking implementation
        /////////////////////////////////////////////////////////////////////////

        #region IDocumentLocking implementation

        public event SectionBoundaryCrossedHandler SectionBoundaryCrossed;

        public event TimelineObjectChangedHandler TimelineObjectChanged;

        public void LockDocument(Model.Drawing.IObjectBase obj)
        {
            m_corePlayer.LockDocument(obj);
        }

        public void UnlockDocument(Model.Drawing.IObjectBase obj)
        {
            m_corePlayer.UnlockDocument(obj);
        }

        #endregion IDocumentLocking implementation

        /////////////////////////////////////////////////////////////////////////
        // IFillBufferCallback implementation
        /////////////////////////////////////////////////////////////////////////

        #region IFillBufferCallback implementation

        public Boolean FillBuffer(IDrawingDevice drawingDevice, Int64 time)
        {
            // Returns false without drawing in three cases: the player is gone, no document is
            // set, or there are no timeline objects. Otherwise it draws one frame at the given
            // time and returns true.
            lock (m_lockObject)
            {
                if (m_corePlayer == null)
                {
                    return false;
                }

                // A virtual position replaces the time the player asked for. For example, with a
                // virtual position of 5000, every frame is drawn at 5000 whatever time is passed
                // in.
                if (m_virtualComposerPosition >= 0)
                    time = m_virtualComposerPosition;

                if (m_drawingDocument == null)
                {
                    return false;
                }

                // The player serves both as the source of timeline objects and as the factory that
                // visitors use to create visual objects.
                IVisualObjectFactory visualObjectFactory = m_corePlayer;
                List<ITimelineObject> timelineObjects = m_corePlayer.TimelineObjects;

                if (timelineObjects == null)
                {
                    return false;
                }

                if (m_corePlayer.PlatformVideoCapabilities.SupportsPreloading && timelineObjects.Count > 1) // SD-2523: the preloading code may break if we have only one timeline object => do not preload in this case
                {
                    Boolean areAllTimelineObjectsNonOverlapped = true;

                    // Only neighbouring pairs in list order are compared. If A ends at 100 and B
                    // starts at 90, they overlap and no preload happens. An end of 100 and a start
                    // of 100 count as not overlapping.
                    for (int i = 0; i < timelineObjects.Count - 1; i++)
                    {
                        ITimelineObject nextTimelineObject = timelineObjects[i];
                        ITimelineObject latestTimelineObject = timelineObjects[i + 1];

                        if (nextTimelineObject.End > latestTimelineObject.Start) // overlap
                        {
                            areAllTimelineObjectsNonOverlapped = false;
                            break;
                        }
                    }
                    if (areAllTimelineObjectsNonOverlapped)
                    {

                        // The preload visitor shares the main object map and the frame time with
                        // the normal drawing pass that follows, and it draws to the same device.
                        PreloadVisitor preloadVisitor = new PreloadVisitor(
                            drawingDevice,
                            visualObjectFactory,
                            timelineObjects,
                            m_drawingObjectMap,
                            time);

                        m_drawingDocument.Accept(preloadVisitor);
                    }
                }

                if (m_animationDetectionDrawingDevice != null)
                {
                    // The off-screen pass draws the same document at the same time into the
                    // animation-detection device, using that device's own map. That device is
                    // passed both as the drawing device and as the visual object factory, and all
                    // four flags are off.
                    DrawingVisitor drawingVisitor = new DrawingVisitor(
                        m_animationDetectionDrawingDevice,
                        m_animationDetectionDrawingDevice,
                        timelineObjects,
                        m_animationDetectionDrawingObjectMap,
                        time,
                        Int64.MinValue,
                        false,
                        false,
                        false,
                        false);

                    // EndDrawing runs even when BeginDrawing fails, so every begin is paired with
                    // an end.
                    if (m_animationDetectionDrawingDevice.BeginDrawing())
                    {
                        drawingVisitor.VisitDocument(m_drawingDocument);
                    }

                    m_animationDetectionDrawingDevice.EndDrawing();

                    Boolean animationHasChanges = m_animationDetectionDrawingDevice.HasChanges;
                }

                // Both flags feed the normal drawing visitor below. The dark-locate flag is set to
                // true on every frame.
                Boolean forceInitialAssetSelection = false;

                Boolean forceDarkLocateScreen = true;

                // m_ticks counts completed frames, so frames 0, 25, 50 and so on force the initial
                // asset selection. The very first frame is one of them.
                if (m_ticks % 25 == 0) // force an occasional update of the darkenning mask
                    forceInitialAssetSelection = true;

                // The selection-changed flag is read and cleared here, so one selection change
                // forces the asset selection for one frame only.
                if ((m_drawingDocument.TempFlags & Model.Drawing.TempNodeFlags.SelectionChanged) != Model.Drawing.TempNodeFlags.None)
                {
                    forceInitialAssetSelection = true;

                    // clear selection changed flag
                    m_drawingDocument.TempFlags &= ~Model.Drawing.TempNodeFlags.SelectionChanged;
                }

                // The main pass draws to the device the player supplied, with the main map and the
                // frame time. It also passes the forcing flags set above and whether the platform
                // supports a preview image.
                DrawingVisitor normalDrawingVisitor = new DrawingVisitor(
                    drawingDevice,
                    visualObjectFactory,
                    timelineObjects,
                    m_drawingObjectMap,
                    time,
                    Int64.MinValue,
                    true,
                    forceInitialAssetSelection,
                    forceDarkLocateScreen,
                    m_corePlayer.PlatformVideoCapabilities.SupportsPreviewImage);

                if (drawingDevice.BeginDrawing())
                {
                    normalDrawingVisitor.VisitDocument(m_drawingDocument);
                }

                // As in the off-screen pass, EndDrawing is always called after BeginDrawing.
                drawingDevice.EndDrawing();

                // The repaint tick redraws the off-screen device at this time, so both passes look
                // at the same frame.
                m_lastRenderTime = time;

                m_ticks++;

                // VideoPosition follows the virtual position when one is set. For example, with a
                // 60 s duration the threshold is 50 s. At 55 s the event is raised on every frame
                // until the position falls back to 50 s or below.
                if (m_corePlayer.PlatformVideoCapabilities.SupportsPreloading)
                {
                    Int64 currentTime = this.VideoPosition;
                    // TimeConversion turns 10 seconds into the same reference-time units that the
                    // durations use.
                    Int64 latestTime = this.VideoDuration - TimeConversion.SecondsToReferenceTime(10.0);
                    if (currentTime > latestTime)
                    {
                        // The player will preload the next document, if available.
                        RaiseEvent(PreloadNextDocumentSuggested, this, null);
                    }
                }

                return true;
            }
        }
        #endregion IFillBufferCallback implementation

        /////////////////////////////////////////////////////////////////////////
        // IVideoPlayerTransportBasic implementation
        /////////////////////////////////////////////////////////////////////////

        #region IVideoPlayerTransportBasic implementation

        public TransportState TransportState
        {
            get
            {
                return m_corePlayer.TransportState;
            }
        }

        public TransportState LastPlayPauseState
        {
            get
            {
                return m_corePlayer.LastPlayPauseState;
            }
        }

        public PreviewSource PreviewSource
        {
            get
            {
                return m_corePlayer.PreviewSource;
            }
        }

        public Int64 VideoPosition
        {
            get
            {
                // Goes through ComposerPosition, so a virtual position set with
                // SetVirtualComposerPosition is reported here too.
                return this.ComposerPosition;
            }
        }

        /// <summary>
        /// Frames are drawn at this position, and it is reported as the composer position, while
        /// it is zero or more; -1 gives the player's own position back.
        /// </summary>
        public void SetVirtualComposerPosition(Int64 composerPosition)
        {
            lock (m_lockObject)
            {
                m_virtualComposerPosition = composerPosition;
            }
            // Called after the lock is released, asking the player for a new frame, which
            // FillBuffer then draws at the new virtual position.
            m_corePlayer.RepaintVideo();
        }

        public Int64 ComposerPosition
        {
            get
            {
                // Reads the same field that FillBuffer uses, so the reported position matches the
                // time frames are drawn at.
                if (m_virtualComposerPosition >= 0)
                    return m_virtualComposerPosition;
                return m_corePlayer.ComposerPosition;
            }
        }

        public Int64 ComposerFieldPosition
        {
            get // Needed for a critical optimisation: synchronizers enter infinite loop because they use this value
            {
                // While virtual, the field position is the virtual position itself, not a value
                // from the player.
                if (m_virtualComposerPosition >= 0)
                    return m_virtualComposerPosition;
                return m_corePlayer.ComposerFieldPosition;
            }
        }

        public Int64 SmartVideoPosition
        {
            get
            {
                return m_corePlayer.SmartVideoPosition;
            }
        }

        public Int64 VideoDuration
        {
            get
            {
                // Same value as CompositionDuration. FillBuffer uses it for the
                // preload-next-document threshold.
                return this.CompositionDuration;
            }
        }

        public Int64 CompositionDuration
        {
            get
            {
                return m_corePlayer.CompositionDuration;
            }
        }

        public double PlaybackRate
        {
            get
            {
                return m_corePlayer.PlaybackRate;
            }
            set
            {
                m_corePlayer.PlaybackRate = value;
            }
        }

        public Boolean HasPendingVideoPosition
        {
            get
            {
                return m_corePlayer.HasPendingVideoPosition;
            }
        }

        public double BufferingProgress
        {
            get
            {
                return m_corePlayer.BufferingProgress;
            }
        }

        public double DownloadProgress
        {
            get
            {
                return m_corePlayer.DownloadProgress;
            }
        }

        public Boolean IsReady
        {
            get
            {
                return m_corePlayer.IsReady;
            }
        }

        public Boolean CanPlay
        {
            get
            {
                return m_corePlayer.CanPlay;
            }
        }

        public Boolean CanPause
        {
            get
            {
                return m_corePlayer.CanPause;
            }
        }

        public Boolean CanTogglePlayPause
        {
            get
            {
                return m_corePlayer.CanTogglePlayPause;
            }
        }

        public Boolean CanStop
        {
            get
            {
                return m_corePlayer.CanStop;
            }
        }

        public Boolean CanStepFrames(Int32 nFrames)
        {
            return m_corePlayer.CanStepFrames(nFrames);
        }

        public void Play()
        {
            m_corePlayer.Play();
        }

        public void PlayTo(Int64 composerPosition)
        {
            m_corePlayer.PlayTo(composerPosition);
        }

        public void Pause()
        {
            m_corePlayer.Pause();
        }

        public void TogglePlayPause()
        {
            m_corePlayer.TogglePlayPause();
        }

        public void Stop()
        {
            m_corePlayer.Stop();
        }

        public void Stop(Int64 stopPosition)
        {
            m_corePlayer.Stop(stopPosition);
        }

        public void StepFrames(Int32 nFrames, PositioningMode positioningMode)
        {
            m_corePlayer.StepFrames(nFrames, positioningMode);
        }

        public Boolean SetVideoPosition(Int64 videoPosition, SetPositionPlayMode newPlayMode, PositioningMode positioningMode, VideoPositionRoundingMode vprm)
        {
            return m_corePlayer.SetVideoPosition(videoPosition, newPlayMode, positioningMode, vprm);
        }

        public Int64 RoundVideoPosition(Int64 videoPosition, VideoPositionRoundingMode vprm)
        {
            return m_corePlayer.RoundVideoPosition(videoPosition, vprm);
        }

        public Int64 GetFieldIndex(Int64 videoPosition, VideoPositionRoundingMode vprm)
        {
            return m_corePlayer.GetFieldIndex(videoPosition, vprm);
        }

        #endregion IVideoPlayerTransportBasic implementation
        /////////////////////////////////////////////////////////////////////////
        // IVideoPlayRange implementation
        /////////////////////////////////////////////////////////////////////////

        #region IVideoPlayRange implementation

        public void SetPlayRange(long start, long end)
        {
            m_corePlayer.SetPlayRange(start, end);
        }

        public void GetPlayRange(ref long start, ref long end)
        {
            m_corePlayer.GetPlayRange(ref start, ref end);
        }

        public bool IsPlayRangeValid
        {
            get
            {
                return m_corePlayer.IsPlayRangeValid;
            }
        }

        public void ResetPlayRange()
        {
            m_corePlayer.ResetPlayRange();
        }

        public void SetSteppingRange(long start, long end)
        {
            m_corePlayer.SetSteppingRange(start, end);
        }

        public void GetSteppingRange(ref long start, ref long end)
        {
            m_corePlayer.GetSteppingRange(ref start, ref end);
        }

        public bool IsSteppingRangeValid
        {
            get
            {
                return m_corePlayer.IsSteppingRangeValid;
            }
        }

        public void ResetSteppingRange()
        {
            m_corePlayer.ResetSteppingRange();
        }

        public long SpecialPosition
        {
            get
            {
                return m_corePlayer.SpecialPosition;
            }
            set
            {
                m_corePlayer.SpecialPosition = value;
            }
        }

        #endregion IVideoPlayRange implementation

        /////////////////////////////////////////////////////////////////////////
        // IVideoPlayerSettings implementation
        /////////////////////////////////////////////////////////////////////////

        #region IVideoPlayerSettings implementation

        public PlayMode PlayMode
        {
            get
            {
                return m_corePlayer.PlayMode;
            }
            set
            {
                m_corePlayer.PlayMode = value;
            }
        }

        public void SetPlayerPoolSettings(PreviewSource previewSource)
        {
            m_corePlayer.SetPlayerPoolSettings(previewSource);
        }
        #endregion IVideoPlayerSettings implementation

        /////////////////////////////////////////////////////////////////////////
        // IVideoPlayerCapabilities implementation
        /////////////////////////////////////////////////////////////////////////

        #region IVideoPlayerCapabilities implementation

        public Boolean SupportsInPlacePlayback
        {
            get
            {
                return m_corePlayer.SupportsInPlacePlayback;
            }
        }

        public Boolean SupportsExactPositioning
        {
            get
            {
                return m_corePlayer.SupportsExactPositioning;
            }
        }

        public Boolean SupportsImmediatePositioning
        {
            get
            {
                return m_corePlayer.SupportsImmediatePositioning;
            }
        }

        public Int32 NativeSteppingVideoPositionDelayMS
        {
            get
            {
                return m_corePlayer.NativeSteppingVideoPositionDelayMS;
            }
        }

        public Int64 SectionExtension
        {
            get
            {
                return m_corePlayer.SectionExtension;
            }
        }

        public Int64 MinSectorIntervalForPlaying
        {
            get
            {
                return m_corePlayer.MinSectorIntervalForPlaying;
            }
        }

        public Int64 PlayToOffset
        {
            get
            {
                return m_corePlayer.PlayToOffset;
            }
        }

        public Boolean HasRealCompositionTimeline
        {
            get
            {
                return m_corePlayer.HasRealCompositionTimeline;
            }
        }

        public VideoRenderingTechnology VideoRenderingTechnology
        {
            get
            {
                return m_corePlayer.VideoRenderingTechnology;
            }
        }

        #endregion IVideoPlayerCapabilities implementation
        /////////////////////////////////////////////////////////////////////////
        // IAudioPlayback implementation
        /////////////////////////////////////////////////////////////////////////

        #region IAudioPlayback implementation

        public double Volume
        {
            get
            {
                return m_corePlayer.Volume;
            }
            set
            {
                m_corePlayer.Volume = value;
            }
        }

        public Boolean IsMute
        {
            get
            {
                return m_corePlayer.IsMute;
            }
            set
            {
                m_corePlayer.IsMute = value;
            }
        }

        public void ToggleVolumeOnOff()
        {
            m_corePlayer.ToggleVolumeOnOff();
        }

        #endregion IAudioPlayback implementation

        /////////////////////////////////////////////////////////////////////////
        // IVideoPlayerEvents implementation
        /////////////////////////////////////////////////////////////////////////

        #region IVideoPlayerEvents implementation

        public Boolean IsVideoElementFullscreen
        {
            get
            {
                return m_corePlayer.IsVideoElementFullscreen;
            }
        }

        public event VideoElementFullscreenChangedHandler VideoElementFullscreenChanged;

        public event VideoEventHandler SectionCountChanged;

        public event VideoEventHandler SectionDurationChanged;

        public event VideoEventHandler CurrentSectionChanged;

        public event VideoEventHandler CurrentSectorChanged;

        public event VideoEventHandler VolumeChanged;

        /// <summary>
        /// Raised by FillBuffer itself near the end of the composition, not forwarded from the
        /// player.
        /// </summary>
        public event VideoEventHandler PreloadNextDocumentSuggested;

        #endregion IVideoPlayerEvents implementation

        /////////////////////////////////////////////////////////////////////////
        // IVideoControlEvents implementation
        /////////////////////////////////////////////////////////////////////////

        #region IVideoControlEvents implementation

        public event VideoEventHandler TimelineChanged;

        public event VideoEventHandler VideoPositionChanged;

        public event VideoEventHandler VideoDurationChanged;

        public event VideoEventHandler InvalidVideoPositionRequested;

        public event VideoEventHandler PendingVideoPositionReached;

        public event VideoEventHandler PlayToVideoPositionReached;

        public event VideoEventHandler SectionCueOutReached;

        #endregion IVideoControlEvents implementation

        /////////////////////////////////////////////////////////////////////////
        // IVideoElementEvents implementation
        /////////////////////////////////////////////////////////////////////////

        #region IVideoElementEvents implementation

        public event VideoEventHandler MediaReady;

        public event VideoEventHandler MediaOpened;

        public event VideoExceptionEventHandler MediaFailed;

        public event VideoEventHandler TransportStateChanged;

        public event VideoEventHandler BufferingProgressChanged;

        public event VideoEventHandler DownloadProgressChanged;

        #endregion IVideoElementEvents implementation

        /////////////////////////////////////////////////////////////////////////
        // All other methods
        /////////////////////////////////////////////////////////////////////////

        #region All other methods

        private void RegisterEvents(ICorePlayer corePlayer)
        {
            // Each player event is routed to a handler that raises the matching event of this
            // composer, keeping the player's sender and arguments.
            corePlayer.MediaReady += new VideoEventHandler(OnMediaReady);
            corePlayer.MediaOpened += new VideoEventHandler(OnMediaOpened);
            corePlayer.MediaFailed += new VideoExceptionEventHandler(OnMediaFailed);
            corePlayer.TimelineChanged += new VideoEventHandler(OnTimelineChanged);
            corePlayer.TransportStateChanged += new VideoEventHandler(OnTransportStateChanged);
            corePlayer.VideoPositionChanged += new VideoEventHandler(OnVideoPositionChanged);
            corePlayer.VideoDurationChanged += new VideoEventHandler(OnVideoDurationChanged);
            corePlayer.BufferingProgressChanged += new VideoEventHandler(OnBufferingProgressChanged);
            corePlayer.DownloadProgressChanged += new VideoEventHandler(OnDownloadProgressChanged);
            corePlayer.InvalidVideoPositionRequested += new VideoEventHandler(OnInvalidVideoPositionRequested);
            corePlayer.PendingVideoPositionReached += new VideoEventHandler(OnPendingVideoPositionReached);
            corePlayer.PlayToVideoPositionReached += new VideoEventHandler(OnPlayToVideoPositionReached);
            corePlayer.SectionCueOutReached += new VideoEventHandler(OnSectionCueOutReached);

            corePlayer.VolumeChanged += new VideoEventHandler(OnVolumeChanged);

            // these events are not part of IVideoPlayerEvents, so we need to access them directly
            corePlayer.SectionBoundaryCrossed += new SectionBoundaryCrossedHandler(corePlayer_SectionBoundaryCrossed);
            corePlayer.TimelineObjectChanged += new TimelineObjectChangedHandler(corePlayer_TimelineObjectChanged);
            corePlayer.VideoElementFullscreenChanged += new VideoElementFullscreenChangedHandler(corePlayer_VideoElementFullscreenChanged);
        }

        private void UnregisterEvents(ICorePlayer corePlayer)
        {
            // Removing a newly built delegate still works, because delegates compare equal on
            // target and method, so each line removes the one added in RegisterEvents.
            corePlayer.MediaReady -= new VideoEventHandler(OnMediaReady);
            corePlayer.MediaOpened -= new VideoEventHandler(OnMediaOpened);
            corePlayer.MediaFailed -= new VideoExceptionEventHandler(OnMediaFailed);
            corePlayer.TimelineChanged -= new VideoEventHandler(OnTimelineChanged);
            corePlayer.TransportStateChanged -= new VideoEventHandler(OnTransportStateChanged);
            corePlayer.VideoPositionChanged -= new VideoEventHandler(OnVideoPositionChanged);
            corePlayer.VideoDurationChanged -= new VideoEventHandler(OnVideoDurationChanged);
            corePlayer.BufferingProgressChanged -= new VideoEventHandler(OnBufferingProgressChanged);
            corePlayer.DownloadProgressChanged -= new VideoEventHandler(OnDownloadProgressChanged);
            corePlayer.InvalidVideoPositionRequested -= new VideoEventHandler(OnInvalidVideoPositionRequested);
            corePlayer.PendingVideoPositionReached -= new VideoEventHandler(OnPendingVideoPositionReached);
            corePlayer.PlayToVideoPositionReached -= new VideoEventHandler(OnPlayToVideoPositionReached);
            corePlayer.SectionCueOutReached -= new VideoEventHandler(OnSectionCueOutReached);

            corePlayer.VolumeChanged -= new VideoEventHandler(OnVolumeChanged);

            // these events are not part of IVideoPlayerEvents, so we need to access them directly
            corePlayer.SectionBoundaryCrossed -= new SectionBoundaryCrossedHandler(corePlayer_SectionBoundaryCrossed);
            corePlayer.TimelineObjectChanged -= new TimelineObjectChangedHandler(corePlayer_TimelineObjectChanged);
            corePlayer.VideoElementFullscreenChanged -= new VideoElementFullscreenChangedHandler(corePlayer_VideoElementFullscreenChanged);
        }

        private void m_repaintTimer_Tick()
        {
            // The timer field is null once SetDrawingDocument has cancelled it, so a tick arriving
            // after teardown does nothing.
            if (m_repaintTimer == null)
                return;

            // We only repaint the video if the video is playing.
            // Even if the video is not playing, a people may be drawing
            // in the video, however in that case, we rely on other
            // mechanisms for repainting the video.
            if (TransportState != TransportState.Play)
                return;

            // Any exception from the off-screen pass or the repaint request is caught and dropped,
            // so the timer callback never throws.
            try
            {
                // Read before taking the lock. It is checked for null inside the lock before use.
                List<ITimelineObject> timelineObjects = m_corePlayer.TimelineObjects;

                lock (m_lockObject)
                {
                    if (m_animationDetectionDrawingDevice != null)
                    {
                        if (timelineObjects == null)
                        {
                            return;
                        }

                        // Redraws the document off screen at the time of the last frame FillBuffer
                        // drew, with the same arguments the off-screen pass in FillBuffer uses.
                        DrawingVisitor drawingVisitor = new DrawingVisitor(
                            m_animationDetectionDrawingDevice,
                            m_animationDetectionDrawingDevice,
                            timelineObjects,
                            m_animationDetectionDrawingObjectMap,
                            m_lastRenderTime,
                            Int64.MinValue,
                            false,
                            false,
                            false,
                            false);

                        if (m_animationDetectionDrawingDevice.BeginDrawing())
                        {
                            drawingVisitor.VisitDocument(m_drawingDocument);
                        }

                        m_animationDetectionDrawingDevice.EndDrawing();

                        // The repaint is requested only when the off-screen device reports
                        // changes, so an unchanged frame causes no repaint.
                        if (m_animationDetectionDrawingDevice.HasChanges)
                            RepaintVideo();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A null map is a no-op, which covers the animation map when no detection device exists.
        /// For each entry, the visual objects are detached from their parent on the given device,
        /// if any, before the drawing object is disposed. The map is cleared afterwards.
        /// </summary>
        private void DisposeDrawingObjectMap(Dictionary<String, DrawingObject> drawingObjectMap, IDrawingDevice drawingDevice)
        {
            if (drawingObjectMap == null)
            {
                return;
            }

            foreach (KeyValuePair<String, DrawingObject> pair in drawingObjectMap)
            {
                DrawingObject drawingObject = pair.Value;

                if (drawingDevice != null)
                {
                    // Detaching is skipped when the device is null, but each drawing object is
                    // still disposed.
                    for (int i = 0; i < drawingObject.VisualObjects.Count; i++)
                    {
                        IVisualObject visualObject = drawingObject.VisualObjects[i];
                        drawingDevice.RemoveVisualObjectFromParent(visualObject, null);
                    }
                }

                drawingObject.Dispose();
            }

            drawingObjectMap.Clear();
            drawingObjectMap = null;
        }

        /////////////////////////////////////////////////////////////////////////
        // IVideoElementEvents implementation
        /////////////////////////////////////////////////////////////////////////

        public void OnMediaReady(object sender, VideoEventArgs e)
        {
            RaiseEvent(MediaReady, sender, e);
        }

        public void OnMediaOpened(object sender, VideoEventArgs e)
        {
            RaiseEvent(MediaOpened, sender, e);
        }

        public void OnMediaFailed(object sender, VideoExceptionEventArgs e)
        {
            RaiseEvent(MediaFailed, sender, e);
        }

        /////////////////////////////////////////////////////////////////////////
        // IVideoControlEvents implementation
        /////////////////////////////////////////////////////////////////////////

        public void OnTimelineChanged(object sender, VideoEventArgs e)
        {
            RaiseEvent(TimelineChanged, sender, e);
        }

        public void OnTransportStateChanged(object sender, VideoEventArgs e)
        {
            RaiseEvent(TransportStateChanged, sender, e);
        }

        public void OnVideoPositionChanged(object sender, VideoEventArgs e)
        {
            RaiseEvent(VideoPositionChanged, sender, e);
        }

        private void OnVideoDurationChanged(object sender, VideoEventArgs e)
        {
            RaiseEvent(VideoDurationChanged, sender, e);
        }

        public void OnInvalidVideoPositionRequested(object sender, VideoEventArgs e)
        {
            RaiseEvent(InvalidVideoPositionRequested, sender, e);
        }

        public void OnPendingVideoPositionReached(object sender, VideoEventArgs e)
        {
            RaiseEvent(PendingVideoPositionReached, sender, e);
        }

        public void OnPlayToVideoPositionReached(object sender, VideoEventArgs e)
        {
            RaiseEvent(PlayToVideoPositionReached, sender, e);
        }

        public void OnSectionCueOutReached(object sender, VideoEventArgs e)
        {
            RaiseEvent(SectionCueOutReached, sender, e);
        }

        private void OnVolumeChanged(object sender, VideoEventArgs e)
        {
            RaiseEvent(VolumeChanged, sender, e);
        }

        /////////////////////////////////////////////////////////////////////////
        // IVideoPlayerEvents implementation
        /////////////////////////////////////////////////////////////////////////

        public void OnBufferingProgressChanged(object sender, VideoEventArgs e)
        {
            RaiseEvent(BufferingProgressChanged, sender, e);
        }

        public void OnDownloadProgressChanged(object sender, VideoEventArgs e)
        {
            RaiseEvent(DownloadProgressChanged, sender, e);
        }

        /// <summary>
        /// Forwards the section boundary position and direction unchanged, and only when someone
        /// has subscribed.
        /// </summary>
        private void corePlayer_SectionBoundaryCrossed(object sender, long composerPosition, int direction)
        {
            if (SectionBoundaryCrossed != null)
            {
                SectionBoundaryCrossed(sender, composerPosition, direction);
            }
        }

        private void corePlayer_TimelineObjectChanged(string id, long deltaDuration)
        {
            if (TimelineObjectChanged != null)
            {
                // Only the id and the duration change are passed on. This handler type has no
                // sender.
                TimelineObjectChanged(id, deltaDuration);
            }
        }

        /// <summary>
        /// Unlike the other forwarders, this one raises the event with this composer as sender
        /// instead of the player's sender.
        /// </summary>
        private void corePlayer_VideoElementFullscreenChanged(object sender, bool isFullscreen)
        {
            if (VideoElementFullscreenChanged != null)
            {
                VideoElementFullscreenChanged(this, isFullscreen);
            }
        }

        /// <summary>
        /// Raises with this composer as sender and fresh, empty event arguments.
        /// </summary>
        private void RaiseEvent(VideoEventHandler handler)
        {
            if (handler != null)
            {
                handler(this, new VideoEventArgs());
            }
        }

        /// <summary>
        /// Null-checked raise that keeps the original sender and arguments. Every handler above
        /// that forwards a player event goes through this overload or the next.
        /// </summary>
        private void RaiseEvent(VideoEventHandler handler, object sender, VideoEventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void RaiseEvent(VideoExceptionEventHandler handler, object sender, VideoExceptionEventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }
        #endregion All other methods

        /////////////////////////////////////////////////////////////////////////
        // Data members
        /////////////////////////////////////////////////////////////////////////

        #region Data members

        ICorePlayer m_corePlayer;
        /// <summary>
        /// The document drawn by FillBuffer. It is null when none is set.
        /// </summary>
        Model.Drawing.IDocument m_drawingDocument;
        /// <summary>
        /// Drawing objects for the main drawing and preload passes, keyed by string. It is rebuilt
        /// for each document and disposed in SetDrawingDocument.
        /// </summary>
        Dictionary<String, DrawingObject> m_drawingObjectMap;

        /// <summary>
        /// Non-null only while a document is set and the animation-detection device exists.
        /// </summary>
        IntervalDispatcherTimer m_repaintTimer;
        /// <summary>
        /// Null when the player has a timed render loop. It is then never created, and every
        /// off-screen step is skipped.
        /// </summary>
        AnimationDetectionDrawingDevice m_animationDetectionDrawingDevice;
        /// <summary>
        /// Separate object map for the off-screen pass, so its drawing objects never mix with those
        /// of the main device.
        /// </summary>
        Dictionary<String, DrawingObject> m_animationDetectionDrawingObjectMap;

        /// <summary>
        /// Guards the document, both maps, the virtual position write and the timer state shared by
        /// SetDrawingDocument, FillBuffer and the repaint tick.
        /// </summary>
        private Object m_lockObject;
        /// <summary>
        /// -1 when off. Zero or more is the time used for drawing and reporting.
        /// </summary>
        private Int64 m_virtualComposerPosition;
        /// <summary>
        /// Number of frames FillBuffer has drawn. It drives the forced asset selection on every
        /// 25th frame.
        /// </summary>
        private int m_ticks;
        /// <summary>
        /// Time of the last frame drawn by FillBuffer. It is zero until the first frame and is
        /// reused by the repaint tick.
        /// </summary>
        private Int64 m_lastRenderTime;
        #endregion Data members
    }
}
