/*
 * Sets up a video player control by handing the same view model and command bindings to the base
 * control and both child controls, then calling SetDataContext.
 */
using Renmevik.Common;
using System.Windows.Controls;
using System.Windows.Input;

using Renmevik.Control.Common;
using Renmevik.ViewModel.Media;

namespace Renmevik.Control.Presenter
{
    public partial class SimpleVideoPlayerControl : DFUserControl
    {
        public SimpleVideoPlayerControl()
        {
            InitializeComponent();
        }

        public void Init(IVideoPlayerViewModel videoPlayerViewModel, CommandBindingCollection commandBindings)
        {
            base.Init(videoPlayerViewModel, commandBindings);
            this.m_videoPlaybackControl.Init(videoPlayerViewModel, commandBindings);
            this.m_timelineControl.Init(videoPlayerViewModel, commandBindings);
            // Runs after all three Init calls.
            SetDataContext();
        }

    }
}
