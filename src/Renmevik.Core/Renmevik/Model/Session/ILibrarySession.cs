using System;
using System.Collections.Generic;
using Renmevik.Library;
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
    /// <summary>
    /// Local library contract. Synchronized operations take account ids and opaque snapshot objects
    /// that must come from the matching synchronization calls.
    /// </summary>
    public interface ILibrarySession
    {
        /// <summary>
        /// Base folder for document files.
        /// </summary>
        string
            DocumentBasePath
        { get; set; }

        /// <summary>
        /// Base folder for media files.
        /// </summary>
        string
            MediaBasePath
        { get; set; }

        /// <summary>
        /// Base folder for cached media files.
        /// </summary>
        string
            CachedMediaBasePath
        { get; set; }

        /// <summary>
        /// Base folder for data capture templates.
        /// </summary>
        string
            DataCaptureTemplateBasePath
        { get; set; }

        IDocumentElementFactory Factory { get; }

        /// <summary>
        /// Returns the serialization file path for the given document.
        /// </summary>
        string SerializationFilePathFromDocument(IDocument document);

        // Add a match for current user
        void AddMatch(
            IDocument document
            );

        /// <summary>
        /// Links the match to the account and to the given collection ids.
        /// </summary>
        void AddSynchronizedMatch(IDocument document, Int32 accountId, List<Int64> collectionIds);

        /// <summary>
        /// The collection data is an opaque object, and the new local id is returned as Int32.
        /// </summary>
        Int32 AddNewSynchronizedCollection(Int32 accountId, Object collectionFullSynchData);

        /// <summary>
        /// Saves the full document to the given serialization file.
        /// </summary>
        void Commit(
            IDocument document,
            string serializationFile
            );

        /// <summary>
        /// Upon choosing to update the whole (non-fast) the synchrnosity of the document
        /// must be updated
        /// </summary>
        /// <param name="document">Document on which to update the HasNovesBeenSynchronized flag and NextLocalSynchToEvalId</param>
        /// <param name="uploadSynchData">Object used to perform update, must be the same internal representation than the original one returned from EvalLocalFullSynchStatus</param>
        void UpdateDocumentWithSynchData(
            IDocument document,
            Object uploadSynchData
            );

        /// <summary>
        /// Update a document that has been downloaded (or updated) and should be placed in local DB as linked to an synchornized one.
        /// </summary>
        void UpdateSynchronizedDocument(
            Int32 documentId,
            IDocument documentToUpdate
            );

        /// <summary>
        /// Upon choosing to update the whole (non-fast) the synchrnosity of the collection
        /// must be updated
        /// </summary>
        /// <param name="collection">COllection on which to update the HasNovesBeenSynchronized flag and NextLocalSynchToEvalId</param>
        /// <param name="uploadSynchData">Object used to perform update, must be the same internal representation than the original one returned from EvalLocalFullSynchStatus</param>
        void UpdateCollectionWithSynchData(
            Int32 collectionId,
            DateTimeOffset remoteSyncTC,
            Object uploadSynchData
            );

        /// <summary>
        /// Saves using a hint about what changed, in contrast to the full Commit.
        /// </summary>
        void FastCommit(
            IDocument document,
            DocumentFastUpdateHint hint,
            string serializationFile
            );

        /// <summary>
        /// Loads a match by id from the given serialization file.
        /// </summary>
        IDocument GetMatch(
            long matchId,
            string serializationFile
            );

        /// <summary>
        /// Returns the local match id for a content reference.
        /// </summary>
        long GetMatchId(DCPReference contentReference);

        /// <summary>
        /// Removing a match is listed among the operations that throw while the document is locked.
        /// </summary>
        void RemoveMatch(
            long matchId
            );

        /// <summary>
        /// Writes the document to the given file.
        /// </summary>
        void SaveDocumentToFile(
            IDocument document,
            string serializationFile);

        /// <summary>
        /// Returns a clone of the given document.
        /// </summary>
        IDocument
            CloneDocument(IDocument theCloned);
        /// <summary>
        /// Takes an index range. includeLocal and the nullable account and collection ids narrow
        /// the search.
        /// </summary>
        MatchBasic[] SearchMatches(
            SearchContext searchContext,
            long startIndex,
            long endIndex,
            bool includeLocal,
            int? accountId,
            int? collectionId);

        /// <summary>
        /// Used by synchronize client accessor, the list of all local ones should be sent to the client.
        /// </summary>
        IEnumerable<MatchBasic> GetAllDocumentsForAllAccounts();

        /// <summary>
        /// Adds a tagging template to the library.
        /// </summary>
        void AddTaggingTemplate(
            ITaggingTemplate template
            );

        /// <summary>
        /// Saves the template to the given serialization file.
        /// </summary>
        void Commit(
            ITaggingTemplate template,
            string serializationFile
            );

        /// <summary>
        /// Loads a template by reference from the given file.
        /// </summary>
        ITaggingTemplate GetTaggingTemplate(
            DCPReference templateRef,
            string serializationFile
            );

        /// <summary>
        /// Returns the local id for a template reference.
        /// </summary>
        long GetTaggingTemplateId(
            DCPReference templateRef
            );

        /// <summary>
        /// Removes the template identified by the reference.
        /// </summary>
        void RemoveTaggingTemplate(
            DCPReference templateRef
            );

        /// <summary>
        /// Uses int indexes, unlike match searches, which use long indexes.
        /// </summary>
        TaggingTemplateBasic[] SearchTaggingTemplates(
            SearchContext searchContext,
            int startIndex,
            int endIndex,
            TaggingTemplateKindEnum taggingTemplateKind);

        /// <summary>
        /// StartSession and StopSession bracket the use of the session.
        /// </summary>
        void StartSession();
        void StopSession();

        /// <summary>
        /// Registers the factory used for drawing documents.
        /// </summary>
        void InitializeFactoryForDrawingDocument(IDrawingDocumentFactory drawingDocumentFactory);
        /// <summary>
        /// Registers the factory used for device track extensions.
        /// </summary>
        void InitializeFactoryForDeviceTrackExtension(IDeviceTrackExtensionFactory deviceTrackExtensionFactory);
        /// <summary>
        /// Registers the factory used for tagging elements.
        /// </summary>
        void InitializeFactoryForTaggingElements(ITaggingFactory taggingFactory);
        /// <summary>
        /// Registers the logger used by the library.
        /// </summary>
        void InitializeLogger(IExternalLogger externalLogger);

        /// <summary>
        /// Hack to allow Freetsyle Editor to load untagged doc even
        /// if DocumentBasePath is set which Presenter need to load
        /// video tagging.
        /// </summary>
        IDocument CreateFreeDocumentFromCoreBaseString(string serializedDocument);

        /// <summary>
        /// The library is responsible for evaluating the full synchornization status
        /// between local and remote items. The caller should pass an object received from
        /// the remote server which should be the matching set document synchConent,
        /// before the call to EvalLocalFullSynchStatus at least one call to  MarkSynchronizationTimestampToNow 
        /// should have been done.
        /// What will be passed back is a set os strucutures sorting changed items and updating the "current" structure in the local DB
        /// </summary>
        /// <param name="accountId">The AccountID used to retieve the status</param>
        /// <param name="snapshot">The list of all (must be complete) document status on remote server</param>
        /// <returns>The list sorting locals items. The objects should be deallocated after the update remote status call.</returns>
        List<ItemLocalSynchInfo> EvalLocalFullSynchStatus(Int32 accountId, Object snapshot);

        /// <summary>
        /// Mark the whole document table as not synchornized.
        /// </summary>
        void MarkSynchronizationTimestamp(Int32 accountId, Object snapshot);

        /// <summary>
        /// Set the snapshot timestamp for the associated account, the 
        /// one that will next be sent by MarkSynchronization
        /// </summary>
        DateTimeOffset DocumentSnapshotTimestamp { get; set; }

        /// <summary>
        /// Same as above, but for the collection
        /// </summary>
        DateTimeOffset CollectionSnapshotTimestamp { get; set; }

        /// <summary>
        /// Try to lock a document in order to have exclusive access to it.
        /// Returns true if document is locked successfully, false otherwise and document
        /// will stay locked until UnlockDocument is called.
        /// While locked, an attempt to remove, to set options of keywords or to SetNextLocalSynchId  will raise an exception.
        /// (no lock upon retrieve of EvalLocalFullSynchStatus)
        /// (this can be qalled multiple times without being checked for throw (will not raise an exception to avoid postponing)
        ///  Two locks with the same lock id will not be counted).
        /// </summary>
        /// <param name="matchId">Document ID to lock</param>
        bool TryLockDocument(long matchId);

        /// <summary>
        /// UnLock a document, see TryLockDocument
        /// </summary>
        /// <param name="matchId">Document ID to unlock</param>
        void UnlockDocument(long matchId);

        /// <summary>
        /// Releases every lock taken through TryLockDocument.
        /// </summary>
        void UnlockAllDocuments();

        /// <summary>
        /// Retrieve the collections currently existing on the local DB. This usually list all synchornized collections
        /// associated with a specific account/user.
        /// Returns a sorted list on ID (ACS)
        /// </summary>
        List<CollectionInfo> GetAllCollection(Int32 accountId);

        /// <summary>
        /// Retrieve the local id (collection that have been synchronized) of a list of remote ids. This call is intended
        /// to get the sharedUrl only.
        /// </summary>
        /// <returns>The local-remote pairs (the one accessible on this workstation)</returns>
        IDictionary<Int64, Int32> GetRemoteCollIdsToLocalMap(ICollection<Int64> remoteIdList);

        /// <summary>
        /// Get the remote IDs for input local IDs.
        /// </summary>
        /// <param name="localIdList">The local Id list should contain collection that have been synchronized, else no match will be found</param>
        IDictionary<Int32, Int64> GetLocalCollIdsToRemoteMap(ICollection<Int32> localIdList);

        /// <summary>
        /// Looks up the collection info for one account and collection id.
        /// </summary>
        CollectionInfo GetCollectionInfo(Int32 accountId, Int64 collectionId);

        /// <summary>
        /// This method loads a full instance of the collection from the local DB. Note that this call may not necessary
        /// retrieve a synchornized collection (ID are the local one). 
        /// The serialization file is NOT unloaded (not synchronized).
        /// </summary>
        Renmevik.Library.ICollection GetCollection(Int64 collectionId);

        /// <summary>
        /// This method is updating remote version with the content of the local one (place holder ick)
        /// </summary>
        void UpdateCollection(Renmevik.Library.ICollection coll);
        /// <summary>
        /// Moves a local document into a synchronized collection.
        /// </summary>
        void MoveLocalDocumentToSynchronizedCollection(Int64 matchId, Int64 collectionId);

        /// <summary>
        /// Query the local database to get the mapping that will be required before sending full collection.
        /// This call will miss collection that associated document cannot be found (but these might be inconsistencies by itself).
        /// 
        /// The map is empty is no-association exist.
        /// </summary>
        /// <returns>A dictionary matching remote document IDs to local collection IDs</returns>
        Dictionary<Int64, Int64> GetCollectionIdMappingForDocument(Int64 localDocumentId);

        /// <summary>
        /// This is updating (synchronized) document links in the local database. The only links that can be manipulated here are
        /// the one that don't exist (once a collection has been synchronized it is not possible to synchornize the document in
        /// this collection later in order to keep user experience on local collection (otherwise a full collection redownload is needed).
        /// 
        /// If a link to a local collection exist, the document is also removed from this collection.
        /// </summary>
        /// <param name="documentId">The local (non synchronized) document ID</param>
        /// <param name="collectionIdList">The list of synchronized collecitons that this document should be stored into.</param>
        void ModifyDocumentLinksToCollections(Int64 documentId, ICollection<Int64> collectionIdList);

        /// <summary>
        /// Create a new synchornized collection on local DB.
        /// </summary>
        /// <param name="accountId">The associated AccountId</param>
        /// <param name="collectionName">Collection name, must be non-empty</param>
        /// <returns>The local ID.</returns>
        Int64 CreateNewSynchronizedCollection(Int32 accountId, string collectionName);

        /// <summary>
        /// For ChannelBrowser tasks, client should just specify the documentId and allow the local DB to be queried.
        /// This ID can also be used to retrieve the right collection infoormation.
        /// 
        /// The returned object is not sufficient for Channel Prettification (need a complete configuration tag)
        /// but it includes a predicted state New/Updated/NoChange (just based on local TC).
        /// </summary>
        MatchBasic GetMatchExtendedInfoFromId(Int64 documentId);

        /// <summary>
        /// Evaluate the status of the local database for the document - local collection links.
        /// The snapshot parameter matches the format used for the EvalLocalFullSynchStatus
        /// (CollDocLinkSynchInfoSet)
        /// </summary>
        /// <param name="accountId">The account ID that is sync.d</param>
        /// <param name="snapshot">The snapshot of doc-collection status on remote server. This parameter MUST corresponds
        /// with the DocumentSnapshotTimestamp / CollectionSnapshotTimestamp (the one in use). </param>
        CollDocLinkSynchInfoSet EvalLocalCollDocLinksSynchStatus(Int32 accountId, Object snapshot);

        /// <summary>
        /// Update the local links tables with the info given back by the server.
        /// </summary>
        /// <param name="updateSynchData">Parameter given back by the SynchronizationClient, the format corresponds to the one given back by EvalLocalCollDocLinksSynchStatus</param>
        void UpdateLocalLinksWithSynchData(Int32 accountId, CollDocLinkSynchInfoSet updateSynchData);

        /// <summary>
        /// A synchronized collection that has been explicitely deleted on client side should be removed from local DB.
        /// 
        /// WARNING: Calling this method with a local collection will delete linked documents (not synchronized)
        /// </summary>
        void DeleteSynchronizedCollection(Int64 collectionId);

        /// <summary>
        /// This method will update every piece of a collection at once (IN local settings or user information). This is designed
        /// to be used only when complete collection has been downloaded and propeties should be updated.
        /// </summary>
        /// <param name="collectionId">Collection ID of the collection that has been previously downloaded (for example)</param>
        /// <param name="data">The complete collection data (CollectionData) prepared by the CollectionClient</param>
        void UpdateSynchronizedCollection(Int64 collectionId, Object data);
    }
}
