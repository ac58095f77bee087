/*
 * Runs a two-track split-screen video view. Once active and given a pair of section views, it
 * builds a split-screen composition, opens it in a video player view model, and lets the user
 * shift each track in time, zoom and pan each track, and draw on the track under the pointer.
 * Pointer and keyboard input is mapped from view space into composition space. The track hit by
 * the pointer becomes the current track, and its view box manager and drawing group are handed to
 * the drawing view model. Export clones the composition, takes the overlap of both tracks as the
 * cue range and starts a reusable video converter writing an mp4 into a new temp match. The
 * converter's state events then complete, cancel or fail the export and raise the matching event.
 */
using System;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Math;
using Renmevik.Model.Presenter;
using Renmevik.Windows.Input;
using Renmevik.Component.Media;
using Renmevik.Model.Drawing;
using Renmevik.ViewModel.Media;

namespace Renmevik.ViewModel.Tagger
{
    /// <summary>
    /// The track count is fixed at two: the track view model array has two entries, and the
    /// SectionViews setter rejects arrays of any other length.
    /// </summary>
    public class VideoCompositionViewModel : DisposableViewModelBase, IVideoCompositionViewModel
    {
        #region events

        public event ExportFinishedHandler ExportFinished;
        public event ExportCancelledHandler ExportCancelled;
        public event ExportFailedHandler ExportFailed;

        #endregion

        #region constructors

        /// <summary>
        /// Passes a null player, so the other constructor creates its own MatchPlayerViewModel and
        /// owns it.
        /// </summary>
        public VideoCompositionViewModel(
            IVideoComponentFactory videoComponentFactory,
            ICompositionView compositionView,
            IPresenterContext presenterContext,
            IPlaybackSettings playbackSettings,
            IDrawingSettings drawingSettings,
            ITaggerSettings taggerSettings,
            ICaptureComponentFactory captureComponentFactory)
            : this(
                videoComponentFactory,
                compositionView,
                presenterContext,
                playbackSettings,
                drawingSettings,
                taggerSettings,
                null,
                captureComponentFactory)
        {
        }

        /// <summary>
        /// The player is created or adopted first, because the drawing view model and the
        /// composition both hang off its view box manager. The converter is created once here and
        /// reused by every export.
        /// </summary>
        public VideoCompositionViewModel(
            IVideoComponentFactory videoComponentFactory,
            ICompositionView compositionView,
            IPresenterContext presenterContext,
            IPlaybackSettings playbackSettings,
            IDrawingSettings drawingSettings,
            ITaggerSettings taggerSettings,
            IVideoPlayerViewModel videoPlayerViewModel,
            ICaptureComponentFactory captureComponentFactory)
        {
            m_videoComponentFactory = videoComponentFactory;
            m_presenterContext = presenterContext;
            m_taggerSettings = taggerSettings;

            // An injected player is shared: it is never activated, deactivated or disposed by this
            // class.
            if (videoPlayerViewModel != null) {
                m_isOwnerOfVideoPlayerViewModel = false;
                m_videoPlayerViewModel = videoPlayerViewModel;
            }
            else {
                m_isOwnerOfVideoPlayerViewModel = true;

                m_videoPlayerViewModel = new MatchPlayerViewModel(
                    videoComponentFactory,
                    compositionView,
                    playbackSettings);

                // disable play range change, because switching play range while playing would be confusing to the user
                m_videoPlayerViewModel.IsResetPlayRangeOnPlayEnabled = false;

                // enable constraining the video position to the play range on play, because in theory the play range can be wrong, if the user zooms/shifts/trims/moves tracks
                m_videoPlayerViewModel.MustConstrainVideoPositionToPlayRangeOnPlay = true;

                // Seeds the owned player from the saved rate. The PropertyChanged handler writes
                // later changes back, so the two stay in step.
                if (m_taggerSettings != null)
                {
                    m_videoPlayerViewModel.PlaybackRate = m_taggerSettings.PlaybackRate;
                }
            }
            // Removed again in DisposeDerived; without that the player would keep a reference to
            // this instance.
            m_videoPlayerViewModel.PropertyChanged += new PropertyChangedEventHandler(m_videoPlayerViewModel_PropertyChanged);

            m_drawingViewModel = new DrawingViewModel(null, drawingSettings, m_videoPlayerViewModel, captureComponentFactory);
            // Drawing coordinates are nested under the player's composition-level view box
            // manager.
            m_drawingViewModel.ParentViewBoxManager = m_videoPlayerViewModel.ViewBoxManager;

            // Entry i serves composition track i, and the same index is used by
            // GetTrackStart/GetTrackEnd and GetViewBoxManager.
            m_videoTrackViewModels = new IVideoTrackViewModel[2];
            for (int i = 0; i < m_videoTrackViewModels.Length; i++)
            {
                m_videoTrackViewModels[i] = new VideoTrackViewModel(i, this);
            }
            // -1 means no current track. The first OpenDocument sets it to 0, and ModifyTrackStart
            // maps a trackIndex of -1 to this value.
            m_currentTrackIndex = -1;

            // The handlers attached here drive the whole export lifecycle (finish, cancel, fail,
            // progress).
            m_videoCompositionFileWriter = videoComponentFactory.CreateVideoConverter();
            m_videoCompositionFileWriter.StateChanged += new MediaConverterStateChangedHandler(VideoCompositionFileWriter_StateChanged);
            m_videoCompositionFileWriter.ProgressChanged += new MediaConverterProgressChangedHandler(VideoCompositionFileWriter_ProgressChanged);
        }

        #endregion

        #region dispose

