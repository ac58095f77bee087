using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// Just a convenience to encapsulate Fast Update process.
    /// </summary>
    public interface IDocumentFastUpdateHintFactory
    {
        /// <summary>
        /// Creates a hint for a modified scene.
        /// </summary>
        /// <param name="scene">The modified IPresenterItemScene instance.</param>
        /// <returns>An IDocumentFastUpdateHint representing the fast update bundle</returns>
        IDocumentFastUpdateHint CreateSceneModifiedHint(IPresenterItemScene scene);

        /// <summary>
        /// Creates a IDocumentFastUpdateHint instance with the informations relevent to Match modification.
        /// </summary>
        /// <returns>An IDocumentFastUpdateHint representing the fast update bundle</returns>
        IDocumentFastUpdateHint CreateMatchModifiedHint();

        /// <summary>
        /// Creates an IDocumentFastUpdateHint instance with the informations relevent to Segment modification.
        /// </summary>
        /// <param name="segment">The modified IPresenterItemSegment instance.</param>
        /// <returns>An IDocumentFastUpdateHint representing the fast update bundle</returns>
        IDocumentFastUpdateHint CreateSegmentModifiedHint(IPresenterItemSegment segment);

        /// <summary>
        /// Creates a fast update hint for a segment that was removed; the segment is passed so the
        /// hint can name it.
        /// </summary>
        IDocumentFastUpdateHint CreateSegmentDeletedHint(IPresenterItemSegment segment);

        /// <summary>
        /// Creates a fast update hint for a segment that was added.
        /// </summary>
        IDocumentFastUpdateHint CreateSegmentAddedHint(IPresenterItemSegment segment);
    }
}
