using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// Holds the playlists an embedded application was started with (none otherwise); they come
    /// complete with the start-up parameters, so loading the playlist context only reports them
    /// through PlaylistContextLoaded.
    /// </summary>
    public class PlaylistManager : IPlaylistManager
    {
        IPresenterContext m_presenterContext;
        PlaylistList m_playlistList;

        public PlaylistManager(IPresenterContext presenterContext, PlaylistList playlistList)
        {
            m_presenterContext = presenterContext;
            m_playlistList = playlistList;
        }

        public bool HasPlaylists
        {
            get { return m_playlistList != null && m_playlistList.Count > 0; }
        }

        public PlaylistList PlaylistList
        {
            get { return m_playlistList; }
        }

        public void LoadPlaylistContext()
        {
            if (PlaylistContextLoaded != null)
                PlaylistContextLoaded();
        }

        public event PlaylistContextLoadedHandler PlaylistContextLoaded;
    }
}
