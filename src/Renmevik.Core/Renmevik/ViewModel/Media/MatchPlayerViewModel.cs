/*
 * Provides a video player view model that builds its player through the factory's document-player
 * method and decides which sectors count when stepping through them. Playlist sectors are accepted
 * without condition, while segments are accepted only when the visibility flag for their type is
 * on. Entering editing mode clears the annotation flag and leaving it sets it again, and each flag
 * change makes the previous and next sector commands re-check whether they can run. Two navigation
 * filters wrap an optional inner filter and also require a non-null sector whose duration is
 * non-zero or zero, respectively.
 */
using System.Linq;

using Renmevik.Component.Media;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Media
{
    /// <summary>
    /// This video player can handle two video streams, by using the property VideoID
    /// </summary> 
    public class MatchPlayerViewModel : VideoPlayerViewModel, IMatchPlayerViewModel
    {
        #region Constructors

        public MatchPlayerViewModel(IBasicVideoComponentFactory videoComponentFactory, ICompositionView compositionView, IPlaybackSettings playbackSettings)
            : base(videoComponentFactory, compositionView, playbackSettings)
        {
        }
        #endregion //Constructors

        #region Methods - Overriden

        protected override void DisposeDerived()
        {
            base.DisposeDerived();
        }
        #endregion //Methods - Overrided

        #region Properties

        public IMatchPlayerInterfaceProvider MatchPlayerInterfaceProvider
        {
            // The as cast yields null when the created provider does not implement the match
            // interface, so callers must check for null.
            get { return m_videoPlayerInterfaceProvider as IMatchPlayerInterfaceProvider; }
        }
        #endregion //Properties

        #region Methods - Overridable

        protected override void CreateVideoPlayer(IBasicVideoComponentFactory videoComponentFactory, ICompositionView compositionView)
        {
            // Stores a document player built for the given composition view in the shared provider
            // field that MatchPlayerInterfaceProvider reads.
            m_videoPlayerInterfaceProvider = videoComponentFactory.CreateVideoDocumentPlayer(compositionView);
        }

        protected override void EnterEditingModeDerived()
        {
            ShowAnnotationSegments = false;
        }

        protected override void LeaveEditingModeDerived()
        {
            // Sets the flag to true unconditionally, so an annotation filter switched off before
            // editing is on again after leaving it.
            ShowAnnotationSegments = true;
        }

        /// <summary>
        /// Both flags start true, so every normal and annotation segment is shown until a setter
        /// changes them.
        /// </summary>
        bool m_showNormalSegments = true;
        bool m_showAnnotationSegments = true;

        /// <summary>
        /// Example: an annotation segment in editing mode gives false, and a segment whose type is
        /// neither Normal nor Annotation always gives false. A sector that is neither a playlist
        /// sector nor a segment gives true.
        /// </summary>
        protected override bool SectorHasCorrectType(IPresenterItemSector sector)
        {
            //ALWAYS show playlist sectors
            IPlaylistSector playlistSector = sector as IPlaylistSector;
            if (playlistSector != null)
                return true;

            //CHECK that segments are correctly filtered
            IPresenterItemSegment segment = sector as IPresenterItemSegment;
            if (segment != null)
                return (segment.SegmentType == SegmentTypeEnum.Normal && ShowNormalSegments) ||
                    (segment.SegmentType == SegmentTypeEnum.Annotation && ShowAnnotationSegments);

            //RETURN
            return true;
        }
        #endregion //Methods - Overridable

        #region Properties - Segment visibility filters

        public bool ShowNormalSegments
        {
            get { return m_showNormalSegments; }
            set
            {
                m_showNormalSegments = value;
                RaisePropertyChanged("ShowNormalSegments");
                // The sectors reachable by previous and next navigation depend on this flag, so
                // both commands re-query whether they can run. This fires even when the value is
                // unchanged.
                RaiseCanExecuteChanged(GotoPrevSectorCommand);
                RaiseCanExecuteChanged(GotoNextSectorCommand);
            }
        }

        public bool ShowAnnotationSegments
        {
            get { return m_showAnnotationSegments; }
            set
            {
                m_showAnnotationSegments = value;
                RaisePropertyChanged("ShowAnnotationSegments");
                RaiseCanExecuteChanged(GotoPrevSectorCommand);
                RaiseCanExecuteChanged(GotoNextSectorCommand);
            }
        }
        #endregion //Properties - Segment visibility filters

    }

    /// <summary>
    /// When using this navigation filter, the sector navigation will stop
    /// on sectors that have a duration different from zero
    /// </summary>
    public class NonZeroDurationSectorNavigationFilter : ISectorNavigationFilter
    {
        /// <summary>
        /// Optional; when null, only the duration test applies.
        /// </summary>
        private ISectorNavigationFilter m_otherFilter;

        public NonZeroDurationSectorNavigationFilter(ISectorNavigationFilter otherFilter)
        {
            m_otherFilter = otherFilter;
        }

        #region ISectorNavigationFilter Members

        public bool AcceptsSector(IPresenterItemSector sector)
        {
            // The inner filter runs first and receives the sector even when it is null; the null
            // check only guards the IsDurationNotZero read.
            return
                ((m_otherFilter == null) || (m_otherFilter.AcceptsSector(sector))) &&
                sector != null &&
                sector.IsDurationNotZero;
        }

        #endregion
    }

    /// <summary>
    /// When using this navigation filter, the sector navigation will stop
    /// on sectors that have a duration equal to zero
    /// </summary>
    public class ZeroDurationSectorNavigationFilter : ISectorNavigationFilter
    {
        private ISectorNavigationFilter m_otherFilter;

        public ZeroDurationSectorNavigationFilter(ISectorNavigationFilter otherFilter)
        {
            m_otherFilter = otherFilter;
        }

        #region ISectorNavigationFilter Members

        public bool AcceptsSector(IPresenterItemSector sector)
        {
            return
                ((m_otherFilter == null) || (m_otherFilter.AcceptsSector(sector))) &&
                sector != null &&
                sector.IsDurationNotZero == false;
        }

        #endregion
    }
}
