/*
 * Every method wraps a library DocumentFastUpdateHint in a LocalDocumentFastUpdateHint. Scene
 * modifications, segment modifications and segment deletions go through Create, which adds the
 * item's id and the DatabaseId locator. The match-modified and segment-added hints carry only an
 * element kind and an operation.
 */
using Renmevik.Library;
using Renmevik.Model.Presenter;

namespace Renmevik.Model.LocalPresenter
{
    /// <summary>
    /// Makes the local presenter's fast update hints: each names the changed element of the match and
    /// locates a scene or segment by its local database id, as the library's fast commit reads it.
    /// </summary>
    public class LocalDocumentFastUpdateHintFactory : IDocumentFastUpdateHintFactory
    {
        public IDocumentFastUpdateHint CreateSceneModifiedHint(IPresenterItemScene scene)
        {
            // The cast needs a local PIScene; any other IPresenterItemScene throws
            // InvalidCastException.
            return Create(DocumentFastUpdateHint.UpdatedElementKind.Scene, DocumentFastUpdateHint.UpdateOperationKind.Modified, ((PIScene)scene).Scene.Id);
        }

        public IDocumentFastUpdateHint CreateMatchModifiedHint()
        {
            return new LocalDocumentFastUpdateHint(new DocumentFastUpdateHint(DocumentFastUpdateHint.UpdatedElementKind.Document, DocumentFastUpdateHint.UpdateOperationKind.Modified));
        }

        public IDocumentFastUpdateHint CreateSegmentModifiedHint(IPresenterItemSegment segment)
        {
            return Create(DocumentFastUpdateHint.UpdatedElementKind.Segment, DocumentFastUpdateHint.UpdateOperationKind.Modified, ((PISegment)segment).Segment.Id);
        }

        public IDocumentFastUpdateHint CreateSegmentDeletedHint(IPresenterItemSegment segment)
        {
            return Create(DocumentFastUpdateHint.UpdatedElementKind.Segment, DocumentFastUpdateHint.UpdateOperationKind.Deleted, ((PISegment)segment).Segment.Id);
        }

        public IDocumentFastUpdateHint CreateSegmentAddedHint(IPresenterItemSegment segment)
        {
            // Unlike the modified and deleted segment hints, this one is built without an id or a
            // locator.
            return new LocalDocumentFastUpdateHint(new DocumentFastUpdateHint(DocumentFastUpdateHint.UpdatedElementKind.Segment, DocumentFastUpdateHint.UpdateOperationKind.Added));
        }

        private static IDocumentFastUpdateHint Create(DocumentFastUpdateHint.UpdatedElementKind element, DocumentFastUpdateHint.UpdateOperationKind operation, long id)
        {
            // The long id is narrowed with an unchecked cast by default, so an id above
            // int.MaxValue wraps: 2147483648 would become -2147483648.
            return new LocalDocumentFastUpdateHint(new DocumentFastUpdateHint(element, operation, (int)id, DocumentFastUpdateHint.LocatorKindKind.DatabaseId));
        }
    }
}
