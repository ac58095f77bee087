namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// A storyboard that belongs to no match: it is built on the fly (IPresenterItemFactory.CreateDirectStoryboard)
    /// and played as a document of its own.
    /// </summary>
    public interface IDirectStoryboard : IStoryboardBase
    {
    }
}
