/*
 * Keeps one MatchPlaylistViewModel for each playlist the presenter context's playlist manager
 * lists at Init, and tracks which of them is shown. ShowPlaylist moves the current flag and the
 * activation from the old shown playlist to the new one. Activate passes the mode's own activation
 * on to the shown playlist only. Refresh reaches the shown playlist alone, both on demand and
 * whenever the playlist manager raises PlaylistContextLoaded, and does nothing when no playlist is
 * shown or the shown one cannot refresh.
 */
using System.Collections.Generic;
using System.Linq;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Playlist mode of a remote organizer: one match playlist per playlist of the presenter
    /// context's playlist manager, the first one current. Loading the playlist context lists the
    /// current playlist again.
    /// </summary>
    public class PlaylistListViewModel : OrganizerModuleViewModelBase, IPlaylistListViewModel
    {
        /// <summary>
        /// Filled once per Init, in the order of the manager's PlaylistList; the property hands out
        /// this same list, not a copy.
        /// </summary>
        private List<IMatchPlaylistViewModel> m_matchPlaylistViewModelList = new List<IMatchPlaylistViewModel>();
        /// <summary>
        /// The shown playlist, or null when the manager had no playlist; it alone gets IsCurrent
        /// from this class.
        /// </summary>
        private IMatchPlaylistViewModel m_currentMatchPlaylistViewModel;

        public void Init(OrganizerInitParams organizerInitParams)
        {
            IPresenterContext presenterContext = organizerInitParams.PresenterContext;
            foreach (SmartPlayList playlist in presenterContext.PlaylistManager.PlaylistList)
                m_matchPlaylistViewModelList.Add(new MatchPlaylistViewModel(presenterContext, playlist));
            // FirstOrDefault gives null on an empty list, and ShowPlaylist then leaves no playlist
            // shown.
            ShowPlaylist(m_matchPlaylistViewModelList.FirstOrDefault());
            // Subscribed after the first playlist is shown, so a reload reaches Refresh with a
            // current playlist when there is one.
            presenterContext.PlaylistManager.PlaylistContextLoaded += Refresh;
        }

        public List<IMatchPlaylistViewModel> MatchPlaylistViewModelList
        {
            get { return m_matchPlaylistViewModelList; }
        }

        public IMatchPlaylistViewModel CurrentMatchPlaylistViewModel
        {
            get { return m_currentMatchPlaylistViewModel; }
        }

        public bool IsCurrentMatchPlaylistViewModel(IMatchPlaylistViewModel currentMatchPlaylistViewModel)
        {
            // Null never counts as current, even while no playlist is shown and the field is null
            // too.
            return currentMatchPlaylistViewModel != null && currentMatchPlaylistViewModel == m_currentMatchPlaylistViewModel;
        }

        /// <summary>
        /// The playlist shown takes the activation of the mode.
        /// </summary>
        public void ShowPlaylist(IMatchPlaylistViewModel matchPlaylistViewModel)
        {
            // The old playlist is deactivated and unflagged before the field moves; passing the
            // playlist already shown deactivates it and then activates it again.
            if (m_currentMatchPlaylistViewModel != null)
            {
                m_currentMatchPlaylistViewModel.Activate(false);
                ((MatchPlaylistViewModel)m_currentMatchPlaylistViewModel).IsCurrent = false;
            }
            m_currentMatchPlaylistViewModel = matchPlaylistViewModel;
            // The new playlist takes the mode's present activation, so one shown while the mode is
            // inactive stays inactive; the casts here and above need the concrete
            // MatchPlaylistViewModel built in Init.
            if (m_currentMatchPlaylistViewModel != null)
            {
                ((MatchPlaylistViewModel)m_currentMatchPlaylistViewModel).IsCurrent = true;
                m_currentMatchPlaylistViewModel.Activate(IsActivated);
            }
            // Raised even when null was passed, so bindings clear the shown playlist.
            RaisePropertyChanged("CurrentMatchPlaylistViewModel");
        }

        public bool CanRefresh
        {
            get { return m_currentMatchPlaylistViewModel != null && m_currentMatchPlaylistViewModel.CanRefresh; }
        }

        public void Refresh()
        {
            if (CanRefresh)
                m_currentMatchPlaylistViewModel.Refresh();
        }

        public override void Activate(bool isActivated)
        {
            base.Activate(isActivated);
            // The other playlists are left as they are; this class only activates the one shown.
            if (m_currentMatchPlaylistViewModel != null)
                m_currentMatchPlaylistViewModel.Activate(isActivated);
        }
    }
}
