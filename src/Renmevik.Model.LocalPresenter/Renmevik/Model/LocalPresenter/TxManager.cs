using System;
using System.Collections.Generic;
using Renmevik.Component.ReporterLib;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.LocalPresenter
{
    /// <summary>
    /// Transactions of the local presenter over the local library. An edit of a match marks it
    /// dirty (IsDirty, with the kind of change); Commit writes a dirty match to the library and
    /// Rollback forgets its pending changes, so the next GetMatch reads the stored document again.
    /// A new match is added to the collection its reference names.
    /// </summary>
    public class TxManager
    {
        private static readonly TxManager s_instance = new TxManager();

        private readonly Dictionary<PIMatch, List<DBChange>> m_pendingChanges = new Dictionary<PIMatch, List<DBChange>>();
        private readonly object m_lock = new object();

        private TxManager()
        {
        }

        public static TxManager Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// The local library every transaction goes to; set by the local presenter's owner.
        /// </summary>
        public ILibrarySession LibrarySession { get; set; }

        /// <summary>
        /// The logged-in account (0 when nobody is logged in).
        /// </summary>
        public int AccountId { get; set; }

        /// <summary>
        /// The account's personal channel, where its synchronized matches and collections live;
        /// it carries the account's id (the synchronization jobs pass it as the user id).
        /// </summary>
        public long PersonalChannelId
        {
            get { return AccountId; }
        }

        public IComponentLogger ComponentLogger { get; set; }

        public IMediaManager MediaManager { get; set; }

        public void StartSession()
        {
            LibrarySession.StartSession();
        }

        /// <summary>
        /// Records a pending change of the match; it is written by the next Commit.
        /// </summary>
        public void IsDirty(PIMatch match, DBChange change)
        {
            lock (m_lock)
            {
                List<DBChange> changes;
                if (!m_pendingChanges.TryGetValue(match, out changes))
                {
                    changes = new List<DBChange>();
                    m_pendingChanges.Add(match, changes);
                }
                changes.Add(change);
            }
        }

        /// <summary>
        /// Writes a dirty, loaded match: a match the library does not hold yet (no id) is added,
        /// any other is updated. A match without pending changes is left as it is.
        /// </summary>
        public void Commit(PIMatch match)
        {
            IDocument document = TakeDirtyDocument(match);
            if (document != null)
            {
                if (document.Id > 0)
                {
                    LibrarySession.Commit(document, LibrarySession.SerializationFilePathFromDocument(document));
                }
                else
                {
                    Add(match, document);
                }
            }
        }

        /// <summary>
        /// Like Commit for a match the library already holds, writing only what the hint names.
        /// </summary>
        public void FastCommit(PIMatch match, DocumentFastUpdateHint hint)
        {
            IDocument document = TakeDirtyDocument(match);
            if (document != null)
            {
                LibrarySession.FastCommit(document, hint, LibrarySession.SerializationFilePathFromDocument(document));
            }
        }

        /// <summary>
        /// Forgets the pending changes of the match.
        /// </summary>
        public void Rollback(PIMatch match)
        {
            lock (m_lock)
            {
                m_pendingChanges.Remove(match);
            }
        }

        /// <summary>
        /// Stores a new match in the library; the document gets its ids there.
        /// </summary>
        public void AddMatch(PIMatch match)
        {
            Rollback(match);
            Add(match, match.Match);
        }

        /// <summary>
        /// A new match referenced in a collection is linked to it; any other lands at the root.
        /// </summary>
        private void Add(PIMatch match, IDocument document)
        {
            long collectionId = match.ContentReference.CollectionId;
            if (collectionId > 0)
            {
                LibrarySession.AddSynchronizedMatch(document, AccountId, new List<long> { collectionId });
            }
            else
            {
                LibrarySession.AddMatch(document);
            }
        }

        public void RemoveMatch(PIMatch match)
        {
            Rollback(match);
            LibrarySession.RemoveMatch(match.Id);
        }

        /// <summary>
        /// Reads the stored document of the match (from its external serialization when it has one).
        /// </summary>
        public IDocument GetMatch(PIMatch match)
        {
            return LibrarySession.GetMatch(GetMatchId(match.ContentReference), match.ExternalSerialization);
        }

        public IDocument GetMatch(long matchId)
        {
            return LibrarySession.GetMatch(matchId, null);
        }

        public long GetMatchId(DCPReference contentReference)
        {
            return LibrarySession.GetMatchId(contentReference);
        }

        public CollectionInfo GetCollectionInfo(long collectionId)
        {
            return LibrarySession.GetCollectionInfo(AccountId, collectionId);
        }

        public void RenameCollection(PICollection collection, string name)
        {
            ICollection libraryCollection = LibrarySession.GetCollection(collection.Id);
            libraryCollection.Name = name;
            LibrarySession.UpdateCollection(libraryCollection);
        }

        public void DeleteCollection(PICollection collection)
        {
            LibrarySession.DeleteSynchronizedCollection(collection.Id);
        }

        public Dictionary<long, long> GetCollectionIdMappingForDocument(long localDocumentId)
        {
            return LibrarySession.GetCollectionIdMappingForDocument(localDocumentId);
        }

        public void MoveLocalDocumentToSynchronizedCollection(long matchId, long collectionId)
        {
            LibrarySession.MoveLocalDocumentToSynchronizedCollection(matchId, collectionId);
        }

        public void ModifyDocumentLinksToCollections(long documentId, ICollection<long> collectionIdList)
        {
            LibrarySession.ModifyDocumentLinksToCollections(documentId, collectionIdList);
        }

        /// <summary>
        /// Takes the pending changes of the match away and returns its document when there were
        /// some and the document is loaded.
        /// </summary>
        private IDocument TakeDirtyDocument(PIMatch match)
        {
            lock (m_lock)
            {
                if (!m_pendingChanges.Remove(match))
                {
                    return null;
                }
            }
            return match.IsRetrieved ? match.Match : null;
        }
    }
}
