using System;
using System.Windows;
using System.Windows.Media.Animation;
using Renmevik.ViewModel;
using Renmevik.Common;
using System.ComponentModel;

namespace Renmevik.Control.Common
{
    using Math = System.Math;
    /// <summary>
    /// Component for animating IExpandable elements
    /// </summary>
    public class ExpandAnimator
    {
        double m_heightDetailsView = 0;
        Storyboard m_storyboard = null;
        /// <summary>
        /// Holds -1 before Init, then 0 or 1; it is compared with the current IsExpanded so that a
        /// repeated or unrelated change notification never restarts an animation.
        /// </summary>
        int m_oldExpandedState = -1; // we have to store this particular status because some properties may have changed
        bool m_bAnimationPending = false;
        /// <summary>
        /// While set, the next SizeChanged always animates instead of just recording the measured
        /// height.
        /// </summary>
        bool m_animateNextSizeChange = false;

        IExpandable m_dataContext;
        FrameworkElement m_detailsView;

        /// <summary>
        /// Event raised when animation is complete
        /// </summary>
        public event EventHandler AnimationCompleted;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="detailsView">The detail view to which animation should be applied</param>
        public ExpandAnimator(FrameworkElement detailsView)
        {
            m_detailsView = detailsView;

            if (m_detailsView != null)
            {
                m_detailsView.SizeChanged += new SizeChangedEventHandler(OnDetailsView_SizeChanged);
            }
        }

        /// <summary>
        /// Initializes the Animator
        /// </summary>
        /// <param name="dataContext"></param>
        public void Init(IExpandable dataContext)
        {
            m_dataContext = dataContext;

            if (m_dataContext != null && m_detailsView != null)
            {
                m_dataContext.PropertyChanged += new PropertyChangedEventHandler(DataContext_PropertyChanged);
                // initialize desired desired height
                if (m_dataContext.IsExpanded)
                {
                    // NaN means auto height, so an initially expanded view sizes itself to its
                    // content.
                    m_detailsView.Height = Double.NaN;
                    m_oldExpandedState = 1;
                }
                else
                {
                    m_detailsView.Height = 0;
                    m_oldExpandedState = 0;
                }
            }
        }

        /// <summary>
        /// Resets the cached values
        /// </summary>
        public void Reset()
        {
            // Forces the next size change to animate from the previous size and forgets the cached
            // height, so the next expansion treats the view as never measured.
            m_animateNextSizeChange = true;
            m_heightDetailsView = 0;
        }

        /// <summary>
        /// Return the properly configured storyboard handling the heigh animation for the details view
        /// </summary>
        /// <param name="height0">Start height</param>
        /// <param name="height1">End height</param>
        /// <returns></returns>
        Storyboard CreateHeightAnimation(double height0, double height1, double milliseconds)
        {
            return AnimationHelper.CreatePropertyAnimation(m_detailsView, FrameworkElement.HeightProperty, height0, height1, milliseconds);
        }

        /// <summary>
        /// DataContext changed, check flags and start animation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DataContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (m_dataContext != null && m_detailsView != null)
            {
                int isExpanded = (m_dataContext.IsExpanded ? 1 : 0);

                // Only a real IsExpanded transition animates; other property changes only fall
                // through.
                if (BindableObject.IsProperty(sender, e, "IsExpanded") && isExpanded != m_oldExpandedState)
                {
                    if (isExpanded == 1)
                    {
                        // if the detail view has never been opened and if that's the first time, just open it smoothly
                        // anyway, good looking is not a priority here, as the datagrid reload is two slow
                        m_animateNextSizeChange = m_heightDetailsView == 0;
                        // Duration in milliseconds equals the height in pixels, for example 300 px
                        // opens in 300 ms.
                        Storyboard storyboard = CreateHeightAnimation(0, m_heightDetailsView, m_heightDetailsView);
                        storyboard.Completed += OnOpenDetailsViewAnimationCompleted;
                        storyboard.Begin();
                        m_storyboard = storyboard;
                        m_bAnimationPending = false;
                    }
                    else
                    {
                        Storyboard storyboard = CreateHeightAnimation(m_heightDetailsView, 0, m_heightDetailsView);
                        storyboard.Completed += OnCloseDetailsViewAnimationCompleted;
                        storyboard.Begin();
                        m_storyboard = storyboard;
                        m_bAnimationPending = false;
                    }

                    // store the last animated expanded state for the present time 
                    m_oldExpandedState = isExpanded;
                }
            }

        }

        /// <summary>
        /// Animation completed, check flags and complete the animation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnOpenDetailsViewAnimationCompleted(object sender, EventArgs e)
        {
            if (m_dataContext != null && m_detailsView != null)
            {
                if (m_bAnimationPending)
                {
                    // A size change arrived during the previous animation, so continue from the
                    // current height to the latest target, with duration equal to the remaining
                    // pixel distance.
                    Storyboard storyboard = CreateHeightAnimation(m_detailsView.Height, m_heightDetailsView, Math.Abs(m_heightDetailsView - m_detailsView.Height));
                    storyboard.Completed += OnOpenDetailsViewAnimationCompleted;
                    storyboard.Begin();
                    m_storyboard = storyboard;
                    m_bAnimationPending = false;
                }
                else
                {
                    // Returning to NaN releases the fixed animated height so later content changes
                    // resize the view.
                    m_detailsView.Height = Double.NaN;
                    m_storyboard = null;

                    // Don't forget to raise the AnimationComplete event
                    if (AnimationCompleted != null)
                        AnimationCompleted(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Animation completed, check flags and complete the animation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnCloseDetailsViewAnimationCompleted(object sender, EventArgs e)
        {
            if (m_dataContext != null && m_detailsView != null)
            {
                // Pinning to 0 keeps the view collapsed after the storyboard ends.
                m_detailsView.Height = 0;
                m_storyboard = null;
            }
        }

        /// <summary>
        /// Prepare the animation when details view expand due to changes interior to details
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnDetailsView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (m_dataContext != null && m_detailsView != null)
            {
                if (!m_animateNextSizeChange)
                {
                    // A zero desired height or a size equal to the desired height is treated as
                    // settled layout: only the height is cached and nothing animates.
                    if (m_detailsView.DesiredSize.Height == 0)
                    {
                        m_heightDetailsView = e.NewSize.Height;
                        return;
                    }
                    else if (m_detailsView.DesiredSize.Height == e.NewSize.Height)
                    {
                        m_heightDetailsView = e.NewSize.Height;
                        return;
                    }
                }

                // In that case, make the animation
                m_animateNextSizeChange = false;

                // Starting a second storyboard here would fight the running one; the completion
                // handler picks up the pending flag instead.
                if (m_storyboard != null)
                {
                    // That means a storyboard is active, and therefore an animation in progress
                    // Meaning  that we want to stop, and do a new animation directly from the current state
                    m_bAnimationPending = true;
                }
                else
                {
                    // otherwise, create a new storyboard with the current values
                    Storyboard storyboard = CreateHeightAnimation(e.PreviousSize.Height, e.NewSize.Height, Math.Abs(e.NewSize.Height - e.PreviousSize.Height));
                    storyboard.Completed += OnOpenDetailsViewAnimationCompleted;
                    storyboard.Begin();
                    m_storyboard = storyboard;
                    m_bAnimationPending = false;
                }
            }

            // Always cache the latest size so the next open or close animates to or from it.
            m_heightDetailsView = e.NewSize.Height;
        }

    }
}