        /// <summary>
        /// The converter's handlers are detached before it is disposed, so no late state change can
        /// run export completion on a half-disposed instance. The player is disposed only when this
        /// instance created it.
        /// </summary>
        protected override void DisposeDerived()
        {
            base.DisposeDerived();

            m_presenterContext = null;
            m_videoComponentFactory = null;
            m_taggerSettings = null;

            if (m_videoCompositionFileWriter != null)
            {
                m_videoCompositionFileWriter.StateChanged -= new MediaConverterStateChangedHandler(VideoCompositionFileWriter_StateChanged);
                m_videoCompositionFileWriter.ProgressChanged -= new MediaConverterProgressChangedHandler(VideoCompositionFileWriter_ProgressChanged);
                m_videoCompositionFileWriter.Dispose();
                m_videoCompositionFileWriter = null;
            }

            if (m_videoCompositionForExport != null)
            {
                m_videoCompositionForExport.Dispose();
                m_videoCompositionForExport = null;
            }

            if (m_drawingViewModel != null)
            {
                // The parent link is cleared before disposal so the drawing model no longer points
                // at the player's view box manager.
                m_drawingViewModel.ParentViewBoxManager = null;
                m_drawingViewModel.Dispose();
                m_drawingViewModel = null;
            }

            if (m_videoPlayerViewModel != null)
            {
                m_videoPlayerViewModel.PropertyChanged -= new PropertyChangedEventHandler(m_videoPlayerViewModel_PropertyChanged);

                // A shared player is only unsubscribed and forgotten, not disposed.
                if (m_isOwnerOfVideoPlayerViewModel)
                {
                    m_videoPlayerViewModel.Dispose();
                }
                m_videoPlayerViewModel = null;
            }

            if (m_videoTrackViewModels != null)
            {
                for (int i = 0; i < m_videoTrackViewModels.Length; i++)
                {
                    m_videoTrackViewModels[i].Dispose();
                    m_videoTrackViewModels[i] = null;
                }
                m_videoTrackViewModels = null;
            }

            if (m_videoComposition != null)
            {
                m_videoComposition.Dispose();
                m_videoComposition = null;
            }
        }

        #endregion

        #region IVideoCompositionTimelineViewModel Members

        /// <summary>
        /// Stays -1 until a document has been opened. Afterwards it is always 0 or 1, changed by
        /// pointer hits via UpdateCurrentTrackIndex.
        /// </summary>
        public int CurrentTrackIndex
        {
            get { return m_currentTrackIndex; }
        }

        #endregion

        #region IVideoCompositionZoomViewModel Members

