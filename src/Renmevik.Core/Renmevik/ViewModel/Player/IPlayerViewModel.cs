using System.ComponentModel;

using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Player
{
    /// <summary>
    /// The player of the presenter (PlayerViewModel): its video player and match panel, and
    /// the on-screen display the player control shows and hides.
    /// </summary>
    public interface IPlayerViewModel : INotifyPropertyChanged, IPresenterContextProvider, IActivatableViewModel
    {
        IVideoPlayerViewModel VideoPlayerViewModel { get; }

        IMatchPanelViewModel MatchPanelViewModel { get; }

        bool IsMatchLoaded { get; }

        bool IsOSDVisible { get; }

        void ShowOSD2();

        void HideOSD2(int millisecondsUntilHiding);
    }
}
