/*
 * Callbacks for library changes: creation, modification, move and deletion of documents, passed as
 * presenter item matches, and creation, modification and deletion of collections, which have no
 * move callback.
 */
using Renmevik.Model.Presenter;
using Renmevik.Common;

namespace Renmevik.Library.Synchronization
{
    public interface ICloudLibraryAction
    {
        void DocumentCreated(IPresenterItemMatch matchCreated);
        void DocumentModified(IPresenterItemMatch matchModified);
        void DocumentMoved(IPresenterItemMatch matchMoved);
        void DocumentDeleted(IPresenterItemMatch matchDeleted);
        void CollectionCreated(IPresenterItemCollection collectionCreated);
        void CollectionModified(IPresenterItemCollection collectionModified);
        void CollectionDeleted(IPresenterItemCollection collectionDeleted);
    }
}
