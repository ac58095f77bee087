/*
 * Hosts a player screen inside an Android FrameLayout: it inflates one layout, keeps references to
 * its child views, and keeps their visibility and bindings in step with an ITaggerViewModel.
 * Assigning TaggerViewModel unhooks the previous model's PropertyChanged handlers and child
 * bindings, hooks the new model, and refreshes the play options, busy indicator, preview image and
 * drawing toolbar. After that, each property-change event goes to the Update helper that
 * recomputes the affected views. RegisterUIEventHandlers attaches or detaches button clicks and
 * drawing-view gestures, which are forwarded to the view model. PlayheadView is a small separate
 * view that paints a filled oval.
 */
using System;

using Android.Views;
using Android.Widget;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Tagger;

using Square.Picasso;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.ViewModel.Media;
using View = Android.Views.View;

namespace Renmevik.Application.EasyCapture
{
	public class PlayerView : FrameLayout
	{
		/// <summary>
		/// Each of the three public constructors runs Initialize, so the child view fields are set
		/// before any other member is used.
		/// </summary>
		public PlayerView (Android.Content.Context context)
			: base(context)
		{
			Initialize (context);
		}

		public PlayerView (Android.Content.Context context, Android.Util.IAttributeSet attrs)
			: base(context, attrs)
		{
			Initialize (context);
		}

		public PlayerView (Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			Initialize (context);
		}

		/// <summary>
		/// The JNI handle constructor does not call Initialize, so in an instance built this way
		/// every child view field stays null.
		/// </summary>
		protected PlayerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		/// <summary>
		/// The layout is inflated without a root and then added as the only child, so every later
		/// lookup finds views inside it.
		/// </summary>
		void Initialize(Android.Content.Context context)
		{
			var view = Android.Views.LayoutInflater.From (context).Inflate (Resource.Layout.taggers_player, null, false);
			AddView (view);

			m_compositionView = view.FindViewById<CompositionView> (Resource.Id.compositionView);
			m_playbackControlsView = view.FindViewById<PlaybackControlsView> (Resource.Id.playbackControlsView);
			m_presenterItemInfoView = view.FindViewById<PresenterItemInfoView> (Resource.Id.presenterItemInfoView);
			m_toolbarPlaceHolderView = view.FindViewById<View> (Resource.Id.toolbarPlaceholderView);
			m_drawingView = view.FindViewById<DrawingView> (Resource.Id.drawingView);
			m_drawingToolbar = view.FindViewById<DrawingToolbar> (Resource.Id.drawingToolbar);
			m_sectorEditorTopToolbar = view.FindViewById<View> (Resource.Id.sectorEditorTopToolbar);
			m_sectorEditorBottomToolbar = view.FindViewById<View> (Resource.Id.sectorEditorBottomToolbar);
			m_closeSectorEditorButton = view.FindViewById<ImageButton> (Resource.Id.closeSectorEditorButton);
			m_sectorEditorSectorNameLabel = view.FindViewById<TextView> (Resource.Id.sectorEditorSectorNameLabel);
			m_pauseAtStillshotView = view.FindViewById<View> (Resource.Id.pauseOnKeyPositionView);
			m_pauseAtStillshotLabel = view.FindViewById<TextView> (Resource.Id.pauseOnKeyPositionLabel);
			m_stillshotTakenView = view.FindViewById<View> (Resource.Id.stillshotTakenView);
			m_playOptionsView = view.FindViewById<View> (Resource.Id.playOptionsView);
			m_replayButton = view.FindViewById<ImageButton> (Resource.Id.replayButton);
			m_continueButton = view.FindViewById<ImageButton> (Resource.Id.continueButton);
			m_playNextButton = view.FindViewById<ImageButton> (Resource.Id.playNextButton);
			m_replayLabel = view.FindViewById<TextView> (Resource.Id.replayLabel);
			m_continueLabel = view.FindViewById<TextView> (Resource.Id.continueLabel);
			m_playNextLabel = view.FindViewById<TextView> (Resource.Id.playNextLabel);
			// These two lookups search from this FrameLayout rather than from the inflated view.
			// They still succeed only because AddView has already attached the inflated layout.
			m_previewImageView = FindViewById<ImageView> (Resource.Id.previewImageView);
			m_previewImageBgView = FindViewById<View> (Resource.Id.previewImageBgView);
			m_busyIndicator = view.FindViewById<ProgressBar> (Resource.Id.busyIndicator);

			// Playback controls start half transparent and disabled. UpdatePreviewImage restores
			// alpha 1 and enables them once the tagger reports IsReady.
			m_compositionView.InitializeLate (Resource.Id.compositionContentView, Resource.Id.drawingView);
			m_playbackControlsView.Alpha = 0.5f;
			m_playbackControlsView.Enable (false);
			m_replayLabel.Text     = EasyCaptureStrings.IDS_REPLAY;
			m_continueLabel.Text   = EasyCaptureStrings.IDS_CONTINUE;
			m_playNextLabel.Text   = EasyCaptureStrings.IDS_PLAY_NEXT;
		}

