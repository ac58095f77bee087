/*
 * Android view that draws a video timeline: a thin bar at the bottom, a playhead, a translucent
 * download-progress bar and one child view per visible sector of the composition. It subscribes to
 * PropertyChanged on three view models and to the current timeline section, and each notification
 * re-lays or rebuilds the matching child views. Positions are kept as fractions of the timeline
 * width and turned into pixels during layout. Touch input either seeks by setting a new relative
 * position or, on a tap near a sector, asks the player view model to present that sector.
 */
namespace Renmevik.Application.EasyCapture
{
	using System;
	using Android.Content;
	using Android.Runtime;
	using Android.Views;
	using Android.Widget;
	using Android.Util;
	using Android.Graphics;

	using Renmevik.Common;
	using Renmevik.ViewModel;
	using Renmevik.ViewModel.Presenter;
	using Renmevik.ViewModel.Media;
	using Renmevik.ViewModel.Publisher;
	using Renmevik.Model.Presenter;
	using Renmevik.ViewModel.Tagger;
	using Renmevik.Component.Media;
	using static Renmevik.Common.ExtendedDispatcher;
	
	/// <summary>
	/// Child views are added in Initialize in a fixed order, and later children draw above earlier
	/// ones. The segment container, added last, therefore sits on top of the bar, progress and
	/// playhead views.
	/// </summary>
	public class TimelineView : FrameLayout
	{
		#region Variables
		
		private IVideoPlayerViewModel m_videoPlayerViewModel;
		private IFilterStatsViewModel m_filterStatsViewModel;
		private IPlaybackControlsViewModel m_playbackControlsViewModel;
		/// <summary>
		/// Section whose PropertyChanged this view is subscribed to. It is kept so the handler can
		/// be removed when the current section index changes.
		/// </summary>
		private ITimelineSectionViewModel m_currentTimelineSectionViewModel;
		
		private View m_timelinePlayheadBarView;
		private View m_timelineBarView;
		private View m_progressBarView;
		private PlayheadView m_playheadView;
		private View m_largeTimelineBgView;
		private ViewGroup m_segmentContainerView;
		/// <summary>
		/// Sector view currently shown as selected. It is raised to elevation 1 through the
		/// SelectedSectorView setter.
		/// </summary>
		private SectorView m_selectedSectorView;
		/// <summary>
		/// One shared sector view, used in place of per-sector views when there are too many
		/// sectors to draw separately. It is created once and added to the container only in that
		/// mode.
		/// </summary>
		private SectorView m_specialSectorView;
		
		/// <summary>
		/// Playhead position as a fraction of the timeline width. It is written from the view
		/// model's RelativeVideoPosition and from touch input.
		/// </summary>
		private double m_relativePosition;
		/// <summary>
		/// Set on touch down and cleared on touch up. Move events are ignored while it is false.
		/// </summary>
		private bool m_userSeeking;
		/// <summary>
		/// Set by CreateSectorViews to choose between the shared special view and individual sector
		/// views. OnLayout and UpdateSelectedSectorView follow the same choice.
		/// </summary>
		private bool m_mustUseSpecialSectorView;
		
		/// <summary>
		/// Width seen by the previous OnLayout. It starts at 0, so the first layout with a non-zero
		/// width builds the sector views.
		/// </summary>
		private int m_width;
		
		/// <summary>
		/// True once the finger has moved more than 5 points from m_xDown. When set, a release is
		/// treated as a drag rather than a tap.
		/// </summary>
		private bool m_hasMovedSignificantly;
		private bool m_hasMoved;
		private float m_xDown;
		
		#endregion
		
		#region Constructors and initialization
		
		public TimelineView(Context context) : base(context)
		{
			Initialize(context);
		}
		
