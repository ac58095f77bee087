namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// A hint handed to IPresenterItemPersist.UpdateDB telling what changed, so a persister can
    /// update only that part of the stored document. Each presenter model brings its own kind
    /// (IDocumentFastUpdateHintFactory creates them) and reads only its own.
    /// </summary>
    public interface IDocumentFastUpdateHint
    {
    }
}