		#region ViewModel

		/// <summary>
		/// The getter and setter share one field. Setting a non-null model requires its
		/// PlaybackControlsViewModel, PresenterItemInfoViewModel, DrawingViewModel and
		/// PresenterItemNavigatorViewModel to be non-null, because they are dereferenced without
		/// checks.
		/// </summary>
		public Renmevik.ViewModel.Tagger.ITaggerViewModel TaggerViewModel
		{
			get { return m_taggerViewModel; }
			set
			{
				// The old model's handlers and child bindings are removed first, so the old model
				// can no longer call into this view and the child views stop showing its data.
				if (m_taggerViewModel != null)
				{
					m_taggerViewModel.PropertyChanged                                 -= TaggerViewModel_PropertyChanged;
					m_taggerViewModel.PlaybackControlsViewModel.PropertyChanged       -= PlaybackControlsViewModel_PropertyChanged;
					m_taggerViewModel.PresenterItemInfoViewModel.PropertyChanged      -= PresenterItemInfoViewModel_PropertyChanged;
					m_taggerViewModel.DrawingViewModel.PropertyChanged                -= DrawingViewModel_PropertyChanged;

					// The video player model is read from the field captured at assignment time,
					// so the same instance that was subscribed is the one unsubscribed.
					if (m_videoPlayerViewModel != null)
					{
						m_videoPlayerViewModel.PropertyChanged                        -= VideoPlayerViewModel_PropertyChanged;
					}

					m_playbackControlsView.VideoPlayerViewModel                        = null;
					m_playbackControlsView.PlaybackControlsViewModel                   = null;
					m_playbackControlsView.FilterStatsViewModel                        = null;
					m_presenterItemInfoView.VideoPlayerViewModel                       = null;
					m_presenterItemInfoView.PresenterItemInfoViewModel                 = null;
					m_compositionView.VideoPlayerViewModel                             = null;
					m_drawingView.DrawingViewModel                                     = null;
					m_drawingView.UIEventListener                                      = null;
					m_drawingToolbar.DrawingViewModel                                  = null;
				}

				m_taggerViewModel = value;
				// Assigning null leaves everything unbound and skips the refresh below.
				m_videoPlayerViewModel = m_taggerViewModel != null ? m_taggerViewModel.VideoPlayerViewModel : null;

				if (m_taggerViewModel != null)
				{
					m_taggerViewModel.PropertyChanged                                 += TaggerViewModel_PropertyChanged;
					m_taggerViewModel.PlaybackControlsViewModel.PropertyChanged       += PlaybackControlsViewModel_PropertyChanged;
					m_taggerViewModel.PresenterItemInfoViewModel.PropertyChanged      += PresenterItemInfoViewModel_PropertyChanged;
					m_taggerViewModel.DrawingViewModel.PropertyChanged                += DrawingViewModel_PropertyChanged;

					if (m_videoPlayerViewModel != null)
					{
						m_videoPlayerViewModel.PropertyChanged                        += VideoPlayerViewModel_PropertyChanged;
					}

					m_playbackControlsView.VideoPlayerViewModel                        = m_videoPlayerViewModel;
					m_playbackControlsView.PlaybackControlsViewModel                   = m_taggerViewModel.PlaybackControlsViewModel;
					m_playbackControlsView.FilterStatsViewModel                        = m_taggerViewModel.PresenterItemNavigatorViewModel.FilterStatsViewModel;
					m_presenterItemInfoView.VideoPlayerViewModel                       = m_videoPlayerViewModel;
					m_presenterItemInfoView.PresenterItemInfoViewModel                 = m_taggerViewModel.PresenterItemInfoViewModel;
					m_compositionView.VideoPlayerViewModel                             = m_videoPlayerViewModel;
					m_drawingView.DrawingViewModel                                     = m_taggerViewModel.DrawingViewModel;
					m_drawingView.UIEventListener                                      = m_taggerViewModel.DrawingViewModel;
					m_drawingToolbar.DrawingViewModel                                  = m_taggerViewModel.DrawingViewModel;

					// Only these four views are refreshed on binding. Playback controls, presenter
					// info, sector editor and the pause label keep their layout state until their
					// own properties change.
					UpdatePlayOptionsMenu ();
					UpdateBusyIndicator ();
					UpdatePreviewImage ();
					UpdateDrawingToolbar ();
				}
			}
		}

