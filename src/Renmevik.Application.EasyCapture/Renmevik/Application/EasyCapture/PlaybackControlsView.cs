/*
 * Builds an Android playback control strip and keeps it in step with two view models. One view
 * model supplies video state (playing, rate, position, sections), the other supplies toolbar
 * layout state. Initialize inflates the layout and caches its child views, then the two view model
 * setters subscribe to PropertyChanged and push their values into those views. The child timeline
 * and jog wheel get the same view models. Button clicks go back as view model calls or property
 * writes, and only take effect after RegisterUIEventHandlers(true) has been called.
 */
using System;
using System.ComponentModel;

using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;

using Renmevik.Common;

using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Holds fixed slots for four multi-view buttons; UpdateMultiViewButtons shows only as many as
	/// the current section has views.
	/// </summary>
	public class PlaybackControlsView : FrameLayout
	{
		IVideoPlayerViewModel m_videoPlayerViewModel;
		IPlaybackControlsViewModel m_playbackControlsViewModel;

		View m_containerView;
		View m_toolbarView;

		ImageButton m_togglePlayPauseButton;
		ImageButton m_togglePlaybackRateButton;

		TimelineView m_timelineView;
		CompositionJogWheel m_jogWheel;

		FrameLayout m_videoPositionContainerView;
		TextView m_videoPositionLabel;

		ImageButton m_sectorEditorButton;

		LinearLayout m_multiViewButtonsContainerView;
		/// <summary>
		/// Sized to four to match the four multiview_button ids looked up in Initialize and the
		/// eight-entry drawable table, which has two entries per slot.
		/// </summary>
		ImageButton[] m_multiViewButtons = new ImageButton[4];

		public PlaybackControlsView (Android.Content.Context context)
			: base (context)
		{
			Initialize (context);
		}

		public PlaybackControlsView (Android.Content.Context context, Android.Util.IAttributeSet attrs)
			: base (context, attrs)
		{
			Initialize (context);
		}

		public PlaybackControlsView (Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyle)
			: base (context, attrs, defStyle)
		{
			Initialize (context);
		}

		/// <summary>
		/// Runtime wrapping constructor: it does not call Initialize, so an instance built this way
		/// has every cached view field left null.
		/// </summary>
		protected PlaybackControlsView (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		void Initialize (Android.Content.Context context)
		{
			// Inflating with no root and then calling AddView makes the layout's root a single
			// child of this FrameLayout; every FindViewById below searches that inflated tree.
			var thisView = LayoutInflater.From (context).Inflate (Resource.Layout.PlaybackControlsView, null, false);
			AddView (thisView);
			m_containerView = thisView.FindViewById<View> (Resource.Id.container_view);
			m_toolbarView = thisView.FindViewById<View> (Resource.Id.toolbar_view);
			m_togglePlayPauseButton = thisView.FindViewById<ImageButton> (Resource.Id.toggle_play_pause_button);
			m_togglePlaybackRateButton = thisView.FindViewById<ImageButton> (Resource.Id.toggle_playback_rate_button);
			m_sectorEditorButton = thisView.FindViewById<ImageButton> (Resource.Id.sector_editor_button);
			m_timelineView = thisView.FindViewById<TimelineView> (Resource.Id.timeline_view);
			m_jogWheel = thisView.FindViewById<CompositionJogWheel> (Resource.Id.jogwheel);
			m_videoPositionContainerView = thisView.FindViewById<FrameLayout> (Resource.Id.video_position_container_view);
			m_videoPositionLabel = thisView.FindViewById<TextView> (Resource.Id.video_position_label);
			m_multiViewButtonsContainerView = thisView.FindViewById<LinearLayout> (Resource.Id.multiview_buttons_container_view);
			m_multiViewButtons [0] = thisView.FindViewById<ImageButton> (Resource.Id.multiview_button_1);
			m_multiViewButtons [1] = thisView.FindViewById<ImageButton> (Resource.Id.multiview_button_2);
			m_multiViewButtons [2] = thisView.FindViewById<ImageButton> (Resource.Id.multiview_button_3);
			m_multiViewButtons [3] = thisView.FindViewById<ImageButton> (Resource.Id.multiview_button_4);
			m_jogWheel.DelayMS = 0;
			// Create is called only after all lookups, so the timeline exists before any view
			// model is handed to it by the setters.
			m_timelineView.Create ();
		}

		public IVideoPlayerViewModel VideoPlayerViewModel {
			// The getter is private; UpdateMultiViewButtons and MultiViewButton_Click read through
			// it, and they see the same value as the field.
			private get { return m_videoPlayerViewModel; }
			set {
				// The old model is detached first so its later PropertyChanged events no longer
				// drive these views, and the children drop their reference to it.
				if (m_videoPlayerViewModel != null) {
					m_videoPlayerViewModel.PropertyChanged -= VideoPlayerViewModel_PropertyChanged;
					m_jogWheel.VideoPlayerViewModel = null;
					m_timelineView.VideoPlayerViewModel = null;
				}
				m_videoPlayerViewModel = value;
				if (m_videoPlayerViewModel != null) {
					m_videoPlayerViewModel.PropertyChanged += VideoPlayerViewModel_PropertyChanged;
					// Section cue fractions are computed before ViewModelToView and before the
					// timeline receives the model, so the timeline never sees stale relative cues.
					UpdateTimelineViewModelList ();
					ViewModelToView ();
					m_jogWheel.VideoPlayerViewModel = m_videoPlayerViewModel;
					m_timelineView.VideoPlayerViewModel = m_videoPlayerViewModel;
				}
			}
		}

		public IPlaybackControlsViewModel PlaybackControlsViewModel {
			get { return m_playbackControlsViewModel; }
			set {
				if (m_playbackControlsViewModel != null) {
					m_playbackControlsViewModel.PropertyChanged -= PlaybackControlsViewModel_PropertyChanged;
					m_timelineView.PlaybackControlsViewModel = null;
				}
				m_playbackControlsViewModel = value;
				if (m_playbackControlsViewModel != null) {
					m_playbackControlsViewModel.PropertyChanged += PlaybackControlsViewModel_PropertyChanged;
					// Pixels per point times a size in points; for example at 2 px per point the
					// toolbar height becomes 84 px, the timecode 48 px and the thin timeline 6 px.
					float density = UIHelper.PointsToPixels(Context, 1);
					// The static heights are written before the timeline gets the model and before
					// UpdateTimeline reads DynamicTimelineHeight, which may be derived from them.
					m_playbackControlsViewModel.StaticToolbarHeight = density * 42;
					m_playbackControlsViewModel.StaticTimecodeHeight = density * 24;
					m_playbackControlsViewModel.StaticThinTimelineHeight = density * 3;
					m_playbackControlsViewModel.StaticLargeTimelineHeight = density * TimelineView.LARGE_TIMELINE_HEIGHT;
					m_timelineView.PlaybackControlsViewModel = m_playbackControlsViewModel;
					ViewModelToView();
					UpdateTimeline();
				}
			}
		}

		public IFilterStatsViewModel FilterStatsViewModel {
			get { return m_timelineView.FilterStatsViewModel; }
			set { m_timelineView.FilterStatsViewModel = value; }
		}

		/// <summary>
		/// Pass true to attach click handlers and false to detach them; calls should be paired,
		/// because two true calls subscribe each handler twice. Null views are skipped, and the jog
		/// wheel manages its own handlers.
		/// </summary>
		public void RegisterUIEventHandlers (bool register)
		{
			if (m_togglePlayPauseButton != null) {
				if (register) {
					m_togglePlayPauseButton.Click += TogglePlayPauseButton_Click;
				} else {
					m_togglePlayPauseButton.Click -= TogglePlayPauseButton_Click;
				}
			}

			if (m_togglePlaybackRateButton != null) {
				if (register) {
					m_togglePlaybackRateButton.Click += TogglePlaybackRateButton_Click;
				} else {
					m_togglePlaybackRateButton.Click -= TogglePlaybackRateButton_Click;
				}
			}

			if (m_sectorEditorButton != null) {
				if (register) {
					m_sectorEditorButton.Click += SectorEditorButton_Click;
				} else {
					m_sectorEditorButton.Click -= SectorEditorButton_Click;
				}
			}

			for (int i = 0; i < m_multiViewButtons.Length; ++i) {
				var button = m_multiViewButtons [i];
				if (button != null) {
					if (register) {
						button.Click += MultiViewButton_Click;
					} else {
						button.Click -= MultiViewButton_Click;
					}
				}
			}

			if (m_jogWheel != null) {
				m_jogWheel.RegisterUIEventHandlers (register);
			}
		}

		/// <summary>
		/// Unlike RegisterUIEventHandlers this has no null checks, so it expects Initialize to have
		/// found every view. It also enables all four multi-view buttons whatever their
		/// availability; UpdateMultiViewButtons sets them again.
		/// </summary>
		public void Enable (bool enabled)
		{
			m_timelineView.Enabled = enabled;
			m_jogWheel.Enabled = enabled;
			m_togglePlayPauseButton.Enabled = enabled;
			m_togglePlaybackRateButton.Enabled = enabled;
			m_sectorEditorButton.Enabled = enabled;
			for (int i = 0; i < m_multiViewButtons.Length; ++i) {
				m_multiViewButtons [i].Enabled = enabled;
			}
		}

		#region Update UI

		/// <summary>
		/// Two passes: first sum all durations, then give each section its start and end as
		/// fractions of the total. For durations 10, 30, 60 the total is 100 and the cues are
		/// 0–0.1, 0.1–0.4 and 0.4–1.0. If the total is 0, each division is 0.0/0 and gives NaN.
		/// </summary>
		void UpdateTimelineViewModelList ()
		{
			long totalDuration = 0;
			foreach (var timelineSection in m_videoPlayerViewModel.TimelineSectionViewModelList) {
				totalDuration += timelineSection.Duration;
			}
			long cumulativeDuration = 0;
			foreach (var timelineSection in m_videoPlayerViewModel.TimelineSectionViewModelList) {
				timelineSection.RelativeCueIn = (double)cumulativeDuration / totalDuration;
				cumulativeDuration += timelineSection.Duration;
				timelineSection.RelativeCueOut = (double)cumulativeDuration / totalDuration;
			}
		}

		void ViewModelToView ()
		{
			UpdateTogglePlayPauseButton ();
			UpdateTogglePlaybackRateButton ();
			UpdateSectorEditorButton ();
			UpdatePlayhead ();
			UpdateVideoPositionText ();
			UpdateMultiViewButtons ();
		}

		/// <summary>
		/// Besides the play/pause icon, this shows and enables the sector editor button only when
		/// the controls are editable, otherwise hides it but keeps its space.
		/// </summary>
		void UpdateTogglePlayPauseButton ()
		{
			if (m_videoPlayerViewModel == null || m_playbackControlsViewModel == null) {
				return;
			}
			if (m_playbackControlsViewModel.IsEditable) {
				m_sectorEditorButton.Visibility = ViewStates.Visible;
				m_sectorEditorButton.Enabled = true;
			} else {
				m_sectorEditorButton.Visibility = ViewStates.Invisible;
				m_sectorEditorButton.Enabled = false;
			}
			Drawable drawable;
			if (m_videoPlayerViewModel.IsPlaying) {
				drawable = UIHelper.GetDrawable (Context, Resource.Drawable.IcPlayPauseButtonImageInPlayState);
			} else {
				drawable = UIHelper.GetDrawable (Context, Resource.Drawable.IcPlayPauseButtonImageInPausedState);
			}
			m_togglePlayPauseButton.SetImageDrawable (drawable);
		}

		void UpdateTogglePlaybackRateButton ()
		{
			if (m_videoPlayerViewModel == null || m_playbackControlsViewModel == null) {
				return;
			}
			Drawable drawable;
			// Exact comparisons fit the rates produced by TogglePlaybackRateButton_Click (1, 0.5,
			// 0.25); any other rate shows the quarter-speed icon.
			if (m_videoPlayerViewModel.PlaybackRate == 1.0) {
				drawable = UIHelper.GetDrawable (Context, Resource.Drawable.IcPlaybackRateImageFullSpeed);
			} else if (m_videoPlayerViewModel.PlaybackRate == 0.5) {
				drawable = UIHelper.GetDrawable (Context, Resource.Drawable.IcPlaybackRateImageHalfSpeed);
			} else {
				drawable = UIHelper.GetDrawable (Context, Resource.Drawable.IcPlaybackRateImageQuarterSpeed);
			}
			m_togglePlaybackRateButton.SetImageDrawable (drawable);
		}

		void UpdateSectorEditorButton ()
		{
			if (m_playbackControlsViewModel == null) {
				return;
			}
			Drawable drawable;
			if (m_playbackControlsViewModel.SectorEditorButtonDisplayMode == SectorEditorButtonDisplayMode.AddSector) {
				drawable = UIHelper.GetDrawable (Context, Resource.Drawable.IcSectorEditorButtonWatch);
			} else {
				drawable = UIHelper.GetDrawable (Context, Resource.Drawable.IcSectorEditorButtonRate);
			}
			m_sectorEditorButton.SetImageDrawable (drawable);
		}

		public void UpdatePlayhead ()
		{
			if (m_videoPlayerViewModel == null) {
				return;
			}
			// A section duration of 0 leaves the playhead and position label unchanged.
			if (m_videoPlayerViewModel.SectionDuration != 0) {
				var val = m_videoPlayerViewModel.RelativeVideoPosition;
				m_timelineView.UpdatePlayhead ();
				UpdateVideoPositionText ();
			}
		}

		void UpdateTimeline ()
		{
			// Assumes the timeline's parent is a LinearLayout; with other layout params the cast
			// yields null. Reassigning LayoutParameters makes the new height take effect in
			// layout.
			var layoutParams = m_timelineView.LayoutParameters as LinearLayout.LayoutParams;
			layoutParams.Height = (int)m_playbackControlsViewModel.DynamicTimelineHeight;
			m_timelineView.LayoutParameters = layoutParams;
		}

		/// <summary>
		/// Collapsed state slides the container down by the toolbar height and moves the multi-view
		/// buttons left. They move by the play/pause width, plus the sector button width when that
		/// button stays in place, that is, when the mode is not AddSector.
		/// </summary>
		void UpdateToolbar ()
		{
			if (m_playbackControlsViewModel.IsToolbarExpanded) {
				m_containerView.TranslationY = 0;
				m_sectorEditorButton.TranslationY = 0;
				m_videoPositionContainerView.TranslationX = 0;
				m_multiViewButtonsContainerView.TranslationX = 0;
				m_multiViewButtonsContainerView.TranslationY = 0;
			} else {
				var height = m_playbackControlsViewModel.StaticToolbarHeight;
				m_containerView.TranslationY = height;
				var translationX = m_togglePlayPauseButton.Width;
				if (m_playbackControlsViewModel.SectorEditorButtonDisplayMode == SectorEditorButtonDisplayMode.AddSector) {
					m_sectorEditorButton.TranslationY = height;
				} else {
					m_sectorEditorButton.TranslationY = 0;
					translationX += m_sectorEditorButton.Width;
				}
				m_videoPositionContainerView.TranslationX = m_togglePlayPauseButton.Width;
				m_multiViewButtonsContainerView.TranslationX = -translationX;
			}
		}

		/// <summary>
		/// Resolution depends on section length: 3600 s or more gives 0, 600 s or more gives 1,
		/// shorter gives 2; for example a 900 s section gives 1. The relative position 0..1 is
		/// scaled by the section duration to get a reference time.
		/// </summary>
		void UpdateVideoPositionText (double newRelativePosition)
		{
			var resolution = 2;
			var durationSeconds = TimeConversion.ReferenceTimeToSeconds (m_videoPlayerViewModel.SectionDuration);
			if (durationSeconds >= 3600) {
				resolution = 0;
			} else if (durationSeconds >= 600) {
				resolution = 1;
			}
			m_videoPositionLabel.Text = DataFormatter.FormatReferenceTime ((long)(newRelativePosition * m_videoPlayerViewModel.SectionDuration), resolution, false);
		}

		void UpdateVideoPositionText ()
		{
			if (m_videoPlayerViewModel == null) {
				return;
			}
			var resolution = 2;
			var durationSeconds = TimeConversion.ReferenceTimeToSeconds (m_videoPlayerViewModel.SectionDuration);
			if (durationSeconds >= 3600) {
				resolution = 0;
			} else if (durationSeconds >= 600) {
				resolution = 1;
			}
			// The label shows the model's displayed position rather than scaling the relative
			// position, using the same duration-based resolution rule as the overload above.
			var displayedVideoPosition = m_videoPlayerViewModel.DisplayedVideoPosition;
			m_videoPositionLabel.Text = DataFormatter.FormatReferenceTime (displayedVideoPosition, resolution, false);
		}

		void SetImageDrawable (ImageButton button, int rc1, int rc2, bool b)
		{
		}

		void UpdateMultiViewButtons ()
		{
			// All four references are needed below, so the method returns early and leaves the
			// buttons unchanged until both models and the player exist.
			if (m_videoPlayerViewModel == null || m_videoPlayerViewModel.VideoPlayerInterfaceProvider == null || m_videoPlayerViewModel.VideoPlayerInterfaceProvider.VideoPlayer == null || m_playbackControlsViewModel == null) {
				return;
			}
			var drawableIds = new int[] {
				Resource.Drawable.IcMultiviewButtonNoneNormal,
				Resource.Drawable.IcMultiviewButtonNoneActive,
				Resource.Drawable.IcMultiviewButtonMainVideoNormal,
				Resource.Drawable.IcMultiviewButtonMainVideoActive,
				Resource.Drawable.IcMultiviewButtonMainAndSideBySideNormal,
				Resource.Drawable.IcMultiviewButtonMainAndSideBySideActive,
				Resource.Drawable.IcMultiviewButtonFullSideBySideNormal,
				Resource.Drawable.IcMultiviewButtonFullSideBySideActive
			};
			var availableViews = VideoPlayerViewModel.AvailableSectionViews;
			// Fewer than two views means there is nothing to choose between, so the whole button
			// row is removed from layout.
			if (availableViews.Length < 2) {
				m_multiViewButtonsContainerView.Visibility = ViewStates.Gone;
			} else {
				m_multiViewButtonsContainerView.Visibility = ViewStates.Visible;
				var enabledViewIndex = m_videoPlayerViewModel.GetEnabledViewIndex(m_videoPlayerViewModel.CurrentSection);
				for (int i = 0; i < m_multiViewButtons.Length; ++i) {
					bool buttonEnabled = false;
					int viewIndex = -1;
					if (i < availableViews.Length) {
						buttonEnabled = true;
						viewIndex = availableViews [i];
					}
					m_multiViewButtons [i].Visibility = buttonEnabled ? ViewStates.Visible : ViewStates.Gone;
					m_multiViewButtons [i].Enabled = buttonEnabled;
					// Index is slot times two plus one if this slot's view is the enabled one;
					// slot 1 showing the enabled view picks entry 3, its active image. Hidden
					// slots use view index -1, so they show the normal image unless the enabled
					// index is -1.
					m_multiViewButtons [i].SetImageDrawable (UIHelper.GetDrawable (Context, drawableIds [i * 2 + ((viewIndex == enabledViewIndex) ? 1 : 0)]));
				}
			}
		}
		#endregion

		#region Event handlers
		void TogglePlayPauseButton_Click (object sender, EventArgs e)
		{
			if (m_videoPlayerViewModel.CanTogglePlayPause) {
				m_playbackControlsViewModel.RaiseTogglePlayPauseRequested ();
			}
		}

		void TogglePlaybackRateButton_Click (object sender, EventArgs e)
		{
			// Halving cycles the rate 1 → 0.5 → 0.25, and the next halving (0.125) is below 0.25,
			// so it wraps back to 1. The icon changes when the model raises PlaybackRate.
			var newPlaybackRate = m_videoPlayerViewModel.PlaybackRate / 2.0;
			if (newPlaybackRate < 0.25) {
				newPlaybackRate = 1.0;
			}
			m_videoPlayerViewModel.PlaybackRate = newPlaybackRate;
		}

		void SectorEditorButton_Click (object sender, EventArgs e)
		{
			m_playbackControlsViewModel.RaiseOpenSectorEditorRequested ();
		}

		void MultiViewButton_Click (object sender, EventArgs e)
		{
			// The clicked button is found by reference, and its slot index picks the section view
			// from AvailableSectionViews, the same mapping UpdateMultiViewButtons used to draw the
			// buttons.
			for (int i = 0; i < m_multiViewButtons.Length; ++i) {
				if (m_multiViewButtons [i] == sender) {
					var sectionViews = VideoPlayerViewModel.AvailableSectionViews;
					if (i < sectionViews.Length) {
						var sectionView = sectionViews [i];
						m_videoPlayerViewModel.EnabledSectionViewIndex = sectionView;
						// Refreshes the button images right away rather than only through the
						// EnabledSectionViewIndex notification.
						UpdateMultiViewButtons ();
					} else {
						try {
							throw new Exception();
						} catch(Exception) {
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Property names are matched as strings, so a renamed model property stops refreshing here
		/// without a compile error.
		/// </summary>
		void VideoPlayerViewModel_PropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty (sender, e, "VideoDuration")) {
				UpdatePlayhead ();
			} else if (BindableObject.IsProperty (sender, e, "VideoPosition")) {
				UpdatePlayhead ();
			} else if (BindableObject.IsProperty (sender, e, "SpecialSector")) {
			} else if (BindableObject.IsProperty (sender, e, "TimelineSectionViewModelList")) {
				UpdateTimelineViewModelList ();
			} else if (BindableObject.IsProperty (sender, e, "CurrentSection")) {
			} else if (BindableObject.IsProperty (sender, e, "IsActivated")) {
			} else if (BindableObject.IsProperty (sender, e, "PlayPauseState")) {
				UpdateTogglePlayPauseButton ();
			} else if (BindableObject.IsProperty (sender, e, "PlaybackRate")) {
				UpdateTogglePlaybackRateButton ();
			} else if (BindableObject.IsProperty (sender, e, "AvailableSectionViews")) {
				UpdateMultiViewButtons ();
			} else if (BindableObject.IsProperty (sender, e, "EnabledSectionViewIndex")) {
				UpdateMultiViewButtons ();
			}
		}

		void PlaybackControlsViewModel_PropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			// Toolbar offsets depend on the sector button mode and on the timeline height, so both
			// of these changes also run UpdateToolbar.
			if (BindableObject.IsProperty (sender, e, "SectorEditorButtonDisplayMode")) {
				UpdateSectorEditorButton ();
				UpdateToolbar ();
			} else if (BindableObject.IsProperty (sender, e, "DynamicTimelineHeight")) {
				UpdateTimeline ();
				UpdateToolbar ();
			} else if (BindableObject.IsProperty (sender, e, "IsToolbarExpanded")) {
				UpdateToolbar ();
			}
		}
		#endregion
	}
}
