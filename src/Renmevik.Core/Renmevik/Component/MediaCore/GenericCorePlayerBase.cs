/*
 * Plays a composed timeline by mapping composer positions (reference time across the whole
 * document) onto local positions of the enabled video timeline object whose range covers them. A
 * document is turned into the m_timelineObjects list by a creation visitor. Update, called from
 * derived code, lays the clips out, deactivates objects outside m_position, activates the ones
 * inside it, lets each object update itself and watches for the play range end being crossed.
 * Transport calls act on the first active and enabled video object; when none is active yet, they
 * are stored in pending fields that ActivateTimelineObject applies later. Events from active video
 * objects are re-raised to this player's subscribers. Init must run before any other member,
 * because it creates the list and sets the position sentinels.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

using Renmevik.Common;
using Renmevik.Model.Drawing;
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// This implementation is platform agnostic.
    /// </summary>
    public abstract class GenericCorePlayerBase : DisposableObject, ICorePlayer, IVisualObjectFactory, ICorePlayerInternal
    {
        /// <summary>
        /// Counter shared by every instance. Each constructor takes its current value as that
        /// instance's __AAID and then advances it, so the first player gets 0 and the second gets
        /// 1.
        /// </summary>
        protected static int g_nextAAID = 0;
        protected int __AAID = -1;

        protected GenericCorePlayerBase()
        {
            __AAID = g_nextAAID++;
        }

        /// <summary>
        /// Derived constructors must call this before the player is used, because most members
        /// dereference the timeline object list created here. Positions that mean "unset" start at
        /// -1. Play and stepping ranges start at long.MinValue..long.MaxValue, which means no
        /// bounds. The frame rate starts at 25/1 until a caller assigns FrameRate.
        /// </summary>
        protected void Init(ITimelineObjectFactory timelineObjectFactory, IVisualObjectFactory visualObjectFactory, IDrawingDevice drawingDevice, IPlatformVideoCapabilities platformVideoCapabilities)
        {
            m_timelineObjectFactory = timelineObjectFactory;
            m_visualObjectFactory = visualObjectFactory;
            m_drawingDevice = drawingDevice;
            m_platformVideoCapabilities = platformVideoCapabilities;

            m_previewSource = PreviewSource.PRIMARY;

            m_timelineObjects = new List<ITimelineObject>();

            m_frameRate = new Media.FrameRate(25, 1);
            m_playbackRate = 1.0;
            m_playRangeStart = long.MinValue;
            m_playRangeEnd = long.MaxValue;
            m_steppingRangeStart = long.MinValue;
            m_steppingRangeEnd = long.MaxValue;
            m_specialPosition = long.MinValue;
            // PlayTo target, virtual position, the position parked until media opens and the
            // position parked until activation all use -1 for "none". Each consumer tests for >=
            // 0.
            m_playToVideoPosition = -1;
            m_virtualComposerPosition = -1;
            m_pendingVideoPositionAfterFirstMediaOpened = -1;
            m_pendingComposerPositionForActivate = -1;
        }

        /// <summary>
        /// Teardown order matters. The delayed refresh is cancelled first, so a queued callback
        /// cannot touch objects disposed below. The engine is then stopped, and every object is
        /// deactivated, which also unhooks the forwarded events. Only after that are the objects
        /// and factories disposed.
        /// </summary>
        protected override void DisposeDerived()
        {
            m_refreshPositionTimer.Cancel();

            // Shutdown
            StopEngine();
            // Passing long.MinValue deactivates every active object, because no half-open [Start,
            // End) range contains it.
            DeactivateAllTimelineObjects();

            foreach (ITimelineObject timelineObject in m_timelineObjects)
            {
                timelineObject.Dispose();

                // If the preload object was adopted into the list, it is disposed here exactly
                // once, and its fields are cleared so the checks below skip it. Its visual is only
                // released here, not disposed.
                if (timelineObject == m_preloadVideoTimelineObject)
                {
                    m_preloadVideoTimelineObject = null;
                    m_preloadVideoVisualObject = null;
                }
            }

            // Reached only when the preload object never entered the list, so it and its prepared
            // visual are still owned by this player and must be disposed separately.
            if (m_preloadVideoTimelineObject != null)
            {
                m_preloadVideoTimelineObject.Dispose();
                m_preloadVideoTimelineObject = null;
            }

            if (m_preloadVideoVisualObject != null)
            {
                m_preloadVideoVisualObject.Dispose();
                m_preloadVideoVisualObject = null;
            }

            m_timelineObjects.Clear();
            m_timelineObjects = null;

            m_timelineObjectFactory.Dispose();
            m_timelineObjectFactory = null;

            // Only the reference is dropped; this class does not dispose the visual object
            // factory.
            m_visualObjectFactory = null;

            m_drawingDevice.Dispose();
            m_drawingDevice = null;

            // Cleanup
            m_fillBufferCallback = null;
        }

        /// <summary>
        /// Sets a callback for filling the buffer on demand.
        /// </summary>
        /// <param name="fillBufferCallback"></param>
        public virtual void SetFillBufferCallback(IFillBufferCallback fillBufferCallback)
        {
            // The callback is only invoked from FillBuffer; null means FillBuffer does nothing.
            m_fillBufferCallback = fillBufferCallback;
        }

        /// <summary>
        /// Empties the timeline but keeps the player usable: the engine stops, objects are disposed
        /// and the positions, ranges and PlayTo target are cleared. The preload object is skipped
        /// when disposing, so a preload started earlier survives. It is still passed to the
        /// creation visitor on the next build and can still be claimed through
        /// CreateVideoVisualObject.
        /// </summary>
        public void Reset()
        {
            StopEngine();

            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                var to = m_timelineObjects[i];
                if (to != m_preloadVideoTimelineObject)
                    to.Dispose();
            }

            m_timelineObjects.Clear();

            m_position = 0;
            // A 0/0 rate makes GetFrameRate fall back to the media frame rate of the current video
            // object, or to 1000/1 without one, until FrameRate is assigned again.
            m_frameRate = new FrameRate(0, 0);
            m_timelineDuration = 0;
            m_pendingComposerPositionForActivate = -1;

            Logger.Log("=====================================================================================");
            Logger.Log(string.Format("****** Reset() setting m_lastComposerPosition old={0}  new={1}", m_lastComposerPosition, -1));
            // -1 disarms cue-out detection in UpdatePrivate until a video object's position has
            // been recorded again.
            m_lastComposerPosition = -1;

            ResetPlayToVideoPosition();
            ResetPlayRange();
            ResetSteppingRange();
        }

        /// <summary>
        /// Builds the list from the document through the visitor, which fills m_timelineObjects
        /// directly and receives the preload object. It then recomputes the derived totals from
        /// scratch. The duration is the largest End of any object. Every video object receives the
        /// current playback rate. The video and remote-video counts that OnVideoPositionChanged
        /// uses to schedule refreshes are rebuilt. Volume and mute are pushed to the audio-capable
        /// objects last, so new objects match the current settings.
        /// </summary>
        public void CreateTimelineObjects(IDocument drawingDocument)
        {
            TimelineObjectCreationVisitor timelineObjectCreationVisitor = new TimelineObjectCreationVisitor(m_timelineObjectFactory, m_previewSource, m_preloadVideoTimelineObject, m_timelineObjects);
            drawingDocument.Accept(timelineObjectCreationVisitor);

            m_timelineDuration = 0;
            m_primaryVideoTimelineObjectCount = 0;
            m_remoteVideoTimelineObjectCount = 0;
            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                ITimelineObject timelineObject = m_timelineObjects[i];

                // The duration is the maximum End, not a sum. With objects ending at 400 and 1000,
                // in any order and with gaps, the duration is 1000.
                m_timelineDuration = System.Math.Max(m_timelineDuration, timelineObject.End);

                IGenericVideoTimelineObject genericVideoTimelineObject = timelineObject as IGenericVideoTimelineObject;
                if (genericVideoTimelineObject != null)
                {
                    genericVideoTimelineObject.PlaybackRate = m_playbackRate;
                    m_primaryVideoTimelineObjectCount++;

                    if (genericVideoTimelineObject.MediaDescriptor != null)
                    {
						MediaPathList mediaPathList = genericVideoTimelineObject.MediaDescriptor.GetMediaPath(m_previewSource);
						// A video object counts as remote when any path of its media for the
						// current preview source is remote. One remote object is enough to switch
						// the refresh to the remote delay.
						if (mediaPathList != null && mediaPathList.IsAnyRemote)
                            m_remoteVideoTimelineObjectCount++;
                    }
                }
            }

            UpdateVolume();
        }

        /// <summary>
        /// Rebuilds the list against an edited document and keeps playback consistent with how the
        /// current video object moved. The current object and its Start and cue-in are captured
        /// before the visitor runs, because the visitor may change them. The same instance is then
        /// compared with its new values.
        /// </summary>
        public void UpdateTimelineObjects(IDocument drawingDocument, bool isShiftingTimelineObjects)
        {
            long lastCurrentVideoTimelineObjectStart = long.MinValue;
            long lastCurrentVideoTimelineObjectCueIn = long.MinValue;
            // Read before the edit, because ComposerPosition is derived from the current object's
            // Start, which the visitor may change.
            long oldComposerPosition = ComposerPosition;
            IGenericVideoTimelineObject oldCurrentVideoTimelineObject = CurrentVideoTimelineObject;
            if (oldCurrentVideoTimelineObject != null)
            {
                lastCurrentVideoTimelineObjectStart = oldCurrentVideoTimelineObject.Start;
                // Without a media descriptor the cue-in counts as 0, so only the Start difference
                // can trigger the branches below.
                lastCurrentVideoTimelineObjectCueIn = oldCurrentVideoTimelineObject.MediaDescriptor != null ? oldCurrentVideoTimelineObject.MediaDescriptor.CueIn : 0;
            }

            TimelineObjectCreationVisitor timelineObjectCreationVisitor = new TimelineObjectCreationVisitor(m_timelineObjectFactory, m_previewSource, m_preloadVideoTimelineObject, m_timelineObjects);
            drawingDocument.Accept(timelineObjectCreationVisitor);
            
            if (oldCurrentVideoTimelineObject != null)
            {
                IGenericVideoTimelineObject newCurrentVideoTimelineObject = oldCurrentVideoTimelineObject;

                long newCurrentVideoTimelineObjectStart = newCurrentVideoTimelineObject.Start;
                long newCurrentVideoTimelineObjectCueIn = newCurrentVideoTimelineObject.MediaDescriptor != null ? newCurrentVideoTimelineObject.MediaDescriptor.CueIn : 0;

                long deltaStart = newCurrentVideoTimelineObjectStart - lastCurrentVideoTimelineObjectStart;
                long deltaCueIn = newCurrentVideoTimelineObjectCueIn - lastCurrentVideoTimelineObjectCueIn;
                // When clips were shifted, every stored composer-time value moves by deltaStart so
                // it keeps pointing at the same media. Example: the current clip moves from Start
                // 1000 to 1500, so a play range of 1200..1800 becomes 1700..2300. Negative values
                // (the -1 markers and long.MinValue) and long.MaxValue are left alone, so the
                // sentinels keep their meaning. A shift with deltaStart 0 changes nothing.
                if (isShiftingTimelineObjects && (deltaStart != 0))
                {
                    if (m_lastComposerPosition >= 0 && m_lastComposerPosition != long.MaxValue)
                        m_lastComposerPosition += deltaStart;

                    if (m_playRangeStart >= 0 && m_playRangeStart != long.MaxValue)
                        m_playRangeStart += deltaStart;

                    if (m_playRangeEnd >= 0 && m_playRangeEnd != long.MaxValue)
                        m_playRangeEnd += deltaStart;

                    if (m_playToVideoPosition >= 0 && m_playToVideoPosition != long.MaxValue)
                        m_playToVideoPosition += deltaStart;

                    if (m_position >= 0 && m_position != long.MaxValue)
                        m_position += deltaStart;

                    if (m_specialPosition >= 0 && m_specialPosition != long.MaxValue)
                        m_specialPosition += deltaStart;

                    if (m_steppingRangeStart >= 0 && m_steppingRangeStart != long.MaxValue)
                        m_steppingRangeStart += deltaStart;

                    if (m_steppingRangeEnd >= 0 && m_steppingRangeEnd != long.MaxValue)
                        m_steppingRangeEnd += deltaStart;

                    if (m_virtualComposerPosition >= 0 && m_virtualComposerPosition != long.MaxValue)
                        m_virtualComposerPosition += deltaStart;
                }
                else if (!isShiftingTimelineObjects)
                {
                    if (deltaStart != 0 || deltaCueIn != 0)
                    {
                        long newVideoPosition = oldComposerPosition - newCurrentVideoTimelineObjectStart;
                        Logger.Log(string.Format("GenericCorePlayer.UpdateTimelineObjects. composerPosition={0}. adjusting currentVideoTimelineObject.SetVideoPosition to {1}", oldComposerPosition, newVideoPosition));
                        newCurrentVideoTimelineObject.SetVideoPosition(newVideoPosition, positioningMode: PositioningMode.Independent, vprm: VideoPositionRoundingMode.Frame);
                    }
                }
            }

            // Objects of the previous list that the visitor reported as unused are no longer
            // referenced by m_timelineObjects, so they are disposed here.
            var unusedOriginalTimelineObjects = timelineObjectCreationVisitor.UnusedOriginalTimelineObjects;
            if (unusedOriginalTimelineObjects.Count > 0)
            {
                for(int i = 0; i < unusedOriginalTimelineObjects.Count; i++)
                {
                    unusedOriginalTimelineObjects[i].Dispose();
                }
            }

            // This is the same recount as in CreateTimelineObjects; both loops must stay in step,
            // or the duration and refresh counts differ depending on which method built the list.
            m_timelineDuration = 0;
            m_primaryVideoTimelineObjectCount = 0;
            m_remoteVideoTimelineObjectCount = 0;
            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                ITimelineObject timelineObject = m_timelineObjects[i];

                m_timelineDuration = System.Math.Max(m_timelineDuration, timelineObject.End);

                IGenericVideoTimelineObject genericVideoTimelineObject = timelineObject as IGenericVideoTimelineObject;
                if (genericVideoTimelineObject != null)
                {
                    genericVideoTimelineObject.PlaybackRate = m_playbackRate;
                    m_primaryVideoTimelineObjectCount++;

                    if (genericVideoTimelineObject.MediaDescriptor != null)
                    {
                        MediaPathList mediaPathList = genericVideoTimelineObject.MediaDescriptor.GetMediaPath(m_previewSource);
                        if (mediaPathList != null && mediaPathList.IsAnyRemote)
                            m_remoteVideoTimelineObjectCount++;
                    }
                }
            }

            UpdateVolume();
        }

        /// <summary>
        /// Applies enabled/disabled changes from the document without rebuilding the list. It then
        /// makes the video object that now covers the old composer position show the same frame. If
        /// that object cannot be seeked yet (there is none, it is not initialized or it is not
        /// connected), the old position is parked in m_pendingComposerPositionForActivate.
        /// ComposerPosition then reports that value, and ActivateTimelineObjects seeks to it on the
        /// next activation.
        /// </summary>
        public void UpdateTimelineObjectFlags(IDocument drawingDocument)
        {
            long oldComposerPosition = ComposerPosition;
            // Taken from the last requested state, not the live state, because the live state
            // comes from the current object, which may be paused just below.
            bool wasPlaying = m_lastPlayPauseState == TransportState.Playing;
            IGenericVideoTimelineObject oldCurrentVideoTimelineObject = CurrentVideoTimelineObject;

            VideoTimelineObjectEnableVisitor timelineObjectEnableVisitor = new VideoTimelineObjectEnableVisitor(m_timelineObjects);
            drawingDocument.Accept(timelineObjectEnableVisitor);

            // A current object that has just been disabled is paused so it stops advancing while
            // another enabled object takes over the position.
            if (oldCurrentVideoTimelineObject != null && !oldCurrentVideoTimelineObject.IsEnabled)
            {
                oldCurrentVideoTimelineObject.Pause();
            }

            IGenericVideoTimelineObject videoTimelineObjectFromPosition = GetVideoTimelineObjectFromPosition(oldComposerPosition);

            bool isInitialized = false;
            
            if (videoTimelineObjectFromPosition != null)
            {
                // The same per-object lock is held by ActivateTimelineObjects while it activates,
                // so the initialization flag is read consistently with an activation in progress.
                lock (videoTimelineObjectFromPosition.LockObject)
                {
            
                        isInitialized = videoTimelineObjectFromPosition.IsInitialized;
                }


                if (isInitialized)
                {
                    if (videoTimelineObjectFromPosition.IsConnected)
                    {
                        long newVideoPosition = oldComposerPosition - videoTimelineObjectFromPosition.Start;
                        // The seek is skipped when the newly covering object already shows the
                        // frame the old object was on. A redundant seek is avoided when the old
                        // and new object are the same and nothing moved.
                        if (IsSeekingRequired(oldCurrentVideoTimelineObject, videoTimelineObjectFromPosition, newVideoPosition))
                        {
                            newVideoPosition = videoTimelineObjectFromPosition.RoundVideoPosition(newVideoPosition, VideoPositionRoundingMode.Frame);
                            Logger.Log(string.Format("GenericCorePlayer.UpdateTimelineObjectFlags, videoTimelineObject.SetVideoPosition videoPos={0} composerPos={1}", newVideoPosition, oldComposerPosition));

                            videoTimelineObjectFromPosition.SetVideoPosition(newVideoPosition, positioningMode: PositioningMode.Independent, vprm: VideoPositionRoundingMode.Frame);
                        }
                        else
                        {
                            Logger.Log(string.Format("GenericCorePlayer.UpdateTimelineObjectFlags, NO videoTimelineObject.SetVideoPosition required! videoPos={0} composerPos={1}", newVideoPosition, oldComposerPosition));
                        }

                        // Playback resumes on the newly covering object only if the user's last
                        // intent was Playing.
                        if (wasPlaying)
                        {
                            videoTimelineObjectFromPosition.Play();
                        }
                    }
                    else
                    {
                        m_pendingComposerPositionForActivate = oldComposerPosition;
                    }
                }
                else
                {
                    m_pendingComposerPositionForActivate = oldComposerPosition;
                }
            }
            else
            {
                m_pendingComposerPositionForActivate = oldComposerPosition;
            }

            //Refresh the playback time 

            RaiseEvent(VideoPositionChanged, this, null);
        }

        /// <summary>
        /// Decides whether newVideoTimelineObject's current frame differs from the frame
        /// videoPosition falls into on oldVideoTimelineObject. Each side becomes a span from its
        /// frame start to its inclusive frame end, and a seek is needed when the spans do not
        /// overlap. The new side uses the object's own current position, not videoPosition. Without
        /// an old object both old bounds stay long.MinValue, so the first test always passes and a
        /// seek is always requested.
        /// </summary>
        private bool IsSeekingRequired(IGenericVideoTimelineObject oldVideoTimelineObject, IGenericVideoTimelineObject newVideoTimelineObject, long videoPosition)
        {
            long oldStartFieldPosition = long.MinValue;
            long oldEndFieldPosition = long.MinValue;

            if (oldVideoTimelineObject != null)
            {
                oldStartFieldPosition = oldVideoTimelineObject.RoundVideoPosition(videoPosition, VideoPositionRoundingMode.Frame);
                oldEndFieldPosition = oldVideoTimelineObject.RoundVideoPosition(videoPosition, VideoPositionRoundingMode.TempInclusiveEnd);
            }

            long newDomVideoPosition = newVideoTimelineObject.VideoPosition;

            long newStartFieldPosition = newVideoTimelineObject.RoundVideoPosition(newDomVideoPosition, VideoPositionRoundingMode.Frame);
            long newEndInclusiveFieldPosition = newVideoTimelineObject.RoundVideoPosition(newDomVideoPosition, VideoPositionRoundingMode.TempInclusiveEnd);

            // The spans are disjoint when the new one starts at or after the old end, or ends at
            // or before the old start.
            if (newStartFieldPosition >= oldEndFieldPosition || newEndInclusiveFieldPosition <= oldStartFieldPosition)
            {
                return true;
            }

            return false;
        }

        public void AddTimelineObject(ITimelineObject timelineObject)
        {
            throw new NotImplementedException();
        }

        public void RemoveTimelineObject(ITimelineObject timelineObject)
        {
            throw new NotImplementedException();
        }

        public void SetVirtualComposerPosition(long composerPosition)
        {
            throw new NotImplementedException();
        }

        public void RepaintVideo()
        {
        }

        /// <summary>
        /// Replaces any earlier preload. The previous object and its visual are disposed first, and
        /// a null descriptor only clears the preload. The new object spans long.MaxValue-1 to
        /// long.MaxValue, so no ordinary composer position falls into its range. Its visual is
        /// created right away; CreateVideoVisualObject hands that visual out when asked for this
        /// object, instead of building a new one.
        /// </summary>
        public void PreloadMedia(MediaDescriptor mediaDescriptor)
        {
            // This throws before any disposal, so an unsupported call leaves an existing preload
            // untouched.
            if (!m_platformVideoCapabilities.SupportsPreloading)
                throw new NotSupportedException("GenericCorePlayer.PreloadMedia: not supported on this platform");

            if (m_preloadVideoTimelineObject != null)
            {
                m_preloadVideoTimelineObject.Dispose();
                m_preloadVideoTimelineObject = null;
            }

            if (m_preloadVideoVisualObject != null)
            {
                m_preloadVideoVisualObject.Dispose();
                m_preloadVideoVisualObject = null;
            }

            if (mediaDescriptor != null)
            {
                // The cast throws InvalidCastException if the factory returns an object that is
                // not an IGenericVideoTimelineObject.
                m_preloadVideoTimelineObject = (IGenericVideoTimelineObject)m_timelineObjectFactory.CreateVideoTimelineObject(m_preloadId, mediaDescriptor, m_previewSource);
                m_preloadVideoTimelineObject.Start = long.MaxValue - 1;
                m_preloadVideoTimelineObject.End = long.MaxValue;
                m_preloadVideoVisualObject = m_visualObjectFactory.CreateVideoVisualObject(m_preloadVideoTimelineObject);
                m_preloadVideoTimelineObject.PreloadIfRequired();
            }
        }

        /// <summary>
        /// Returns the download manager of the first video object whose Id equals id, using string
        /// equality. It returns null when no video object matches.
        /// </summary>
        public IProgressiveDownloadManager GetProgressiveDownloadManager(string id)
        {
            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                IGenericVideoTimelineObject genericVideoTimelineObject = m_timelineObjects[i] as IGenericVideoTimelineObject;
                if (genericVideoTimelineObject != null)
                {
                    if (genericVideoTimelineObject.Id == id)
                        return genericVideoTimelineObject.ProgressiveDownloadManager;
                }
            }
            return null;
        }

        /// <summary>
        /// The list of TimelineObjects.
        /// </summary>
        public List<ITimelineObject> TimelineObjects
        {
            // This is the internal list itself, so changes by callers alter what Update,
            // activation and lookup iterate.
            get { return m_timelineObjects; }
        }

        public FrameRate FrameRate
        {
            // Returns the stored rate, which is 0/0 after Reset. The fallback to the media's rate
            // only happens inside GetFrameRate.
            get { return m_frameRate; }
            set { m_frameRate = value; }
        }

        public IDrawingDevice DrawingDevice
        {
            get { return m_drawingDevice; }
        }

        public IPlatformVideoCapabilities PlatformVideoCapabilities
        {
            get { return m_platformVideoCapabilities; }
        }

        /// <summary>
        /// Raised when the boundary into a new section was crossed.
        /// </summary>
        public event SectionBoundaryCrossedHandler SectionBoundaryCrossed;
        public event TimelineObjectChangedHandler TimelineObjectChanged;

        /// <summary>
        /// Returns true if the video element in the current TLO is in fullscreen
        /// </summary>
        public bool IsVideoElementFullscreen
        {
            // False when no video object is active and enabled.
            get
            {
                IGenericVideoTimelineObject currentVideoTimelineObject = CurrentVideoTimelineObject;
                return currentVideoTimelineObject != null ? currentVideoTimelineObject.IsVideoElementFullscreen : false;
            }
        }

        /// <summary>
        /// Raised when the video element enters/ehits fullscreen mode
        /// </summary>
        public event VideoElementFullscreenChangedHandler VideoElementFullscreenChanged;






        /// <summary>
        /// Only Playing and Paused are recorded; other states are ignored. m_lastPlayPauseState
        /// therefore always holds the last user intent, which decides whether objects activated
        /// later start playing.
        /// </summary>
        public void SetLastPlayPauseState(TransportState state)
        {
            if (state == TransportState.Playing || state == TransportState.Paused)
            {
		if (state != m_lastPlayPauseState)
	                Logger.Log("XXXX SetLastPlayPauseState " + state.ToString());
                m_lastPlayPauseState = state;
            }
        }

        /// <summary>
        /// Returns the transport state (live).
        /// </summary>
        public TransportState TransportState
        {
            // This is the live state of the current video object, or NoSource when no video object
            // is active and enabled.
            get
            {
                IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
                if (videoTimelineObject != null)
                {
                    return videoTimelineObject.TransportState;
                }
                else
                {
                    return TransportState.NoSource;
                }
            }
        }

        /// <summary>
        /// Returns the last Play/Pause transport state which was reported via SetLasPlayPauseState.
        /// </summary>
        public TransportState LastPlayPauseState
        {
            get
            {
                return m_lastPlayPauseState;
            }
        }

        /// <summary>
        /// Gets the current preview source.
        /// </summary>
        public PreviewSource PreviewSource
        {
            get
            {
                return m_previewSource;
            }
        }

        /// <summary>
        /// Gets the current composer position in reference time.
        /// same as "ComposerPosition" (just different name)
        /// </summary>
        public long VideoPosition
        {
            get
            {
                return this.ComposerPosition;
            }
        }

        /// <summary>
        /// Gets the current composer position in reference time.
        /// </summary>
        public long ComposerPosition
        {
            // Sources are checked in order. A position parked for activation wins, because the
            // object's own position does not reflect the request yet. Next comes the current video
            // object's local position plus its Start: Start 1000 and VideoPosition 250 give 1250.
            // Then comes any other active timeline object's position plus its Start. Finally
            // m_position is used.
            get
            {
                if (m_virtualComposerPosition >= 0)
                    throw new NotImplementedException();

                if (m_pendingComposerPositionForActivate >= 0)
                {
                    return m_pendingComposerPositionForActivate;
                }

                IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
                if (videoTimelineObject != null)
                {
                    return videoTimelineObject.VideoPosition + videoTimelineObject.Start;
                }

                ITimelineObject timelineObject = CurrentTimelineObject;
                if (timelineObject != null)
                {
                    return timelineObject.TimelinePosition + timelineObject.Start;
                }

                return m_position;
            }
        }

        /// <summary>
        /// Gets the current composer position in reference time.
        /// </summary>
        public long ComposerFieldPosition
        {
            get
            {
                return GetComposerFieldPosition(false);
            }
        }

        /// <summary>
        /// Follows the same fallback chain as ComposerPosition but ignores a parked activation
        /// position, and rounds the video position down to its field before adding Start. With
        /// clipToTLORange the field is kept inside the object: Start 1000, End 1400 and a field at
        /// 400 give 399, so the result is 1399, not the next clip's first position.
        /// </summary>
        private long GetComposerFieldPosition(bool clipToTLORange)
        {
            if (m_virtualComposerPosition >= 0)
                throw new NotImplementedException();

            IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
            if (videoTimelineObject != null)
            {
                long videoPosition = videoTimelineObject.VideoPosition;
                long fieldPosition = videoTimelineObject.RoundVideoPosition(videoPosition, VideoPositionRoundingMode.Field);
                if (clipToTLORange)
                {
                    long tloDuration = videoTimelineObject.End - videoTimelineObject.Start;
                    if (fieldPosition >= tloDuration)
                        fieldPosition = tloDuration - 1;
                }
                fieldPosition += videoTimelineObject.Start;
                return fieldPosition;
            }
            else
            {
                ITimelineObject timelineObject = CurrentTimelineObject;
                if (timelineObject != null)
                {
                    return timelineObject.TimelinePosition + timelineObject.Start;
                }
                else
                {
                    return m_position;
                }
            }
        }

        /// <summary>
        /// Gets the current composer position in reference time "under devpmnet conditions"
        /// </summary>
        public long SmartVideoPosition
        {
            // Uses the object's SmartVideoPosition. Without a current video object it goes
            // straight to m_position and skips the non-video timeline object step used by
            // ComposerPosition.
            get
            {
                if (m_virtualComposerPosition >= 0)
                    throw new NotImplementedException();

                IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
                if (videoTimelineObject != null)
                {
                    return videoTimelineObject.SmartVideoPosition + videoTimelineObject.Start;
                }
                else
                {
                    return m_position;
                }
            }
        }

        public long VideoDuration
        {
            get
            {
                return CompositionDuration;
            }
        }

        public long CompositionDuration
        {
            get
            {
                // Set to the largest End when the list is built, and increased by
                // UpdateTimelineObjectDurations during repositioning and Update.
                return m_timelineDuration;
            }
        }

        public double PlaybackRate
        {
            get
            {
                return m_playbackRate;
            }
            // The rate is stored and pushed to every video object now. Objects created later
            // receive it when CreateTimelineObjects or UpdateTimelineObjects recount the list.
            set
            {
                m_playbackRate = value;
                for (int i = 0; i < m_timelineObjects.Count; i++)
                {
                    IGenericVideoTimelineObject genericVideoTimelineObject = m_timelineObjects[i] as IGenericVideoTimelineObject;
                    if (genericVideoTimelineObject != null)
                    {
                        genericVideoTimelineObject.PlaybackRate = m_playbackRate;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if there is a video position pending on the current TLO
        /// </summary>
        public bool HasPendingVideoPosition
        {
            get
            {
                if (m_virtualComposerPosition >= 0)
                    throw new NotImplementedException();

                IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
                if (videoTimelineObject != null)
                {
                    // False when there is no current video object, so CanStop and CanStepFrames
                    // treat "no object" as "nothing pending".
                    return videoTimelineObject.HasPendingVideoPosition;
                }
                else
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// Returns the current buffering level ([0;1]).
        /// </summary>
        public double BufferingProgress
        {
            get
            {
                IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
                if (videoTimelineObject != null)
                    return videoTimelineObject.BufferingProgress;
                else
                    return 0.0;
            }
        }

        /// <summary>
        /// Returns the fraction of the video that has been already downloaded ([0;1]).
        /// </summary>
        public double DownloadProgress
        {
            get
            {
                IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
                if (videoTimelineObject != null)
                    return videoTimelineObject.DownloadProgress;
                else
                    return 0.0;
            }
        }

        /// <summary>
        /// Returns true if the video is in the Stopped or Playing or Paused state otherwise false.
        /// Still true if pending (e.g. prending seek or end2end toolbar element)
        /// </summary>
        public bool IsReady
        {
            get
            {
                TransportState transportState = TransportState;
                // Every state except NoSource and Failed counts as ready, including pending and
                // KeyProcessing states.
                return transportState != TransportState.NoSource && transportState != TransportState.Failed;
            }
        }

        /// <summary>
        /// Returns true if calling Play() would have an effect.
        /// Is false for example while pending (but also false if already playing...)
        /// </summary>
        public bool CanPlay { get { return TransportState == TransportState.Paused; } }

        /// <summary>
        /// Returns true if calling Pause() would have an effect.
        /// </summary>
        public bool CanPause
        {
            get
            {
                // Always true, so Pause never returns early on this check.
                return true;
            }
        }

        /// <summary>
        /// Returns true if calling TogglePlayPause would have an effect.
        /// </summary>
        public bool CanTogglePlayPause
        {
            // The order matters. Media that is ready but not opened, or a pending initial play,
            // allow a toggle first. A pending seek then blocks it, even while Playing. Playing
            // allows a toggle to pause; otherwise a toggle is allowed only when paused.
            get
            {
                IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;

                if (videoTimelineObject != null && videoTimelineObject.IsMediaReadyButNotOpenedYet)
                {
                    Logger.Log("CanTogglePlayPause: videoTimelineObject.IsMediaReadyButNotOpenedYet=true");
                    return true;
                }
                else if (CanInitialPlay)
                {
                    return true;
                }
                else if (HasPendingVideoPosition)
                {
                    return false;
                }
                else if (TransportState == TransportState.Playing)
                {
                    return true;
                }
                else
                {
                    return CanPlay;
                }
            }
        }

        /// <summary>
        /// Returns true if calling Stop would have an effect.
        /// </summary>
        public bool CanStop
        {
            get
            {
                return (this.IsReady && !this.HasPendingVideoPosition);
            }
        }

        /// <summary>
        /// Returns true if calling StepFrames would stop at a different frame.
        /// </summary>
        public bool CanStepFrames(int nFrames)
        {
            // Runs the same calculation as StepFrames in the current object's local time and
            // reports whether the step would move in the requested direction. Frames are doubled
            // because stepping counts fields, two per frame. The range end is clipped to the
            // object's length: with Start 1000, End 1400 and a stepping range of 900..2000, the
            // local range is -100..1000 and its end becomes -100+400 = 300.
            if (this.IsReady)
            {
                TransportState transportState = this.TransportState;
                // No stepping while a key is being processed.
                if (transportState == TransportState.KeyProcessing)
                    return false;

                if (this.HasPendingVideoPosition) return false;
                long steppingRangeStart = m_steppingRangeStart;
                long steppingRangeEnd = m_steppingRangeEnd;
                long specialPosition = m_specialPosition;
                long videoPosition = VideoPosition;

                IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
                if (videoTimelineObject != null)
                {
                    videoPosition -= videoTimelineObject.Start;
                    // Sentinel bounds are not shifted; subtracting Start from long.MinValue would
                    // wrap around in unchecked arithmetic and turn "no bound" into a real bound.
                    if (steppingRangeStart != long.MinValue)
                        steppingRangeStart -= videoTimelineObject.Start;
                    if (steppingRangeEnd != long.MaxValue)
                    {
                        steppingRangeEnd -= videoTimelineObject.Start;
                        long tloDuration = videoTimelineObject.End - videoTimelineObject.Start;
                        Debug.Assert(tloDuration > 0);
                        if ((steppingRangeStart + tloDuration) < steppingRangeEnd)
                            steppingRangeEnd = steppingRangeStart + tloDuration;
                    }
                    if (specialPosition != long.MinValue)
                        specialPosition -= videoTimelineObject.Start;
                }

                long roundedPosition = RoundVideoPosition(videoPosition, VideoPositionRoundingMode.Field);

                // In debug builds only non-negative counts and a single step back pass this check.
                Debug.Assert(nFrames >= 0 || nFrames == -1);
                long computedPosition = ComputeSteppingVideoPosition(roundedPosition, 2 * nFrames, specialPosition, steppingRangeStart, steppingRangeEnd);
                // long.MinValue or long.MaxValue from ComputeSteppingVideoPosition means the
                // target lies outside the stepping range, so no step is possible.
                if (computedPosition == long.MaxValue || computedPosition == long.MinValue)
                    return false;

                // A count of 0 leaves the position unchanged and ends up false here.
                if (nFrames > 0 && computedPosition > roundedPosition)
                    return true;
                if (nFrames < 0 && computedPosition < roundedPosition)
                    return true;
                return false;
            }
            return false;
        }

        /// <summary>
        /// Moves a given number of frames forward and pauses the source.
        /// </summary>
        public void StepFrames(int nFrames, PositioningMode positioningMode)
        {
            // Uses the same local-time conversion as CanStepFrames. With native stepping the
            // object steps itself, except for a single step onto or off an odd special field,
            // which is done as an explicit seek. Without native stepping the computed position is
            // converted back to composer time and applied through SetVideoPosition, keeping the
            // current play state.
            if (!this.CanStepFrames(nFrames))
                return;
            // A step cancels any running PlayTo target.
            ResetPlayToVideoPosition();
            IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
            if (videoTimelineObject != null)
            {
                long steppingRangeStart = m_steppingRangeStart;
                long steppingRangeEnd = m_steppingRangeEnd;
                long specialPosition = m_specialPosition;
                long videoPosition = VideoPosition;
                long currentFieldIndex = long.MinValue;
                videoPosition -= videoTimelineObject.Start;
                if (steppingRangeStart != long.MinValue)
                    steppingRangeStart -= videoTimelineObject.Start;
                if (steppingRangeEnd != long.MaxValue)
                {
                    steppingRangeEnd -= videoTimelineObject.Start;
                    long tloDuration = videoTimelineObject.End - videoTimelineObject.Start;
                    Debug.Assert(tloDuration >= 0);
                    if ((steppingRangeStart + tloDuration) < steppingRangeEnd)
                        steppingRangeEnd = steppingRangeStart + tloDuration;
                }
                if (specialPosition != long.MinValue)
                {
                    specialPosition -= videoTimelineObject.Start;
                    // Without a special position the index stays long.MinValue. long.MinValue % 2
                    // is 0, so the odd-field tests below never match and native stepping is used.
                    currentFieldIndex = GetFieldIndex(specialPosition, VideoPositionRoundingMode.Field);
                }
                long roundedPosition = RoundVideoPosition(videoPosition, VideoPositionRoundingMode.Field);
                long computedPosition = ComputeSteppingVideoPosition(roundedPosition, 2 * nFrames, specialPosition, steppingRangeStart, steppingRangeEnd);
                if (computedPosition == long.MaxValue || computedPosition == long.MinValue)
                    return;
                if (m_platformVideoCapabilities.SupportsNativeStepping)
                {
                    //  Issue: sometimes the DirectShow position can lag behind the last set position
                    //  Fix: Use SetPosition instead of StepFrames at the following cases:
                    //       1) stepping +/-1 from previously set position
                    //       2) stepping +/-1 from “special field”
                    long roundedField = GetFieldIndex(roundedPosition, VideoPositionRoundingMode.Field);
                    long computedField = GetFieldIndex(computedPosition, VideoPositionRoundingMode.Field);
                    // With special field 7, a +1 step from field 6 to 7, or from 7 to 8, takes the
                    // seek path. The reverse steps take it for -1.
                    if ((((computedField == currentFieldIndex) && ((currentFieldIndex % 2) == 1))
                      || ((roundedField == currentFieldIndex) && ((currentFieldIndex % 2) == 1)))
                      && ((nFrames == 1 && computedField == (roundedField + 1))
                      || (nFrames == -1 && computedField == (roundedField - 1))))
                    {
                        // Back to composer time by adding Start. The position already lies on a
                        // field, so no further rounding is requested.
                        long position = computedPosition + videoTimelineObject.Start;
                        SetVideoPosition(position, SetPositionPlayMode.PlayState, PositioningMode.Independent, VideoPositionRoundingMode.None);
                        return;
                    }
                    // The caller's positioning mode reaches the native step, while the
                    // special-field seek above always uses Independent.
                    videoTimelineObject.StepFrames(nFrames, positioningMode);
                    return;
                }
                else
                {
                    // On the non-native path the caller's positioning mode is passed through.
                    long position = computedPosition + videoTimelineObject.Start;
                    SetVideoPosition(position, SetPositionPlayMode.PlayState, positioningMode, VideoPositionRoundingMode.None);
                    return;
                }
            }
        }

        /// <summary>
        /// Starts playing.
        /// </summary>
        public void Play()
        {
            // Cancels any PlayTo target. With a current object, the first Play on a platform that
            // needs an initial play uses ForcePlay and records that it happened, so later calls
            // use Play. Without a current object, the request is parked and ActivateTimelineObject
            // applies it when a video object becomes active. In every case the intent is recorded
            // as the last play/pause state.
            ResetPlayToVideoPosition();
            IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;

            if (videoTimelineObject != null)
            {
                if (CanInitialPlay)
                {
                    // Workaround for errors occuring when calling SetPosition *before* Play is called for the first time.
                    videoTimelineObject.ForcePlay();
                    m_initialPlayExecuted = true;
                }
                else
                {
                    videoTimelineObject.Play();
                }
            }
            else
            {
                TransportState currentTS = TransportState;

                Logger.Log(".......................GenericCorePlayer.Play setting m_pendingPlayPauseStateForActivate = playing: ts = " + currentTS.ToString());
                m_pendingPlayPauseStateForActivate = TransportState.Playing;
            }

            SetLastPlayPauseState(TransportState.Playing);

        }

        /// <summary>
        /// Plays until a given position is reached and then pauses. Overrides a previous PlayTo command.
        /// 
        /// </summary>
        /// <param name="composerPosition"></param>
        public void PlayTo(long composerPosition)
        {
            // Play runs before the target is stored, because Play clears m_playToVideoPosition;
            // storing first would lose the target.
            if (TransportState != TransportState.Playing)
                Play();

            // The target is stored PlayToOffset earlier than requested and clamped at 0; any
            // target smaller than PlayToOffset becomes 0.
            // videoTimelineObject_CheckPlayToVideoPositionReached compares against it.
            m_playToVideoPosition = composerPosition - this.PlayToOffset;
            if (m_playToVideoPosition < 0)
                m_playToVideoPosition = 0;
        }

        /// <summary>
        /// Pauses.
        /// </summary>
        public void Pause()
        {
            // Mirrors Play: it cancels PlayTo, pauses the current object or parks the request for
            // activation, and records Paused as the last intent.
            if (!CanPause)
                return;

            ResetPlayToVideoPosition();
            IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
            if (videoTimelineObject != null)
            {
                videoTimelineObject.Pause();
            }
            else
            {
                TransportState currentTS = TransportState;
                Logger.Log(".......................GenericCorePlayer.Pause setting m_pendingPlayPauseStateForActivate = paused: ts = " + currentTS.ToString());
                m_pendingPlayPauseStateForActivate = TransportState.Paused;
            }

            SetLastPlayPauseState(TransportState.Paused);
        }

        /// <summary>
        /// Concludes PlayTo, StepBack/Forward and Pause/Resume commands.
        /// </summary>
        public void TogglePlayPause()
        {
            // Without a current object nothing happens, and unlike Play and Pause the last
            // play/pause state is not updated here.
            if (!CanTogglePlayPause)
                return;

            ResetPlayToVideoPosition();
            IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
            if (videoTimelineObject != null)
            {
                videoTimelineObject.TogglePlayPause();
            }
        }

        /// <summary>
        /// Stops playing.
        /// </summary>
        public void Stop()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Special version of Stop.
        /// </summary>
        public void Stop(long stopPosition)
        {
            // The composer position is turned into the object's local position by subtracting its
            // Start. Without a current object the call does nothing.
            ResetPlayToVideoPosition();
            IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
            if (videoTimelineObject != null)
            {
                videoTimelineObject.Stop(stopPosition - videoTimelineObject.Start);
            }
        }

        /// <summary>
        /// Directly goes to the given position and stays in the same TransportState as before.
        /// (This may yield unexpected results, for example it is valid to jump back from the coda to a section's sync point, which results in PlayState remaining Processing although VideoPosition is now smaller than Cycle position.)
        /// </summary>
        public bool SetVideoPosition(long videoPosition, SetPositionPlayMode newPlayMode, PositioningMode positioningMode, VideoPositionRoundingMode vprm)
        {
            // There are three paths. If the current object's media is ready but not opened and the
            // platform plays in place, the position is parked and Play is issued to open the
            // media; this call returns false, and OnMediaOpened later re-enters with the parked
            // position. Otherwise, when an active object covers the position, the local position
            // (composer minus Start) is applied directly and that object's result is returned. In
            // the remaining cases the objects are laid out, deactivated and activated around the
            // position, and the result is true.
            IGenericVideoTimelineObject oldVideoTimelineObject = CurrentVideoTimelineObject;

            Logger.Log("GenericCorePlayer.SetVideoPosition position=" + videoPosition.ToString() + " m_pendingVideoPositionAfterFirstMediaOpened=" + m_pendingVideoPositionAfterFirstMediaOpened.ToString());

            if (oldVideoTimelineObject != null)
                Logger.Log("GenericCorePlayer.SetVideoPosition videoTimelineObject0.IsMediaReadyButNotOpenedYet=" + oldVideoTimelineObject.IsMediaReadyButNotOpenedYet.ToString());

            if (oldVideoTimelineObject != null && oldVideoTimelineObject.IsMediaReadyButNotOpenedYet)
            {
                if (m_platformVideoCapabilities.SupportsInPlacePlayback)
                {
                    // Windows seems to require at least one MediaReady event before any further commands (SeekTo or GeVideoPosition nad so on)
                    m_pendingVideoPositionAfterFirstMediaOpened = videoPosition;
                    // Stored so OnMediaOpened repeats the seek with the rounding mode of the
                    // original request.
                    m_pendingVprm = vprm;

                    Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                    Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                    Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                    Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                    Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                    Logger.Log(">>>>>>>>>>>>>>>>>>>>>> GenericCorePlayer.SetVideoPosition, triggering initial play: m_pendingVideoPositionAfterFirstMediaOpened=" + m_pendingVideoPositionAfterFirstMediaOpened.ToString());
                    Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                    Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                    Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                    Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                    Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                    oldVideoTimelineObject.Play();
                }
                else
                {
                    // Cleared so a later MediaOpened does not replay an older parked request.
                    m_pendingVideoPositionAfterFirstMediaOpened = -1;

                    Logger.Log(">>>>>>>>>>>>>>>>>>>>>> GenericCorePlayer.SetVideoPosition, NOT triggering initial play: m_pendingVideoPositionAfterFirstMediaOpened=" + m_pendingVideoPositionAfterFirstMediaOpened.ToString());


                    ResetPlayToVideoPosition();
                    // Recorded before activation so ComposerPosition can fall back to it and later
                    // Update passes activate around it.
                    m_position = videoPosition;

                    IGenericVideoTimelineObject newVideoTimelineObject = GetVideoTimelineObjectFromPosition(videoPosition);
                    if (newVideoTimelineObject != null && newVideoTimelineObject.IsActive)
                    {
                        long localPosition = videoPosition - newVideoTimelineObject.Start;
                        Logger.Log("GenericCorePlayer.SetVideoPosition, videoTimelineObject2.SetVideoPosition to " + localPosition.ToString());
                        return newVideoTimelineObject.SetVideoPosition(localPosition, positioningMode, vprm);
                    }
                    else
                    {
                        bool bPlay = m_lastPlayPauseState == TransportState.Playing;

                        Logger.Log("GenericCorePlayer.SetVideoPosition, current active TLO starts at " + this.CurrentVideoTimelineObject.Start.ToString());

                        Logger.Log("GenericCorePlayer.SetVideoPosition, activating another TLO bPlay=" + bPlay.ToString());
                        // Durations are refreshed before the range checks, so Start and End
                        // reflect the current layout when objects are deactivated and activated.
                        UpdateTimelineObjectDurations();
                        DeactivateTimelineObjects(videoPosition);
                        ActivateTimelineObjects(videoPosition, bPlay, vprm, true);

                        var currentVideoTimelineObjectAfterActivate = CurrentVideoTimelineObject;
                        if (currentVideoTimelineObjectAfterActivate != null)
                            Logger.Log("GenericCorePlayer.SetVideoPosition, new active TLO starts at " + currentVideoTimelineObjectAfterActivate.Start.ToString());
                        else
                            Logger.Log("!!!!!!!!!!!!!!!!!!!!!!!!!! GenericCorePlayer.SetVideoPosition, NO ACTIVE TLO ");
                    }
                    return true;
                }

                return false;
            }
            else
            {
                ResetPlayToVideoPosition();
                m_position = videoPosition;

                IGenericVideoTimelineObject newVideoTimelineObject = GetVideoTimelineObjectFromPosition(videoPosition);
                if (newVideoTimelineObject != null && newVideoTimelineObject.IsActive)
                {
                    long localPosition = videoPosition - newVideoTimelineObject.Start;
                    return newVideoTimelineObject.SetVideoPosition(localPosition, positioningMode, vprm);
                }
                else
                {
                    bool bPlay = m_lastPlayPauseState == TransportState.Playing;

                    // For a composition object the target is parked, so ComposerPosition reports
                    // it until activation succeeds and clears it.
                    if (newVideoTimelineObject is IVideoCompositionTimelineObject)
                        m_pendingComposerPositionForActivate = videoPosition;

                    // The initial play is only forced when the caller asked to play and there is
                    // an old object to force.
                    if (CanInitialPlay && newPlayMode == SetPositionPlayMode.Play && oldVideoTimelineObject != null)
                    {
                        // Workaround for errors occuring when activating a new media (decoding graph) and calling SetPosition *before* Play is called for the first time.
                        Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                        Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                        Logger.Log("GenericCorePlayer.SetVideoPosition for iPhone and co: before INITIAL PLAY");
                        oldVideoTimelineObject.ForcePlay();
                        m_initialPlayExecuted = true;
                        Logger.Log("GenericCorePlayer.SetVideoPosition for iPhone and co: after INITIAL PLAY");
                        Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                        Logger.Log(">>>>>>>>>>>>>>>>>>>>>>");
                    }

                    UpdateTimelineObjectDurations();

                    DeactivateTimelineObjects(videoPosition);
                    ActivateTimelineObjects(videoPosition, bPlay, vprm, true);

                    return true;
                }
            }
        }

        /// <summary>
        /// Rounds the video position (Field:=down -> Level0; TempInclusiveEnd:=up -> Level2)
        /// </summary>
        public long RoundVideoPosition(long videoPosition, VideoPositionRoundingMode vprm)
        {
            // The frame rate comes from GetFrameRate, and Field is upgraded to InterlacedField at
            // high rates before the shared helper rounds.
            FrameRate fr = GetFrameRate();
            VideoPositionRoundingMode vprmFixed = GetFixedVideoPositionRoundMode(vprm, fr);
            return VideoPositionHelper.RoundVideoPosition(videoPosition, fr, vprmFixed);
        }

        /// <summary>
        /// At 31 frames per second or more, Field becomes InterlacedField; at 25 it stays Field.
        /// Every other mode is returned unchanged at any rate.
        /// </summary>
        internal static VideoPositionRoundingMode GetFixedVideoPositionRoundMode(VideoPositionRoundingMode vprm, FrameRate frameRate)
        {
            if (vprm == VideoPositionRoundingMode.Field && frameRate.FramesPerSec >= 31)
                return VideoPositionRoundingMode.InterlacedField;

            return vprm;
        }

        /// <summary>
        /// Converts the video position into a global field index.
        /// </summary>
        public long GetFieldIndex(long videoPosition, VideoPositionRoundingMode vprm)
        {
            // Applies the same mode substitution as RoundVideoPosition, so rounding and indexing
            // agree for the same input.
            FrameRate fr = GetFrameRate();
            VideoPositionRoundingMode vprmFixed = GetFixedVideoPositionRoundMode(vprm, fr);
            return VideoPositionHelperBase.GetFieldIndex(videoPosition, fr, vprmFixed);
        }

        /// <summary>
        /// A range for all actual navigation (like step/pause etc).
        /// </summary>
        public void SetPlayRange(long start, long end)
        {
            // Replaces the play range and re-arms cue-out detection. m_lastComposerPosition is
            // cleared. If the current position already lies at or past the new end, it is set to
            // end-1, so the next Update still sees a move from below the end and can raise
            // SectionCueOutReached, subject to its jump limit.
            Logger.Log(string.Format("GVP.SetPlayRange A start={0}  end={1}", m_playRangeStart, m_playRangeEnd));
            m_playRangeStart = start;
            m_playRangeEnd = end;
            Logger.Log(string.Format("GVP.SetPlayRange B start={0}  end={1}", m_playRangeStart, m_playRangeEnd));

            Logger.Log("=====================================================================================");
            Logger.Log(string.Format("****** SetPlayRange() setting m_lastComposerPosition old={0}  new={1}", m_lastComposerPosition, -1));
            m_lastComposerPosition = -1;

            if (ComposerPosition >= m_playRangeEnd)
            {
                m_lastComposerPosition = m_playRangeEnd - 1;
            }
        }

        public void GetPlayRange(ref long start, ref long end)
        {
            start = m_playRangeStart;
            end = m_playRangeEnd;
        }

        /// <summary>
        /// Valid only when both bounds were set; either sentinel makes it false.
        /// </summary>
        public bool IsPlayRangeValid
        {
            get
            {
                return m_playRangeStart != long.MinValue && m_playRangeEnd != long.MaxValue;
            }
        }

        /// <summary>
        /// With the end back at long.MaxValue, no position can reach it, so cue-out detection stays
        /// off until a new range is set.
        /// </summary>
        public void ResetPlayRange()
        {
            Logger.Log(string.Format("GVP.ResetPlayRange A start={0}  end={1}", m_playRangeStart, m_playRangeEnd));
            m_playRangeStart = long.MinValue;
            m_playRangeEnd = long.MaxValue;
            Logger.Log(string.Format("GVP.ResetPlayRange B start={0}  end={1}", m_playRangeStart, m_playRangeEnd));

            Logger.Log("=====================================================================================");
            Logger.Log(string.Format("****** ResetPlayRange() setting m_lastComposerPosition old={0}  new={1}", m_lastComposerPosition, -1));
            m_lastComposerPosition = -1;
        }

        /// <summary>
        /// A separate range used exclusively for single frame stepping (like knob with arrows but without any video pausing stuff)
        /// </summary>
        public void SetSteppingRange(long start, long end)
        {
            // The stepping range is independent of the play range, is given in composer time and
            // is not checked for start <= end.
            m_steppingRangeStart = start;
            m_steppingRangeEnd = end;
        }

        public void GetSteppingRange(ref long start, ref long end)
        {
            start = m_steppingRangeStart;
            end = m_steppingRangeEnd;
        }

        public bool IsSteppingRangeValid
        {
            get
            {
                return ((m_steppingRangeStart != long.MinValue) && (m_steppingRangeEnd != long.MaxValue));
            }
        }

        public void ResetSteppingRange()
        {
            m_steppingRangeStart = long.MinValue;
            m_steppingRangeEnd = long.MaxValue;
        }

        /// <summary>
        /// In composer time, with long.MinValue meaning none. CanStepFrames and StepFrames convert
        /// it to local time, and an odd special field is not skipped over when stepping.
        /// </summary>
        public long SpecialPosition
        {
            get
            {
                return m_specialPosition;
            }
            set
            {
                m_specialPosition = value;
            }
        }


        /// <summary>
        /// The play mode when the end of a section is reached.
        /// </summary>
        public PlayMode PlayMode
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }


        /// <summary>
        /// Sets a preview source
        /// </summary>
        public void SetPlayerPoolSettings(PreviewSource previewSource)
        {
            // Only affects objects created afterwards, because the visitor and PreloadMedia read
            // m_previewSource when they create objects.
            m_previewSource = previewSource;
        }

        /// <summary>
        /// Returns true if the platform supports inplace playback.
        /// </summary>
        public bool SupportsInPlacePlayback
        {
            get
            {
                return m_platformVideoCapabilities.SupportsInPlacePlayback;
            }
        }

        /// <summary>
        /// Returns true if the platform supports exact positioning in the middle of a frame.
        /// </summary>
        public bool SupportsExactPositioning
        {
            get
            {
                return m_platformVideoCapabilities.SupportsExactPositioning;
            }
        }

        /// <summary>
        /// Returns true if the platform supports immediate positioning.
        /// </summary>
        public bool SupportsImmediatePositioning
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the platform specific number of milliseconds to sleep after a native frame stepping operation.
        /// </summary>
        public int NativeSteppingVideoPositionDelayMS
        {
            get
            {
                return m_platformVideoCapabilities.NativeSteppingVideoPositionDelayMS;
            }
        }

        public long SectionExtension
        {
            get { return TimeConversion.SecondsToReferenceTime(0.05); }
        }

        public long MinSectorIntervalForPlaying
        {
            get { return TimeConversion.SecondsToReferenceTime(0.21); }
        }

        /// <summary>
        /// The three durations are fixed and converted from seconds on each read; PlayToOffset is
        /// subtracted from every PlayTo target.
        /// </summary>
        public long PlayToOffset
        {
            get { return TimeConversion.SecondsToReferenceTime(0.17); }
        }

        public bool HasRealCompositionTimeline
        {
            get { return false; }
        }

        public VideoRenderingTechnology VideoRenderingTechnology
        {
            get { throw new NotImplementedException(); }
        }

        #region Volume

        public double Volume
        {
            get
            {
                return m_volume;
            }
            // The value is stored, pushed to all audio-capable objects and VolumeChanged is
            // raised, even when the value did not change.
            set
            {
                m_volume = value;
                UpdateVolume();
                RaiseEvent(VolumeChanged);
            }
        }
        public bool IsMute
        {
            get
            {
                return m_bMute;
            }
            set
            {
                m_bMute = value;
                UpdateVolume();
                RaiseEvent(VolumeChanged);
            }
        }

        /// <summary>
        /// Goes through the IsMute setter, so the objects are updated and VolumeChanged is raised.
        /// </summary>
        public void ToggleVolumeOnOff()
        {
            IsMute = !IsMute;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the section count has changed.
        /// </summary>
        public event VideoEventHandler SectionCountChanged;

        /// <summary>
        /// Raised when the section duration has changed.
        /// </summary>
        public event VideoEventHandler SectionDurationChanged;

        /// <summary>
        /// Raised whenever the current section changes in any way (e.g. current section increases or TO scenario applied...).
        /// </summary>
        public event VideoEventHandler CurrentSectionChanged;

        /// <summary>
        /// Raised when the current sector has changed.
        /// </summary>
        public event VideoEventHandler CurrentSectorChanged;

        /// <summary>
        /// Raised when the volume has changed.
        /// </summary>
        public event VideoEventHandler VolumeChanged;

        /// <summary>
        /// Acquire and preload the given document with MediaComponent.PreloadDocument
        /// </summary>
        public event VideoEventHandler PreloadNextDocumentSuggested;

        /// <summary>
        /// Raised whenever the overall timeline changes.
        /// </summary>
        public event VideoEventHandler TimelineChanged;

        /// <summary>
        /// Raised when the video position changes (except during playback).
        /// </summary>
        public event VideoEventHandler VideoPositionChanged;

        /// <summary>
        /// Raised when the total duration has changed.
        /// </summary>
        public event VideoEventHandler VideoDurationChanged;

        /// <summary>
        /// Raised when the SetVideoPosition was called with an invalid position.
        /// </summary>
        public event VideoEventHandler InvalidVideoPositionRequested;

        /// <summary>
        /// Raised when the pending position was reached.
        /// </summary>
        public event VideoEventHandler PendingVideoPositionReached;

        /// <summary>
        /// Raised when the PlayTo is completed.
        /// </summary>
        public event VideoEventHandler PlayToVideoPositionReached;

        /// <summary>
        /// Raised whenever the end of a section is reached.
        /// </summary>
        public event VideoEventHandler SectionCueOutReached;

        /// <summary>
        /// Raised when the media is ready for processing but is not opened yet (ready opening).
        /// </summary>
        public event VideoEventHandler MediaReady;

        /// <summary>
        /// Raised when the media was successfully opened.
        /// </summary>
        public event VideoEventHandler MediaOpened;

        /// <summary>
        /// Raised when the media can't be opened or there was an other exception
        /// </summary>
        public event VideoExceptionEventHandler MediaFailed;

        /// <summary>
        /// When the TransportState has changed.
        /// </summary>
        public event VideoEventHandler TransportStateChanged;

        /// <summary>
        /// Raised when the media is buffering or not anymore.
        /// </summary>
        /// <remarks>
        /// Buffering is the procedure of accumulating a certain amount of data in order to recommence playback after reaching the end of the current "True Random Access Window" in case of progressive download.
        /// </remarks>
        public event VideoEventHandler BufferingProgressChanged;

        /// <summary>
        /// Raised when the media download progress has changed
        /// </summary>
        public event VideoEventHandler DownloadProgressChanged;

        #endregion


        #region Visual object creation

        public IGroupVisualObject CreateGroupVisualObject()
        {
            return m_visualObjectFactory.CreateGroupVisualObject();
        }

        public IShapeVisualObject CreateShapeVisualObject()
        {
            return m_visualObjectFactory.CreateShapeVisualObject();
        }

        public ITextVisualObject CreateTextVisualObject()
        {
            return m_visualObjectFactory.CreateTextVisualObject();
        }

        public IImageVisualObject CreateImageVisualObject(string path)
        {
            return m_visualObjectFactory.CreateImageVisualObject(path);
        }

        /// <summary>
        /// For the preload object this returns the visual prepared by PreloadMedia, gives it the
        /// object's Id and clears both preload fields. Ownership passes to the caller, and Reset,
        /// PreloadMedia and DisposeDerived no longer dispose them. A later request for the same
        /// object goes to the factory.
        /// </summary>
        public IVideoVisualObject CreateVideoVisualObject(IVideoTimelineObject videoTimelineObject)
        {
            IVideoVisualObject videoVisualObject = null;

            if (videoTimelineObject == m_preloadVideoTimelineObject)
            {
                videoVisualObject = m_preloadVideoVisualObject;
                videoVisualObject.Id = videoTimelineObject.Id;
                m_preloadVideoVisualObject = null;
                m_preloadVideoTimelineObject = null;
            }
            else
            {
                videoVisualObject = m_visualObjectFactory.CreateVideoVisualObject(videoTimelineObject);
            }

            return videoVisualObject;
        }


        public IVideoCompositionVisualObject CreateVideoCompositionVisualObject(IVideoCompositionTimelineObject videoCompositionTimelineObject)
        {
            return m_visualObjectFactory.CreateVideoCompositionVisualObject(videoCompositionTimelineObject);
        }

        public ILiveVideoVisualObject CreateLiveVideoVisualObject(string captureDevicePath, VideoOrientation orientation)
        {
            return m_visualObjectFactory.CreateLiveVideoVisualObject(captureDevicePath, orientation);
        }

        #endregion

        #region Initial play

        /// <summary>
        /// An initial play is needed without in-place playback, or when the platform lacks the
        /// MediaReady event and requires an initial play.
        /// </summary>
        private bool PlatformNeedsInitialPlay
        {
            get
            {
                if (!m_platformVideoCapabilities.SupportsInPlacePlayback)
                    return true;

                if (!m_platformVideoCapabilities.SupportsMediaReady && m_platformVideoCapabilities.RequiresInitialPlay)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// A one-shot flag: once Play or SetVideoPosition forces the initial play,
        /// m_initialPlayExecuted stays set, because nothing in this class clears it.
        /// </summary>
        private bool CanInitialPlay
        {
            get
            {
                return !m_initialPlayExecuted && PlatformNeedsInitialPlay;
            }
        }

        #endregion

        /// <summary>
        /// Fills the buffer at the current field position via the fill buffer callback.
        /// </summary>
        protected void FillBuffer()
        {
            // The position is clipped to the current object's range, so the callback is never
            // asked to fill for the following clip's first field.
            long fieldPosition = GetComposerFieldPosition(true);
            if (m_fillBufferCallback != null)
            {
                m_fillBufferCallback.FillBuffer(m_drawingDevice, fieldPosition);
            }
        }

        /// <summary>
        /// An explicitly set rate above zero wins. Otherwise the rate comes from the first active
        /// object if it is a video object, or else from the enabled video object at the composer
        /// position. Without either, or without a media descriptor, 1000/1 is returned.
        /// </summary>
        private FrameRate GetFrameRate()
        {
            if (m_frameRate.FramesPerSec > 0)
                return m_frameRate;

            IVideoTimelineObject videoTimelineObject = CurrentTimelineObject as IVideoTimelineObject;
            if (videoTimelineObject == null)
            {
                long composerPosition = ComposerPosition;
                videoTimelineObject = GetVideoTimelineObjectFromPosition(composerPosition);
            }

            if (videoTimelineObject == null || videoTimelineObject.MediaDescriptor == null)
                return new FrameRate(1000, 1);

            return videoTimelineObject.MediaDescriptor.FrameRate;
        }

        #region Update

        /// <summary>
        /// The flag makes ResetPlayToVideoPosition do nothing during the pass, so Play, Pause or
        /// stepping triggered by object updates keeps a running PlayTo target.
        /// </summary>
        protected bool Update()
        {
            m_isUpdating = true;
            bool result = UpdatePrivate();
            m_isUpdating = false;
            return result;
        }

        /// <summary>
        /// Each pass lays the clips out, deactivates objects outside m_position and activates those
        /// covering it, then updates each active, enabled object. It returns false as soon as an
        /// update or a raised event changed the list (its count or the object at the current
        /// index), leaving the rest for the next call. True means every object was visited.
        /// </summary>
        private bool UpdatePrivate()
        {
            // Objects activated during the pass start playing only if the last user intent was
            // Playing.
            bool bPlay = m_lastPlayPauseState == TransportState.Playing;

            UpdateTimelineObjectDurations();
            DeactivateTimelineObjects(m_position);
            ActivateTimelineObjects(m_position, bPlay, VideoPositionRoundingMode.InterlacedField, false);

            int timelineObjectCount = m_timelineObjects.Count;
            for (int i = 0; i < timelineObjectCount; i++)
            {
                ITimelineObject timelineObject = m_timelineObjects[i];
                // Inactive or disabled objects are neither updated nor used for cue-out detection.
                if (!timelineObject.IsActive || !timelineObject.IsEnabled)
                    continue;

                IGenericTimelineObject genericTimelineObject = timelineObject as IGenericTimelineObject;
                if (genericTimelineObject != null)
                {
                    genericTimelineObject.Update(this);

                    // the list of timeline objects may have changed during the update
                    if (m_timelineObjects.Count != timelineObjectCount)
                        return false;
                    if (timelineObject != m_timelineObjects[i])
                        return false;
                }

                IGenericVideoTimelineObject videoTimelineObject = timelineObject as IGenericVideoTimelineObject;
                if (videoTimelineObject != null)
                {
                    long videoPosition = videoTimelineObject.VideoPosition;
                    long composerPosition = videoTimelineObject.Start + videoPosition;

                    // A cue-out crossing means the previous recorded position was below the play
                    // range end and this one is at or past it. -1 disables detection, and after a
                    // report long.MaxValue disables it as well, so each crossing is reported once.
                    if (m_lastComposerPosition >= 0 && m_lastComposerPosition < m_playRangeEnd && composerPosition >= m_playRangeEnd)
                    {
                        long maxJump = TimeConversion.SecondsToReferenceTime(0.5);
                        Logger.Log(string.Format("crossed playrange end p={0}  start={1}  end={2}   last={3}", composerPosition, m_playRangeStart, m_playRangeEnd, m_lastComposerPosition));

                        // Reported only when the position advanced less than half a second past
                        // the last one. A larger jump is logged and not reported, and the position
                        // is still recorded below, so a jump beyond the end suppresses the event
                        // for that crossing.
                        if (composerPosition < m_lastComposerPosition + maxJump)
                        {
                            Logger.Log("((((((((((((((((((((((((((((((((((((((((((((((((((((((((((");
                            Logger.Log("(((((((((((((((((((((((((((((((((((((((((((((((((((((((((((");
                            Logger.Log(string.Format("p={0}  start={1}  end={2}", composerPosition, m_playRangeStart, m_playRangeEnd));
                            Logger.Log("CUEOUTREACHED");
                            RaiseEvent(SectionCueOutReached, this, null);
                            Logger.Log("=====================================================================================");
                            Logger.Log(string.Format("****** CUEOUTREACHED setting m_lastComposerPosition old={0}  new={1}", m_lastComposerPosition, long.MaxValue));
                            m_lastComposerPosition = long.MaxValue;
                            Logger.Log(")))))))))))))))))))))))))))))))))))))))))))))))))))))))))))");
                            Logger.Log("))))))))))))))))))))))))))))))))))))))))))))))))))))))))))");

                            // the event handlers may have changed the list of timeline objects
                            if (m_timelineObjects.Count != timelineObjectCount)
                                return false;
                            if (timelineObject != m_timelineObjects[i])
                                return false;
                        }
                        else
                        {
                            Logger.Log("===================================================================================");
                            Logger.Log("====================================================================================");
                            Logger.Log("IGNORING FAKE CUEOUTREACHED (usually happening on iPad");
                            Logger.Log("====================================================================================");
                            Logger.Log("===================================================================================");
                        }
                    }

                    // Recorded for every visited video object, so the next pass compares against
                    // this position.
                    m_lastComposerPosition = composerPosition;
                }
            }

            return true;
        }

        #endregion

        #region Timeline object activation

        /// <summary>
        /// Checks each object under its own lock. The range is half-open: with Start 0 and End
        /// 1000, position 999 is inside and 1000 belongs to a clip starting at 1000. Inactive
        /// objects that are enabled or need initial activation are activated. A parked composer
        /// position replaces position for this and every later object in the loop. The parked value
        /// is cleared only once an object actually became active; an object that defers activation
        /// leaves it pending.
        /// </summary>
        private void ActivateTimelineObjects(long position, bool bPlay, VideoPositionRoundingMode vprm, bool bFillBufferIfNoInitializedTLOFound)
        {
            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                ITimelineObject timelineObject = m_timelineObjects[i];
                lock (timelineObject.LockObject)
                {
                    bool isInRange = position >= timelineObject.Start && position < timelineObject.End;
                    bool isActive = timelineObject.IsActive;
                    bool isEnabled = timelineObject.IsEnabled;
                    bool requiresInitialActivation = timelineObject.RequiresInitialActivation;

                    if (isInRange && !isActive && (isEnabled || requiresInitialActivation))
                    {
                        if (m_pendingComposerPositionForActivate >= 0)
                            position = m_pendingComposerPositionForActivate;

                        ActivateTimelineObject(timelineObject, position, bPlay, vprm);

                        if (timelineObject.IsActive)
                            m_pendingComposerPositionForActivate = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Deactivates every active object whose half-open range does not contain position, whether
        /// or not it is enabled.
        /// </summary>
        private void DeactivateTimelineObjects(long position)
        {
            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                ITimelineObject timelineObject = m_timelineObjects[i];
                bool isInRange = position >= timelineObject.Start && position < timelineObject.End;
                if (!isInRange && timelineObject.IsActive)
                    DeactivateTimelineObject(timelineObject);
            }
        }

        private void DeactivateAllTimelineObjects()
        {
            DeactivateTimelineObjects(long.MinValue);
        }

        /// <summary>
        /// The running offset lays clips out back to back in list order. UpdateDuration returns
        /// only the growth since its previous call, so repeated calls add each growth once.
        /// </summary>
        private void UpdateTimelineObjectDurations()
        {
            long offset = 0;
            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                IGenericVideoTimelineObject genericVideoTimelineObject = m_timelineObjects[i] as IGenericVideoTimelineObject;
                if (genericVideoTimelineObject != null)
                {
                    long duration = genericVideoTimelineObject.UpdateDuration(offset);
                    offset += duration;
                    m_timelineDuration += duration;
                }
            }
        }

        /// <summary>
        /// Non-video objects are just activated. A video object that is not initialized is not
        /// activated; its play intent is parked instead, unless an intent is already parked, so the
        /// first request wins. An initialized object consumes a parked intent, which overrides
        /// bPlay once and resets to NoSource. It is then activated at its local position, and its
        /// events are hooked, so forwarding follows activation.
        /// </summary>
        private void ActivateTimelineObject(ITimelineObject timelineObject, long position, bool bPlay, VideoPositionRoundingMode vprm)
        {
            IGenericVideoTimelineObject videoTimelineObject = timelineObject as IGenericVideoTimelineObject;
            if (videoTimelineObject == null)
            {
                timelineObject.Activate();
                return;
            }

            if (videoTimelineObject.IsInitialized)
            {
                if (m_pendingPlayPauseStateForActivate == TransportState.Playing)
                {
                    TransportState currentTS = TransportState;
                    Logger.Log(".....................ActivateTimelineObject: ts = " + currentTS.ToString());
                    Logger.Log("m_pendingPlayPauseStateForActivate = playing");
                    bPlay = true;
                    m_pendingPlayPauseStateForActivate = TransportState.NoSource;
                }
                else if (m_pendingPlayPauseStateForActivate == TransportState.Paused)
                {
                    TransportState currentTS = TransportState;
                    Logger.Log(".....................ActivateTimelineObject: ts = " + currentTS.ToString());
                    Logger.Log("m_pendingPlayPauseStateForActivate = paused");
                    bPlay = false;
                    m_pendingPlayPauseStateForActivate = TransportState.NoSource;
                }
                else
                {
                    TransportState currentTS = TransportState;
                    Logger.Log(".......................ActivateTimelineObject: ts = " + currentTS.ToString());
                    Logger.Log("keeping bPlay=" + bPlay.ToString());
                }

                videoTimelineObject.Activate(position - videoTimelineObject.Start, bPlay, vprm);
                RegisterEvents(videoTimelineObject);
            }
            else if (m_pendingPlayPauseStateForActivate != TransportState.Playing && m_pendingPlayPauseStateForActivate != TransportState.Paused)
            {
                TransportState currentTS = TransportState;
                Logger.Log(".......................ActivateTimelineObject: ts = " + currentTS.ToString());
                Logger.Log("ELSE bPlay=" + bPlay.ToString());
                m_pendingPlayPauseStateForActivate = bPlay ? TransportState.Playing : TransportState.Paused;
            }
        }

        /// <summary>
        /// Events are unhooked first, so nothing is forwarded while the object winds down. The
        /// object is disconnected on singleton platforms, when too many objects are incomplete and
        /// this one is incomplete too, or when too many are connected. The counts include this
        /// object itself: with MaxConnectedCount 2 and three connected objects, it disconnects.
        /// </summary>
        private void DeactivateTimelineObject(ITimelineObject timelineObject)
        {
            IGenericVideoTimelineObject videoTimelineObject = timelineObject as IGenericVideoTimelineObject;
            if (videoTimelineObject == null)
            {
                timelineObject.Deactivate();
                return;
            }

            UnregisterEvents(videoTimelineObject);

            int incompleteCount = GetIncompleteVideoTimelineObjectCount();
            int connectedCount = GetConnectedVideoTimelineObjectCount();
            bool isComplete = videoTimelineObject.IsComplete;
            bool isSingleton = m_platformVideoCapabilities.IsSingleton;
            int maxConnectedCount = m_platformVideoCapabilities.MaxConnectedCount;
            int maxIncompleteCount = m_platformVideoCapabilities.MaxIncompleteCount;
            bool mustSeekToEnd = m_platformVideoCapabilities.MustSeekToEnd;

            bool disconnect = isSingleton || (incompleteCount > maxIncompleteCount && !isComplete) || connectedCount > maxConnectedCount;
            videoTimelineObject.Deactivate(disconnect, mustSeekToEnd);
        }

        private int GetIncompleteVideoTimelineObjectCount()
        {
            int count = 0;
            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                IGenericVideoTimelineObject genericVideoTimelineObject = m_timelineObjects[i] as IGenericVideoTimelineObject;
                if (genericVideoTimelineObject != null && !genericVideoTimelineObject.IsComplete)
                    count++;
            }
            return count;
        }

        private int GetConnectedVideoTimelineObjectCount()
        {
            int count = 0;
            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                IGenericVideoTimelineObject genericVideoTimelineObject = m_timelineObjects[i] as IGenericVideoTimelineObject;
                if (genericVideoTimelineObject != null && genericVideoTimelineObject.IsConnected)
                    count++;
            }
            return count;
        }

        #endregion

        #region Timeline object lookup

        /// <summary>
        /// Returns the first active and enabled video object in list order. An object that is
        /// active but disabled is never chosen.
        /// </summary>
        private IGenericVideoTimelineObject CurrentVideoTimelineObject
        {
            get
            {
                if (m_virtualComposerPosition >= 0)
                    throw new NotImplementedException();

                for (int i = 0; i < m_timelineObjects.Count; i++)
                {
                    IGenericVideoTimelineObject genericVideoTimelineObject = m_timelineObjects[i] as IGenericVideoTimelineObject;
                    if (genericVideoTimelineObject != null && genericVideoTimelineObject.IsActive && genericVideoTimelineObject.IsEnabled)
                        return genericVideoTimelineObject;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the first enabled video object, in list order, whose half-open range contains
        /// position, whether active or not. With overlapping clips the earlier entry wins.
        /// </summary>
        private IGenericVideoTimelineObject GetVideoTimelineObjectFromPosition(long position)
        {
            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                IGenericVideoTimelineObject genericVideoTimelineObject = m_timelineObjects[i] as IGenericVideoTimelineObject;
                if (genericVideoTimelineObject != null && genericVideoTimelineObject.IsEnabled
                    && position >= genericVideoTimelineObject.Start && position < genericVideoTimelineObject.End)
                    return genericVideoTimelineObject;
            }
            return null;
        }

        /// <summary>
        /// Any kind of timeline object qualifies; null entries are skipped.
        /// </summary>
        private ITimelineObject CurrentTimelineObject
        {
            get
            {
                for (int i = 0; i < m_timelineObjects.Count; i++)
                {
                    ITimelineObject timelineObject = m_timelineObjects[i];
                    if (timelineObject != null && timelineObject.IsActive && timelineObject.IsEnabled)
                        return timelineObject;
                }
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Works in field indices, two per frame, and returns a position at the current frame rate.
        /// An odd current field stepping an even count moves one field less: from 7, +2 targets 8
        /// and -2 targets 6. An odd special field between the start and target is not skipped: from
        /// 6 with +2 the target becomes 7. A target beyond the range start or end returns
        /// long.MinValue or long.MaxValue. Otherwise a forward target before the start is clamped
        /// to the start, and a backward target after end-2 is clamped to end-2.
        /// </summary>
        private long ComputeSteppingVideoPosition(long currentPosition, int nFields, long specialPosition, long steppingRangeStart, long steppingRangeEnd)
        {
            if (nFields == 0)
                return currentPosition;

            long currentField = GetFieldIndex(currentPosition, VideoPositionRoundingMode.Field);
            long specialField = long.MinValue;
            if (specialPosition != long.MinValue)
                specialField = GetFieldIndex(specialPosition, VideoPositionRoundingMode.Field);
            long rangeStartField = GetFieldIndex(steppingRangeStart, VideoPositionRoundingMode.Field);
            long rangeEndField = GetFieldIndex(steppingRangeEnd, VideoPositionRoundingMode.Field);

            if (currentField % 2 == 1 && nFields % 2 == 0)
            {
                if (nFields > 0)
                    nFields--;
                else
                    nFields++;
            }

            long targetField = currentField + nFields;

            if (specialField >= 0 && specialField % 2 == 1)
            {
                if ((currentField == specialField - 1 && targetField == specialField + 1)
                    || (currentField == specialField + 1 && targetField == specialField - 1))
                    targetField = specialField;
            }

            if (nFields < 0 && targetField < rangeStartField)
                return long.MinValue;
            if (nFields > 0 && targetField > rangeEndField)
                return long.MaxValue;

            if (nFields > 0 && targetField < rangeStartField)
                targetField = rangeStartField;
            else if (nFields < 0 && targetField > rangeEndField - 2)
                targetField = rangeEndField - 2;

            FrameRate frameRate = GetFrameRate();
            return VideoPositionHelperBase.GetVideoPositionFromFieldIndex(targetField, frameRate);
        }

        /// <summary>
        /// Aligns the active but disabled video timeline objects to the position of the given paused video timeline object.
        /// </summary>
        private void RefreshPositionOnDisabledTimelineObjects(IGenericVideoTimelineObject sender)
        {
            if (sender == null)
                return;
            if (sender.TransportState != TransportState.Paused)
                return;
            if (!sender.IsActive)
                return;
            if (!sender.IsEnabled)
                return;

            long senderVideoPosition = sender.VideoPosition;
            long composerPosition = sender.Start + senderVideoPosition;

            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                ITimelineObject timelineObject = m_timelineObjects[i];
                if (timelineObject.IsActive && !timelineObject.IsEnabled && timelineObject != sender)
                {
                    IGenericVideoTimelineObject videoTimelineObject = timelineObject as IGenericVideoTimelineObject;
                    if (videoTimelineObject != null)
                    {
                        long videoPosition = composerPosition - videoTimelineObject.Start;
                        if (IsSeekingRequired(sender, videoTimelineObject, videoPosition))
                        {
                            Logger.Log(string.Format("GenericCorePlayer.RefreshPositionOnDisabledTimelineObjects: videoTimelineObject[{0}].SetVideoPosition to {1}", i, videoPosition));
                            videoTimelineObject.SetVideoPosition(videoPosition, PositioningMode.Dependent, VideoPositionRoundingMode.Frame);
                        }
                        else
                        {
                            Logger.Log(string.Format("GenericCorePlayer.RefreshPositionOnDisabledTimelineObjects: no seeking required for videoTimelineObject[{0}] to {1}", i, videoPosition));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes mute and volume to every audio-capable object, active or not.
        /// </summary>
        private void UpdateVolume()
        {
            for (int i = 0; i < m_timelineObjects.Count; i++)
            {
                ITimelineObjectAudio timelineObjectAudio = m_timelineObjects[i] as ITimelineObjectAudio;
                if (timelineObjectAudio != null)
                {
                    timelineObjectAudio.IsMute = m_bMute;
                    timelineObjectAudio.Volume = m_volume;
                }
            }
        }

        #region Event forwarding

        /// <summary>
        /// Must mirror UnregisterEvents handler for handler; any handler added here but missing
        /// there keeps forwarding from deactivated objects. Activation happens only for inactive
        /// objects, so each activation is paired with one deactivation.
        /// </summary>
        private void RegisterEvents(IGenericVideoTimelineObject videoTimelineObject)
        {
            videoTimelineObject.MediaReady += OnMediaReady;
            videoTimelineObject.MediaOpened += OnMediaOpened;
            videoTimelineObject.MediaFailed += OnMediaFailed;
            videoTimelineObject.TimelineChanged += OnTimelineChanged;
            videoTimelineObject.TransportStateChanged += OnTransportStateChanged;
            videoTimelineObject.VideoPositionChanged += OnVideoPositionChanged;
            videoTimelineObject.VideoDurationChanged += OnVideoDurationChanged;
            videoTimelineObject.BufferingProgressChanged += OnBufferingProgressChanged;
            videoTimelineObject.DownloadProgressChanged += OnDownloadProgressChanged;
            videoTimelineObject.InvalidVideoPositionRequested += OnInvalidVideoPositionRequested;
            videoTimelineObject.PendingVideoPositionReached += OnPendingVideoPositionReached;
            videoTimelineObject.SectionCueOutReached += OnSectionCueOutReached;
            videoTimelineObject.CheckPlayToVideoPositionReached += videoTimelineObject_CheckPlayToVideoPositionReached;
            videoTimelineObject.VideoElementFullscreenChanged += videoTimelineObject_VideoElementFullscreenChanged;
        }

        private void UnregisterEvents(IGenericVideoTimelineObject videoTimelineObject)
        {
            videoTimelineObject.MediaReady -= OnMediaReady;
            videoTimelineObject.MediaOpened -= OnMediaOpened;
            videoTimelineObject.MediaFailed -= OnMediaFailed;
            videoTimelineObject.TimelineChanged -= OnTimelineChanged;
            videoTimelineObject.TransportStateChanged -= OnTransportStateChanged;
            videoTimelineObject.VideoPositionChanged -= OnVideoPositionChanged;
            videoTimelineObject.VideoDurationChanged -= OnVideoDurationChanged;
            videoTimelineObject.BufferingProgressChanged -= OnBufferingProgressChanged;
            videoTimelineObject.DownloadProgressChanged -= OnDownloadProgressChanged;
            videoTimelineObject.InvalidVideoPositionRequested -= OnInvalidVideoPositionRequested;
            videoTimelineObject.PendingVideoPositionReached -= OnPendingVideoPositionReached;
            videoTimelineObject.SectionCueOutReached -= OnSectionCueOutReached;
            videoTimelineObject.CheckPlayToVideoPositionReached -= videoTimelineObject_CheckPlayToVideoPositionReached;
            videoTimelineObject.VideoElementFullscreenChanged -= videoTimelineObject_VideoElementFullscreenChanged;
        }

        public void OnMediaReady(object sender, VideoEventArgs e)
        {
            Logger.Log(">>>>>>>>>>>>>>>>>>>>>> GenericCorePlayer.OnMediaReady");
            RaiseEvent(MediaReady, sender, e);
        }

        /// <summary>
        /// Completes a seek parked by SetVideoPosition. The object is paused unless a play is
        /// pending, then the parked position is applied with the parked rounding mode before
        /// MediaOpened is re-raised. The field is cleared before the nested call, so that call can
        /// park a new value without it being overwritten.
        /// </summary>
        public void OnMediaOpened(object sender, VideoEventArgs e)
        {
            if (m_pendingVideoPositionAfterFirstMediaOpened >= 0)
            {
                Logger.Log(">>>>>>>>>>>>>>>>>>>>>> GenericCorePlayer.OnMediaOpened after initial play: m_pendingVideoPositionAfterFirstMediaOpened=" + m_pendingVideoPositionAfterFirstMediaOpened.ToString());

                long pendingVideoPosition = m_pendingVideoPositionAfterFirstMediaOpened;
                m_pendingVideoPositionAfterFirstMediaOpened = -1;

                IGenericVideoTimelineObject videoTimelineObject = CurrentVideoTimelineObject;
                if (videoTimelineObject != null)
                    videoTimelineObject.PauseIfNoPendingPlay();

                SetVideoPosition(pendingVideoPosition, SetPositionPlayMode.PlayState, PositioningMode.Independent, m_pendingVprm);
            }

            RaiseEvent(MediaOpened, sender, e);
        }

        public void OnMediaFailed(object sender, VideoExceptionEventArgs e)
        {
            RaiseEvent(MediaFailed, sender, e);
        }

        public void OnTimelineChanged(object sender, VideoEventArgs e)
        {
            RaiseEvent(TimelineChanged, sender, e);
        }

        public void OnTransportStateChanged(object sender, VideoEventArgs e)
        {
            RaiseEvent(TransportStateChanged, sender, e);
        }

        /// <summary>
        /// Ignored while disabled objects are being realigned, so their seeks neither re-raise this
        /// event nor schedule another refresh. For an active, enabled sender, a refresh is
        /// scheduled when there is more than one video object and the delay is not negative. The
        /// local or remote delay is chosen by whether any object uses remote media.
        /// </summary>
        public void OnVideoPositionChanged(object sender, VideoEventArgs e)
        {
            if (m_isRefreshingPositionOnDisabledTimelineObjects)
                return;

            RaiseEvent(VideoPositionChanged, sender, e);

            IGenericVideoTimelineObject videoTimelineObject = sender as IGenericVideoTimelineObject;
            if (videoTimelineObject != null && videoTimelineObject.IsActive && videoTimelineObject.IsEnabled)
            {
                int delayMs = m_remoteVideoTimelineObjectCount == 0 ? RefreshPositionOnDisabledLocalTimelineObjectsDelayMs : RefreshPositionOnDisabledRemoteTimelineObjectsDelayMs;
                if (delayMs >= 0 && m_primaryVideoTimelineObjectCount > 1)
                {
                    m_refreshPositionTimer.TimedInvoke(delayMs, new Action(() =>
                    {
                        m_isRefreshingPositionOnDisabledTimelineObjects = true;
                        RefreshPositionOnDisabledTimelineObjects(videoTimelineObject);
                        m_isRefreshingPositionOnDisabledTimelineObjects = false;
                    }));
                }
            }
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

        public void OnSectionCueOutReached(object sender, VideoEventArgs e)
        {
            RaiseEvent(SectionCueOutReached, sender, e);
        }

        public void OnBufferingProgressChanged(object sender, VideoEventArgs e)
        {
            RaiseEvent(BufferingProgressChanged, sender, e);
        }

        public void OnDownloadProgressChanged(object sender, VideoEventArgs e)
        {
            RaiseEvent(DownloadProgressChanged, sender, e);
        }

        /// <summary>
        /// Called by the video object with its local position. Once the composer position reaches
        /// the target, the object is paused, PlayToVideoPositionReached is raised and the target is
        /// cleared. The return value of true tells the object the target was hit. The explicit
        /// clear is needed because Pause cannot clear the target while Update is running.
        /// </summary>
        private bool videoTimelineObject_CheckPlayToVideoPositionReached(IGenericVideoTimelineObject genericVideoTimelineObject, long videoPosition)
        {
            long composerPosition = genericVideoTimelineObject.Start + videoPosition;
            if (m_playToVideoPosition >= 0 && composerPosition >= m_playToVideoPosition)
            {
                Pause();

                if (PlayToVideoPositionReached != null)
                    PlayToVideoPositionReached(this, null);

                m_playToVideoPosition = -1;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Skipped during Update, so transport calls made from object updates do not cancel PlayTo.
        /// </summary>
        private void ResetPlayToVideoPosition()
        {
            if (m_isUpdating)
                return;

            m_playToVideoPosition = -1;
        }

        private void videoTimelineObject_VideoElementFullscreenChanged(object sender, bool isFullscreen)
        {
            if (VideoElementFullscreenChanged != null)
                VideoElementFullscreenChanged(this, isFullscreen);
        }

        /// <summary>
        /// Each overload calls the handler only when it is not null. This overload always sends
        /// this player with fresh arguments, while the others forward the sender and arguments as
        /// given.
        /// </summary>
        private void RaiseEvent(VideoEventHandler handler)
        {
            if (handler != null)
                handler(this, new VideoEventArgs());
        }

        private void RaiseEvent(VideoEventHandler handler, object sender, VideoEventArgs e)
        {
            if (handler != null)
                handler(sender, e);
        }

        private void RaiseEvent(VideoExceptionEventHandler handler, object sender, VideoExceptionEventArgs e)
        {
            if (handler != null)
                handler(sender, e);
        }

        #endregion

        /// <summary>
        /// Shared by all players. A value of -1, the initial value, disables the realignment of
        /// disabled objects.
        /// </summary>
        public static int RefreshPositionOnDisabledLocalTimelineObjectsDelayMs = -1;
        public static int RefreshPositionOnDisabledRemoteTimelineObjectsDelayMs = -1;

        /// <summary>
        /// TimelineObject factory
        /// </summary>
        private ITimelineObjectFactory m_timelineObjectFactory;

        /// <summary>
        /// VisualObject factory
        /// </summary>
        private IVisualObjectFactory m_visualObjectFactory;


        protected IDrawingDevice m_drawingDevice;


        protected IPlatformVideoCapabilities m_platformVideoCapabilities;

        /// <summary>
        /// The callback called for filling the buffer on demand.
        /// </summary>
        protected IFillBufferCallback m_fillBufferCallback;

        /// <summary>
        /// Created with the instance and cancelled in DisposeDerived before any object is disposed.
        /// </summary>
        private LastActionDispatcherTimer m_refreshPositionTimer = new LastActionDispatcherTimer();

        #region member variables

        private FrameRate m_frameRate;

        private double m_playbackRate;
        private long m_playRangeStart;
        private long m_playRangeEnd;
        private long m_steppingRangeStart;
        private long m_steppingRangeEnd;


        /// <summary>
        /// Composer time of the special field; long.MinValue means none.
        /// </summary>
        private long m_specialPosition;

        /// <summary>
        /// PlayTo target in composer time, already reduced by PlayToOffset; -1 means no target.
        /// </summary>
        private long m_playToVideoPosition;

        /// <summary>
        /// Composer position last requested through SetVideoPosition. Update activates around it,
        /// and ComposerPosition falls back to it when nothing is active.
        /// </summary>
        protected long m_position;

        private long m_pendingVideoPositionAfterFirstMediaOpened;
        private VideoPositionRoundingMode m_pendingVprm;

        /// <summary>
        /// Composer position to apply on the next successful activation; -1 means none. While set,
        /// ComposerPosition returns it.
        /// </summary>
        private long m_pendingComposerPositionForActivate;


        //  Volume
        private double m_volume;
        private bool m_bMute;

        private PreviewSource m_previewSource;

        /// <summary>
        /// List OF TimelineObjects representing the timeline.
        /// </summary>
        private List<ITimelineObject> m_timelineObjects;

        /// <summary>
        /// The virtual position set by SetVirtualComposerPosition
        /// </summary>
        private long m_virtualComposerPosition;

        private IGenericVideoTimelineObject m_preloadVideoTimelineObject;
        private IVideoVisualObject m_preloadVideoVisualObject;

        private TransportState m_lastPlayPauseState;

        /// <summary>
        /// Largest End found when the list was built, increased by clip layout updates.
        /// </summary>
        private long m_timelineDuration;
        private int m_primaryVideoTimelineObjectCount;
        private int m_remoteVideoTimelineObjectCount;

        /// <summary>
        /// Last recorded video composer position for cue-out detection: -1 when disarmed and
        /// long.MaxValue after a reported crossing.
        /// </summary>
        private long m_lastComposerPosition = -1;
        private bool m_initialPlayExecuted;

        private bool m_isUpdating;
        private bool m_isRefreshingPositionOnDisabledTimelineObjects;
        #endregion       
       

        private string m_preloadId = "__preload__";
        /// <summary>
        /// Play or pause intent waiting for a video object to be activated; NoSource means nothing
        /// is waiting.
        /// </summary>
        private TransportState m_pendingPlayPauseStateForActivate = TransportState.NoSource;

        public abstract bool HasTimedRenderLoop { get; }

        public abstract bool IsEngineRunning { get; }

        public abstract void StartEngine();

        /// <summary>
        /// Implemented by the platform subclass; Reset and DisposeDerived call it before touching
        /// the timeline objects.
        /// </summary>
        public abstract void StopEngine();

        public abstract void StopEngine2();

        public abstract void LockDocument(IObjectBase obj);

        public abstract void UnlockDocument(IObjectBase obj);
    }
}