		#endregion

		#region UI Event Handling

		/// <summary>
		/// Calls must be paired: true attaches, false detaches. Calling with true twice subscribes
		/// each handler twice, because C# events accept duplicate subscriptions.
		/// </summary>
		public void RegisterUIEventHandlers(bool register)
		{
			if (register)
			{
				m_closeSectorEditorButton.Click          += CloseSectorEditorButton_Click;
				m_replayButton.Click                     += ReplayButton_Click;
				m_continueButton.Click                   += ContinueButton_Click;
				m_playNextButton.Click                   += PlayNextButton_Click;

				// The drawing view is passed as both of its own zoom listeners, and unregistering
				// passes null for both.
				m_drawingView.SetZoomListeners (m_drawingView, m_drawingView);
				m_drawingView.ToggleFullViewRequested += DrawingView_ToggleFullViewRequested;
				m_drawingView.SectorNavigationRequested += DrawingView_SectorNavigationRequested;
			}
			else
			{
				m_closeSectorEditorButton.Click          -= CloseSectorEditorButton_Click;
				m_replayButton.Click                     -= ReplayButton_Click;
				m_continueButton.Click                   -= ContinueButton_Click;
				m_playNextButton.Click                   -= PlayNextButton_Click; 

				m_drawingView.SetZoomListeners (null, null);
				m_drawingView.ToggleFullViewRequested -= DrawingView_ToggleFullViewRequested;
				m_drawingView.SectorNavigationRequested -= DrawingView_SectorNavigationRequested;
			}

			// Child views register or unregister in the same call, so one call covers the whole
			// player.
			m_playbackControlsView.RegisterUIEventHandlers (register);
			m_compositionView.RegisterUIEventHandlers      (register);
			m_drawingToolbar.RegisterUIEventHandlers       (register);
		}

		#endregion

		#region Stillshot event Handling

		/// <summary>
		/// Shows the stillshot overlay and asks ExtendedDispatcher to hide it again after the delay
		/// of 60 passed to TimedInvoke.
		/// </summary>
		public void MimicStillshotTaken()
		{
			m_stillshotTakenView.Visibility = ViewStates.Visible;

			ExtendedDispatcher.Dispatcher.TimedInvoke (60, delegate
			{
				 m_stillshotTakenView.Visibility = ViewStates.Gone;
			});
		}

		#endregion

		#region Layout

		/// <summary>
		/// CenterCrop is used when device and video share an orientation (both horizontal or both
		/// vertical), and FitCenter otherwise. For example, a horizontal device playing a vertical
		/// video gets FitCenter, so the whole frame fits inside the view instead of being cropped.
		/// </summary>
		public void SetOrientation(bool isDeviceHorizontal, bool isVideoHorizontal)
		{
			m_previewImageView.SetScaleType( ((isDeviceHorizontal && isVideoHorizontal) || (!isDeviceHorizontal && !isVideoHorizontal)) ? ImageView.ScaleType.CenterCrop : ImageView.ScaleType.FitCenter );
		}

		/// <summary>
		/// Returns width divided by height of the loaded preview drawable. Example: a 1280 by 720
		/// image gives 1.7777. With no drawable or a zero dimension it returns the fixed 1.7777,
		/// which avoids an infinite or NaN ratio.
		/// </summary>
		public double PreviewImageAspectRatio
		{
			get
			{
				if (m_previewImageView == null || m_previewImageView.Drawable == null || m_previewImageView.Drawable.IntrinsicWidth == 0 || m_previewImageView.Drawable.IntrinsicHeight == 0)
				{
					return 1.7777;
				}
				else
				{
					return (double)m_previewImageView.Drawable.IntrinsicWidth / (double)m_previewImageView.Drawable.IntrinsicHeight;
				}
			}
		}

