/*
 * Contract where LoadPlaylistContext starts loading and PlaylistContextLoaded signals that
 * playlists are available.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
    public interface IPlaylistManager
    {
        bool HasPlaylists { get; }
        PlaylistList PlaylistList { get; }
        void LoadPlaylistContext();

        event PlaylistContextLoadedHandler PlaylistContextLoaded;
    }
}
