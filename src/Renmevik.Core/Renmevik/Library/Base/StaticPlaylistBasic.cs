namespace Renmevik.Library.Base
{
    /// <summary>
    /// A static playlist as stored on the server; PIStaticPlaylist is made from it.
    /// </summary>
    public class StaticPlaylistBasic
    {
    }
}