		#endregion

		#region Helpers

		void UpdatePlaybackControls()
		{
			// ShowView uses Invisible rather than Gone, so collapsed controls still reserve their
			// layout space.
			ShowView (m_playbackControlsView, m_taggerViewModel.PlaybackControlsViewModel.IsExpanded);
		}

		void UpdatePresenterItemInfo()
		{
			ShowView (m_presenterItemInfoView, m_taggerViewModel.PresenterItemInfoViewModel.IsExpanded);

			// Unlike ShowView, the placeholder uses Gone, so hiding the navigation bar also frees
			// its space.
			m_toolbarPlaceHolderView.Visibility = m_taggerViewModel.IsNavigationBarVisible ? ViewStates.Visible : ViewStates.Gone;
		}

		/// <summary>
		/// The play options panel follows IsPlayOptionsVisible. The continue button and its label
		/// are also hidden in single-sector mode, while replay and play-next stay visible whenever
		/// the panel is.
		/// </summary>
		void UpdatePlayOptionsMenu()
		{
			var showPlayOptions = m_taggerViewModel.IsPlayOptionsVisible;
			m_playOptionsView.Visibility = showPlayOptions ? ViewStates.Visible : ViewStates.Gone;

			var showMultiplaySelection = showPlayOptions && !m_taggerViewModel.UseSingleSectorMode;
			m_continueButton.Visibility = showMultiplaySelection ? ViewStates.Visible : ViewStates.Gone;
			m_continueLabel.Visibility = showMultiplaySelection ? ViewStates.Visible : ViewStates.Gone;
		}

		/// <summary>
		/// Once the tagger is ready, the preview and its background are hidden and the controls
		/// become fully opaque and enabled. Before that, the preview is requested through Picasso
		/// at ImageAlpha 160 of 255, only when a path is available.
		/// </summary>
		void UpdatePreviewImage()
		{
			if (m_taggerViewModel.IsReady)
			{
				m_previewImageView.Visibility = ViewStates.Gone;
				m_previewImageBgView.Visibility = ViewStates.Gone;
				m_playbackControlsView.Alpha = 1.0f;
				m_playbackControlsView.Enable (true);
			}
			else
			{
				var imagePath = m_taggerViewModel.PreviewImagePath;

				if (!m_isPreviewImageLoaded && !String.IsNullOrEmpty (imagePath))
				{
					m_previewImageView.ImageAlpha = 160;
					Picasso.With (Context).Load (imagePath).Into (m_previewImageView);
					// This flag is only ever set, never cleared, so the preview image is requested
					// at most once per PlayerView, even when IsReady or the path changes later.
					m_isPreviewImageLoaded = true;
				}
			}
		}

		/// <summary>
		/// Both sector editor toolbars are shown only in SectorEditor mode, outside full view, and
		/// while no drawing is in progress. The name label is filled in SectorEditor mode even when
		/// the toolbars are hidden, which requires SpecialSector to be non-null then.
		/// </summary>
		void UpdateSectorEditorView()
		{
			var isSectorEditor = m_taggerViewModel.TaggerMode  == TaggerMode.SectorEditor;
			var showSectorEditorView = isSectorEditor;

			if (m_taggerViewModel != null && m_taggerViewModel.DrawingViewModel != null)
			{
				showSectorEditorView = showSectorEditorView && !m_taggerViewModel.IsFullView && !m_taggerViewModel.DrawingViewModel.IsDrawing;
			}

			ShowView(m_sectorEditorTopToolbar, showSectorEditorView);
			ShowView(m_sectorEditorBottomToolbar, showSectorEditorView);
			m_sectorEditorSectorNameLabel.Text = isSectorEditor ? m_videoPlayerViewModel.SpecialSector.Name : string.Empty;
		}

