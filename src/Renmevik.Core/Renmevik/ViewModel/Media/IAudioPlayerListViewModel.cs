/*
 * Declares the contract for a list of audio player view models built over an AudioCommentList,
 * sharing one IAudioPlayer and one command that toggles play/stop.
 */
namespace Renmevik.ViewModel.Media
{
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using Renmevik.Component.Media;
    using Renmevik.Library.Base;

    public interface IAudioPlayerListViewModel
    {
        ICommand ToggleAudioPlayStopCommand { get;}
        AudioCommentList AudioCommentList { get; set; }
        ObservableCollection<IAudioPlayerViewModel> AudioPlayerViewModelList { get; }
        IAudioPlayer AudioPlayer { get; set;}
        
        /// <summary>
        /// Both methods take the entry to act on, so one shared command can check and toggle any
        /// player in the list.
        /// </summary>
        bool CanToggleAudioPlayStop(IAudioPlayerViewModel audioPlayerViewModel);
        void ToggleAudioPlayStop(IAudioPlayerViewModel audioPlayerViewModel);
    }
}
