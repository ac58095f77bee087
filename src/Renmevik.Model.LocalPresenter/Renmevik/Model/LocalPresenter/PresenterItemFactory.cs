/*
 * Makes presenter items over the local library and attaches an extension to one only when asked
 * and when an extension factory is set. CreatePresenterItem picks the item kind from the content
 * reference, testing pool, collection, match, scene and segment in that order. The temporary
 * creators make new library objects through the library session's factory. CreateTempMatch also
 * makes the match's media folder and marks it dirty with TxManager, and CreateSingleSceneDocument
 * builds on it by adding a temporary scene and handing the match to the global cache.
 * CreateTempCollection creates its collection in the library at once. The members for channels or
 * collections from basics, smart playlists, storyboards, loading, saving and cloning matches throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;

namespace Renmevik.Model.LocalPresenter
{
    /// <summary>
    /// The local presenter's item factory: makes the local PIMatch, PIScene, PISegment and
    /// PICollection, over the local library's documents (the web one is 030's PresenterItemFactory).
    /// A scene or segment made for a loaded document is given its library object as item context
    /// (PIMatch.CreateFromLibraryDocument). A temporary match is a new library document, not yet
    /// stored: it is marked dirty as a new match, so the next TxManager commit adds it, and it is
    /// referenced in its first collection (the root collection when it has none). Its media
    /// folder, named after the document's Guid, is made under the library's media base path.
    /// A single-scene document (a capture) is stored at once, under its collection in the global
    /// cache. A temporary collection is a new collection of the library.
    /// The only channel is the local pool; playlists, storyboards, tagging templates and
    /// serialised matches are not local.
    /// </summary>
    public class PresenterItemFactory : ICommonPresenterItemFactory, IPresenterItemFactory
    {
        /// <summary>
        /// Internal, so only this assembly constructs it. The extension factory may be null, and
        /// PresenterData passes null.
        /// </summary>
        internal PresenterItemFactory(IPresenterItemExtensionFactory presenterItemExtensionFactory, IPresenterContext presenterContext)
        {
            _presenterItemExtensionFactory = presenterItemExtensionFactory;
            _presenterContext = presenterContext;
        }

        #region ICommonPresenterItemFactory members

        public IPresenterItem CreatePresenterItem(DCPReference contentReference, bool bCreateExtension)
        {
            return CreatePresenterItem(contentReference, bCreateExtension, null);
        }

        /// <summary>
        /// A null reference gives null. The local pool reference with NoCollection is made a
        /// collection item. For a scene or segment, itemContext is cast with 'as', so a null or
        /// wrong-typed context leaves Scene or Segment null without an error. An unrecognised kind
        /// throws before any item is returned.
        /// </summary>
        public IPresenterItem CreatePresenterItem(DCPReference contentReference, bool bCreateExtension, object itemContext)
        {
            IPresenterItem pi = null;
            if (contentReference != null)
            {
                if (contentReference.IsPool)
                    pi = CreateChannel(bCreateExtension);
                else if (contentReference.IsCollection || contentReference.Equals(new DCPReference(DCPReference.LocalPoolId, DCPReference.NoCollection)))
                    pi = CreateCollection(bCreateExtension);
                else if (contentReference.IsMatch)
                    pi = CreateMatch(bCreateExtension);
                else if (contentReference.IsScene)
                {
                    PIScene scene = new PIScene { PresenterContext = _presenterContext };
                    scene.Scene = itemContext as IScene;
                    pi = WithExtension(scene, bCreateExtension);
                }
                else if (contentReference.IsSegment)
                {
                    PISegment segment = new PISegment { PresenterContext = _presenterContext };
                    segment.Segment = itemContext as ISegment;
                    pi = WithExtension(segment, bCreateExtension);
                }
                else
                    throw new ArgumentException("Unsupported contentReference in PresenterItemFactory.CreatePresenterItem");

                // The reference is set after WithExtension has run, so an extension factory sees
                // the item without its ContentReference.
                pi.ContentReference = contentReference;
            }

            return pi;
        }

        public IPresenterItem CreatePresenterItem(ContentBase contentBase, bool bCreateExtension)
        {
            // Only a MatchBasic is accepted; any other ContentBase, null included, throws
            // ArgumentException.
            if (contentBase is MatchBasic)
            {
                return CreateMatch(contentBase as MatchBasic, bCreateExtension);
            }
            throw new ArgumentException("Cannot CreatePresenterItem for contentBase different than match in the local library.");
        }

        public IPresenterItemChannel CreateChannel(ChannelBasic channelBasic, bool bCreateExtension)
        {
            throw new NotSupportedException();
        }

        public IPresenterItemCollection CreateCollection(CollectionBasic collectionBasic, bool bCreateExtension)
        {
            throw new NotSupportedException();
        }

        public IPresenterItemMatch CreateMatch(MatchBasic matchBasic, bool bCreateExtension)
        {
            return WithExtension(new PIMatch(matchBasic) { PresenterContext = _presenterContext }, bCreateExtension);
        }

        public IPresenterItemMatch CreateMatch(MatchBasic matchBasic, MatchExtended matchExtended, bool bCreateExtension)
        {
            return CreateMatch(matchBasic, bCreateExtension);
        }

        public IPresenterItemScene CreateScene(SceneBasic sceneBasic, long poolId, long collectionId, long matchId, bool bCreateExtension)
        {
            return WithExtension(new PIScene(sceneBasic, poolId, collectionId, matchId) { PresenterContext = _presenterContext }, bCreateExtension);
        }

        public IPresenterItemSegment CreateSegment(SegmentBasic segmentBasic, long poolId, long collectionId, bool bCreateExtension)
        {
            return WithExtension(new PISegment(segmentBasic, poolId, collectionId) { PresenterContext = _presenterContext }, bCreateExtension);
        }

        public IPresenterItemChannel CreateChannel(bool bCreateExtension)
        {
            return WithExtension(new PIChannel { PresenterContext = _presenterContext }, bCreateExtension);
        }

        public IPresenterItemCollection CreateCollection(bool bCreateExtension)
        {
            return WithExtension(new PICollection { PresenterContext = _presenterContext }, bCreateExtension);
        }

        public IPresenterItemMatch CreateMatch(bool bCreateExtension)
        {
            return WithExtension(new PIMatch { PresenterContext = _presenterContext }, bCreateExtension);
        }

        public IPresenterItemScene CreateScene(bool bCreateExtension)
        {
            return WithExtension(new PIScene { PresenterContext = _presenterContext }, bCreateExtension);
        }

        public IPresenterItemSegment CreateSegment(bool bCreateExtension)
        {
            return WithExtension(new PISegment { PresenterContext = _presenterContext }, bCreateExtension);
        }

        #endregion //ICommonPresenterItemFactory members

        #region IPresenterItemFactory members

        public Func<IPresenterItemMatch, string> DefaultNameSetterForPIMatch { get; set; }

        public Func<IPresenterItemMatch, bool> DefaultNameCheckerForPIMatch { get; set; }

        public Func<IPresenterItemScene, string> DefaultNameSetterForPIScene { get; set; }

        public Func<IPresenterItemScene, bool> DefaultNameCheckerForPIScene { get; set; }

        public Func<IPresenterItemSegment, string> DefaultNameSetterForPISegment { get; set; }

        public Func<IPresenterItemSegment, bool> DefaultNameCheckerForPISegment { get; set; }

        public IPresenterItemExtensionFactory PresenterItemExtensionFactory
        {
            get { return _presenterItemExtensionFactory; }
            set { _presenterItemExtensionFactory = value; }
        }

        public IPresenterItemMatch CreateTempMatch(bool bCreateExtension)
        {
            // These overloads default to now and to no collections. With no collections the
            // reference's collection becomes -1, through DefaultIfEmpty below.
            return CreateTempMatch(bCreateExtension, DateTimeOffset.Now, new long[0]);
        }

        public IPresenterItemMatch CreateTempMatch(bool bCreateExtension, DateTimeOffset createdDate)
        {
            return CreateTempMatch(bCreateExtension, createdDate, new long[0]);
        }

        public IPresenterItemMatch CreateTempMatch(bool bCreateExtension, DateTimeOffset createdDate, long collectionId)
        {
            // The single id is wrapped as it is. The -1 that CreateSingleSceneDocument passes by
            // default gives the owner list {-1}, not an empty list.
            return CreateTempMatch(bCreateExtension, createdDate, new[] { collectionId });
        }

        /// <summary>
        /// A new, empty library document in the given collections (local ids), dated createdDate and
        /// named by the default name setter.
        /// </summary>
        public IPresenterItemMatch CreateTempMatch(bool bCreateExtension, DateTimeOffset createdDate, IEnumerable<long> collectionIds)
        {
            IDocument document = _presenterContext.LibrarySession.Factory.CreateDocument();
            // Both dates are stored in UTC: 10:00 at +02:00 becomes 08:00.
            document.Date = createdDate.UtcDateTime;
            document.ModifiedDate = createdDate.UtcDateTime;
            document.MediaRootDir = document.Guid.ToString();
            // The folder name is the document's Guid, so each new document gets its own folder. If
            // creating it fails, the exception leaves before any match is made or marked dirty.
            Directory.CreateDirectory(Path.Combine(_presenterContext.LibrarySession.MediaBasePath, document.MediaRootDir));

            PIMatch match = (PIMatch)CreateMatch(bCreateExtension);
            // The match id stays -1 until the library stores the document, which
            // PresenterDataGlobalCache reads as not yet stored. For example, ids {5,7} give
            // collection 5, and none gives -1.
            match.ContentReference = new DCPReference(-1L, collectionIds.DefaultIfEmpty(-1L).First());
            // The uuid ties the reference to the new library document.
            match.ContentReference.MatchUuid = document.Guid;
            match.InitOwnerCollectionList(collectionIds);
            match.CreateFromLibraryDocument(document, false);
            // The name is set only after the library document is attached to the match.
            match.SetDefaultName();
            // Nothing is written to the library here; marking the match dirty with CreateMatch is
            // what makes the next TxManager commit add it.
            TxManager.Instance.IsDirty(match, DBChange.CreateMatch);
            return match;
        }

        public IPresenterItemScene CreateTempScene(bool bCreateExtension)
        {
            PIScene scene = (PIScene)CreateScene(bCreateExtension);
            // The scene is a new library scene that is not stored here; it is saved with the match
            // it is added to.
            scene.Scene = _presenterContext.LibrarySession.Factory.CreateScene();
            scene.SetDefaultName();
            return scene;
        }

        public IPresenterItemSegment CreateTempSegment(bool bCreateExtension)
        {
            PISegment segment = (PISegment)CreateSegment(bCreateExtension);
            // No default name is set here. CreateSegment(scene, ...) sets one when the given name
            // is null or empty.
            segment.Segment = _presenterContext.LibrarySession.Factory.CreateSegment();
            return segment;
        }

        public IPresenterItemCollection CreateTempCollection(bool bCreateExtension, string collectionName)
        {
            // The collection is created in the library immediately, for the current account. Its
            // id is then used to read back the collection info that the PICollection is built
            // from.
            long collectionId = _presenterContext.LibrarySession.CreateNewSynchronizedCollection(TxManager.Instance.AccountId, collectionName);
            return WithExtension(new PICollection(TxManager.Instance.GetCollectionInfo(collectionId)) { PresenterContext = _presenterContext }, bCreateExtension);
        }

        public ISmartPlaylist CreateSegmentSmartPlaylist(SearchContext searchContext, int totalItemsCount, int contentStartIndex, int itemsPerpage, bool bCreateExtension)
        {
            throw new NotSupportedException();
        }

        public ISmartPlaylist CreateMatchSmartPlaylist(SearchContext searchContext, int totalItemsCount, int contentStartIndex, int itemsPerpage, bool bCreateExtension)
        {
            throw new NotSupportedException();
        }

        public ISmartPlaylist CreateSegmentSmartPlaylist(SearchContext searchContext, int totalItemsCount, SegmentSearchInfo[] firstPageSegmentList, bool bCreateExtension)
        {
            throw new NotSupportedException();
        }

        public ISmartPlaylist CreateMatchSmartPlaylist(SearchContext searchContext, int totalItemsCount, MatchBasic[] firstPageVideoList, bool bCreateExtension)
        {
            throw new NotSupportedException();
        }

        public IStoryboard CreateStoryboard(IPresenterItemMatch container, bool bCreateExtension)
        {
            throw new NotSupportedException();
        }

        public IDirectStoryboard CreateDirectStoryboard(bool bCreateExtension)
        {
            throw new NotSupportedException();
        }

        public IPresenterItemMatch LoadMatch(string serializationFile, bool bCreateExtension)
        {
            throw new NotSupportedException();
        }

        public void SaveMatch(IPresenterItemMatch document, string serializationFile)
        {
            throw new NotSupportedException();
        }

        public IPresenterItemMatch CloneMatch_NoGlobalCache(IPresenterItemMatch presenterItemMatch)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A new library segment of the scene, dated now and added to it (its match is then dirty);
        /// an empty name is replaced by the default name setter's, once the segment is in its scene.
        /// </summary>
        public IPresenterItemSegment CreateSegment(IPresenterItemScene scene, long cueIn, long cueOut, string name)
        {
            // This throws before any segment is made, so a null scene creates nothing.
            Common.Guard.ArgumentNull("scene", scene);
            // The extension is always requested here, whatever the caller's preference, and is
            // made when an extension factory is set.
            PISegment segment = (PISegment)CreateTempSegment(true);
            segment.CueIn = cueIn;
            segment.CueOut = cueOut;
            segment.Name = name;
            scene.AddSegment(segment);
            // Only a null or empty name is replaced; a name of spaces is kept.
            if (string.IsNullOrEmpty(name))
            {
                segment.SetDefaultName();
            }
            return segment;
        }

        public IPresenterItemMatch CreateSingleSceneDocument()
        {
            // -1 stands for no collection, and CreateTempMatch keeps it as the reference's
            // collection.
            return CreateSingleSceneDocument(DateTimeOffset.Now, -1L);
        }

        public IPresenterItemMatch CreateSingleSceneDocument(long collectionId)
        {
            return CreateSingleSceneDocument(DateTimeOffset.Now, collectionId);
        }

        /// <summary>
        /// A new match of one empty scene, stored in the library and held by the global cache.
        /// </summary>
        public IPresenterItemMatch CreateSingleSceneDocument(DateTimeOffset createdDate, long collectionId)
        {
            // The match is still unstored (id -1) when it goes to the global cache. updateDB is
            // false, so the local cache does not call UpdateDB on it here.
            IPresenterItemMatch match = CreateTempMatch(true, createdDate, collectionId);
            match.AddScene(CreateTempScene(true));
            _presenterContext.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(match, false);
            return match;
        }

        #endregion //IPresenterItemFactory members

        /// <summary>
        /// Without a request or without an extension factory, the item is returned with its
        /// Extension untouched.
        /// </summary>
        private T WithExtension<T>(T pi, bool bCreateExtension) where T : IPresenterItem
        {
            if (bCreateExtension && _presenterItemExtensionFactory != null)
            {
                pi.Extension = _presenterItemExtensionFactory.CreateExtension(pi);
            }
            return pi;
        }

        #region Private fields

        /// <summary>
        /// This stays null until the constructor or PresenterItemExtensionFactory sets it; while it
        /// is null, WithExtension attaches nothing.
        /// </summary>
        IPresenterItemExtensionFactory _presenterItemExtensionFactory = null;

        IPresenterContext _presenterContext = null;

        #endregion //Private fields
    }
}