		void UpdateDrawingToolbar()
		{
			// All four conditions must hold. For example, an active, expanded, idle drawing
			// toolbar is still hidden while the play options panel is open.
			var showDrawingToolbar = m_taggerViewModel.DrawingViewModel.IsActive && !m_taggerViewModel.DrawingViewModel.IsDrawing && m_taggerViewModel.DrawingViewModel.IsToolbarExpanded && !m_taggerViewModel.IsPlayOptionsVisible;

			ShowView(m_drawingToolbar, showDrawingToolbar);
		}

		/// <summary>
		/// Schedules the hiding of the pause label after each label update.
		/// </summary>
		private LastActionDispatcherTimer m_hidePauseOnKeyPositionLabelTimer = new LastActionDispatcherTimer();

		/// <summary>
		/// Each change of PauseOnKeyPosition shows the label with the on or off text and schedules
		/// hiding it after the 2500 passed to TimedInvoke.
		/// </summary>
		void UpdatePauseAtStillshotLabel()
		{
			var isPaused = m_taggerViewModel.PauseOnKeyPosition;

			m_pauseAtStillshotView.Visibility = ViewStates.Visible;
			m_pauseAtStillshotLabel.Text = isPaused ? EasyCaptureStrings.IDS_PAUSE_AT_STILLSHOT_ON : EasyCaptureStrings.IDS_PAUSE_AT_STILLSHOT_OFF;

			m_hidePauseOnKeyPositionLabelTimer.TimedInvoke (2500, () =>
			{
				m_pauseAtStillshotView.Visibility = ViewStates.Gone;
			});
		}


		/// <summary>
		/// Returns early while no tagger, video player model or indicator is present. Otherwise the
		/// indicator is shown while the tagger is not ready, and also while it is ready, busy and
		/// not jogging.
		/// </summary>
		void UpdateBusyIndicator()
		{
			if (m_taggerViewModel == null || m_taggerViewModel.VideoPlayerViewModel == null || m_busyIndicator == null)
			{
				return;
			}

			if (m_taggerViewModel.IsReady && m_taggerViewModel.IsBusy && !m_taggerViewModel.VideoPlayerViewModel.IsJogging)
			{
				// A remote section shows the indicator at once. A local one waits 200 through a
				// one-shot timer, and no second timer is created while one is pending. For
				// example, if IsBusy turns true and then false before 200 elapses, the else branch
				// cancels the timer and the indicator never appears.
				if (IsSectionRemote(m_taggerViewModel.VideoPlayerViewModel.CurrentSection))
				{
					m_busyIndicator.Visibility = ViewStates.Visible;
				}
				else if (m_busyIndicatorTimer == null)
				{
					m_busyIndicatorTimer = new OneTimeDispatcherTimer (200, delegate
					{
						m_busyIndicator.Visibility = ViewStates.Visible;
						m_busyIndicatorTimer = null;
					});
				}
			}
			else
			{
				// When not ready, the indicator is shown and the method returns without cancelling
				// a pending timer.
				if (!m_taggerViewModel.IsReady)
				{
					m_busyIndicator.Visibility = ViewStates.Visible;
					return;
				}
				else if (m_busyIndicatorTimer != null)
				{
					m_busyIndicatorTimer.Cancel();
					// Clearing the field lets the next busy period start a fresh timer.
					m_busyIndicatorTimer = null;
				}

				m_busyIndicator.Visibility = ViewStates.Gone;
			}

		}


		/// <summary>
		/// Invisible keeps the view's space in the layout, so toggling it does not shift
		/// neighbouring views.
		/// </summary>
		void ShowView (View view, bool visible)
		{
			view.Visibility = visible ? ViewStates.Visible : ViewStates.Invisible;
		}

		/// <summary>
		/// A section counts as remote when its scene, taken from the section itself or from a
		/// playlist section's Scene, has a MediaPath that MediaPathList.IsRemote accepts.
		/// PDPreviewPath is checked only when MediaPath is null. A null section, or one with no
		/// scene or paths, yields false.
		/// </summary>
		public static bool IsSectionRemote(IPresenterItemSection section)
		{
			var scene = section as IPresenterItemScene;

			if (scene == null)
			{
				var playlistSection = section as IPlaylistSection;
				if (playlistSection != null)
				{
					scene = playlistSection.Scene;
				}
			}

			if (scene != null && scene.MediaPath != null)
			{
				return MediaPathList.IsRemote (scene.MediaPath);
			}
			else if (scene != null && scene.PDPreviewPath != null)
			{
				return MediaPathList.IsRemote (scene.PDPreviewPath);
			}
			else
			{
				return false;
			}
		}

