namespace Renmevik.Library.Base
{
    /// <summary>
    /// Specializes ListWithOwnership for playlist items and marks the list as a parent.
    /// </summary>
    public class StaticPlaylistItemList : ListWithOwnership<StaticPlaylistItem>, IParentHood
    {
    }
}
