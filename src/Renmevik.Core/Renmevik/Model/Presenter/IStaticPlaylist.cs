namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// A playlist of items chosen one by one (PIStaticPlaylist), as opposed to the results of a
    /// search.
    /// </summary>
    public interface IStaticPlaylist : ISmartPlaylist
    {
    }
}
