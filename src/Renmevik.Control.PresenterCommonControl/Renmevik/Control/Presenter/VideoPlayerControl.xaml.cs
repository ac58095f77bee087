/*
 * A video player view that passes one view model to its child controls and turns view-model and
 * layout changes into animations. The constructor wires mouse, size and timeline-arrangement
 * events, and Init must then run before any arrangement handler fires, since those handlers
 * dereference the stored view model. The sector timeline panel slides between a captured hidden Y
 * and 0 whenever IsExpanded changes. Two timeline controls share the same arrangement handlers,
 * but only the one matching the current fullscreen state starts a deferred morph and clears the
 * matching pending flag. Mouse enter and leave on the fullscreen playback controls save and
 * restore the timeline-hiding flag.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Renmevik.Windows;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
    public delegate void MarkerHighlightStateChangedHandler(MarkerControl markerControl, bool isHighlighted);
    /// <summary>
    /// The two rectangles become the morph start rectangles for the sector timeline control and for
    /// its sector rectangle, in that order.
    /// </summary>
    public delegate void ZoomRangeArrangedHandler(TimelineControl sender, Rect absoluteRect1, Rect absoluteRect2);
    /// <summary>
    /// The rectangle becomes the morph target in StartMorphingPlayRange.
    /// </summary>
    public delegate void PlayRangeArrangedHandler(TimelineControl sender, Rect absoluteRect);
    
    public enum DropHintEnum
    {
        Add,
        Move,
    }

    public partial class VideoPlayerControl : Renmevik.Control.Common.DFUserControl
    {
        /// <summary>
        /// Set by Init and null until then.
        /// </summary>
        private Renmevik.ViewModel.Media.IVideoPlayerViewModel m_videoPlayerViewModel;
        /// <summary>
        /// Each instance takes the current value and increments it, so the first control gets 1 and
        /// the second gets 2.
        /// </summary>
        private static int g_nextId = 1;
        private int AAID;

        /// <summary>
        /// Canvas.Top of the sector panel in its hidden position, captured on the first IsExpanded
        /// change; 0 means nothing has been captured yet.
        /// </summary>
        private double m_sectorTimelinePanelControlHiddenY = 0;
        
        /// <summary>
        /// Written by HandleMouseEnter and restored by HandleMouseLeave.
        /// </summary>
        private bool m_oldIsFullscreenTimelineHidingEnabled;

        /// <summary>
        /// Incremented for each queued play-range morph, so a queued morph can tell whether a newer
        /// one was queued after it.
        /// </summary>
        private int m_animationId;

        public VideoPlayerControl()
        {
            AAID = g_nextId++;            
            InitializeComponent();
                                    
            m_mouseEventsElement.MouseMove += new MouseEventHandler(m_mouseEventsElement_MouseMove);
            m_mouseEventsElement.MouseLeftButtonDown += new MouseButtonEventHandler(m_mouseEventsElement_MouseLeftButtonDown);
            m_mouseEventsElement.MouseLeftButtonUp += new MouseButtonEventHandler(m_mouseEventsElement_MouseLeftButtonUp);

            m_fullscreenPlaybackControlsContainer.MouseEnter += new MouseEventHandler(m_fullscreenPlaybackControlsContainer_MouseEnter);
            m_fullscreenPlaybackControlsContainer.MouseLeave += new MouseEventHandler(m_fullscreenPlaybackControlsContainer_MouseLeave);

            this.SizeChanged += new SizeChangedEventHandler(VideoPlayerControl_SizeChanged);

            // Both timelines feed the same handlers, which filter by sender and fullscreen state.
            m_timelineControl.ZoomRangeArranged += new ZoomRangeArrangedHandler(m_timelineControl_ZoomRangeArranged);
            m_timelineControl.PlayRangeArranged += new PlayRangeArrangedHandler(m_timelineControl_PlayRangeArranged);

            m_timelineControl2.ZoomRangeArranged += new ZoomRangeArrangedHandler(m_timelineControl_ZoomRangeArranged);
            m_timelineControl2.PlayRangeArranged += new PlayRangeArrangedHandler(m_timelineControl_PlayRangeArranged);

            // Keeps the view box manager's viewport matched to the container's size.
            m_videoCompositionContainer.SizeChanged += new SizeChangedEventHandler(m_videoCompositionContainer_SizeChanged);
        }

        public void Init(Renmevik.ViewModel.Media.IVideoPlayerViewModel videoPlayerViewModel, CommandBindingCollection commandBindings)
        {
            base.Init(videoPlayerViewModel, commandBindings);
            
            m_videoPlayerViewModel = videoPlayerViewModel;

            // Every child receives the same view model and command bindings; the sector panel gets
            // the sector timeline sub-model.
            m_videoPlaybackControl.Init(videoPlayerViewModel, commandBindings);
            m_videoPlaybackControl2.Init(videoPlayerViewModel, commandBindings);

            m_timelineControl.Init(videoPlayerViewModel, commandBindings);
            m_timelineControl2.Init(videoPlayerViewModel, commandBindings);
            
            m_sectorTimelinePanelControl.Init(videoPlayerViewModel.SectorTimelineViewModel, commandBindings);
                        
            // Hands the view model the surface it composes video into.
            videoPlayerViewModel.CompositionContainer = m_videoCompositionContainer;
            SetDataContext();

            videoPlayerViewModel.SectorTimelineViewModel.PropertyChanged += new PropertyChangedEventHandler(SectorTimelineViewModel_PropertyChanged);
            SystemUIHandler.FullscreenHandler.FullscreenChanged += new Renmevik.ViewModel.FullscreenChangedHandler(SystemUIHandler_FullscreenChanged);
        }

        public VideoCompositionContainer VideoCompositionContainer
        {
            get { return m_videoCompositionContainer; }
        }


        public Grid MouseEventsElement
        {
            get { return m_mouseEventsElement; }
        }

        public Grid EmbeddedMatchPanelPlaceHolder
        {
            get { return m_embeddedMatchPanelPlaceHolder; }
        }

        void SectorTimelineViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "IsExpanded"))
            {
                // If the panel first reports Y = -80, that becomes the hidden Y: expanding then
                // animates -80 to 0, and collapsing animates 0 to -80. If the first Y is 0,
                // nothing is captured and the capture is retried on the next change.
                double currentY = UIHelper.GetY(m_sectorTimelinePanelControl);

                if (m_sectorTimelinePanelControlHiddenY == 0)
                {
                    m_sectorTimelinePanelControlHiddenY = currentY;
                }
                
                double newY = m_videoPlayerViewModel.SectorTimelineViewModel.IsExpanded ? 0 : m_sectorTimelinePanelControlHiddenY;
                
                // Made visible before either slide so that the collapse can be seen;
                // animation_Completed hides it again only when the panel is collapsed.
                m_sectorTimelinePanelContainer.Visibility = Visibility.Visible;
                // currentY and newY are fixed now, when the event fires, and the dispatcher runs
                // the storyboard later.
                ExtendedDispatcher.Dispatcher.TimedInvoke(-100, delegate
                {
                    Storyboard storyboard = Renmevik.Control.Common.AnimationHelper.CreatePropertyAnimation(m_sectorTimelinePanelControl, Canvas.TopProperty, currentY, newY, 1000);
                    storyboard.Completed += new EventHandler(animation_Completed);
                    storyboard.Begin();
                });


            }
        }

        void animation_Completed(object sender, EventArgs e)
        {
            // Reads the state when the animation finishes, so if the panel was expanded again
            // during a collapse it stays visible.
            if (!m_videoPlayerViewModel.SectorTimelineViewModel.IsExpanded)
            {
                m_sectorTimelinePanelContainer.Visibility = Visibility.Hidden;
            }
        }

        void VideoPlayerControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            m_sectorTimelinePanelControl.Width = e.NewSize.Width;
        }

        void m_videoCompositionContainer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Skipped before Init, when no view box manager exists, or when either dimension is
            // NaN; a 640x360 container yields Rect2(0, 0, 640, 360).
            if (m_videoPlayerViewModel != null && m_videoPlayerViewModel.ViewBoxManager != null)
            {
                if (!double.IsNaN(e.NewSize.Width))
                    if (!double.IsNaN(e.NewSize.Height))
                        m_videoPlayerViewModel.ViewBoxManager.ViewPort = new Renmevik.Math.Rect2(0, 0, e.NewSize.Width, e.NewSize.Height);
            }
        }

        void SystemUIHandler_FullscreenChanged(bool newStateIsFullscreen)
        {
        }
        private void m_mouseEventsElement_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Renmevik.ViewModel.Media.IVideoPlayerViewModel viewModel = this.DataContext as Renmevik.ViewModel.Media.IVideoPlayerViewModel;
        }

        void m_mouseEventsElement_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        void m_mouseEventsElement_MouseMove(object sender, MouseEventArgs e)
        {
            Renmevik.ViewModel.Media.IVideoPlayerViewModel viewModel = this.DataContext as Renmevik.ViewModel.Media.IVideoPlayerViewModel;
            if (viewModel != null)
            {
                // Outside fullscreen, mouse movement does nothing here.
                if (SystemUIHandler.FullscreenHandler.IsFullscreen)
                {
                    viewModel.IsFullscreenTimelineVisible = true;
                }
            }
        }

        void m_fullscreenPlaybackControlsContainer_MouseEnter(object sender, MouseEventArgs e)
        {
            HandleMouseEnter();
        }

        void m_fullscreenPlaybackControlsContainer_MouseLeave(object sender, MouseEventArgs e)
        {
            HandleMouseLeave();
        }

        void m_timelineControl_ZoomRangeArranged(TimelineControl sender, Rect absoluteRect1, Rect absoluteRect2)
        {
            // m_timelineControl reacts only outside fullscreen and m_timelineControl2 only in
            // fullscreen, so each arrangement starts at most one morph.
            if ((sender == m_timelineControl && ! SystemUIHandler.FullscreenHandler.IsFullscreen) ||
                (sender == m_timelineControl2 && SystemUIHandler.FullscreenHandler.IsFullscreen))
            {
                if (m_videoPlayerViewModel.IsSectorTimelineMorphingPending)
                {
                    // Deferred, so positions are read when the dispatcher runs the delegate rather
                    // than during the arrange pass that raised the event; the pending flag is
                    // cleared only once the morph has started.
                    this.Dispatcher.BeginInvoke(new Action(
                         delegate
                        {
                            StartMorphingZoomRange(absoluteRect1, absoluteRect2);
                        
                            m_videoPlayerViewModel.IsSectorTimelineMorphingPending = false;
                        }
                        ));
                   

                }
            }
        }

        void StartMorphingZoomRange(Rect absoluteRect1, Rect absoluteRect2)
        {
            long animationDuration = 300;
            
            FrameworkElement element = m_sectorTimelinePanelControl.m_sectorTimelineControl;
            Point elementPos = MouseHelper.GetAbsolutePosition(element);

            Point absoluteSectorControlPos = MouseHelper.GetAbsolutePosition(m_sectorTimelinePanelControl);
            Point absoluteSectorControlContainerPos = MouseHelper.GetAbsolutePosition(m_sectorTimelinePanelContainer);            
            
            // The panel's Y differs from its container's Y while the panel is offset, for example
            // at the hidden Y, and then the duration sign is flipped before it is passed to
            // StartMorphing.
            if (absoluteSectorControlPos.Y != absoluteSectorControlContainerPos.Y)
            {
                animationDuration = -300;
            }

            // A coordinate equal to negative infinity skips this morph.
            if (elementPos.X > double.NegativeInfinity && elementPos.Y > double.NegativeInfinity)
            {
                // Gives the element's position with the panel's top moved to the container's top:
                // if the container is at Y 500, the panel at 580 and the element at 600, the
                // target Y is 500 + (600 - 580) = 520.
                Rect r = new Rect(elementPos.X, 
                                  absoluteSectorControlContainerPos.Y + (elementPos.Y - absoluteSectorControlPos.Y), 
                                  element.ActualWidth, element.ActualHeight);
                
                Renmevik.Control.Common.ElementMorpher.StaticElementMorpher.StartMorphing(absoluteRect1, r, animationDuration, 1500, m_sectorTimelineMorphingProto.Fill);
            }

            // Second morph, from absoluteRect2 to the sector rectangle inside the sector timeline
            // control, using the same duration sign and the same offset rule as the first.
            FrameworkElement element2 = m_sectorTimelinePanelControl.m_sectorTimelineControl.m_sectorRect;
            Point element2Pos = MouseHelper.GetAbsolutePosition(element2);

            Point absoluteSectorControlPos2 = MouseHelper.GetAbsolutePosition(m_sectorTimelinePanelControl);
            Point absoluteSectorControlContainerPos2 = MouseHelper.GetAbsolutePosition(m_sectorTimelinePanelContainer);

            if (element2Pos.X > double.NegativeInfinity && element2Pos.Y > double.NegativeInfinity)
            {
                Rect r = new Rect(element2Pos.X, 
                                  absoluteSectorControlContainerPos2.Y + (element2Pos.Y - absoluteSectorControlPos2.Y), 
                                  element2.ActualWidth, element2.ActualHeight);
                
                Renmevik.Control.Common.ElementMorpher.StaticElementMorpher.StartMorphing(absoluteRect2, r, animationDuration, 1500, m_sectorTimelineMorphingProto.Fill);
            }

            
        }

        void m_timelineControl_PlayRangeArranged(TimelineControl sender, Rect absoluteRect)
        {
            if ((sender == m_timelineControl && !SystemUIHandler.FullscreenHandler.IsFullscreen) ||
                (sender == m_timelineControl2 && SystemUIHandler.FullscreenHandler.IsFullscreen))
            {
                if (m_videoPlayerViewModel.IsSingleSectorToFullDocumentMorphingPending)
                {
                    // Captured in the closure so the delegate can detect that a later arrangement
                    // queued another morph.
                    int animationId = ++m_animationId;

                    this.Dispatcher.BeginInvoke(new Action(
                            delegate
                            {
                                StartMorphingPlayRange(sender, absoluteRect, animationId);
                                m_videoPlayerViewModel.IsSingleSectorToFullDocumentMorphingPending = false;
                            }
                            ));
                }
            }
        }

        void StartMorphingPlayRange(TimelineControl timelineControl, Rect absoluteRect, int animationId)
        {
            // If ids 1 and 2 are both queued, then when delegate 1 runs m_animationId is already
            // 2, so delegate 1 returns without morphing. Its caller still clears the pending flag.
            if (animationId < m_animationId)
            {
                return;
            }

            long animationDuration = 50;

            // The sign of the duration depends on the playback state and is passed through to
            // StartMorphing.
            if (m_videoPlayerViewModel.IsPlaying)
            {
                animationDuration = -animationDuration;
            }

            Point elementPos = MouseHelper.GetAbsolutePosition(timelineControl);

            if (elementPos.X > double.NegativeInfinity && elementPos.Y > double.NegativeInfinity)
            {
                // Covers the timeline's area between its margins: a position X of 100, a
                // LeftMargin of 20, a RightMargin of 30 and an ActualWidth of 800 give X 120 and
                // width 750.
                Rect r = new Rect(elementPos.X + timelineControl.LeftMargin, 
                                  elementPos.Y, 
                                  timelineControl.ActualWidth - (timelineControl.LeftMargin + timelineControl.RightMargin), timelineControl.ActualHeight);
                
                // Runs from the timeline area to the arranged play range, opposite in direction to
                // the zoom morphs.
                Renmevik.Control.Common.ElementMorpher.StaticElementMorpher.StartMorphing(r, absoluteRect, animationDuration, 1500, m_sectorTimelineMorphingProto.Fill);
            }


        }
        internal void HandleMouseEnter()
        {
            if (SystemUIHandler.FullscreenHandler.IsFullscreen)
            {
                Renmevik.ViewModel.Media.IVideoPlayerViewModel viewModel = this.DataContext as Renmevik.ViewModel.Media.IVideoPlayerViewModel;
                if (viewModel != null)
                {
                    // Saves the flag, then keeps the timeline shown and prevents hiding while the
                    // pointer is over the controls.
                    m_oldIsFullscreenTimelineHidingEnabled = viewModel.IsFullscreenTimelineHidingEnabled;
                    viewModel.IsFullscreenTimelineHidingEnabled = false;
                    viewModel.IsFullscreenTimelineVisible = true;
                }
            }
        }

        internal void HandleMouseLeave()
        {
            if (SystemUIHandler.FullscreenHandler.IsFullscreen)
            {
                Renmevik.ViewModel.Media.IVideoPlayerViewModel viewModel = this.DataContext as Renmevik.ViewModel.Media.IVideoPlayerViewModel;
                if (viewModel != null)
                {
                    // Restores the value saved on enter. If the enter happened outside fullscreen,
                    // the field still holds an earlier value, initially false.
                    viewModel.IsFullscreenTimelineHidingEnabled = m_oldIsFullscreenTimelineHidingEnabled;
                }
            }
        }
   }
}