		public TimelineView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context);
		}
		
		public TimelineView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context);
		}
		
		/// <summary>
		/// Used when the runtime wraps an existing Java object. This path does not call Initialize,
		/// so no child views are created here.
		/// </summary>
		protected TimelineView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			
		}
		
		/// <summary>
		/// Builds every child view except m_specialSectorView. The two last backgrounds use alpha
		/// 0, so they take up layout space but draw nothing.
		/// </summary>
		private void Initialize(Context context)
		{
			m_timelineBarView = new FrameLayout(Context);
			var timelineBg = UIHelper.ColorFromWhiteAlpha(0.1f, 0.8f);
			m_timelineBarView.SetBackgroundColor(timelineBg);
			AddView(m_timelineBarView);
			
			m_progressBarView = new FrameLayout(Context);
			var highlight = this.HighlightColor();
			// Alpha 96 out of 255 makes the download bar a dimmer version of the solid highlight
			// used by the playhead bar.
			highlight.A = 96;
			m_progressBarView.SetBackgroundColor(highlight);
			AddView(m_progressBarView);

			m_timelinePlayheadBarView = new FrameLayout(Context);
			m_timelinePlayheadBarView.SetBackgroundColor(this.HighlightColor());
			AddView(m_timelinePlayheadBarView);
			
			m_playheadView = new PlayheadView(Context);
			AddView(m_playheadView);
			
			m_largeTimelineBgView = new FrameLayout(Context);
			var largeTimelineBg = UIHelper.ColorFromWhiteAlpha(0, 0f);
			m_largeTimelineBgView.SetBackgroundColor(largeTimelineBg);
			AddView(m_largeTimelineBgView);
			
			m_segmentContainerView = new FrameLayout(Context);
			var bg = UIHelper.ColorFromWhiteAlpha(0f, 0f);
			m_segmentContainerView.SetBackgroundColor(bg);
			AddView(m_segmentContainerView);
			
			// The shared special view is not added to the hierarchy here. CreateSectorViews
			// inserts it only when the sector count crosses its threshold.
			m_specialSectorView = new SectorView(Context, true);
		}
		
		public void Create()
		{
			
		}
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// The setter moves the PropertyChanged handler to the new model and re-subscribes to its
		/// current section. It then queues ViewModelToView through Dispatcher.BeginInvoke, so the
		/// full refresh runs later and not inside the setter. The getter is private.
		/// </summary>
		public IVideoPlayerViewModel VideoPlayerViewModel
		{
			set
			{
				if(this.m_videoPlayerViewModel != null)
				{
					this.m_videoPlayerViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(VideoPlayerViewModel_PropertyChanged);
				}
				this.m_videoPlayerViewModel = value;
				if(this.m_videoPlayerViewModel != null)
				{
					this.m_videoPlayerViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(VideoPlayerViewModel_PropertyChanged);
				}
				
				// This must come after the field assignment, because it reads
				// m_videoPlayerViewModel to find the section to track.
				RegisterToTimelineSectionViewModel();
				
				Dispatcher.BeginInvoke(() =>
				{
					ViewModelToView();
				});
			}
			private get{
				return m_videoPlayerViewModel;
			}
		}
		
		/// <summary>
		/// Setting this does not rebuild sector views. Its SectorCount is read on the next width
		/// change, SectorCount notification or list update.
		/// </summary>
		public IFilterStatsViewModel FilterStatsViewModel
		{
			get
			{
				return this.m_filterStatsViewModel;
			}
			set
			{
				if(this.m_filterStatsViewModel != null)
				{
					this.m_filterStatsViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(FilterStatsViewModel_PropertyChanged);
				}
				this.m_filterStatsViewModel = value;
				if(this.m_filterStatsViewModel != null)
				{
					this.m_filterStatsViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(FilterStatsViewModel_PropertyChanged);
				}
			}
		}
		
		/// <summary>
		/// While this is null, OnLayout and UpdatePlayheadPrivate return at once and lay out
		/// nothing.
		/// </summary>
		public IPlaybackControlsViewModel PlaybackControlsViewModel
		{
			get
			{
				return this.m_playbackControlsViewModel;
			}
			set
			{
				if(this.m_playbackControlsViewModel != null)
				{
					this.m_playbackControlsViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(PlaybackControlsViewModel_PropertyChanged);
				}
				this.m_playbackControlsViewModel = value;
				if(this.m_playbackControlsViewModel != null)
				{
					this.m_playbackControlsViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PlaybackControlsViewModel_PropertyChanged);
				}
			}
		}
		
		/// <summary>
		/// The old view is updated and dropped to elevation 0 before the new one is updated and
		/// raised to 1. This way at most one sector view is raised through this setter.
		/// </summary>
		private SectorView SelectedSectorView
		{
			get
			{
				return this.m_selectedSectorView;
			}
			set
			{
				if(this.m_selectedSectorView != null)
				{
					this.m_selectedSectorView.Update();
					this.m_selectedSectorView.Elevation = 0;
				}
				this.m_selectedSectorView = value;
				if(this.m_selectedSectorView != null)
				{
					this.m_selectedSectorView.Update();
					this.m_selectedSectorView.Elevation = 1;
				}
			}
		}
		
		/// <summary>
		/// The relative cues are recomputed first because the playhead and sector views are
		/// positioned from them.
		/// </summary>
		private void ViewModelToView()
		{
			if (m_videoPlayerViewModel == null)
				return;
			
			UpdateTimelineViewModelList();
			UpdatePlayhead();
			UpdateCurrentSection();
		}
		
		#endregion
		
		#region Playhead
		
		/// <summary>
		/// Does nothing while the section duration is zero. Otherwise it copies the view model's
		/// relative position, narrowed through float, into m_relativePosition.
		/// </summary>
		public void UpdatePlayhead()
		{
			if (m_videoPlayerViewModel == null)
				return;
			if (m_videoPlayerViewModel.SectionDuration == 0)
				return;
			var relPos = (float)m_videoPlayerViewModel.RelativeVideoPosition;
			m_relativePosition = relPos;
			UpdatePlayheadPrivate();
		}
		
		/// <summary>
		/// Lays out the playhead bar from x 0 to the playhead in the bottom strip of height
		/// StaticThinTimelineHeight. Example: bar width 400, position 0.25 and Height 30 with a
		/// thin height of 3 give a bar at (0, 27, 100, 30). The playhead view spans Height pixels
		/// on each side of x 100, so it is twice the view's height wide.
		/// </summary>
		private void UpdatePlayheadPrivate()
		{
			if (m_playbackControlsViewModel == null)
				return;
			bool isLargeTimelineExpanded = m_playbackControlsViewModel.IsLargeTimelineExpanded;
			var playheadPos = (float)(m_timelineBarView.Width * m_relativePosition);
			var thalfplayheadThickness = Height;
			var currentThinTimelineBarY = Height - (int)m_playbackControlsViewModel.StaticThinTimelineHeight;
			var playheadSegmentRoundedRectView = m_timelinePlayheadBarView;
			playheadSegmentRoundedRectView.Layout(0, (int)currentThinTimelineBarY, (int)playheadPos, Height);
			playheadSegmentRoundedRectView.Invalidate();
			
			var curView = m_playheadView;
			
			curView.Layout((int)(playheadPos - thalfplayheadThickness), 0,
			               (int)(playheadPos + thalfplayheadThickness), Height);
			curView.Invalidate();
			
		}
		
		#endregion
		
		#region Progressive download
		
		/// <summary>
		/// Maps the end of the current section's last downloaded segment into a whole-timeline
		/// fraction. Example: cues 0.5 to 0.75 with m_end 0.4 give 0.5 + 0.4 × 0.25 = 0.6. It
		/// returns 0 when the model is missing or inactive, the index is out of range, or there is
		/// no download manager.
		/// </summary>
		private double DownloadProgress
		{
			get
			{
				if (m_videoPlayerViewModel == null || !m_videoPlayerViewModel.IsActivated)
					return 0;
				
				var sectionIndex = m_videoPlayerViewModel.CurrentTimelineSectionIndex;
				var nbTimelineSections = m_videoPlayerViewModel.TimelineSectionViewModelList.Count;
				if (sectionIndex < 0 || sectionIndex >= nbTimelineSections)
					return 0;
				var tlSectionVM = m_videoPlayerViewModel.TimelineSectionViewModelList[sectionIndex];
				
				// use the relative in/out which take into account the sector-based composition
				double start = tlSectionVM.RelativeCueIn;
				double end = tlSectionVM.RelativeCueOut;
				
				var pdManager = tlSectionVM.ProgressiveDownloadManager;
				if (pdManager != null)
				{
					var lastSegment = pdManager.GetLastSegment();
					double currentProgress = start + lastSegment.m_end * (end - start);
					return  currentProgress;
				}
				return 0;
			}
			
		}
		
		/// <summary>
		/// Places the progress bar in the same bottom strip as the playhead bar, with a width of
		/// bar width × DownloadProgress. It runs on each layout and when the tracked section's
		/// download manager changes.
		/// </summary>
		private void UpdateDownloadProgress()
		{
			double downloadProgress = DownloadProgress;
			var downloadProgressWidth = (float)(m_timelineBarView.Width * downloadProgress);
			var currentThinTimelineBarY = Height - (int)m_playbackControlsViewModel.StaticThinTimelineHeight;
			m_progressBarView.Layout(0, (int)currentThinTimelineBarY, (int)downloadProgressWidth, Height);
			m_progressBarView.Invalidate();
		}
		
		#endregion
		
		#region View model interaction
		
		/// <summary>
		/// Always unsubscribes from the previous section first, so at most one section is observed.
		/// It re-subscribes only when the model is activated and the current index is inside the
		/// list.
		/// </summary>
		private void RegisterToTimelineSectionViewModel()
		{
			if (m_currentTimelineSectionViewModel != null)
			{
				m_currentTimelineSectionViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(TimelineSectionViewModel_PropertyChanged);
				m_currentTimelineSectionViewModel = null;
			}
			if (m_videoPlayerViewModel == null || !m_videoPlayerViewModel.IsActivated)
				return;
			
			var sectionIndex = m_videoPlayerViewModel.CurrentTimelineSectionIndex;
			if (sectionIndex >= 0 && sectionIndex < m_videoPlayerViewModel.TimelineSectionViewModelList.Count)
			{
				m_currentTimelineSectionViewModel = m_videoPlayerViewModel.TimelineSectionViewModelList[sectionIndex];
				m_currentTimelineSectionViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(TimelineSectionViewModel_PropertyChanged);
			}
		}
		
		/// <summary>
		/// The first pass sums section durations. The second assigns cumulative fractions. Example:
		/// durations 30 and 10 give a total of 40, so the first section spans 0 to 0.75 and the
		/// second 0.75 to 1. With a total of zero, the double divisions produce NaN cues.
		/// </summary>
		private void UpdateTimelineViewModelList()
		{
			long scenarioDuration = 0;
			foreach (var tlSectionVM in m_videoPlayerViewModel.TimelineSectionViewModelList)
			{
				scenarioDuration += tlSectionVM.Duration;
			}
			
			long currentDuration = 0;
			foreach (var tlSectionVM in m_videoPlayerViewModel.TimelineSectionViewModelList)
			{
				tlSectionVM.RelativeCueIn = (double)currentDuration/scenarioDuration;
				currentDuration += tlSectionVM.Duration;
				tlSectionVM.RelativeCueOut = (double)currentDuration/scenarioDuration;
			}
			
			UpdatePlayhead();
			
			CreateSectorViews();
		}
		
		/// <summary>
		/// Detaches the Sector from the old children, clears the selection, then removes them. The
		/// thresholds come from the width in points: at 400 points, minSectorWidth is 80 and
		/// standardMarkerSize is 20. With 100 sectors the single shared view is used. With 15
		/// sectors each expanded sector gets a key-style view, and with 50 sectors each gets a
		/// non-key view.
		/// </summary>
		private void CreateSectorViews()
		{
			var sectorContainer = m_segmentContainerView as FrameLayout;
			SelectedSectorView = null;
			for (int i = 0; i < m_segmentContainerView.ChildCount; i++) {
				var sectorView = m_segmentContainerView.GetChildAt(i) as SectorView;
				if (sectorView != null) {
					sectorView.Sector = null;
				}
			}
			m_segmentContainerView.RemoveAllViews();
			
			var containerSizeInPoints = UIHelper.PixelsToPoints(Context, Width);
			var minSectorWidth = (int) (containerSizeInPoints / 5);
			var standardMarkerSize = (int) (containerSizeInPoints / 20);
			
			var sectorsCount = m_filterStatsViewModel != null ? m_filterStatsViewModel.SectorCount : 0;
			// This mode returns before the container is invalidated. The shared view is laid out
			// by UpdateSelectedSectorView and by OnLayout.
			if (sectorsCount > minSectorWidth) 
			{
				m_mustUseSpecialSectorView = true;
				sectorContainer.AddView(m_specialSectorView);
				UpdateSelectedSectorView();
				return;
			}
			
			// Only the single sector is drawn, and only while expanded. It is the one case where
			// the sector view is enabled.
			if (m_videoPlayerViewModel.IsSingleSectorMode)
			{
				m_mustUseSpecialSectorView = false;
				var sector = m_videoPlayerViewModel.SingleSector;
				var isExpanded = (sector.Extension as IPresenterItemSectorViewModel).IsExpanded;
				if (isExpanded)
				{
					var isKeySector = true;
				
					var sectionIndex = m_videoPlayerViewModel.CurrentTimelineSectionIndex;
					var curSectorView1 = new SectorView(Context, isKeySector);
					
					curSectorView1.RelativeCueIn = m_videoPlayerViewModel.GetRelativeVideoPosition(sectionIndex, sector.CueIn);
					curSectorView1.RelativeCueOut = m_videoPlayerViewModel.GetRelativeVideoPosition(sectionIndex, sector.CueOut);
					
					curSectorView1.Sector = sector;
					curSectorView1.Enabled = true;
					curSectorView1.Update();
					sectorContainer.AddView(curSectorView1);
				}
			}
			else
			{
				m_mustUseSpecialSectorView = false;
				var isKeySector = sectorsCount <= standardMarkerSize;
				// Counts timeline sections so that each sector's cues are converted relative to
				// the section that holds it.
				int sectionIndex = 0;
				foreach (var tlSectionVM in m_videoPlayerViewModel.TimelineSectionViewModelList)
				{
					var section = tlSectionVM.Section;
					foreach (var sector in section.SectorList)
					{
						var isExpanded = (sector.Extension as IPresenterItemSectorViewModel).IsExpanded;
						if (isExpanded)
						{
							var curSectorView = new SectorView(Context, isKeySector);
							curSectorView.RelativeCueIn = m_videoPlayerViewModel.GetRelativeVideoPosition(sectionIndex, sector.CueIn);
							curSectorView.RelativeCueOut = m_videoPlayerViewModel.GetRelativeVideoPosition(sectionIndex, sector.CueOut);
							curSectorView.Sector = sector;
							curSectorView.Enabled = false;
							curSectorView.Update();
							sectorContainer.AddView(curSectorView);
						}
					}
					sectionIndex++;
				}
			}
			
			m_segmentContainerView.Invalidate();
			UpdateSelectedSectorView();
		}
		
		private void UpdateVisibilities()
		{
			float segmentVisiblity = 1.0f;
			
			{
				for (int i = 0; i < m_segmentContainerView.ChildCount; i++) {
					var sectorView = m_segmentContainerView.GetChildAt(i) as SectorView;
					if (sectorView != null) {
						sectorView.Alpha = segmentVisiblity;
					}
				}
			}
			
			m_timelineBarView.Alpha = segmentVisiblity;
			m_timelinePlayheadBarView.Alpha = segmentVisiblity;
			m_playheadView.Alpha = segmentVisiblity;
			
			m_specialSectorView.Alpha = segmentVisiblity;
		}
		
		private void DoUpdateVisibilities()
		{
		}
		
		/// <summary>
		/// With no special sector, the shared view is hidden (in that mode) and the selection is
		/// cleared. In shared mode the one view is moved to the special sector's cues and laid out
		/// at once. Otherwise the child whose Sector is the same reference is selected; if none
		/// matches, the previous selection stays.
		/// </summary>
		private void UpdateSelectedSectorView()
		{
			var sector = m_videoPlayerViewModel.SpecialSector;
			
			if(sector == null)
			{
				if(m_mustUseSpecialSectorView)
					m_specialSectorView.Visibility = ViewStates.Invisible;
				SelectedSectorView = null;
				return;
			}
			
			if(m_mustUseSpecialSectorView)
			{
				var sectionIndex = m_videoPlayerViewModel.VideoPlayerInterfaceProvider.SectionNavigation.GetSectionIndex(sector.ParentSection);
				m_specialSectorView.Visibility = ViewStates.Visible;
				m_specialSectorView.RelativeCueIn = m_videoPlayerViewModel.GetRelativeVideoPosition(sectionIndex, sector.CueIn);
				m_specialSectorView.RelativeCueOut = m_videoPlayerViewModel.GetRelativeVideoPosition(sectionIndex, sector.CueOut);
				m_specialSectorView.Sector = sector;
				LayoutSectorView(m_specialSectorView, m_segmentContainerView.Width, m_segmentContainerView.Height);
				SelectedSectorView = m_specialSectorView;
				return;
			}
			
			for (int i = 0; i < m_segmentContainerView.ChildCount; i++) {
				var sectorView = m_segmentContainerView.GetChildAt(i) as SectorView;
				if (sectorView != null && sectorView.Sector == sector) {
					SelectedSectorView = sectorView;
					break;
				}
			}
		}
		
		private void UpdateCurrentSection()
		{
			if (m_videoPlayerViewModel == null || m_videoPlayerViewModel.TimelineSectionViewModelList == null || m_videoPlayerViewModel.TimelineSectionViewModelList.Count <= 1)
				return;
			var section = m_videoPlayerViewModel.CurrentSection;
			if(section != null)
			{
				var sectionIndex = m_videoPlayerViewModel.GetSectionIndex(section);
				m_videoPlayerViewModel.GetRelativeVideoPosition(sectionIndex, section.CueIn);
				m_videoPlayerViewModel.GetRelativeVideoPosition(sectionIndex, section.CueOut);
			}
			
		}
		
		private void UpdateCurrentKeyPosition()
		{
			if (m_videoPlayerViewModel == null)
				return;
			
			if(m_videoPlayerViewModel.SpecialSector != null)
			{
				var parentSection = m_videoPlayerViewModel.SpecialSector.ParentSection;
				var parentSectionIndex = m_videoPlayerViewModel.GetSectionIndex(parentSection);
				var cueInRounded = m_videoPlayerViewModel.VideoPlayerInterfaceProvider.VideoPlayerTransportBasic.RoundVideoPosition(m_videoPlayerViewModel.SpecialSector.CueIn, VideoPositionRoundingMode.ToEnd);
				var rel = m_videoPlayerViewModel.GetRelativeVideoPosition(parentSectionIndex, cueInRounded);
			}
		}
		
		#endregion
		
		#region Layout
		
		/// <summary>
		/// The segment container fills the whole height when the large timeline is expanded, and
		/// only the thin strip height at the top otherwise. When the thin timeline is not expanded,
		/// the bar and playhead bar get zero height at y = height (large expanded) or y = 0.
		/// </summary>
		protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
		{
			if (m_playbackControlsViewModel == null)
				return;
			var width = right - left;
			var height = bottom - top;
			
			// Layout the large timeline
			var largeTimelineBgY = 0;
			
			if (m_playbackControlsViewModel.IsLargeTimelineExpanded)
			{
				m_segmentContainerView.Layout(0, 0, width, height);
				largeTimelineBgY = height;
			}
			else
			{
				m_segmentContainerView.Layout(0, 0, width, (int)m_playbackControlsViewModel.StaticThinTimelineHeight);
			}
			
			if (m_playbackControlsViewModel.IsThinTimelineExpanded)
			{
				largeTimelineBgY = height - (int)m_playbackControlsViewModel.StaticThinTimelineHeight;
				var rect = new Rect(0, largeTimelineBgY, width, height);
				m_timelineBarView.Layout(rect.Left, rect.Top, rect.Right, rect.Bottom);
				
				float pos = width * (float)m_relativePosition;
				var rect2 = new Rect(0, largeTimelineBgY, (int)pos, height);
				m_timelinePlayheadBarView.Layout(rect2.Left, rect2.Top, rect2.Right, rect2.Bottom);
			}
			else
			{
				var rect = new Rect(0, largeTimelineBgY, width, 0);
				m_timelineBarView.Layout(rect.Left, rect.Top, rect.Right, rect.Bottom);
				
				float pos = width * (float)m_relativePosition;
				var rect2 = new Rect(0, largeTimelineBgY, (int)pos, largeTimelineBgY);
				m_timelinePlayheadBarView.Layout(rect2.Left, rect2.Top, rect2.Right, rect2.Bottom);
			}
			
			UpdateDownloadProgress();
			
			// Sector views are rebuilt before they are laid out below, so views created for the
			// new width are positioned in the same pass. CreateSectorViews measures from Width,
			// not from m_width.
			if (width != m_width) 
			{
				CreateSectorViews();
				m_width = width;
			}
			
			
			if (m_mustUseSpecialSectorView) 
			{
				LayoutSectorView(m_specialSectorView, m_segmentContainerView.Width, m_segmentContainerView.Height);
			} 
			else 
			{
				LayoutSectorViews(m_segmentContainerView.Width, m_segmentContainerView.Height);
			}
			
			// Re-lays the playhead bar and playhead from the view model's current position, after
			// the rectangles set above.
			UpdatePlayhead();
			
		}
		
		private void LayoutSectorViews(float w, float h) {
			for (int i = 0; i < m_segmentContainerView.ChildCount; i++) {
				var sectorView = m_segmentContainerView.GetChildAt(i) as SectorView;
				if (sectorView != null) {
					LayoutSectorView(sectorView, w, h);
				}
			}
		}
		
		/// <summary>
		/// Example with 1 point = 2 px: halfMarkerWidth = ceil(2 × 11 / 2) = 11. At w 400 with cues
		/// 0.25 to 0.5, rectWidth is 100, x is 100 − 11 = 89 and the width is 122. A zero-length
		/// sector still gets the minimum width of 2 + 22 = 24 px. LeftBorder and RangeWidth let the
		/// view find its range inside the padded rectangle.
		/// </summary>
		private void LayoutSectorView(SectorView sectorView, float w, float h) {
			
			float BORDER_THICKNESS_IN_POINTS = 1f;
			float thickness = UIHelper.PointsToPixels(Context, BORDER_THICKNESS_IN_POINTS);
			var halfMarkerWidth = (float) Math.Ceiling(thickness * SEGMENT_MARKER_WIDTH / 2);
			var rectWidth = (float) Math.Round(w * (sectorView.RelativeCueOut - sectorView.RelativeCueIn));
			
			var rectX = (float) Math.Round(w * sectorView.RelativeCueIn) - halfMarkerWidth;
			var requiredWidth = rectWidth + (float) (2 * halfMarkerWidth);
			requiredWidth = (float) Math.Max(requiredWidth, (BORDER_THICKNESS_IN_POINTS * thickness) + (2 * halfMarkerWidth));
			
			sectorView.Layout((int)(rectX), 0, (int)(rectX+requiredWidth), (int)h);
			sectorView.LeftBorder = halfMarkerWidth;
			sectorView.RangeWidth = rectWidth;
		}
		
		#endregion
		
		#region Interactions with the player
		
		/// <summary>
		/// The play mode is fixed, so multi-play is always switched off before presenting. A null
		/// sector clears the special sector instead of presenting one.
		/// </summary>
		private void PresentSector(IPresenterItemSector sector)
		{
			var playMode = PlayModeEnum.PlayRangePlay;
			if (playMode == PlayModeEnum.PlayRangePlay)
				m_videoPlayerViewModel.IsMultiPlay = false;
			
			if (sector == null) {
				m_videoPlayerViewModel.ClearSpecialSector();
				return;
			}
			else
			{
				if (m_videoPlayerViewModel.IsSingleSectorMode)
				{
					m_videoPlayerViewModel.SetSingleSector(sector, playMode);
				}
				else
				{
					m_videoPlayerViewModel.GotoSector(sector, playMode);
				}
			}
		}
		
		/// <summary>
		/// Splits the relative position into a section index and a video position. It then looks
		/// for the closest sector within a time tolerance equal to 15 points of container width.
		/// Example: a 300-point container and a CompositionDuration of 60000 give a ratio of 0.05
		/// and a distance of 3000. It returns true only when a sector was found and presented.
		/// </summary>
		private bool TryPresentSector(float relativePosition)
		{
			int sectionIndex;
			double relativeTime;
			long currentVideoPosition;
			m_videoPlayerViewModel.GetSectionIndexFromRelativeVideoPosition(relativePosition, out sectionIndex, out relativeTime, out currentVideoPosition);
			
			var isSectorPresented = false;
			var ratio = 15 / UIHelper.PixelsToPoints(Context, m_segmentContainerView.Width); // the sensibility is 15 pixels (in points)
			long timeDistance = (long) (m_videoPlayerViewModel.CompositionDuration*ratio);
			
			
			var sector = m_videoPlayerViewModel.VideoPlayerInterfaceProvider.SectionNavigation.GetClosestSectorFromVideoPosition(
				sectionIndex, currentVideoPosition, timeDistance, m_videoPlayerViewModel);

			if ( sector != null ) {
				PresentSector(sector);
				isSectorPresented = true;
			}
			return isSectorPresented;
		}
		
		/// <summary>
		/// Seeks with PositioningMode.Previous and updates the playhead locally, without waiting
		/// for a VideoPosition notification.
		/// </summary>
		private void SetRelativePosition(float t, bool animated) {
			if (m_videoPlayerViewModel.IsMultiPlay)
				m_videoPlayerViewModel.IsMultiPlay = false;
			m_videoPlayerViewModel.SetRelativeVideoPosition(t, PositioningMode.Previous);
			m_relativePosition = t;
			UpdatePlayheadPrivate();
		}
		
		#endregion
		
		#region DnD
		
		/// <summary>
		/// Always returns true, so this view consumes the whole gesture. Actions other than down,
		/// move and up, including cancel, are ignored.
		/// </summary>
		public override bool OnTouchEvent(MotionEvent e)
		{
			var x = e.GetX();
			var y = e.GetY();

			if (e.Action == MotionEventActions.Down) {
				DoMouseDown(x, y);
			} else if (e.Action == MotionEventActions.Move) {
				DoMouseMove(x, y);
			} else if (e.Action == MotionEventActions.Up) {
				DoMouseUp(x, y);
			}
			return true;
		}
		
		/// <summary>
		/// Only moves the playhead visually and does not seek. t is x relative to the container's
		/// left edge divided by its width, and it is not clamped, so touches beyond either edge
		/// give values below 0 or above 1.
		/// </summary>
		private void DoMouseDown(float x, float y)
		{
			m_userSeeking = true;
			m_hasMoved = false;
			m_hasMovedSignificantly = false;

			var t = (x - m_segmentContainerView.Left) / m_segmentContainerView.Width;
			m_xDown = x;
			m_relativePosition = t;
			UpdatePlayheadPrivate();
		}
		
		/// <summary>
		/// Seeks on every move event. The significant-move flag, once set, stays set until the next
		/// touch down.
		/// </summary>
		private void DoMouseMove(float x, float y)
		{
			if (!m_userSeeking || m_videoPlayerViewModel == null) {
				return;
			}
			
			var t = (x - m_segmentContainerView.Left) / m_segmentContainerView.Width;
			SetRelativePosition(t, true);
			m_hasMoved = true;
			if (Math.Abs(UIHelper.PixelsToPoints(Context, x-m_xDown)) > 5) {
				m_hasMovedSignificantly = true;
			}
		}
		
		/// <summary>
		/// A release without significant movement first tries to present a nearby sector. A pure
		/// tap with no sector hit seeks to the tap point. Any other case resyncs the playhead from
		/// the view model, since moves already sought. Example: a 3-point drag with no sector
		/// nearby ends with a resync.
		/// </summary>
		private void DoMouseUp(float x, float y)
		{
			m_userSeeking = false;
			
			var t = (x - m_segmentContainerView.Left) / m_segmentContainerView.Width;
			var sectorHasBeenPresented = false;
			if (!m_hasMovedSignificantly && m_segmentContainerView.ChildCount > 0) {
				sectorHasBeenPresented = TryPresentSector(t);
			}
			
			if (!m_hasMoved && !sectorHasBeenPresented) {
				SetRelativePosition(t, true);
			} else {
				UpdatePlayhead();
			}
		}
		
		#endregion
		
		#region Event handling
		
		/// <summary>
		/// Both duration and position changes only reposition the playhead. A list or
		/// current-section change re-subscribes, so download tracking follows the section now
		/// playing.
		/// </summary>
		private void VideoPlayerViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if(BindableObject.IsProperty(sender, e, "VideoDuration"))
			{
				UpdatePlayhead();
				return;
			}
			if(BindableObject.IsProperty(sender, e, "VideoPosition"))
			{
				UpdatePlayhead();
				return;
			}
			if(BindableObject.IsProperty(sender, e, "SpecialSector"))
			{
				UpdateCurrentKeyPosition();
				UpdateSelectedSectorView();
				return;
			}
			if(BindableObject.IsProperty(sender, e, "TimelineSectionViewModelList"))
			{
				RegisterToTimelineSectionViewModel();
				UpdateTimelineViewModelList();
				return;
			}
			if(BindableObject.IsProperty(sender, e, "CurrentSection"))
			{
				UpdateCurrentSection();
				RegisterToTimelineSectionViewModel();
				return;
			}
			if(BindableObject.IsProperty(sender, e, "IsActivated"))
			{
				RegisterToTimelineSectionViewModel();
				return;
			}
		}
		
		private void PlaybackControlsViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if(BindableObject.IsProperty(sender, e, "AreJoggingDependentControlsVisible"))
			{
				DoUpdateVisibilities();
				return;
			}
		}
		
		/// <summary>
		/// Sector views are rebuilt for any non-negative count. Negative counts are ignored.
		/// </summary>
		private void FilterStatsViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if(BindableObject.IsProperty(sender, e, "SectorCount"))
			{
				if(m_filterStatsViewModel.SectorCount >= 0)
				{
					CreateSectorViews();
				}
				return;
			}
		}
		
		/// <summary>
		/// Only notifications from the tracked current section reach this handler. They resize the
		/// download bar.
		/// </summary>
		private void TimelineSectionViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if(BindableObject.IsProperty(sender, e, "ProgressiveDownloadManager"))
			{
				UpdateDownloadProgress();
				return;
			}
		}
		
		#endregion
		
		#region Constants
		
		public const float PLAYBACK_TOOLBAR_HEIGHT = 42f;
		public const float TIMELINE_BAR_HEIGHT = 21f;
		public const float THIN_TIMELINE_HEIGHT = 3f;
		public static float LARGE_TIMELINE_HEIGHT = 21f;
		public const float TIMECODE_WIDTH 	= 82f;
        public const float TIMECODE_HEIGHT 	= 24f;
		public const float VIDEOCOMPOSITION_TIMELINE_HEIGHT = 6f;
		public const float TIMELINE_SLIDER_HEIGHT = 20f;
		public const float SEGMENT_PLAYHEAD_HEIGHT= 20f;
		// Specific for iOS 7
		public const float TIMELINE_SLIDER_HEIGHT_IOS7 = 20f;
		public const float SEGMENT_PLAYHEAD_HEIGHT_IOS7= 20f;
		
		/// <summary>
		/// In LayoutSectorView this is multiplied by one point in pixels, then halved and rounded
		/// up, to get the padding on each side of a sector.
		/// </summary>
		public const float SEGMENT_MARKER_WIDTH = 11f;
		public const float SEGMENT_MARKER_HEIGHT = 24f;
		public const float SEGMENT_MARKER_CIRCLE_DIAMETER = 7f;
		
		public const float DRAWING_TOOLBAR_OFFSET_FROM_TIMELINE = 3f;
		
		#endregion
	}
}