		#endregion

		#region Event Handling

		/// <summary>
		/// Routes each changed tagger property to the helpers that depend on it. IsReady refreshes
		/// both the busy indicator and the preview, because readiness controls both.
		/// </summary>
		void TaggerViewModel_PropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (IsProperty (sender, e, "TaggerMode"))
			{
				UpdateSectorEditorView ();
			}
			else if (IsProperty (sender, e, "IsFullView"))
			{
				UpdateSectorEditorView ();
			}
			else if (IsProperty (sender, e, "IsPlayOptionsVisible"))
			{
				UpdateDrawingToolbar();
				UpdatePlayOptionsMenu ();
			}
			else if (IsProperty (sender, e, "PauseOnKeyPosition"))
			{
				UpdatePauseAtStillshotLabel ();
			}
			else if (IsProperty (sender, e, "IsReady"))
			{
				UpdateBusyIndicator ();
				UpdatePreviewImage ();
			}
			else if (IsProperty (sender, e, "IsBusy"))
			{
				UpdateBusyIndicator ();
			}
			else if (IsProperty (sender, e, "IsNavigationBarVisible"))
			{
				UpdatePresenterItemInfo ();
			}
		}

		void PlaybackControlsViewModel_PropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (IsProperty (sender, e, "IsExpanded"))
			{
				UpdatePlaybackControls ();
			}
		}

		void PresenterItemInfoViewModel_PropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (IsProperty (sender, e, "IsExpanded"))
			{
				UpdatePresenterItemInfo ();
			}
		}

		/// <summary>
		/// IsDrawing affects both the drawing toolbar and the sector editor toolbars, so both are
		/// refreshed.
		/// </summary>
		void DrawingViewModel_PropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (IsProperty (sender, e, "IsActive"))
			{
				UpdateDrawingToolbar ();
			}
			else if (IsProperty (sender, e, "IsToolbarExpanded"))
			{
				UpdateDrawingToolbar ();
			}
			else if (IsProperty (sender, e, "IsDrawing"))
			{
				UpdateDrawingToolbar ();
				UpdateSectorEditorView ();
			}
		}

		void VideoPlayerViewModel_PropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (IsProperty (sender, e, "VideoDuration")                ||
				IsProperty (sender, e, "VideoPosition")                ||
				IsProperty (sender, e, "SpecialSector")                ||
				IsProperty (sender, e, "TimelineSectionViewModelList") ||
				IsProperty (sender, e, "CurrentSection")               ||
				IsProperty (sender, e, "IsActivated")                  ||
				IsProperty (sender, e, "PlayPauseState"                ))
			{
			}
		}

		/// <summary>
		/// Asks the model to toggle full view. If IsFullView changes as a result,
		/// TaggerViewModel_PropertyChanged refreshes the sector editor view.
		/// </summary>
		void DrawingView_ToggleFullViewRequested()
		{
			if (m_taggerViewModel != null)
			{
				m_taggerViewModel.TryToggleFullView();
			}
		}

        /// <summary>
        /// Swipe navigation acts only in Playback mode and keeps the single-sector setting. Handled
        /// is set only for the Previous and Next directions, and every other case leaves it
        /// untouched.
        /// </summary>
        void DrawingView_SectorNavigationRequested(SectorNavigationEventArgs args)
        {
            if (m_taggerViewModel != null &&
                m_taggerViewModel.TaggerMode == TaggerMode.Playback)
            {
                var singlePlay = m_taggerViewModel.UseSingleSectorMode;

                if (args.NavigationDirection == NavigationDirection.Previous)
                {
                    m_taggerViewModel.PresentPreviousSector(PlayModeEnum.Play, singlePlay);
                    args.Handled = true;
                }
                else if (args.NavigationDirection == NavigationDirection.Next)
                {
                    m_taggerViewModel.PresentNextSector(PlayModeEnum.Play, singlePlay);
                    args.Handled = true;
                }
            }
        }

		/// <summary>
		/// Leaving the editor sets Playback mode. The TaggerMode change then hides the editor
		/// toolbars through TaggerViewModel_PropertyChanged. This assumes a bound model.
		/// </summary>
		void CloseSectorEditorButton_Click (object sender, System.EventArgs e)
		{
			m_taggerViewModel.TaggerMode = TaggerMode.Playback;
		}

		/// <summary>
		/// Moves to the next sector in PlayRangePlay mode with single play, and only if the model
		/// says this is possible.
		/// </summary>
		void PlayNextButton_Click (object sender, EventArgs e)
		{
			if (m_taggerViewModel == null)
			{
				return;
			}
			if (m_taggerViewModel.CanPresentNextSector(PlayModeEnum.PlayRangePlay, true))
			{
				m_taggerViewModel.PresentNextSector(PlayModeEnum.PlayRangePlay, true);
			}
		}

		/// <summary>
		/// Turns off multi-play before resuming, so playback continues from the current position
		/// instead of through a selection.
		/// </summary>
		void ContinueButton_Click (object sender, EventArgs e)
		{
			if (m_videoPlayerViewModel == null)
			{
				return;
			}

			m_videoPlayerViewModel.IsMultiPlay = false;	
			m_videoPlayerViewModel.Play ();
		}

		/// <summary>
		/// Replays the current sector in PlayRangePlay mode, guarded by CanPresentCurrentSector.
		/// </summary>
		void ReplayButton_Click (object sender, EventArgs e)
		{
			if (m_taggerViewModel == null)
			{
				return;
			}

			if (m_taggerViewModel.CanPresentCurrentSector(PlayModeEnum.PlayRangePlay ))
			{
				m_taggerViewModel.PresentCurrentSector(PlayModeEnum.PlayRangePlay);
			}
		}

		bool IsProperty(object sender, System.ComponentModel.PropertyChangedEventArgs e, string propertyName)
		{
			return BindableObject.IsProperty (sender, e, propertyName);
		}

		#endregion

		#region UI elements

		/// <summary>
		/// Both models are captured together in the setter and read by every handler and Update
		/// helper.
		/// </summary>
		ITaggerViewModel m_taggerViewModel;
		Renmevik.ViewModel.Media.IVideoPlayerViewModel m_videoPlayerViewModel;

		CompositionView m_compositionView;
		PresenterItemInfoView     m_presenterItemInfoView;
		View m_toolbarPlaceHolderView;
		PlaybackControlsView      m_playbackControlsView;
		DrawingView m_drawingView;
		DrawingToolbar m_drawingToolbar;
		View m_sectorEditorTopToolbar;
		View m_sectorEditorBottomToolbar;
		ImageButton m_closeSectorEditorButton;
		TextView m_sectorEditorSectorNameLabel;

		View      m_pauseAtStillshotView;
		TextView  m_pauseAtStillshotLabel;
		View      m_stillshotTakenView;

		View      m_playOptionsView;
		ImageButton m_replayButton;
		ImageButton m_continueButton;
		ImageButton m_playNextButton;
		TextView  m_replayLabel;
		TextView  m_continueLabel;
		TextView  m_playNextLabel;

		ImageView m_previewImageView;
		View      m_previewImageBgView;

		ProgressBar m_busyIndicator;

		bool m_isPreviewImageLoaded;
		/// <summary>
		/// Holds the pending delayed show of the busy indicator, and is null when none is pending.
		/// </summary>
		OneTimeDispatcherTimer m_busyIndicatorTimer;

		#endregion
	}

	public class PlayheadView : View
	{
		public PlayheadView(Android.Content.Context context)
			: base(context)
		{
		}

		/// <summary>
		/// The oval's bounds are built from a margin of 1 and twice the remaining height. For
		/// example, Height 21 gives 0, 1, 40 and 40. The paint gets three components of 255 and a
		/// fourth of 102, which is 255 times 0.4 truncated by the byte cast.
		/// </summary>
		protected override void OnDraw (Android.Graphics.Canvas canvas)
		{
			float margin = 1;
			float height = Height - margin;
			var ovalBounds = UIHelper.CreateRectF (0, margin, 2 * height, 2 * height);

			var fillPaint = UIHelper.GetFillPaint ((byte)255, (byte)255, (byte)255, (byte)(255*0.4));
			canvas.DrawOval (ovalBounds, fillPaint);
		}
	}
}
