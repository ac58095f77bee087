namespace Renmevik.Library
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	//*************************************************************************

	using Base;

	//*************************************************************************

    using Renmevik.Library;
	using Renmevik.LibraryCore.WebServices;

	//*************************************************************************

	/// <summary>
	/// The repository is the interface to accessing the DVAs.
	/// </summary>
	public interface IRepository
	{
		#region Session Handling

		/// <summary>
		/// Initializes the library.
		/// </summary>
		/// <param name="timeout">
		/// How long a particular attempt at accessing the repository will wait.
		/// </param>
		void InitializeAndOpenSession(TimeSpan timeout);

		/// <summary>
		/// Initializes the library.
		/// </summary>
		/// <param name="timeout">
		/// How long a particular attempt at accessing the repository will wait.
		/// </param>
		void InitializeAndOpenSessionExtended(TimeSpan timeout, string databaseDirPath);

		/// <summary>
		/// Closes the session for library
		/// </summary>
		void CloseSession();

		/// <summary>
		/// Base directory under which the media files of stored documents are kept.
		/// </summary>
		string MediaRootDirBasePath { get; }

		#endregion

		#region Queries

		#region Search

		/// <param name="includeLocal"> Whether to include the local documents in the search results or not.
		///	Note that local here means not any local accounts - that means all local documents return (accountId = 0).</param>
        /// <param name="accountId"> Whether or not to limit the search to a specified account; if the parameter is NULL, all accounts are included.</param>
		RGMatchExtended[] SearchDocuments(
			Renmevik.Library.Base.SearchContext searchContext,
			int startIndex, int endIndex, bool includeLocal, int? accountId, int? collId);

        /// <summary>
        /// Covers documents from every account, including local ones (account 0).
        /// </summary>
        List<RGMatchExtended> GetAllDocumentsForAllAccounts();

        /// <summary>
        /// Returns search-result style info for a single document without running a search.
        /// </summary>
        RGMatchExtended GetMatchExtendedInfoFromId(int documentId);

		#endregion
		#endregion

		#region Documents

		/// <summary>
		/// Create a new document.
		/// </summary>
		/// <param name="filePath">
		/// The path or URI to where the document is located.
		/// </param>
		void AddNewDocument(IDocument document, string filePath);

		/// <summary>
		/// Create a new synchronized document.
		/// </summary>
		/// <param name="accountId"> 
		/// The new doc should be added to this account with its ID. It should also be added to the collections.
		/// </param>
		void AddNewSynchronizedDocument(IDocument document, int accountId, List<int> collectionLocalIdList);

		/// Updates the contents of a document.
		void UpdateDocument(IDocument document);


		/// Updates the contents of a document.
		void UpdateSynchronizedDocument(int localDocId, IDocument documentToUpdate);

	    /// <summary>
        /// Fast and limited update that is faster than UpdateDocument().
		/// </summary>
		void FastUpdateDocument(IDocument document, DocumentFastUpdateHint hint);

		/// <summary>
		/// Unlike DeleteDocument, detaching is a separate operation. The alsoMedia flag decides
		/// whether the document's media files go with it.
		/// </summary>
		void DetachDocument(int documentId, bool alsoMedia);

		/// <summary>
		/// When alsoMedia is true, the document's media files are removed as well as its record.
		/// </summary>
		void DeleteDocument(int documentId, bool alsoMedia);

		/// <summary>
		/// Load a document from the database.
		/// </summary>
		IDocument GetDocument(int documentId, bool withLocking);

		/// <summary>
		/// Create a document from a serialized CoreBase token string.
		/// </summary>
		IDocument CreateFreeDocumentFromCoreBaseString(string serializedDocument);

		#endregion

		#region Collections

		/// <summary>
		/// Returns the collection object by its database ID, unlike GetCollection(accountId,
		/// collectionId), which returns CollectionInfo.
		/// </summary>
		ICollection GetCollection(int dbId);
		void UpdateCollection(ICollection coll);

		/// <summary>
		/// Adds a new collection object of the provided type.
		/// </summary>
		/// <param name="accountId"> Id of the account that the new collection belongs to on the client side.
		/// The value 0 is reserved for creating a local collection (only on the local repository).
		/// </param>
		/// <returns> local Id of the new collection object. </returns>
		int AddNewCollection(int accountId, string collectionName);

		/// <summary>
		/// Returns all collections (not documents) that exists in the account in the current session.
		/// </summary>
		/// <returns> A list of CollectionInfo objects. </returns>
		List<CollectionInfo> GetAllCollections(int accountId);

		/// <summary>
		/// Looks up a single collection by both account and collection ID. This is distinct from
		/// GetCollection(int), which returns the collection object rather than its info.
		/// </summary>
		CollectionInfo GetCollection(int accountId, int collectionId);

		/// <remarks>
		/// This method will be slow since it does a query.
		/// Do not call it in any loop. Instead, use GetRemoteCollIdsToLocalMap().
		/// </remarks>
		int? MapRemoteCollIdToLocal(long remoteCollId);

		/// <returns> A map from remote ID to a local ID. 
		/// Only IDs that are found in the db are present in the result.
		/// </returns>
		IDictionary<long, int> GetRemoteCollIdsToLocalMap(ICollection<long> remoteIdList);
		/// <summary>
		/// Reverse of GetRemoteCollIdsToLocalMap: maps local collection IDs to their remote IDs,
		/// for use in place of per-ID lookups inside loops.
		/// </summary>
		IDictionary<int, long> GetLocalCollIdsToRemoteMap(ICollection<int> localIdList);

		/// <summary>
		/// Takes a document that belongs to no account (account 0) and places it in a synchronized
		/// collection.
		/// </summary>
		void MoveLocalDocumentToSynchronizedCollection(int localDocumentId, int targetCollId);

		/// <summary>
		/// Replaces the document's collection memberships with the given set of local collection
		/// IDs.
		/// </summary>
		void ModifyDocumentLinksToCollections(int docId, ICollection<int> collIdList);

		/// <summary>
		/// Gets the remote and local collection Id for each collection that a document belongs to.
		/// </summary>
		/// <remarks>
		/// The returned dictionary will have an entry for each collection which the document belongs to.
		/// <br/>Each entry maps the Id of the collection on the client side to its Id on the remote side.
		/// </remarks>
		Dictionary<int, long> GetCollectionIdMappingForDocument(int localDocumentId);


		/// <summary>
		/// Takes a local collection ID, not the remote one.
		/// </summary>
		void DeleteSynchronizedCollection(int localCollid);

		#endregion

		#region Synchronization

		/// <summary>
		/// A (posibly empty) list of all those accounts with which the current device has been synchronized.
		/// The value 0 is reserved for accounts on the local device and will never be a part of this set.
		/// </summary>
		HashSet<int> GetExistingAccountList();

		#region Update-Update Mode Synchronization
    
		/// <summary>
		/// Compares local items of the account against the given snapshot and reports, for each
		/// item, what has to be synchronized.
		/// </summary>
		List<ItemLocalSynchInfo> EvalLocalFullSynchStatus(int accountId, SynchSnapshot snapshot);

		/// <summary>
		/// Does the same evaluation as EvalLocalFullSynchStatus, but for the links between
		/// collections and documents instead of the items themselves.
		/// </summary>
		CollDocLinkSynchInfoSet EvalLocalCollDocLinksSynchStatus(int accountId, SynchSnapshot snapshot);

		/// <summary>
		/// Records the snapshot as the account's last synchronization point. Later status
		/// evaluations for that account are measured against it.
		/// </summary>
		void MarkSynchronizationTimestamp(int accountId, SynchSnapshot snapshot);

        void UpdateDocumentWithUploadSynchData(IDocument document, DocUploadUpdateSynchData uploadSynchData);
		void UpdateLocalLinksWithSynchData(int accountId, CollDocLinkSynchInfoSet updateSynchData);
		void UpdateCollectionWithUploadSynchData(int collectionId, DateTimeOffset remoteSynchTS, CollUploadUpdateSynchData uploadSynchData);

		/// <summary>
		/// Account 0 is reserved for local items, so synchronized collections are expected to carry
		/// a real account ID. Returns the local ID of the new collection.
		/// </summary>
		int AddNewSynchronizedCollection(int accountId, CollectionFullSynchData collectionData);

		void UpdateSynchronizedCollection(int localCollId, CollectionFullSynchData data);
		#endregion

		#endregion

		#region Tagging Templates

		/// <param name="filePath">
		/// The path or URI to where the document is located.
		/// </param>
		void AddNewTaggingTemplate(ITaggingTemplate taggingTemplate, string filePath);

		void UpdateTaggingTemplate(ITaggingTemplate taggingTemplate);

		/// <summary>
		/// The template is identified by reference rather than by a numeric ID.
		/// </summary>
		void DeleteTaggingTemplate(Renmevik.Library.Base.DCPReference taggingTemplateRef);

		/// <summary>
		/// startIndex and endIndex select a window of the results, in the same way as
		/// SearchDocuments.
		/// </summary>
		Renmevik.Library.Base.TaggingTemplateBasic[] SearchTaggingTemplates(
			Renmevik.Library.Base.SearchContext searchContext,
			int startIndex,
			int endIndex,
			Renmevik.Library.Base.TaggingTemplateKindEnum templateKind);

		/// <summary>
		/// Load a tagging template from the database.
		/// </summary>
		/// <param name="taggingTemplateRef">
		/// Identifies the tagging template to load.
		/// </param>
		ITaggingTemplate GetTaggingTemplate(Renmevik.Library.Base.DCPReference taggingTemplateRef, bool withLocking);

		#endregion
		#region Item Locking

		/// <summary>
		/// Returns false instead of throwing when the document cannot be locked. Every successful
		/// lock should be paired with UnlockDocument, or released later by UnlockAllDocuments.
		/// </summary>
		bool TryLockDocument(int docBdId);
		void UnlockDocument(int docBdId);
		/// <summary>
		/// Releases every lock held through this repository, for example when a session ends.
		/// </summary>
		void UnlockAllDocuments();
		bool IsDocumentLocked(int docBdId);
		#endregion
	}
}
