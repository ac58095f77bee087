using System;
using Renmevik.Library.Base;
using Renmevik.Library.Web;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// Shared cache of presenter items; adding, removing, moving and updating items raise the
    /// events below so listeners can stay in sync.
    /// </summary>
    public interface IPresenterDataGlobalCache
    {
        /// <summary>
        /// event on add presenterItem to cache
        /// </summary>
        event PresenterItemAddedHandler PresenterItemAdded;
        
        /// <summary>
        /// event on remove presenterItem from cache
        /// </summary>
        event PresenterItemRemovedHandler PresenterItemRemoved;
        
        /// <summary>
        /// Raised when a cached item is updated.
        /// </summary>
        event PresenterItemUpdatedHandler PresenterItemUpdated;
        /// <summary>
        /// Raised when a cached item changes position.
        /// </summary>
        event PresenterItemMovedHandler PresenterItemMoved;
        /// <summary>
        /// Raised when properties of a cached item change.
        /// </summary>
        event PresenterItemPropertiesUpdatedHandler PresenterItemPropertiesUpdated;

        /// <summary>
        /// These events are specific to matches, which can belong to several collections.
        /// </summary>
        event PresenterItemMatchAddedHandler PresenterItemMatchAdded;
        /// <summary>
        /// Raised when a match is removed from the cache.
        /// </summary>
        event PresenterItemMatchRemovedHandler PresenterItemMatchRemoved;
        /// <summary>
        /// Raised when a match is moved to another collection.
        /// </summary>
        event PresenterItemMatchMovedToHandler PresenterItemMatchMovedTo;

        /// <summary>
        /// Find PresenterItem from cache
        /// </summary>
        /// <param name="contentReference">reference from PresenterItem</param>
        /// <returns>PresenterItem</returns>
        IPresenterItem FindPresenterItem( DCPReference contentReference );
        
        /// <summary>
        /// Find PresenterItem from cache or create one if not exits
        /// </summary>
        /// <param name="contentReference">reference from PresenterItem</param>
        /// <returns>PresenterItem or ArgumentNullException</returns>
        IPresenterItem FindOrCreatePresenterItem( DCPReference contentReference );

        /// <summary>
        /// Find PresenterItem or Create PresenterItem and bind it with itemContext
        /// </summary>
        /// <param name="contentReference">reference from PresenterItem</param>
        /// <param name="itemContext">the context to bind from the presenterItem</param>
        /// <returns>PresenterItem or ArgumentNullException</returns>
        IPresenterItem FindOrCreatePresenterItem( DCPReference contentReference, object itemContext );

        /// <summary>Add a presenter item to cache. The difference with method
        /// FindOrCreatePresenterItem is that this method is needed in the case
        /// where we want to create parent even if they don't exist. This is
        /// needed when adding files from a name.
        /// </summary>
        void AddPresenterItemAndCreateParentsIfRequired( IPresenterItem presenterItem );

        /// <summary>Add item into presenter item cache manager</summary>
        /// <param name="presenterItem">PresenterItem</param>
        /// <param name="updateDB">
        ///     Update database if true else just update in cache
        ///     Use false only when sync with DB
        ///     Use true in other cases
        /// </param>
        void AddPresenterItem( IPresenterItem presenterItem, bool updateDB );
        /// <summary>Remove presenteritem in PresenterItem</summary>
        /// <param name="presenterItem">PresenterItem</param>
        /// <param name="updateDB">
        ///     Update database if true else just update in cache
        ///     Use false only when sync with DB
        ///     Use true in other cases
        /// </param>
        void RemovePresenterItem( IPresenterItem presenterItem, bool updateDB );
        /// <summary>Remove presenteritem in PresenterItem</summary>
        /// <param name="presenterItem">PresenterItem</param>
        /// <returns>True if success no exception found</returns>
        bool RemovePresenterItem( IPresenterItem presenterItem );
        /// <summary>Remove all PresenterItemMatch in list</summary>
        /// <param name="presenterItemMatchList">The PresenterItemMatch list to remove</param>
        void RemovePresenterItemMatchList(
            System.Collections.Generic.IEnumerable<IPresenterItemMatch> presenterItemMatchList
        );

        /// <summary>Add owner collection to all the items in the list. This method assumes
        /// that the PresenterItemMatch in the collection are already in cache, which is
        /// the target usage of this method. If an item does not exist, no error is returned
        /// but finally the item will not have received the new owner.
        /// </summary>
        /// <param name="presenterItemMatchList"></param>
        /// <param name="collectionReference"></param>
        void AddPresenterItemMatchListOwnerCollection(
            System.Collections.Generic.IEnumerable<IPresenterItemMatch> presenterItemMatchList,
            DCPReference collectionReference
        );

        /// <summary>Invalidate all the data in the cache and propagate to all presenter item</summary>
        /// <param name="invalidateFlags">The flags to invalidate</param>
        void InvalidateData( PresenterItemInvalidateEnum invalidateFlags );

        /// <summary>Visit the tree of presenter items cached</summary>
        /// <param name="visitor">Visitor to apply to tree</param>
        void VisitTree( IPresenterItemVisitor visitor );
    }
}