        /// <summary>
        /// Only stored and announced through PropertyChanged; nothing in this class reads it.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return m_isLocked;
            }
            set
            {
                m_isLocked = value;
                RaisePropertyChanged("IsLocked");
            }
        }

        /// <summary>
        /// Handed to the current track's view box manager when a zoom or shift gesture begins and
        /// when it ends.
        /// </summary>
        public ViewBoxConstraintMode ViewBoxConstraintModeForShiftAndZoom
        {
            get { return m_viewBoxConstraintModeForShiftAndZoom; }
            set { m_viewBoxConstraintModeForShiftAndZoom = value; }
        }

        /// <summary>
        /// Passed to CreateSplitScreenComposition, so a change takes effect on the next document
        /// open.
        /// </summary>
        public StretchMode StretchModeForInitialZoom
        {
            get { return m_stretchModeForInitialZoom; }
            set { m_stretchModeForInitialZoom = value; }
        }

        #endregion

        #region IVideoCompositionExportViewModel Members

        /// <summary>
        /// When active, assigning closes the document for the previous pair and opens one for the
        /// new pair. A null value leaves the player closed. When inactive the value is only stored,
        /// and Activate(true) opens it later.
        /// </summary>
        public SectionView[] SectionViews
        {
            get
            {
                return m_sectionViews;
            }
            set
            {
                // Nothing is closed on the first assignment, because no document can be open from
                // a null pair.
                if (m_isActive && m_sectionViews != null)
                {
                    m_videoPlayerViewModel.CloseDocument();
                }
                m_sectionViews = value;
                // The check runs after the field is assigned, so the rejected array is still
                // stored when the exception propagates.
                if (m_sectionViews != null && m_sectionViews.Length != m_videoTrackViewModels.Length)
                {
                    throw new MediaComponentException("VideoCompositionViewModel.SectionViews.set: m_sectionViews != null && m_sectionViews.Length != m_videoTrackViewModels.Length");
                }
                if (m_isActive && m_sectionViews != null)
                {
                    // Either entry may be null; the private OpenDocument then builds that side
                    // with no media.
                    OpenDocument(m_sectionViews[0], m_sectionViews[1]);
                }
                RaisePropertyChanged("SectionViews");
            }
        }

        public IPresenterItemDocument Document
        {
            get
            {
                if (m_videoComposition == null)
                    return null;

                return m_videoComposition.Document;
            }
        }

        public IDrawingViewModel DrawingViewModel
        {
            get
            {
                return m_drawingViewModel;
            }
        }

        public IVideoPlayerViewModel VideoPlayerViewModel
        {
            get
            {
                return m_videoPlayerViewModel;
            }
        }

        public IVideoTrackViewModel[] VideoTrackViewModels
        {
            get
            {
                return m_videoTrackViewModels;
            }
        }

        public IPresenterContext PresenterContext
        {
            get { return m_presenterContext; }
        }

        /// <summary>
        /// Needs m_videoComposition to exist. It opens the composed document, refreshes bindings,
        /// recomputes the play range and parks the position one frame past the later track start,
        /// where both tracks have begun. Example: starts 1000 and 3000 with 40 per frame give
        /// position 3040.
        /// </summary>
        public void OpenDocument()
        {
            DCPReference logicalTrackReference = new DCPReference(-1001L, -1002L, -1003L);

            m_videoPlayerViewModel.OpenDocument(m_videoComposition.Document, logicalTrackReference, PlayModeEnum.BackAndForth);

            // Start and End depend on the new composition's duration, so views bound to them must
            // re-read.
            RaisePropertyChanged("Start");
            RaisePropertyChanged("End");

            for (int i = 0; i < m_videoTrackViewModels.Length; i++)
            {
                m_videoTrackViewModels[i].RaisePropertyChangedEx("CompositionStart");
                m_videoTrackViewModels[i].RaisePropertyChangedEx("CompositionEnd");
                m_videoTrackViewModels[i].RaisePropertyChangedEx("Start");
                m_videoTrackViewModels[i].RaisePropertyChangedEx("End");
            }

            long track0Time, track1Time;

            UpdatePlayRange();

            track0Time = GetTrackStart(0);
            track1Time = GetTrackStart(1);

            long newPos = System.Math.Max(track0Time, track1Time);
            newPos += m_videoComposition.FrameRate.AverageTimePerFrameRoundedAsLong;

            m_videoPlayerViewModel.SetVideoPosition(newPos, SetPositionPlayMode.DoNothing);

            // Remembered as the sync point; export writes it into the conversion document as
            // SpecialPosition, and trimming replaces it with the player's ComposerPosition.
            m_syncPosition = newPos;

            // Makes track 0 the drawing target until the user clicks into the other track.
            SetCurrentTrackIndex(0);
        }

        /// <summary>
        /// Only the player's view is closed; m_videoComposition stays alive until the next open or
        /// disposal.
        /// </summary>
        public void CloseDocument()
        {
            m_videoPlayerViewModel.CloseDocument();
        }

        /// <summary>
        /// Replaces any previous composition and clears IsExporting. For each side it prefers
        /// PDPreviewPath over MediaPath and throws when a present section has neither. A null
        /// section keeps a null path and properties, sync offset 0 and the default rate below.
        /// </summary>
        private void OpenDocument(SectionView sectionView0, SectionView sectionView1)
        {
            if (m_videoComposition != null)
            {
                m_videoComposition.Dispose();
                m_videoComposition = null;
            }
            IsExporting = false;

            string mediaPath0 = null;
            string mediaPath1 = null;
            MediaProperties mediaProperties0 = null;
            MediaProperties mediaProperties1 = null;
            long syncOffset0 = 0;
            long syncOffset1 = 0;

            // A missing section keeps this default rate in the comparison below.
            FrameRate frameRate0 = new FrameRate(1.0);
            FrameRate frameRate1 = new FrameRate(1.0);

            if (sectionView0 != null)
            {
                if (!string.IsNullOrEmpty(sectionView0.PDPreviewPath))
                {
                    mediaPath0 = sectionView0.PDPreviewPath;
                }
                else if (!string.IsNullOrEmpty(sectionView0.MediaPath))
                {
                    mediaPath0 = sectionView0.MediaPath;
                }
                else
                {
                    throw new MediaComponentException("VideoCompositionViewModel.OpenDocument(): MediaPath0 == null && PDPreviewPath0 == null");
                }
                mediaProperties0 = sectionView0.MediaProperties;
                syncOffset0 = sectionView0.SyncOffset;
                frameRate0 = new FrameRate(mediaProperties0);
            }
            if (sectionView1 != null)
            {
                if (!string.IsNullOrEmpty(sectionView1.PDPreviewPath))
                {
                    mediaPath1 = sectionView1.PDPreviewPath;
                }
                else if (!string.IsNullOrEmpty(sectionView1.MediaPath))
                {
                    mediaPath1 = sectionView1.MediaPath;
                }
                else
                {
                    throw new MediaComponentException("VideoCompositionViewModel.OpenDocument(): MediaPath1 == null && PDPreviewPath1 == null");
                }
                mediaProperties1 = sectionView1.MediaProperties;
                syncOffset1 = sectionView1.SyncOffset;
                frameRate1 = new FrameRate(mediaProperties1);
            }

            FrameRate frameRate;

            // Picks the rate with the shorter time per frame, i.e. the finer one, with ties going
            // to track 0. Example: 40 versus 20 time units per frame picks track 1's rate, and the
            // whole composition then steps by 20.
            if (frameRate0.AverageTimePerFrame <= frameRate1.AverageTimePerFrame)
            {
                frameRate = frameRate0;
            }
            else
            {
                frameRate = frameRate1;
            }

            // The player's view box manager is passed in as the parent of the per-track view box
            // managers, which makes the two-stage view-to-track transforms below work.
            m_videoComposition = VideoComposition.CreateSplitScreenComposition(
                m_presenterContext.GlobalCacheManager.PresenterItemFactory,
                m_videoPlayerViewModel.ViewBoxManager,
                mediaPath0,
                mediaProperties0,
                syncOffset0,
                mediaPath1,
                mediaProperties1,
                syncOffset1,
                frameRate,
                m_stretchModeForInitialZoom);

            OpenDocument();
        }

        #endregion

        #region trim tracks

        /// <summary>
        /// Timeline bounds of the composition: Start is fixed at 0, and End is the composition
        /// duration, or 0 with no composition.
        /// </summary>
        public long Start
        {
            get
            {
                return 0;
            }
        }

        public long End
        {
            get
            {
                if (m_videoComposition == null)
                    return 0;

                return m_videoComposition.Duration;
            }
        }

        /// <summary>
        /// Reads the player's current play range for the document's first section, the one
        /// UpdatePlayRange writes. Without a composition or sections it returns 0.
        /// </summary>
        public long PlayRangeStart
        {
            get
            {
                if (m_videoComposition == null || m_videoComposition.Document == null || m_videoComposition.Document.SectionList.Count == 0)
                    return 0;

                IPresenterItemSection presenterItemSection = m_videoComposition.Document.SectionList[0];
                long playRangeStart = 0, playRangeEnd = 0;
                m_videoPlayerViewModel.GetPlayRange(presenterItemSection, ref playRangeStart, ref playRangeEnd);
                return playRangeStart;
            }
        }

        public long PlayRangeEnd
        {
            get
            {
                if (m_videoComposition == null || m_videoComposition.Document == null || m_videoComposition.Document.SectionList.Count == 0)
                    return 0;

                IPresenterItemSection presenterItemSection = m_videoComposition.Document.SectionList[0];
                long playRangeStart = 0, playRangeEnd = 0;
                m_videoPlayerViewModel.GetPlayRange(presenterItemSection, ref playRangeStart, ref playRangeEnd);
                return playRangeEnd;
            }
        }

        /// <summary>
        /// Both getters return 0 when there is no composition. Otherwise they report the track's
        /// time window from the composition and ignore its view window.
        /// </summary>
        public long GetTrackStart(int trackIndex)
        {
            if (m_videoComposition == null)
                return 0;

            long trackPositionMin, trackPositionMax, viewPositionMin, viewPositionMax;
            m_videoComposition.GetTime(trackIndex, out trackPositionMin, out trackPositionMax, out viewPositionMin, out viewPositionMax);
            return trackPositionMin;
        }

        public long GetTrackEnd(int trackIndex)
        {
            if (m_videoComposition == null)
                return 0;

            long trackPositionMin, trackPositionMax, viewPositionMin, viewPositionMax;
            m_videoComposition.GetTime(trackIndex, out trackPositionMin, out trackPositionMax, out viewPositionMin, out viewPositionMax);
            return trackPositionMax;
        }

        /// <summary>
        /// Moves a whole track by a number of frames while keeping its length and view window; -1
        /// means the current track. Example: min 1000, max 5000, 40 per frame, deltaFrames -2 gives
        /// 920 and 4920.
        /// </summary>
        public void ModifyTrackStart(int trackIndex, int deltaFrames)
        {
            if (m_videoComposition == null)
                throw new Exception("VideoCompositionViewModel.ModifyTrackStart: m_videoComposition == null");

            if (trackIndex == -1)
            {
                trackIndex = m_currentTrackIndex;
            }

            // The int count is widened to long by the multiplication, so large frame counts do not
            // overflow int.
            long offset =
                deltaFrames * m_videoComposition.FrameRate.AverageTimePerFrameRoundedAsLong;

            long trackPositionMin, trackPositionMax, viewPositionMin, viewPositionMax;
            m_videoComposition.GetTime(trackIndex, out trackPositionMin, out trackPositionMax, out viewPositionMin, out viewPositionMax);

            trackPositionMin += offset;
            trackPositionMax += offset;

            // A delay of 0.2 s is handed to SetTime with each change.
            long delay = TimeConversion.SecondsToReferenceTime(.2);
            m_videoComposition.SetTime(trackIndex, trackPositionMin, trackPositionMax, viewPositionMin, viewPositionMax, delay);
            // The sync point follows the player's position after the move, so a later export uses
            // the position the user now sees.
            m_syncPosition = m_videoPlayerViewModel.ComposerPosition;
            UpdatePlayRange();

            RaisePropertyChanged("PlayRangeStart");
            RaisePropertyChanged("PlayRangeEnd");
        }

        /// <summary>
        /// Moves a track so it starts at newStart while keeping its duration; -1 means the current
        /// track. Example: min 1000, max 5000, newStart 3000 gives 3000 and 7000.
        /// </summary>
        public void ModifyTrackStart(int trackIndex, long newStart)
        {
            if (m_videoComposition == null)
                throw new Exception("VideoCompositionViewModel.ModifyTrackStart: m_videoComposition == null");

            if (trackIndex == -1)
            {
                trackIndex = m_currentTrackIndex;
            }

            long trackDurationMilliseconds, newStartMilliseconds, newEndMilliseconds;
            long trackPositionMin, trackPositionMax, viewPositionMin, viewPositionMax;
            m_videoComposition.GetTime(trackIndex, out trackPositionMin, out trackPositionMax, out viewPositionMin, out viewPositionMax);

            trackDurationMilliseconds = trackPositionMax - trackPositionMin;

            newStartMilliseconds = newStart;

            newEndMilliseconds = newStartMilliseconds + trackDurationMilliseconds;

            trackPositionMin = newStartMilliseconds;
            trackPositionMax = newEndMilliseconds;

            long delay = TimeConversion.SecondsToReferenceTime(.2);

            m_videoComposition.SetTime(trackIndex, trackPositionMin, trackPositionMax, viewPositionMin, viewPositionMax, delay);
            m_syncPosition = m_videoPlayerViewModel.ComposerPosition;
            UpdatePlayRange();

            RaisePropertyChanged("PlayRangeStart");
            RaisePropertyChanged("PlayRangeEnd");
        }

        /// <summary>
        /// Sets the play range to span both tracks: from the earliest start plus one frame to the
        /// latest end minus a 0.16 s margin, with at least 0.2 s. It also sets the stepping range
        /// one frame wider at the end. Export, by contrast, uses only the overlap.
        /// </summary>
        private void UpdatePlayRange()
        {
            if (m_videoComposition == null || m_videoComposition.Document == null || m_videoComposition.Document.SectionList.Count == 0)
                return;

            // manipulate the ViewBoxManagerPositionMin/Max of m_videoComposition.Document.SectionList[0] (first section)

            IPresenterItemSection presenterItemSection = m_videoComposition.Document.SectionList[0];

            long track0Time, track1Time;

            track0Time = GetTrackStart(0);
            track1Time = GetTrackStart(1);
            long trackStart = System.Math.Min(track0Time, track1Time);

            track0Time = GetTrackEnd(0);
            track1Time = GetTrackEnd(1);
            long trackEnd = System.Math.Max(track0Time, track1Time);

            long oneFrame = m_videoComposition.FrameRate.AverageTimePerFrameRoundedAsLong;
            long endMargin = TimeConversion.SecondsToReferenceTime(.16);

            // When the player reports no play-to offset, both the frame trim at the start and the
            // end margin are dropped and the range spans the tracks exactly.
            if (m_videoPlayerViewModel.VideoPlayerInterfaceProvider.VideoPlayerCapabilities.PlayToOffset == 0)
            {
                oneFrame = 0;
                endMargin = 0;
            }

            long minimumPlayRangeDuration = TimeConversion.SecondsToReferenceTime(.2);

            trackStart += oneFrame;
            trackEnd -= endMargin;
            // Example: the range would run from 1040 to 1100 and the 0.2 s minimum is 2000, so the
            // end becomes 3040 and the range stays playable.
            if (trackEnd - trackStart < minimumPlayRangeDuration)
            {
                trackEnd = trackStart + minimumPlayRangeDuration;
            }

            m_videoPlayerViewModel.SetPlayRange(presenterItemSection, trackStart, trackEnd);
            {
                long start = trackStart;
                // The frame is added here without the PlayToOffset check, so stepping always
                // reaches one frame past the play range end.
                long end = trackEnd + m_videoComposition.FrameRate.AverageTimePerFrameRoundedAsLong;
                m_videoPlayerViewModel.VideoPlayerInterfaceProvider.SectionPlayRange.SetSteppingRange(presenterItemSection, start, end);
            }
        }

        #endregion

        #region activate

        /// <summary>
        /// Activation is idempotent, and deactivation always closes the document, even when already
        /// inactive. Only an owned player is activated or deactivated here.
        /// </summary>
        public void Activate(bool activate)
        {
            if (activate)
            {
                if (!m_isActive)
                {
                    // activate the MatchPlayerViewModel
                    if (m_isOwnerOfVideoPlayerViewModel)
                    {
                        m_videoPlayerViewModel.Activate(true);
                    }
                    // Set before opening, because the SectionViews setter also uses m_isActive to
                    // decide whether to open.
                    m_isActive = true;
                    if (m_sectionViews != null)
                    {
                        OpenDocument(m_sectionViews[0], m_sectionViews[1]);
                    }
                    RaisePropertyChanged("IsActive");
                }
            }
            else
            {
                m_videoPlayerViewModel.CloseDocument();
                // deactivate the MatchPlayerViewModel
                if (m_isOwnerOfVideoPlayerViewModel)
                {
                    m_videoPlayerViewModel.Activate(false);
                }
                m_isActive = false;
                RaisePropertyChanged("IsActive");
            }
        }

        public bool IsActive
        {
            get { return m_isActive; }
        }

        #endregion

        #region zoom & shift

        /// <summary>
        /// Starts a zoom gesture on the track under the position; an invalid position keeps the
        /// current track. A second Begin without EndZoom is ignored. The chosen manager is held
        /// until EndZoom so the whole gesture acts on one track.
        /// </summary>
        public void BeginZoom(Vector2 posInViewSpace)
        {
            if (m_videoPlayerViewModel == null || m_videoComposition == null || m_currentViewBoxManagerForZoom != null)
                return;

            if (posInViewSpace.IsValid)
            {
                UpdateCurrentTrackIndex(posInViewSpace);
            }
            if (m_currentTrackIndex >= 0)
            {
                m_currentViewBoxManagerForZoom = m_videoComposition.GetViewBoxManager(m_currentTrackIndex);
                // The constraint mode entered here is left again in EndZoom, which uses the same
                // mode value.
                m_currentViewBoxManagerForZoom.BeginViewBoxConstraintMode(m_viewBoxConstraintModeForShiftAndZoom);
            }
        }

        public void EndZoom()
        {
            if (m_videoPlayerViewModel == null || m_videoComposition == null || m_currentViewBoxManagerForZoom == null)
                return;

            m_currentViewBoxManagerForZoom.EndViewBoxConstraintMode(m_viewBoxConstraintModeForShiftAndZoom);
            m_currentViewBoxManagerForZoom = null;
        }

        /// <summary>
        /// Like BeginZoom, but the track is always re-picked from the position, with no validity
        /// check on it.
        /// </summary>
        public void BeginShift(Vector2 posInViewSpace)
        {
            if (m_videoPlayerViewModel == null || m_videoComposition == null || m_currentViewBoxManagerForShift != null)
                return;

            UpdateCurrentTrackIndex(posInViewSpace);
            if (m_currentTrackIndex >= 0)
            {
                m_currentViewBoxManagerForShift = m_videoComposition.GetViewBoxManager(m_currentTrackIndex);
                m_currentViewBoxManagerForShift.BeginViewBoxConstraintMode(m_viewBoxConstraintModeForShiftAndZoom);
            }
        }

        public void EndShift()
        {
            if (m_videoPlayerViewModel == null || m_videoComposition == null || m_currentViewBoxManagerForShift == null)
                return;

            m_currentViewBoxManagerForShift.EndViewBoxConstraintMode(m_viewBoxConstraintModeForShiftAndZoom);
            m_currentViewBoxManagerForShift = null;
        }

        /// <summary>
        /// The zoom centre goes from view space through composition space into track space. An
        /// invalid centre zooms about the track's current view box centre instead.
        /// </summary>
        public void Zoom(Vector2 centerInViewSpace, double relativeZoomFactor)
        {
            if (m_videoPlayerViewModel == null || m_videoComposition == null || m_currentViewBoxManagerForZoom == null)
                return;

            Vector2 centerModelSpace;
            if (centerInViewSpace.IsValid)
            {
                centerModelSpace = TransformViewToTrackSpace(m_currentViewBoxManagerForZoom, centerInViewSpace);

                m_currentViewBoxManagerForZoom.Zoom(centerModelSpace, relativeZoomFactor, true);
            }
            else
            {
                Vector2 viewBoxCenter = m_currentViewBoxManagerForZoom.ViewBoxCenter;
                m_currentViewBoxManagerForZoom.Zoom(viewBoxCenter, relativeZoomFactor, true);
            }

        }

        /// <summary>
        /// Subtracting the transformed origin turns the transformed point into a displacement, so
        /// the view box offset does not leak into the delta.
        /// </summary>
        public void Shift(Vector2 deltaInViewSpace)
        {
            if (m_videoPlayerViewModel == null || m_videoComposition == null || m_currentViewBoxManagerForShift == null)
                return;

            // shifting is relative to the current zoom factor

            Vector2 zeroInModelSpace = TransformViewToTrackSpace(m_currentViewBoxManagerForShift, new Vector2(0, 0));
            Vector2 delta = TransformViewToTrackSpace(m_currentViewBoxManagerForShift, deltaInViewSpace) - zeroInModelSpace;

            // shifting is relative to the current zoom factor
            if (m_shiftMultiplier != 0)
            {
                // Example: zoom factor 2, multiplier 1 and a delta of (10,0) give (20,0). A
                // multiplier of 0 skips the scaling and leaves the delta unscaled, not zero.
                delta *= m_currentViewBoxManagerForShift.ZoomFactor * m_shiftMultiplier;
            }

            // The view box is moved by the negated delta, opposite to the drag.
            m_currentViewBoxManagerForShift.Shift(-delta, true);
        }

        /// <summary>
        /// At zoom 1 or less, zooms to the track's initial zoom but at least 2, centred on the
        /// pointer; otherwise returns to zoom 1 at the centre of ViewBox0. Example: initial zoom
        /// 1.5 gives 2, and 3 gives 3.
        /// </summary>
        public void ToggleZoom100And200(Vector2 centerInViewSpace)
        {
            if (m_videoPlayerViewModel == null || m_videoComposition == null)
                return;

            UpdateCurrentTrackIndex(centerInViewSpace);
            if (m_currentTrackIndex >= 0)
            {
                IViewBoxManager viewBoxManager = m_videoComposition.GetViewBoxManager(m_currentTrackIndex);
                if (viewBoxManager.ZoomFactor <= 1)
                {
                    Vector2 centerInModelSpace = TransformViewToTrackSpace(viewBoxManager, centerInViewSpace);

                    double zoom = m_videoComposition.GetInitialZoom(m_currentTrackIndex);
                    if (zoom < 2)
                    {
                        zoom = 2;
                    }

                    viewBoxManager.SetZoom(centerInModelSpace, zoom, true);
                }
                else
                {
                    viewBoxManager.SetZoom(viewBoxManager.ViewBox0.Center, 1d, true);
                }
            }
        }

        public void MaximizeWidth(int trackIndex)
        {
            if (m_videoPlayerViewModel == null || m_videoComposition == null)
                return;

            // A track without a view box manager is left unchanged.
            IViewBoxManager viewBoxManager = m_videoComposition.GetViewBoxManager(trackIndex);
            if (viewBoxManager == null)
                return;

            viewBoxManager.MaximizeWidth();
        }

        public void MaximizeHeight(int trackIndex)
        {
            if (m_videoPlayerViewModel == null || m_videoComposition == null)
                return;

            IViewBoxManager viewBoxManager = m_videoComposition.GetViewBoxManager(trackIndex);
            if (viewBoxManager == null)
                return;

            viewBoxManager.MaximizeHeight();
        }

        public double ShiftMultiplier
        {
            get { return m_shiftMultiplier; }
            set { m_shiftMultiplier = value; }
        }

        #endregion

        #region IUIEventListener Members

        /// <summary>
        /// Only a press inside a track reaches the drawing model, after that track has become
        /// current. Move, up and cancel are always forwarded in composition space.
        /// </summary>
        public void RaiseMouseDown(Vector2 posInViewSpace)
        {
            UpdateCurrentTrackIndex(posInViewSpace);
            if (m_currentTrackIndex >= 0)
            {
                Vector2 posLocal = TransformViewToCompositionSpace(posInViewSpace);

                m_drawingViewModel.RaiseMouseDown(posLocal);
            }
        }

        public void RaiseMouseMove(Vector2 posInViewSpace)
        {
            Vector2 posLocal = TransformViewToCompositionSpace(posInViewSpace);
            m_drawingViewModel.RaiseMouseMove(posLocal);
        }

        public void RaiseMouseUp(Vector2 posInViewSpace)
        {
            Vector2 posLocal = TransformViewToCompositionSpace(posInViewSpace);
            m_drawingViewModel.RaiseMouseUp(posLocal);
        }

        public void CancelCurrentWork(Vector2 posInViewSpace)
        {
            Vector2 posLocal = TransformViewToCompositionSpace(posInViewSpace);
            m_drawingViewModel.CancelCurrentWork(posLocal);
        }

        // keyboard must be visible to get the following events
        public void RaiseKeyboardDisplayed(Rect2 keyboardRectInViewSpace)
        {
            // The composition stops listening to its view box managers while the drawing model
            // reacts to the keyboard, and listens again afterwards.
            m_videoComposition.UnregisterViewBoxManagerEvents();

            // Both corners are mapped separately into composition space to build the keyboard
            // rectangle there.
            Rect2 keyboardRectLocal = new Rect2(
                TransformViewToCompositionSpace(keyboardRectInViewSpace.P00),
                TransformViewToCompositionSpace(keyboardRectInViewSpace.P11));

            m_drawingViewModel.RaiseKeyboardDisplayed(keyboardRectLocal);

            m_videoComposition.RegisterViewBoxManagerEvents();
        }

        public void RaiseKeyboardHidden()
        {
            m_videoComposition.UnregisterViewBoxManagerEvents();

            m_drawingViewModel.RaiseKeyboardHidden();

            m_videoComposition.RegisterViewBoxManagerEvents();
        }

        #endregion

        #region export

        /// <summary>
        /// Selection is cleared before the export copy is made, so selection state is not part of
        /// the written drawing. Completion is reported later through the converter's state events.
        /// </summary>
        public void Export()
        {
            ExportState = VideoCompositionExportState.Running;
            m_drawingViewModel.ClearSelection();
            CreateMatchAndStartWriting();
        }

        public void CancelExport()
        {
            // A running write is cancelled through the writer, whose state change then reports
            // the cancel; in the Started state nothing is written yet, so the writer is cancelled
            // without its state handler and cancellation is reported here directly.
            if (m_videoCompositionFileWriter.State == MediaConverterState.WritingMedia)
            {
                m_videoCompositionFileWriter.Cancel();
            }
            else if (m_videoCompositionFileWriter.State == MediaConverterState.Started)
            {
                // The finally block reattaches the handler even if Cancel throws, so later exports
                // are still tracked. Writer states other than WritingMedia and Started are not
                // acted on.
                m_videoCompositionFileWriter.StateChanged -= new MediaConverterStateChangedHandler(VideoCompositionFileWriter_StateChanged);
                try
                {
                    m_videoCompositionFileWriter.Cancel();
                }
                finally
                {
                    m_videoCompositionFileWriter.StateChanged += new MediaConverterStateChangedHandler(VideoCompositionFileWriter_StateChanged);
                }
                DeleteNewMatch();
                ExportState = VideoCompositionExportState.Cancelled;
                if (ExportCancelled != null)
                {
                    ExportCancelled();
                }
            }
        }

        public IEncodingProfile EncodingProfile
        {
            get
            {
                return m_encodingProfile;
            }
            set
            {
                m_encodingProfile = value;
                RaisePropertyChanged("EncodingProfile");
            }
        }

        public IEncodingOptions EncodingOptions
        {
            get
            {
                return m_encodingOptions;
            }
            set
            {
                m_encodingOptions = value;
                RaisePropertyChanged("EncodingOptions");
            }
        }

        /// <summary>
        /// Cleared by the private OpenDocument and after each finished, cancelled or failed write.
        /// </summary>
        public bool IsExporting
        {
            get
            {
                return m_isExporting;
            }
            set
            {
                m_isExporting = value;
                RaisePropertyChanged("IsExporting");
            }
        }

        public double ExportProgress
        {
            get
            {
                return m_exportProgress;
            }
            set
            {
                m_exportProgress = value;
                RaisePropertyChanged("ExportProgress");
            }
        }

        public VideoCompositionExportState ExportState
        {
            get
            {
                return m_exportState;
            }
            set
            {
                m_exportState = value;
                RaisePropertyChanged("ExportState");
            }
        }

        /// <summary>
        /// Holds the converter's error from the last failed export; it is set only while an
        /// ExportFailed handler is attached.
        /// </summary>
        public Exception LastError
        {
            get
            {
                return m_lastError;
            }
            private set
            {
                m_lastError = value;
            }
        }

        public bool MustHideTimeCodesForExport
        {
            get
            {
                return m_mustHideTimeCodesForExport;
            }
            set
            {
                m_mustHideTimeCodesForExport = value;
            }
        }

        #endregion
        
        #region export
        
        /// <summary>
        /// Works on a clone of the composition, so hiding time codes and setting the export view
        /// port do not change the composition on screen. The output goes into a newly created temp
        /// match that is deleted again on cancel or failure.
        /// </summary>
        private void CreateMatchAndStartWriting()
        {
            // Playback is paused before the composition is cloned.
            if (m_videoPlayerViewModel != null && m_videoPlayerViewModel.IsPlaying)
            {
                m_videoPlayerViewModel.Pause();
            }

            m_newMatch = m_presenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true);

            m_videoCompositionForExport = (IVideoComposition)m_videoComposition.Clone();

            if (MustHideTimeCodesForExport)
            {
                HideAllTimeCodesVisitor hideAllTimeCodesVisitor = new HideAllTimeCodesVisitor();
                m_videoCompositionForExport.Document.DrawingDocument.Accept(hideAllTimeCodesVisitor);
            }

            IConversionDocument conversionDocument = new ConversionDocument();
            conversionDocument.InputPath = null;
            conversionDocument.InputDrawingDocument = m_videoCompositionForExport.Document.DrawingDocument;
            
            // The file name is built from the current local time and an .mp4 extension under the
            // new match's media root.
            string mediaFileName = DataFormatter.CreateUniversalSortableNameFromDateTime(DateTime.Now);
            conversionDocument.OutputPath = MediaHelper.BuildMediaFileName(m_newMatch.MediaRootDir, mediaFileName, ".mp4", true);

            long track0Time, track1Time;
            long cueIn, cueOut, oneFrame, minimumClipDuration;

            // The cue range is the overlap of both tracks: the later start plus one frame to the
            // earlier end minus one frame, lengthened to at least 0.2 s. Example: tracks 0–10000
            // and 2000–12000 at 40 per frame give 2040 to 9960.
            track0Time = GetTrackStart(0);
            track1Time = GetTrackStart(1);
            cueIn = System.Math.Max(track0Time, track1Time);

            track0Time = GetTrackEnd(0);
            track1Time = GetTrackEnd(1);
            cueOut = System.Math.Min(track0Time, track1Time);

            oneFrame = m_videoCompositionForExport.FrameRate.AverageTimePerFrameRoundedAsLong;
            minimumClipDuration = TimeConversion.SecondsToReferenceTime(.2);

            cueIn += oneFrame;
            cueOut -= oneFrame;
            if (cueOut - cueIn < minimumClipDuration)
            {
                cueOut = cueIn + minimumClipDuration;
            }

            conversionDocument.CueIn = cueIn;
            conversionDocument.CueOut = cueOut;
            conversionDocument.SpecialPosition = m_syncPosition;

            int trackIndex = 0;
            MediaProperties mp0 = m_videoCompositionForExport.GetMediaProperties(trackIndex);
            // Output size comes from track 0 only; absolute values are taken because stored
            // dimensions may be negative.
            int trackWidth = System.Math.Abs(mp0.Width);
            int trackHeight = System.Math.Abs(mp0.Height);

            // render the composition in the orientation of the current view box
            Rect2 viewBox = m_videoCompositionForExport.ViewBoxManager.ViewBox;
            int width = 0;
            int height = 0;
            // A wider-than-tall view box puts the long side horizontal. Example: a 1080×1920 track
            // with a landscape view box renders at 1920×1080, and with a portrait view box at
            // 1080×1920.
            if (viewBox.Width > viewBox.Height)
            {
                width = System.Math.Max(trackWidth, trackHeight);
                height = System.Math.Min(trackWidth, trackHeight);
            }
            else
            {
                width = System.Math.Min(trackWidth, trackHeight);
                height = System.Math.Max(trackWidth, trackHeight);
            }
            Rect2 viewPort = new Rect2(
                0,
                0,
                width,
                height);
            m_videoCompositionForExport.SetViewPort(viewPort);
            
            // A set VideoAudioEncodingProfile is copied, keeping its own size only when both sides
            // are nonzero and otherwise using the computed size. Any other profile type, or none,
            // falls through to the built-in profile below.
            if (m_encodingProfile != null)
            {
                VideoAudioEncodingProfile vaep = m_encodingProfile as VideoAudioEncodingProfile;
                if (vaep != null)
                {
                    if ((int)vaep.VideoSize.Width != 0 && (int)vaep.VideoSize.Height != 0)
                    {
                        conversionDocument.EncodingProfile =
                            new VideoAudioEncodingProfile(
                                vaep.Id,
                                vaep.Name,
                                vaep.MediaContainerType,
                                (int)vaep.VideoSize.Width,
                                (int)vaep.VideoSize.Height,
                                vaep.VideoKbps,
                                vaep.AudioKbps,
                                vaep.KeyFrameInterval);
                    }
                    else
                    {
                        conversionDocument.EncodingProfile =
                            new VideoAudioEncodingProfile(
                                vaep.Id,
                                vaep.Name,
                                vaep.MediaContainerType,
                                width,
                                height,
                                vaep.VideoKbps,
                                vaep.AudioKbps,
                                vaep.KeyFrameInterval);
                    }
                }
            }
            if (conversionDocument.EncodingProfile == null)
            {
                conversionDocument.EncodingProfile =
                    new VideoAudioEncodingProfile(
                        "XX",
                        "XXX",
                        MediaContainerType.Mp4,
                        width,
                        height,
                        10000,
                        100,
                        1);
            }

            conversionDocument.EncodingOptions = EncodingOptions;

            // The converter is reused across exports, so it is reset before each start.
            m_videoCompositionFileWriter.Reset();
            m_videoCompositionFileWriter.Start(conversionDocument);
        }
        
        /// <summary>
        /// A failure while deleting the temp match is swallowed so the export copy is still
        /// disposed and the match reference cleared.
        /// </summary>
        private void DeleteNewMatch()
        {
            try
            {
                m_newMatch.DeleteMatch();
            }
            catch (Exception)
            {
            }
            m_newMatch = null;

            if (m_videoCompositionForExport != null)
            {
                m_videoCompositionForExport.Dispose();
                m_videoCompositionForExport = null;
            }
        }

        /// <summary>
        /// Registers the written file as a scene of the new match and adds the match to the global
        /// cache. m_newMatch is cleared before ExportFinished is raised, so the handler receives
        /// the match but a later cancel cannot delete it.
        /// </summary>
        private void DoFinish(IConversionDocument conversionDocument)
        {
            TaggerViewModelBase.StaticAddScene(
                m_newMatch,
                conversionDocument.OutputPath.LocalPath,
                m_videoComponentFactory);

            m_newMatch.MediaAreLocal = true;

            m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(m_newMatch, true);
            IPresenterItemMatch newMatch = m_newMatch;
            m_newMatch = null;
            
            ExportState = VideoCompositionExportState.Finished;
            if (ExportFinished != null)
            {
                ExportFinished(newMatch);
            }

            if (m_videoCompositionForExport != null)
            {
                m_videoCompositionForExport.Dispose();
                m_videoCompositionForExport = null;
            }
        }

        /// <summary>
        /// Mirrors the converter's progress ratio into the bindable ExportProgress.
        /// </summary>
        private void VideoCompositionFileWriter_ProgressChanged(IMediaConverter converter)
        {
            Console.WriteLine("VideoCompositionViewModel.Progress=" + converter.Progress.Ratio);
            ExportProgress = converter.Progress.Ratio;
        }

        /// <summary>
        /// Only Finished, Cancelled and Failed are acted on; other states are only logged.
        /// IsExporting is cleared after the matching event has been raised.
        /// </summary>
        private void VideoCompositionFileWriter_StateChanged(
            IMediaConverter converter,
            IConversionDocument conversionDocument,
            MediaConverterState oldState,
            MediaConverterState newState)
        {
            Console.WriteLine("VideoCompositionViewModel.OldState=" + oldState);
            Console.WriteLine("VideoCompositionViewModel.NewState=" + newState);

            if (newState == MediaConverterState.Finished)
            {
                DoFinish(conversionDocument);
                IsExporting = false;
            }
            else if (newState == MediaConverterState.Cancelled)
            {
                DeleteNewMatch();
                ExportState = VideoCompositionExportState.Cancelled;
                if (ExportCancelled != null)
                {
                    ExportCancelled();
                }
                IsExporting = false;
            }
            else if (newState == MediaConverterState.Failed)
            {
                DeleteNewMatch();
                ExportState = VideoCompositionExportState.Failed;
                if (ExportFailed != null)
                {
                    LastError = converter.Error;
                    ExportFailed();
                }
                IsExporting = false;
            }
        }

        #endregion

        #region videoPlayerViewModel PropertyChanged

        /// <summary>
        /// Keeps the settings' playback rate in step with the player, completing the round trip
        /// started in the constructor.
        /// </summary>
        private void m_videoPlayerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "PlaybackRate"))
            {
                if (m_taggerSettings != null)
                {
                    m_taggerSettings.PlaybackRate = m_videoPlayerViewModel.PlaybackRate;
                }
            }
        }
        #endregion

        #region Space transformation

        /// <summary>
        /// View-to-composition mapping through the player's top-level view box manager.
        /// </summary>
        private Vector2 TransformViewToCompositionSpace(Vector2 pView)
        {
            return m_videoPlayerViewModel.ViewBoxManager.TransformViewToModel(pView);
        }

        /// <summary>
        /// Two stages: view to composition through the player's manager, then composition to the
        /// track's own model space through that track's manager.
        /// </summary>
        private Vector2 TransformViewToTrackSpace(IViewBoxManager trackViewBoxManager, Vector2 pView)
        {
            Vector2 pComp = TransformViewToCompositionSpace(pView);
            return trackViewBoxManager.TransformViewToModel(pComp);
        }

        #endregion

        #region CurrentTrackIndex

        /// <summary>
        /// The first track whose viewport contains the point becomes current. Returns true only
        /// when the index changed; a point outside every viewport leaves the index as it was.
        /// </summary>
        private bool UpdateCurrentTrackIndex(Vector2 posInViewSpace)
        {
            Vector2 posInCompositionSpace = m_videoPlayerViewModel.ViewBoxManager.TransformViewToModel(posInViewSpace);

            for (int i = 0; i < m_videoComposition.VideoCount; i++)
            {
                IViewBoxManager viewBoxManager = m_videoComposition.GetViewBoxManager(i);
                if (viewBoxManager.ViewPort.Contains(posInCompositionSpace))
                {
                    if (i != m_currentTrackIndex)
                    {
                        SetCurrentTrackIndex(i);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Points the drawing model at the track's view box manager and drawing group, so later
        /// drawing input lands on that track.
        /// </summary>
        private void SetCurrentTrackIndex(int i)
        {
            m_currentTrackIndex = i;

            IViewBoxManager currentViewBox = m_videoPlayerViewModel.ViewBoxManager;
            m_drawingViewModel.ViewBoxManager = m_videoComposition.GetViewBoxManager(m_currentTrackIndex);
            m_drawingViewModel.DrawingGroup = m_videoComposition.GetDrawingGroup(m_currentTrackIndex);

            RaisePropertyChanged("CurrentTrackIndex");
        }

        #endregion

        #region fields

        private ITaggerSettings m_taggerSettings;
        private bool m_isActive;
        private SectionView[] m_sectionViews;
        private IDrawingViewModel m_drawingViewModel;
        private IVideoPlayerViewModel m_videoPlayerViewModel;
        private IVideoTrackViewModel[] m_videoTrackViewModels;
        private IPresenterContext m_presenterContext;
        /// <summary>
        /// True when the constructor created the player, which makes this instance responsible for
        /// activating and disposing it.
        /// </summary>
        private bool m_isOwnerOfVideoPlayerViewModel;

        private IVideoComponentFactory m_videoComponentFactory;
        private IVideoComposition m_videoComposition;

        // copy of the composition used for the export
        private IVideoComposition m_videoCompositionForExport;
        
        private int m_currentTrackIndex;

        private IViewBoxManager m_currentViewBoxManagerForZoom;
        private IViewBoxManager m_currentViewBoxManagerForShift;

        private IEncodingProfile m_encodingProfile;
        private IEncodingOptions m_encodingOptions;

        /// <summary>
        /// Temp match receiving the exported file; non-null only between export start and finish,
        /// cancel or failure.
        /// </summary>
        private IPresenterItemMatch m_newMatch;
        private IVideoConverter m_videoCompositionFileWriter;
        private double m_exportProgress;
        private bool m_isExporting;
        private VideoCompositionExportState m_exportState;
        private Exception m_lastError;
        /// <summary>
        /// Position saved at open or after trimming, written into the export as SpecialPosition.
        /// </summary>
        private long m_syncPosition;
        /// <summary>
        /// Time codes are hidden in exports unless this is turned off.
        /// </summary>
        private bool m_mustHideTimeCodesForExport = true;
        private ViewBoxConstraintMode m_viewBoxConstraintModeForShiftAndZoom;
        private bool m_isLocked;
        /// <summary>
        /// Scales pan distance by the zoom factor; 0 disables that scaling.
        /// </summary>
        private double m_shiftMultiplier = 1.0;
        private StretchMode m_stretchModeForInitialZoom = StretchMode.FitIntoMaximum;

        #endregion
    }
}
