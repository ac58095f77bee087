/*
 * Shows video playback by setting the player view model as the data context for the control's
 * bindings. Init does not use the command bindings it receives.
 */
using System.Windows;
using System.Windows.Controls;

using Renmevik.ViewModel.Media;
using System.Windows.Input;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Interaction logic for VideoPlaybackControl.xaml
    /// </summary>
    public partial class VideoPlaybackControl : UserControl
    {
        public VideoPlaybackControl()
        {
            InitializeComponent();
        }

        public void Init(IVideoPlayerViewModel videoPlayerViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
        {
            DataContext = videoPlayerViewModel;
        }
    }
}
