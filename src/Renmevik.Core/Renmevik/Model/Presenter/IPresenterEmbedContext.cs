/*
 * Declares embedded-playlist state and builds a preview URL from an embed code identifier, a width
 * and a height.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
    public interface IPresenterEmbedContext
    {
        bool HasEmbeddedPlaylists { get; }
        PlaylistList EmbeddedPlaylistList { get; }
        string BuildEmbedPreviewUrl( string embedCodeIdentifier, int width, int height );
    }
}
