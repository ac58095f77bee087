/*
 * Declares the organizer's playlist module, which is refreshable. It exposes a list of match
 * playlist view models and the current one, tests whether a given one is current, and shows a
 * chosen playlist.
 */
using System.Collections.Generic;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    public interface IPlaylistListViewModel : IOrganizerModuleViewModel, IRefreshableViewModel
    {
        // Initialized references
        List<IMatchPlaylistViewModel> MatchPlaylistViewModelList { get; }
        IMatchPlaylistViewModel CurrentMatchPlaylistViewModel { get; }

        // Methods
        bool IsCurrentMatchPlaylistViewModel(IMatchPlaylistViewModel currentMatchPlaylistViewModel);
        void ShowPlaylist(IMatchPlaylistViewModel matchPlaylistViewModel);
    }
}
