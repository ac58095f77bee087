/*
 * Backs a timeline view for trimming one sector's cue-in and cue-out inside a zoomed window of its
 * parent section. Views work in relative positions from 0.0 to 1.0 across the current zoom range,
 * and GetVideoPosition and GetRelativePosition convert these to and from absolute positions, so
 * every relative property depends on m_zoomRangeCueIn and m_zoomRangeCueOut. Assigning Sector
 * loads the cues and picks a starting zoom level. UpdateZoomRange recomputes the window and
 * re-raises everything that depends on it, and the zoom commands step through a table of durations
 * in seconds. Edits stay in m_cueIn and m_cueOut until SaveEditedContent writes frame-rounded
 * values back to the sector or DiscardEditedContent reloads them.
 */
using System;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Media;

namespace Renmevik.ViewModel.Media
{
    public class SectorTimelineViewModel
        : PlayerViewModelBase, ISectorTimelineViewModel
    {
        #region Constructors
        /// <summary>
        /// Subscribes to player position changes for the life of the instance. DisposeDerived has
        /// to run to remove the handler, otherwise the provider's event keeps this object
        /// reachable.
        /// </summary>
        public SectorTimelineViewModel(IVideoPlayerInterfaceProvider videoPlayerInterfaceProvider)
        {
            // get references
            m_videoPlayerInterfaceProvider = videoPlayerInterfaceProvider;
            // Cached transport, used to read, round and set the playhead and to round cues to
            // frames.
            m_transportBasic = videoPlayerInterfaceProvider.VideoPlayerTransportBasic;

            // attach events
            m_videoPlayerInterfaceProvider.VideoPlayerEvents.VideoPositionChanged += new VideoEventHandler(videoPlayer_VideoPositionChanged);

            // init commands
            InitCommandBindings();
        }

        /// <summary>
        /// The handler is removed through a new delegate with the same target and method. C#
        /// delegate equality makes this remove the one added in the constructor.
        /// </summary>
        protected override void DisposeDerived()
        {
            // detach events
            m_videoPlayerInterfaceProvider.VideoPlayerEvents.VideoPositionChanged -= new VideoEventHandler(videoPlayer_VideoPositionChanged);

            // remove references
            m_videoPlayerInterfaceProvider = null;
            m_transportBasic = null;

            base.DisposeDerived();
        }
        #endregion

        #region Public events
        /// <summary>
        /// Raised by UpdateZoomRange only after ZoomRangeCueIn and ZoomRangeCueOut hold the new
        /// window.
        /// </summary>
        public event ZoomRangeChangedHandler ZoomRangeChanged;
        #endregion

        #region Public Properties

        public IPresenterItemSector Sector
        {
            get
            {
                return m_sector;
            }
            set
            {
                m_sector = value;
                if (m_sector != null)
                {
                    // turn on expanding
                    IsExpanded = true;

                    // set cue values
                    m_cueIn = long.MinValue;
                    m_cueOut = long.MaxValue;
                    // With the cues at the extremes, GetRelativePosition clamps them, so bound
                    // views read 0.0 and 1.0 here before the real cues are applied.
                    RaisePropertyChanged("RelativeCueIn");
                    RaisePropertyChanged("RelativeCueOut");
                    // The zoom range still belongs to the previous sector at this point, so
                    // InitZoomRange must follow to place the window around these cues.
                    CueIn = m_sector.CueIn;
                    CueOut = m_sector.CueOut;

                    // setup zoom
                    InitZoomRange();
                }
                else
                {
                    // turn off expanding
                    IsExpanded = false;

                    // reset cue values
                    m_cueIn = long.MinValue;
                    m_cueOut = long.MaxValue;
                    // With no sector, the zoom window is widened to the full long range and its
                    // center is reset.
                    m_zoomRangeCueIn = long.MinValue;
                    m_zoomRangeCueOut = long.MaxValue;
                    m_zoomRangeCenter = 0;
                }

                // raise PropertyChanged
                RaisePropertyChanged("Sector");

                // raise CanExecuteChanged for all commands
                RaiseCanExecuteChanged(ZoomRangeZoomInCommand);
                RaiseCanExecuteChanged(ZoomRangeZoomOutCommand);
            }
        }

        /// <summary>
        /// Only UpdateZoomRange writes this. The setter also notifies ZoomRangeDuration, which is
        /// derived from both ends.
        /// </summary>
        public long ZoomRangeCueIn
        {
            get
            {
                return m_zoomRangeCueIn;
            }
            private set
            {
                m_zoomRangeCueIn = value;
                RaisePropertyChanged("ZoomRangeCueIn");
                RaisePropertyChanged("ZoomRangeDuration");
            }
        }

        public long ZoomRangeCueOut
        {
            get
            {
                return m_zoomRangeCueOut;
            }
            private set
            {
                m_zoomRangeCueOut = value;
                RaisePropertyChanged("ZoomRangeCueOut");
                RaisePropertyChanged("ZoomRangeDuration");
            }
        }

        /// <summary>
        /// Stores the absolute value as given, without clamping or frame rounding. Rounding only
        /// happens when IsDirty and SaveEditedContent compare against the sector.
        /// </summary>
        public long CueIn
        {
            get
            {
                return m_cueIn;
            }
            set
            {
                m_cueIn = value;
                RaisePropertyChanged("CueIn");
                RaisePropertyChanged("SectorDuration");

                RaiseCanExecuteChanged(ZoomRangeZoomInCommand);
                RaiseCanExecuteChanged(ZoomRangeZoomOutCommand);
                // The zoom checks compare the cues against candidate windows, so any cue change
                // can enable or disable them.
                RaiseCanExecuteChanged(PlayerCommands.SaveEditedContentCommand);
            }
        }

        public long CueOut
        {
            get
            {
                return m_cueOut;
            }
            set
            {
                m_cueOut = value;
                RaisePropertyChanged("CueOut");
                RaisePropertyChanged("SectorDuration");

                RaiseCanExecuteChanged(ZoomRangeZoomInCommand);
                RaiseCanExecuteChanged(ZoomRangeZoomOutCommand);
                RaiseCanExecuteChanged(PlayerCommands.SaveEditedContentCommand);
            }
        }

        /// <summary>
        /// Width of the current zoom window, in the same units as the cues.
        /// </summary>
        public long ZoomRangeDuration
        {
            get
            {
                return ZoomRangeCueOut - ZoomRangeCueIn;
            }
        }

        public long SectorDuration
        {
            get
            {
                return CueOut - CueIn;
            }
        }

        /// <summary>
        /// Rounds the raw player position to the nearest frame, so the playhead lines up with the
        /// frame-rounded positions written by RelativeVideoPosition.
        /// </summary>
        private long VideoPosition
        {
            get
            {
                long position = m_transportBasic.SmartVideoPosition;
                // The getter reads with the same rounding mode the setter below uses to position
                // to the nearest frame.
                return (m_transportBasic.RoundVideoPosition(
                    position, VideoPositionRoundingMode.RoundToNearestFrame));
            }
        }

        /// <summary>
        /// Raised together with RelativeVideoPosition from the player's position handler.
        /// </summary>
        public bool IsPlayheadVisible
        {
            get
            {
                double relativePosition = RelativeVideoPosition;
                return (relativePosition >= 0.0 && relativePosition <= 1.0);
            }
        }

        public double RelativeVideoPosition
        {
            get
            {
                return GetRelativePosition(VideoPosition);
            }
            // Maps the value into the zoom window and seeks without playing. For example, with a
            // window of 1000..3000 and a value of 0.25, this seeks to 1000 + 2000*0.25 = 1500,
            // rounded to the nearest frame.
            set
            {
                long videoPosition = GetVideoPosition(value);
                m_transportBasic.SetVideoPosition(
                    videoPosition, SetPositionPlayMode.NoPlay, PositioningMode.Precise, VideoPositionRoundingMode.RoundToNearestFrame);
            }
        }

        public double RelativeCueIn
        {
            get
            {
                return GetRelativePosition(m_cueIn);
            }
            // Also moves the playhead to the new cue-in, so the player shows the frame at the cue.
            // The cue-out lower bound and the combined-drag upper bound both depend on cue-in, so
            // they are raised as well.
            set
            {
                CueIn = GetVideoPosition(value);
                RelativeVideoPosition = value;
                RaisePropertyChanged("RelativeCueIn");
                RaisePropertyChanged("MinRelativeCueOut");
                RaisePropertyChanged("MaxRelativeCueInOut");
                RaisePropertyChanged("RelativeCueInOut");
            }
        }

        public double RelativeCueOut
        {
            get
            {
                return GetRelativePosition(m_cueOut);
            }
            set
            {
                // Same as RelativeCueIn but for the end. MaxRelativeCueIn is raised because cue-in
                // may not pass cue-out while restrictions are on.
                CueOut = GetVideoPosition(value);
                RelativeVideoPosition = value;
                RaisePropertyChanged("RelativeCueOut");
                RaisePropertyChanged("MaxRelativeCueIn");
                RaisePropertyChanged("MaxRelativeCueInOut");
                RaisePropertyChanged("RelativeCueInOut");
            }
        }

        /// <summary>
        /// Drags the whole sector. The getter reports the start, and the setter moves both cues by
        /// the same amount.
        /// </summary>
        public double RelativeCueInOut
        {
            get
            {
                return RelativeCueIn;
            }
            set
            {
                // set CueIn and CueOut properties
                long oldCueIn = m_cueIn;
                // oldCueIn is captured before CueIn overwrites m_cueIn, so the delta is measured
                // correctly. For example, with cues 1000 and 1800, setting cue-in to 1200 gives a
                // delta of 200 and a cue-out of 2000, which keeps the length at 800.
                CueIn = GetVideoPosition(value);
                CueOut += (m_cueIn - oldCueIn);

                // move playhead
                RelativeVideoPosition = value;

                // raise PropertyChanged for all properties
                RaisePropertyChanged("RelativeCueIn");
                RaisePropertyChanged("RelativeCueOut");
                RaisePropertyChanged("RelativeCueInOut");
                RaisePropertyChanged("MaxRelativeCueIn");
                RaisePropertyChanged("MinRelativeCueOut");
            }
        }

        /// <summary>
        /// While restricted, cue-in cannot go past cue-out. UpdateZoomRange and
        /// DiscardEditedContent lift the restriction so the bounds are a full 0.0..1.0 while the
        /// cues are re-raised.
        /// </summary>
        public double MaxRelativeCueIn
        {
            get
            {
                return (m_restrictValues ? RelativeCueOut : 1.0);
            }
        }

        /// <summary>
        /// Mirror of MaxRelativeCueIn: while restricted, cue-out cannot go below cue-in.
        /// </summary>
        public double MinRelativeCueOut
        {
            get
            {
                return (m_restrictValues ? RelativeCueIn : 0.0);
            }
        }

        public double MaxRelativeCueInOut
        {
            get
            {
                // Highest start for the combined drag that keeps the end at or below 1.0. For
                // example, with cue-in at 0.2 and cue-out at 0.5, the width is 0.3 and the maximum
                // start is 0.7.
                return (m_restrictValues ? (1.0 - (RelativeCueOut - RelativeCueIn)) : 1.0);
            }
        }

        /// <summary>
        /// Compares frame-rounded cues, so an edited value that rounds back to the stored cue does
        /// not count as a change. The checks mirror SaveEditedContent, so this is true exactly when
        /// saving would write something.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                // No sector => no dirty flag.
                if (m_sector == null) { return false; }
                // Cannot edit sector => no dirty flag.
                if (m_sector.ParentSection == null) { return false; }

                // Check CueIn.
                if (m_cueIn != m_sector.CueIn)
                {
                    // Get new CueIn value.
                    long newCueIn =
                        m_transportBasic.RoundVideoPosition(m_cueIn, VideoPositionRoundingMode.RoundToNearestFrame);
                    if (newCueIn != m_sector.CueIn) { return true; }
                }

                // Check CueOut.
                if (m_cueOut != m_sector.CueOut)
                {
                    // Get new CueOut value.
                    long newCueOut =
                        m_transportBasic.RoundVideoPosition(m_cueOut, VideoPositionRoundingMode.RoundToNearestFrame);
                    if (newCueOut != m_sector.CueOut) { return true; }
                }

                // no modification
                return false;
            }
        }

        /// <summary>
        /// Starts at 50 ms and drops to 0 only when capabilities are present and report immediate
        /// positioning. Null capabilities keep the default of 50 ms.
        /// </summary>
        public int PositioningDelayMS
        {
            get
            {
                // default
                int positioningDelayMS = 50;

                // check if video player supports immediate positioning
                IVideoPlayerCapabilities videoPlayerCapabilities =
                    m_videoPlayerInterfaceProvider.VideoPlayerCapabilities;
                if (videoPlayerCapabilities != null
                    && videoPlayerCapabilities.SupportsImmediatePositioning)
                {
                    // use 0 delay
                    positioningDelayMS = 0;
                }

                return (positioningDelayMS);
            }
        }

        /// <summary>
        /// Requires a sector with a parent section and otherwise does nothing. The CueIn and CueOut
        /// flags are ORed into the caller's flags only for values actually written, and bits
        /// already set are never cleared. m_cueIn and m_cueOut keep their unrounded values.
        /// </summary>
        public void SaveEditedContent(ref PresenterItemPropertyEnum presenterItemProperties)
        {
            if (m_sector == null) { return; }
            if (m_sector.ParentSection == null) { return; }

            // Sector - check if CueIn needs update
            if (m_cueIn != m_sector.CueIn)
            {
                // round CueIn value
                long newCueIn =
                    m_transportBasic.RoundVideoPosition(m_cueIn, VideoPositionRoundingMode.RoundToNearestFrame);

                // update value
                if (newCueIn != m_sector.CueIn)
                {
                    m_sector.CueIn = newCueIn;
                    presenterItemProperties |= PresenterItemPropertyEnum.CueIn;
                }
            }

            // Sector - check if CueOut needs update
            if (m_cueOut != m_sector.CueOut)
            {
                // round CueOut value
                long newCueOut =
                    m_transportBasic.RoundVideoPosition(m_cueOut, VideoPositionRoundingMode.RoundToNearestFrame);

                // update value
                if (newCueOut != m_sector.CueOut)
                {
                    m_sector.CueOut = newCueOut;
                    presenterItemProperties |= PresenterItemPropertyEnum.CueOut;
                }
            }
        }

        /// <summary>
        /// Unlike saving, this works without a parent section. Restrictions are lifted while both
        /// cues reload, so neither bound limits the other during the reset. The zoom window is not
        /// recomputed.
        /// </summary>
        public void DiscardEditedContent()
        {
            if (m_sector == null) { return; }

            // Sector - restore values in UI
            RestrictValues = false;
            CueIn = m_sector.CueIn;
            CueOut = m_sector.CueOut;
            RaisePropertyChanged("RelativeCueIn");
            RaisePropertyChanged("RelativeCueOut");
            RaisePropertyChanged("RelativeCueInOut");
            RestrictValues = true;
        }
        #endregion

        #region Public Command Properties
        /// <summary>
        /// Returns the shared routed command. InitCommandBindings attaches this instance's handlers
        /// to it through local bindings.
        /// </summary>
        public ICommand ZoomRangeZoomInCommand
        {
            get
            {
                return (PlayerCommands.ZoomRangeZoomInCommand);
            }
        }

        private void ZoomRangeZoomIn_Execute(
            object sender,
            System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // execute action
            ZoomRangeZoomIn();

            // Marking the event handled stops the routed command from going on to other bindings.
            e.Handled = true;
        }

        private void ZoomRangeZoomIn_CanExecute(
            object sender,
            System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanZoomRangeZoomIn;
        }

        /// <summary>
        /// Lower indices in g_zoomDurations are shorter durations, so decrementing narrows the
        /// window around the same center.
        /// </summary>
        public void ZoomRangeZoomIn()
        {
            if (CanZoomRangeZoomIn)
            {
                m_zoomDurationIndex--;
                UpdateZoomRange();
            }
        }

        /// <summary>
        /// Zooming in is allowed only if the narrower window would still contain both cues. For
        /// example, if a 10-second sector is in a 15-second window, moving to 8 seconds is refused.
        /// </summary>
        public bool CanZoomRangeZoomIn
        {
            get
            {
                if (m_sector == null || m_zoomDurationIndex == 0) { return false; }

                // validate index
                long zoomRangeCueIn, zoomRangeCueOut;
                GetZoomRange(m_zoomDurationIndex - 1, out zoomRangeCueIn, out zoomRangeCueOut);
                return (zoomRangeCueIn <= m_cueIn && zoomRangeCueOut >= m_cueOut);
            }
        }

        public ICommand ZoomRangeZoomOutCommand
        {
            get
            {
                return (PlayerCommands.ZoomRangeZoomOutCommand);
            }
        }

        private void ZoomRangeZoomOut_Execute(
            object sender,
            System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // execute action
            ZoomRangeZoomOut();

            e.Handled = true;
        }

        private void ZoomRangeZoomOut_CanExecute(
            object sender,
            System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanZoomRangeZoomOut;
        }

        public void ZoomRangeZoomOut()
        {
            if (CanZoomRangeZoomOut)
            {
                m_zoomDurationIndex++;
                UpdateZoomRange();
            }
        }

        /// <summary>
        /// Refused at the largest duration, or when the wider window would clip to the same bounds.
        /// For example, with a section of 0..60 s and a 60 s window centered at 30, the 120 s
        /// window clips back to 0..60, so this returns false.
        /// </summary>
        public bool CanZoomRangeZoomOut
        {
            get
            {
                if (m_sector == null || m_zoomDurationIndex == g_zoomDurations.Length - 1) { return false; }

                // validate index
                long zoomRangeCueIn, zoomRangeCueOut;
                GetZoomRange(m_zoomDurationIndex + 1, out zoomRangeCueIn, out zoomRangeCueOut);
                return (zoomRangeCueIn != m_zoomRangeCueIn || zoomRangeCueOut != m_zoomRangeCueOut);
            }
        }
        #endregion

        /// <summary>
        /// Registers Execute and CanExecute handlers for both zoom commands through the base class.
        /// </summary>
        private void InitCommandBindings()
        {
            // CommandBinding (ZoomRangeZoomIn)
            AddLocalCommandBinding(
                PlayerCommands.ZoomRangeZoomInCommand,
                ZoomRangeZoomIn_Execute,
                ZoomRangeZoomIn_CanExecute);

            // CommandBinding (ZoomRangeZoomOut)
            AddLocalCommandBinding(
                PlayerCommands.ZoomRangeZoomOutCommand,
                ZoomRangeZoomOut_Execute,
                ZoomRangeZoomOut_CanExecute);
        }

        #region Implementation
        /// <summary>
        /// The first loop picks the largest of indices 1..5 whose duration fits in the section, or
        /// stops at 0. The second loop then widens from there until the sector is at most a quarter
        /// of the window, or the next step would reach the section length. If neither stop
        /// triggers, the largest index is kept.
        /// </summary>
        private void InitZoomRange()
        {
            if (m_sector == null) { return; }
            IPresenterItemSection section = m_sector.ParentSection;
            if (section == null) { return; }

            // Configure initial zoom level based on section duration.
            long sectionDuration = section.CueOut - section.CueIn;
            int i;
            for (i = 5; i > 0; i--)
            {
                if (TimeConversion.SecondsToReferenceTime(g_zoomDurations[i]) <= sectionDuration)
                {
                    break;
                }
            }
            m_zoomDurationIndex = g_zoomDurations.Length - 1;

            // Adjust initial zoom level based on sector duration.
            long sectorDuration = m_sector.CueOut - m_sector.CueIn;
            for (int j = i; j < g_zoomDurations.Length - 1; j++)
            {
                long sectorDurationAsMinZoomDuration =
                    TimeConversion.SecondsToReferenceTime(g_zoomDurations[j]);
                long sectorDurationAsMaxZoomDuration =
                    TimeConversion.SecondsToReferenceTime(g_zoomDurations[j + 1]);
                // Don't zoom out if sector is shorter than 1/4 of zoom range.
                // Stop zooming out if zoom range is shorter than sector duration.
                if (sectorDuration * 4 <= sectorDurationAsMinZoomDuration
                    || sectorDurationAsMaxZoomDuration >= sectionDuration)
                {
                    // For example, with a 600 s section and a 100 s sector, i is 5 and j climbs
                    // until the next duration (600 s) reaches the section, which leaves index 8
                    // (300 s).
                    m_zoomDurationIndex = j;
                    break;
                }
            }

            // Set center of zoom range in the middle of the sector.
            m_zoomRangeCenter = (m_sector.CueIn + m_sector.CueOut) / 2;

            // Update zoom range.
            UpdateZoomRange();
        }

        /// <summary>
        /// Centers a window of the given duration on m_zoomRangeCenter and shifts it right to start
        /// no earlier than the section. Its end is then clipped to the section end, and the start
        /// is not moved back left. For example, with a section of 0..100 s and a 60 s window, a
        /// center of 10 gives 0..60 and a center of 90 gives 60..100.
        /// </summary>
        private void GetZoomRange(int zoomDurationIndex, out long zoomRangeCueIn, out long zoomRangeCueOut)
        {
            // Validate arguments.
            if (m_sector == null || m_sector.ParentSection == null) { zoomRangeCueIn = zoomRangeCueOut = 0; return; }

            // Get section.
            IPresenterItemSection section = m_sector.ParentSection;

            // Get zoom duration.
            long zoomDuration =
                TimeConversion.SecondsToReferenceTime(g_zoomDurations[zoomDurationIndex]);

            // Calculate zoom range.
            long zoomRangeStart = m_zoomRangeCenter - zoomDuration / 2;
            zoomRangeStart = System.Math.Max(zoomRangeStart, section.CueIn);
            long zoomRangeEnd = zoomRangeStart + zoomDuration;

            // Return values.
            zoomRangeCueIn = zoomRangeStart;
            zoomRangeCueOut = System.Math.Min(zoomRangeEnd, section.CueOut);
        }

        /// <summary>
        /// Restrictions are lifted before the relative values are re-raised, so the bounds do not
        /// limit them against the old window. Restoring them afterwards re-raises the bounds for
        /// the new window.
        /// </summary>
        private void UpdateZoomRange()
        {
            // Validate arguments.
            if (m_sector == null || m_sector.ParentSection == null) { return; }

            // Lift value restrictions.
            RestrictValues = false;

            // Calculate zoom range.
            long zoomRangeCueIn, zoomRangeCueOut;
            // Uses the existing center, so every zoom step stays anchored where InitZoomRange
            // placed it.
            GetZoomRange(m_zoomDurationIndex, out zoomRangeCueIn, out zoomRangeCueOut);
            ZoomRangeCueIn = zoomRangeCueIn;
            ZoomRangeCueOut = zoomRangeCueOut;

            // Raise ZoomRangeChanged event.
            if (ZoomRangeChanged != null) { ZoomRangeChanged(); }

            // Raise PropertyChanged for all properties with range dependency.
            RaisePropertyChanged("RelativeVideoPosition");
            RaisePropertyChanged("RelativeCueIn");
            RaisePropertyChanged("RelativeCueOut");
            RaisePropertyChanged("RelativeCueInOut");

            // Restore value restrictions.
            RestrictValues = true;

            // Raise CanExecuteChanged for all commands with range dependency.
            RaiseCanExecuteChanged(ZoomRangeZoomInCommand);
            RaiseCanExecuteChanged(ZoomRangeZoomOutCommand);
        }

        /// <summary>
        /// Linear map from relative to absolute positions. The cast truncates toward zero, so 0.5
        /// over a width of 3 adds 1.
        /// </summary>
        private long GetVideoPosition(double relativePosition)
        {
            return (m_zoomRangeCueIn
                + (long)((m_zoomRangeCueOut - m_zoomRangeCueIn) * relativePosition));
        }

        /// <summary>
        /// Inverse of GetVideoPosition. Positions outside the window clamp to 0.0 or 1.0. For
        /// example, 1500 in a window of 1000..3000 gives 0.25.
        /// </summary>
        private double GetRelativePosition(long videoPosition)
        {
            // screen for cases where the requested position is outside range
            if (videoPosition <= m_zoomRangeCueIn) { return 0.0; }
            if (videoPosition >= m_zoomRangeCueOut) { return 1.0; }

            // avoid division by zero
            long range = m_zoomRangeCueOut - m_zoomRangeCueIn;
            if (range == 0L) { return 0.0; }

            return ((double)(videoPosition - m_zoomRangeCueIn) / (double)range);
        }

        /// <summary>
        /// Each assignment re-raises all three bounds, since each one reads the flag.
        /// </summary>
        private bool RestrictValues
        {
            get
            {
                return (m_restrictValues);
            }
            set
            {
                m_restrictValues = value;
                RaisePropertyChanged("MaxRelativeCueIn");
                RaisePropertyChanged("MinRelativeCueOut");
                RaisePropertyChanged("MaxRelativeCueInOut");
            }
        }

        /// <summary>
        /// Only raises notifications. The bound view pulls the new rounded position through
        /// VideoPosition.
        /// </summary>
        void videoPlayer_VideoPositionChanged(object sender, VideoEventArgs e)
        {
            RaisePropertyChanged("RelativeVideoPosition");
            RaisePropertyChanged("IsPlayheadVisible");
        }
        #endregion

        #region Private member variables
        // supplied through constructor
        IVideoPlayerInterfaceProvider m_videoPlayerInterfaceProvider;
        IVideoPlayerTransportBasic m_transportBasic;

        // state
        IPresenterItemSector m_sector;                      // current sector
        /// <summary>
        /// Kept within 0..g_zoomDurations.Length-1 by InitZoomRange and the two zoom checks.
        /// </summary>
        int m_zoomDurationIndex;                            // zoom range level
        /// <summary>
        /// Set only in InitZoomRange and reset in the Sector setter, so zooming in and out keeps
        /// the same center.
        /// </summary>
        long m_zoomRangeCenter;                             // zoom range
        long m_cueIn;                                       // sector cue-in value for UI
        long m_cueOut;                                      // sector cue-out value for UI
        long m_zoomRangeCueIn;                              // zoom range
        long m_zoomRangeCueOut;                             // zoom range
        /// <summary>
        /// False only during the brief resets in UpdateZoomRange and DiscardEditedContent. It is
        /// also false from construction until the first of those runs.
        /// </summary>
        bool m_restrictValues;                              // flag to allow temp flexibility
        #endregion

        #region Private constants
        // zoom durations
        private static double[] g_zoomDurations = new double[] {
			1.0,2.0,4.0,8.0,15.0,30.0,60.0,120.0,300.0,600.0,
			1200.0,1800.0,3600.0,7200.0,10800.0,14400.0,21600.0,28800.0,57600.0,86400.0
		};
        #endregion
    }
}
