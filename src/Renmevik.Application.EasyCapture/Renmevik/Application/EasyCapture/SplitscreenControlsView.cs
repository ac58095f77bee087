/*
 * Hosts the split-screen playback controls and keeps them in step with a composition view model
 * and the player view model that composition exposes. The controls are a timeline strip, a
 * playhead, play/pause, playback-rate and lock buttons, and three jog wheels. Setting
 * VideoCompositionViewModel is the entry point. It hands the player model to the composition jog
 * wheel and the first two track models to the two track jog wheels, then subscribes to change
 * events. Relevant changes funnel into ViewModelToView, which swaps between a locked layout (one
 * progress bar, one wheel) and an unlocked layout (two track bars, a playhead, two wheels), laying
 * the bars out by hand in pixels. Button clicks only write back to the view models. Click handling
 * is attached separately through RegisterUIEventHandlers.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Renmevik.Common;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCapture
{
    public class SplitscreenControlsView : FrameLayout
    {
        #region UI Elements

        View m_containerView = null;
        View m_timelineView = null;
        View m_playheadView = null;
        View m_compositionTimelineView = null;
        View m_track0TimelineView = null;
        View m_track1TimelineView = null;
        View m_compositionJogWheelContainerView = null;
        View m_trackJogWheelsContainerView = null;
        View m_toolbarView = null;
        ImageButton m_togglePlayPauseButton = null;
        ImageButton m_togglePlaybackRateButton = null;
        ImageButton m_lockOpenButton = null;
        ImageButton m_lockClosedButton = null;
        CompositionJogWheel m_compositionJogWheel = null;
        TrackJogWheel m_track0JogWheel = null;
        TrackJogWheel m_track1JogWheel = null;

        #endregion

        #region Member Variables

        /// <summary>
        /// Only ever assigned through the private VideoPlayerViewModel setter, which is fed from
        /// the bound composition; null while no composition is bound.
        /// </summary>
        IVideoPlayerViewModel m_videoPlayerViewModel = null;
        IVideoCompositionViewModel m_videoCompositionViewModel = null;

        #endregion

        #region Constructors

        public SplitscreenControlsView(Context context) : base(context) 
        {
            Initialize(context);
        }

        public SplitscreenControlsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public SplitscreenControlsView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        protected SplitscreenControlsView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
          
        /// <summary>
        /// Shared by the three public constructors; the JNI-handle constructor skips it, so an
        /// instance created that way keeps every control field null.
        /// </summary>
        void Initialize(Context context)
        {
            //Inflate view xml into c# view
            var myView = LayoutInflater.From(context).Inflate(Resource.Layout.splitscreencontrolsview, null, false);
            // The layout is inflated without a parent and then added as a child of this
            // FrameLayout; every FindViewById below searches that inflated tree.
            AddView(myView);
            m_containerView = myView.FindViewById<View>(Resource.Id.containerView);
            m_toolbarView = myView.FindViewById<View>(Resource.Id.toolbarView);
            m_playheadView = myView.FindViewById<View>(Resource.Id.playheadView);
            m_timelineView = myView.FindViewById<View>(Resource.Id.timelineView);
            m_compositionTimelineView = myView.FindViewById<View>(Resource.Id.compositionTimelineView);
            m_compositionJogWheelContainerView = myView.FindViewById<View>(Resource.Id.compositionJogWheelContainerView);
            m_trackJogWheelsContainerView = myView.FindViewById<View>(Resource.Id.trackJogWheelsContainerView);
            m_track0TimelineView = myView.FindViewById<View>(Resource.Id.track0TimelineView);
            m_track1TimelineView = myView.FindViewById<View>(Resource.Id.track1TimelineView);
            m_togglePlayPauseButton = myView.FindViewById<ImageButton>(Resource.Id.togglePlaystateButton);
            m_togglePlaybackRateButton = myView.FindViewById<ImageButton>(Resource.Id.togglePlaybackButton);
            m_lockOpenButton = myView.FindViewById<ImageButton>(Resource.Id.lockOpenButton);
            m_lockClosedButton = myView.FindViewById<ImageButton>(Resource.Id.lockClosedButton);
            m_compositionJogWheel = myView.FindViewById<CompositionJogWheel>(Resource.Id.compositionJogWheel);
            m_track0JogWheel = myView.FindViewById<TrackJogWheel>(Resource.Id.track0JogWheel);
            m_track1JogWheel = myView.FindViewById<TrackJogWheel>(Resource.Id.track1JogWheel);
            
            //Set timeline views colors
            m_compositionTimelineView.SetBackgroundColor(this.HighlightColor());
            m_track0TimelineView.SetBackgroundColor(this.HighlightColor());
            m_track1TimelineView.SetBackgroundColor(this.HighlightColor());

            //Set Jog Wheel Delays
            m_compositionJogWheel.DelayMS = 0;
            m_track0JogWheel.DelayMS = 0;
            m_track1JogWheel.DelayMS = 0;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set the model for the composition
        /// </summary>
        public IVideoCompositionViewModel VideoCompositionViewModel
        {
            get
            {
                return m_videoCompositionViewModel;
            }
            set
            {
                //Unsubscribe from old viewmodel
                if (m_videoCompositionViewModel != null)
                {
                    // The old player and track bindings are cleared first so each of them drops
                    // its own event subscription before the composition reference is replaced.
                    VideoPlayerViewModel = null;
                    this.m_track0JogWheel.VideoTrackViewModel = null;
                    this.m_track1JogWheel.VideoTrackViewModel = null;

                    m_videoCompositionViewModel.PropertyChanged -= VideoCompositionViewModel_PropertyChanged;
                }

                m_videoCompositionViewModel = value;

                //Subscribe to new viewmodel
                if (m_videoCompositionViewModel != null)
                {
                    VideoPlayerViewModel = m_videoCompositionViewModel.VideoPlayerViewModel;
                    // Requires at least two entries in VideoTrackViewModels: index 0 feeds the
                    // first track wheel and timeline bar, index 1 the second, matching the
                    // two-pass loop in ViewModelToView.
                    this.m_track0JogWheel.VideoTrackViewModel = m_videoCompositionViewModel.VideoTrackViewModels[0];
                    this.m_track1JogWheel.VideoTrackViewModel = m_videoCompositionViewModel.VideoTrackViewModels[1];

                    m_videoCompositionViewModel.PropertyChanged += VideoCompositionViewModel_PropertyChanged;
                    // The first refresh is queued through the dispatcher rather than run inline,
                    // and the null recheck inside covers a composition that is cleared before the
                    // callback runs.
                    ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
                    {
                        if (m_videoCompositionViewModel != null)
                        {
                            ViewModelToView();
                            UpdateTogglePlayPauseButton();
                            UpdateTogglePlaybackRateButton();
                        }
                    });
                }
            }
        }

        void VideoCompositionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "PlayRangeStart"))
            {
                ViewModelToView();
            }
            else if (BindableObject.IsProperty(sender, e, "IsLocked"))
            {
                // A lock change relayouts immediately to swap visibility, then queues a second
                // ViewModelToView through the dispatcher, so the bars are laid out again later
                // against whatever size the timeline view reports then.
                ViewModelToView();
                ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
                {
                    ViewModelToView();
                });
            }
        }

        /// <summary>
        /// Set the model for the player
        /// </summary>
        IVideoPlayerViewModel VideoPlayerViewModel
        {
            set
            {
                if (m_videoPlayerViewModel != null)
                {
                    m_videoPlayerViewModel.PropertyChanged -= VideoPlayerViewModel_PropertyChanged;
                }

                this.m_videoPlayerViewModel = value;
                // The composition jog wheel shares this player model and also receives null when
                // the binding is cleared.
                this.m_compositionJogWheel.VideoPlayerViewModel = this.m_videoPlayerViewModel;

                if (m_videoPlayerViewModel != null)
                {
                    m_videoPlayerViewModel.PropertyChanged += new PropertyChangedEventHandler(VideoPlayerViewModel_PropertyChanged);
                }
            }
        }

        public bool IsLocked 
        {
            get
            {
                return m_videoCompositionViewModel != null && m_videoCompositionViewModel.IsLocked; 
            }
        }

        /// <summary>
        /// Attach with true and detach with false in matching pairs: each += adds another
        /// subscription, so two true calls in a row make every click run its handler twice. The
        /// three jog wheels get the same flag.
        /// </summary>
        public void RegisterUIEventHandlers(bool register)
        {
            if (register)
            {
                m_togglePlayPauseButton.Click += TogglePlayPauseButton_Click;
                m_togglePlaybackRateButton.Click += TogglePlaybackRateButton_Click;
                m_lockOpenButton.Click += LockOpenButton_Click;
                m_lockClosedButton.Click += LockClosedButton_Click;
            }
            else 
            {
                m_togglePlayPauseButton.Click -= TogglePlayPauseButton_Click;
                m_togglePlaybackRateButton.Click -= TogglePlaybackRateButton_Click;
                m_lockOpenButton.Click -= LockOpenButton_Click;
                m_lockClosedButton.Click -= LockClosedButton_Click;
            }
            this.m_compositionJogWheel.RegisterUIEventHandlers(register);
            this.m_track0JogWheel.RegisterUIEventHandlers(register);
            this.m_track1JogWheel.RegisterUIEventHandlers(register);
        }
        #endregion

        #region View Methods

        /// <summary>
        /// Positions map to x as floor((value - rangeStart) / (rangeEnd - rangeStart) * timeline
        /// width); the locked view uses the play range, the unlocked view the composition's Start
        /// and End.
        /// </summary>
        void ViewModelToView()
        {
            if (m_videoCompositionViewModel == null)
                return;

            bool compositionMode = this.IsLocked;

            m_compositionJogWheelContainerView.Visibility = compositionMode ? ViewStates.Visible : ViewStates.Gone;
            m_trackJogWheelsContainerView.Visibility = compositionMode ? ViewStates.Gone : ViewStates.Visible;

            float fullWidthPixels = m_timelineView.Width;
            float totalHeightPixels = m_timelineView.Height;
            // Height is an int, so the halving and quartering are integer divisions done before
            // the float conversion: a height of 101 gives 50 and 25.
            float halfHeightPixels = m_timelineView.Height / 2;
            float quarterHeightPixels = m_timelineView.Height / 4;

            this.m_track0TimelineView.Visibility = compositionMode ? ViewStates.Invisible : ViewStates.Visible;
            this.m_track1TimelineView.Visibility = compositionMode ? ViewStates.Invisible : ViewStates.Visible;
            this.m_playheadView.Visibility = compositionMode ? ViewStates.Invisible : ViewStates.Visible;
            this.m_compositionTimelineView.Visibility = compositionMode ? ViewStates.Visible : ViewStates.Invisible;

            if (IsLocked)
            {
                //Composition Timeline
                long playRangeStart = m_videoCompositionViewModel.PlayRangeStart;
                long playRangeEnd = m_videoCompositionViewModel.PlayRangeEnd;
                long position = m_videoPlayerViewModel.VideoPosition;
                long playRangeDelta = playRangeEnd - playRangeStart;

                // Worked example: play range 10 to 60, position 30, width 500 gives floor(20 / 50
                // * 500) = 200, so the bar fills the first 200 pixels.
                float playheadX = (float)System.Math.Floor(((double)(position - playRangeStart) / playRangeDelta) * fullWidthPixels);
                float y = quarterHeightPixels;

                // The composition bar spans the middle half vertically: with height 80 it runs
                // from y 20 to y 60.
                m_compositionTimelineView.Layout(0, (int)y, (int)playheadX, (int)(quarterHeightPixels * 3));
                m_compositionTimelineView.Invalidate();
            }
            else
            {
                //Track Timeline
                long start = m_videoCompositionViewModel.Start;
                long end = m_videoCompositionViewModel.End;
                long position = m_videoPlayerViewModel.VideoPosition;
                long delta = end - start;

                float playheadX = (float)System.Math.Floor(((double)(position - start) / delta) * fullWidthPixels);
                float y = 0;

                //Draw videotrack section
                for (Int32 i = 0; i < 2; ++i)
                {
                    IVideoTrackViewModel videoTrackViewModel = m_videoCompositionViewModel.VideoTrackViewModels[i];
                    long tstart = videoTrackViewModel.Start;
                    long tend = videoTrackViewModel.End;

                    // With a zero-length composition, both track bars keep their previous layout
                    // and y is not advanced.
                    if (delta != 0)
                    {
                        // Example: composition 0 to 100, track 25 to 75, width 400 gives a bar
                        // from x 100 to x 300.
                        double sectionLeft = System.Math.Floor((double)(tstart - start) / delta * fullWidthPixels);
                        double sectionRight = System.Math.Floor((double)(tend - start) / delta * fullWidthPixels);

                        View v = i == 0 ? m_track0TimelineView : m_track1TimelineView;
                        v.Layout((int)sectionLeft, (int)y, (int)sectionRight, (int)(y + halfHeightPixels));
                        v.Invalidate();
                        // Track 0 fills the top half and track 1 the bottom half, since y moves
                        // down by half the height after each bar.
                        y += halfHeightPixels;
                    }
                }
                //Playhead
                m_playheadView.Layout((int)playheadX - 2, 0, (int)playheadX + 2, (int)totalHeightPixels);
                m_playheadView.Invalidate();
            }
        }

        void UpdateTogglePlayPauseButton()
        {
            if (m_videoPlayerViewModel == null)
                return;

            Drawable drawable;
            // While playing, the button shows the pause icon; otherwise it shows play.
            if (m_videoPlayerViewModel.IsPlaying)
            {
                drawable = UIHelper.GetDrawable(Context, Resource.Drawable.icon_pause);
            }
            else
            {
                drawable = UIHelper.GetDrawable(Context, Resource.Drawable.icon_play);
            }

            m_togglePlayPauseButton.SetImageDrawable(drawable);
        }

        void UpdateTogglePlaybackRateButton()
        {
            if (m_videoPlayerViewModel == null)
                return;

            Drawable drawable;

            // The comparisons are exact: only rates of exactly 1.0 and 0.5 get their own icons,
            // and 0.25 or any other value shows the third icon.
            if (m_videoPlayerViewModel.PlaybackRate == 1.0)
            {
                drawable = UIHelper.GetDrawable(Context, Resource.Drawable.icon_oneatatime);
            }
            else if (m_videoPlayerViewModel.PlaybackRate == 0.5)
            {
                drawable = UIHelper.GetDrawable(Context, Resource.Drawable.icon_slowmo);
            }
            else
            {
                drawable = UIHelper.GetDrawable(Context, Resource.Drawable.icon_superslomo);
            }

            m_togglePlaybackRateButton.SetImageDrawable(drawable);
        }

        #endregion

        #region Event Handling
        void VideoPlayerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Duration, position and section-list changes all trigger a relayout; CurrentSection
            // is matched but does nothing.
            if (BindableObject.IsProperty(sender, e, "VideoDuration"))
            {
                ViewModelToView();
            }
            else if (BindableObject.IsProperty(sender, e, "PlayPauseState"))
            {
                UpdateTogglePlayPauseButton();
            }
            else if (BindableObject.IsProperty(sender, e, "PlaybackRate"))
            {
                UpdateTogglePlaybackRateButton();
            }
            else if (BindableObject.IsProperty(sender, e, "VideoPosition"))
            {
                ViewModelToView();
            }
            else if (BindableObject.IsProperty(sender, e, "TimelineSectionViewModelList"))
            {
                ViewModelToView();
            }
            else if (BindableObject.IsProperty(sender, e, "CurrentSection"))
            {
            }
        }

        /// <summary>
        /// Each click halves the rate: 1 → 0.5 → 0.25 → 0.125, and below 0.25 it wraps to 1.0. So
        /// the sequence is 1, 0.5, 0.25, then back to 1. This handler does nothing when no
        /// player is bound.
        /// </summary>
        void TogglePlaybackRateButton_Click(object sender, EventArgs e)
        {
            if (m_videoPlayerViewModel == null)
                return;

            // A rate outside the usual cycle keeps halving until it drops below 0.25: 0.75 becomes
            // 0.375, and the next click gives 0.1875, which resets to 1.0.
            double playbackRate = m_videoPlayerViewModel.PlaybackRate / 2;
            if ((playbackRate < .25))
                playbackRate = 1.0;

            m_videoPlayerViewModel.PlaybackRate = playbackRate;
        }

        void TogglePlayPauseButton_Click(object sender, EventArgs eventArgs)
        {
            if (m_videoPlayerViewModel == null)
                return;

            // The icon is not changed here; it only updates when the player raises PlayPauseState.
            m_videoPlayerViewModel.TogglePlayPause();
        }

        /// <summary>
        /// The closed-lock button unlocks and the open-lock button locks. The redraw then depends
        /// on the composition raising IsLocked, which VideoCompositionViewModel_PropertyChanged
        /// handles.
        /// </summary>
        void LockClosedButton_Click(object sender, EventArgs e)
        {
            if (m_videoCompositionViewModel != null) 
            {
                m_videoCompositionViewModel.IsLocked = false;
            }
        }

        void LockOpenButton_Click(object sender, EventArgs e)
        {
            if (m_videoCompositionViewModel != null)
            {
                m_videoCompositionViewModel.IsLocked = true;
            }
        }

        #endregion
    }
}
