/*
 * Adapts the session interface to one repository that the constructor creates and opens with a
 * five-second timeout. Document, collection, tagging-template, lock and synchronization calls are
 * forwarded to that repository, after null or positive-id guards, after narrowing long ids to the
 * int ids it takes, and after casting object-typed synchronization payloads to their concrete
 * types. Besides the repository, the only state is a set of base paths and two snapshot
 * timestamps, which callers may overwrite through properties. StartSession reopens the repository
 * only while the document path still equals the repository's media root, and StopSession closes
 * it.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Library.Data;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;

namespace Renmevik.Model.LocalSession
{
    /// <summary>
    /// This implementation of the LibrarySession interface is for Local session
    /// based on a searchable local library.
    /// </summary>
    public class LibraryCoreHeimdallSession : ILibrarySession
    {
        /// <summary>
        /// Owned by this session for its whole lifetime: opened in the constructor, closed by
        /// StopSession and reopened by StartSession, so every forwarding member depends on it being
        /// open.
        /// </summary>
        private IRepository m_repository = null;
        /// <summary>
        /// The path fields are filled once by the constructor; the public setters can replace any
        /// of them later without touching the repository.
        /// </summary>
        private string m_mediaBasePath = null;
        private string m_cachedMediaBasePath = null;
        private string m_documentBasePath = null;
        private string m_dataCaptureTemplateBasePath = null;

        /// <summary>
        /// Only the snapshot timestamp properties read or write these; they stay at
        /// DateTimeOffset.MinValue until a caller assigns a value.
        /// </summary>
        private DateTimeOffset m_documentSnaphotTimestamp = DateTimeOffset.MinValue;
        private DateTimeOffset m_collectionSnaphotTimestamp = DateTimeOffset.MinValue;

        public LibraryCoreHeimdallSession()
        {
            m_repository = new Repository();

            // The session must be open before MediaRootDirBasePath is read on the next statement,
            // so this call has to come first.
            m_repository.InitializeAndOpenSession(TimeSpan.FromSeconds(5.0));

            // NOTE: Call this late so that the MediaRootPath has been initialized.
            m_documentBasePath = m_repository.MediaRootDirBasePath;

            // Media and cached media paths are computed separately but resolve to the same folder;
            // once either setter is used they can differ.
            m_mediaBasePath = ComputeMediaRootDir();

            m_cachedMediaBasePath = ComputeCachedMediaDir();

            m_dataCaptureTemplateBasePath = ComputeDataCaptureTemplateDir();
        }

        #region ILibrarySession Implementation

        /// <summary>
        /// StartSession compares this value with the repository's media root, so assigning a
        /// different path here stops StartSession from reopening the repository.
        /// </summary>
        public string DocumentBasePath
        {
            get
            {
                return m_documentBasePath;
            }
            set
            {
                m_documentBasePath = value;
            }
        }

        public string MediaBasePath
        {
            get 
            {
                return m_mediaBasePath; 
            }
            set
            {
                m_mediaBasePath = value;
            }
        }

        public string CachedMediaBasePath
        {
            get 
            { 
                return m_cachedMediaBasePath; 
            }
            set
            {
                m_cachedMediaBasePath = value;
            }
        }

        public string DataCaptureTemplateBasePath
        {
            get
            {
                return m_dataCaptureTemplateBasePath;
            }
            set
            {
                m_dataCaptureTemplateBasePath = value;
            }
        } 

        /// <summary>
        /// Returns the shared Renmevik.Library.Factory.Document, the same factory that the
        /// Initialize methods below configure and that CloneDocument uses to create the empty copy.
        /// </summary>
        public IDocumentElementFactory Factory
        {
            get { return Renmevik.Library.Factory.Document; }
        }

        /// <summary>
        /// Return the path where to serialize/deserialize the given document.
        /// </summary>
        public string SerializationFilePathFromDocument(IDocument document)
        {
            // Not used anymore by LibraryCore (single file document).
            return null;
        }

        /// <summary>
        /// Add a document to the session.
        /// </summary>
        public void AddMatch(IDocument document)
        {
            if (document != null)
            {
                // No serialization file is passed, since documents are stored through the
                // repository rather than at a per-document path.
                m_repository.AddNewDocument(document, null);
            }
        }

        /// <summary>
        /// Add a synchronized document to the session.
        /// </summary>
        public void AddSynchronizedMatch(IDocument document, int accountId, System.Collections.Generic.List<long> collectionIds)
        {
            // A null document skips the whole body, including the id conversion; a non-null
            // document with a null collectionIds throws in the foreach.
            if (document != null)
            {
                List<int> theIds = new List<int>();
                // The repository takes int collection ids, so each long is narrowed with an
                // explicit cast; for example [12, 7] as longs becomes [12, 7] as ints, and an
                // empty list yields an empty list.
                foreach (long collId in collectionIds)
                {
                    theIds.Add((int)collId);
                }

                m_repository.AddNewSynchronizedDocument(document, accountId, theIds);
            }
        }

        /// <summary>
        /// Try to add a new synchronized collection to the local session.
        /// Return actual local ID or -1 if failure.
        /// </summary>
        public int AddNewSynchronizedCollection(int accountId, object collectionFullSynchData)
        {
            // The 'as' cast turns a payload of any other type, or null, into null, so a mismatched
            // payload returns -1 instead of throwing.
            CollectionFullSynchData coll = collectionFullSynchData as CollectionFullSynchData;
            if (coll != null)
            {
                return m_repository.AddNewSynchronizedCollection(accountId, coll);
            }

            return -1;
        }

        /// <summary>
        /// Commit modifications.
        /// InSynchronizedMode : called after a local document modification.
        /// </summary>
        public void Commit(IDocument document, string serializationFile)
        {
            // A document whose Id is zero or negative has no stored counterpart to update, so it
            // is skipped silently; the serializationFile argument is ignored.
            if (document != null && document.Id > 0)
            {
                m_repository.UpdateDocument(document);
            }
        }

        /// <summary>
        /// In Synchronized mode : push last upload timestamp for document.
        /// </summary>
        public void UpdateDocumentWithSynchData(IDocument document, object uploadSynchData)
        {
            // The hard cast runs before the document check, so a payload of the wrong type throws
            // InvalidCastException even when the document is null; a null payload casts to null
            // and is passed on.
            Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData docUploadUdateSynchData = 
                (Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData) uploadSynchData;

            if (document != null && document.Id > 0)
            {
                m_repository.UpdateDocumentWithUploadSynchData(document, docUploadUdateSynchData);
            }            
        }

        public void UpdateSynchronizedDocument(int documentId, IDocument documentToUpdate)
        {
            // Both a null document and a non-positive id skip the call without reporting anything
            // to the caller.
            if (documentToUpdate != null && documentId > 0)
            {
                m_repository.UpdateSynchronizedDocument(documentId, documentToUpdate);
            }
        }

        public void UpdateCollectionWithSynchData(int collectionId, DateTimeOffset remoteSyncTC, object uploadSynchData)
        {
            // As with the document variant, the cast happens before the id check, so a wrong
            // payload type throws even for a collection id of zero.
            Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData collUploadSynchData =
                (Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData) uploadSynchData;

            if (collectionId > 0)
            {
                m_repository.UpdateCollectionWithUploadSynchData(collectionId, remoteSyncTC, collUploadSynchData);
            }
        }


        /// <summary>
        /// Commit modifications using Fast Update. Some sections of the document
        /// are updated only if corresponding "update hint" is set.
        /// </summary>
        public void FastCommit(IDocument document, DocumentFastUpdateHint hint, string serializationFile)
        {
            // Same Id guard as Commit; the hint is handed through unchanged to decide which
            // sections are rewritten.
            if (document != null && document.Id > 0)
            {
                m_repository.FastUpdateDocument(document, hint);
            }
        }

        /// <summary>
        /// Get a document for a given matchId
        /// </summary>
        public IDocument GetMatch(long matchId, string serializationFile)
        {
            // Ids of zero or below return null without touching the repository; positive ids are
            // narrowed to int before lookup.
            if (matchId > 0)
            {
                return m_repository.GetDocument((int)matchId, false);
            }

            return null;
        }

        /// <summary>
        /// Get the match id associated to a given content reference.
        /// </summary>
        public long GetMatchId(DCPReference contentReference)
        {
            // A null reference throws NullReferenceException here, since the property is read
            // without a guard.
            return contentReference.MatchId;
        }

        /// <summary>
        /// Remove asociated document from local session.
        /// </summary>
        public void RemoveMatch(long matchId)
        {
            // Only zero is filtered out; negative ids are still narrowed and passed to the
            // repository.
            if (matchId != 0)
            {
                m_repository.DeleteDocument((int)matchId, false);
            }
        }

        public IDocument CloneDocument(IDocument theCloned)
        {
            IDocument clone = null;

            // Cloning is a full XML round trip: the source is written to an in-memory stream,
            // rewound, and read into a fresh factory document. Only what WriteXml emits survives
            // into the clone. Both casts throw InvalidCastException if either document is not a
            // Renmevik.Library.Data.Document.
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
            {
                Renmevik.Library.Data.Document clonedDocument = (Renmevik.Library.Data.Document)theCloned;
                // Disposing the writer flushes its buffered output into the stream;
                // XmlWriter.Create leaves the underlying stream open by default, so memStream is
                // still usable afterwards.
                using (XmlWriter writer = XmlWriter.Create(memStream))
                {
                    clonedDocument.WriteXml(writer);
                }

                // Rewinding is required because writing left the position at the end, where the
                // reader would find no data.
                memStream.Seek(0, SeekOrigin.Begin);

                // The clone starts as a blank factory document, and ReadXml fills it from the
                // bytes written above.
                clone = Renmevik.Library.Factory.Document.CreateDocument();
                clonedDocument = (Renmevik.Library.Data.Document)clone;
                using (XmlReader reader = XmlReader.Create(memStream))
                {
                    clonedDocument.ReadXml(reader);
                }
            }

            return clone;
        }

        /// <summary>
        /// Save a document to a given file path.
        /// </summary>
        public void SaveDocumentToFile(IDocument document, string serializationFile)
        {
            // Only the concrete library document type can save itself; any other IDocument
            // implementation, or null, is silently ignored.
            Renmevik.Library.Data.Document doc = document as Renmevik.Library.Data.Document;
            if (doc != null)
            {
                doc.SaveToFile(serializationFile);
            }
        }

        /// <summary>
        /// Search for matches.
        /// </summary>
        public MatchBasic[] SearchMatches(SearchContext searchContext, long startIndex, long endIndex, bool includeLocal,
                                            int? accountId, int? collectionId)
        {
             // Start and end indexes are narrowed to int; the account and collection filters stay
             // nullable and are passed through unchanged.
             MatchBasic[] matchesFound = m_repository.SearchDocuments(searchContext, (int)startIndex, (int)endIndex, includeLocal,
                                            accountId, collectionId);

            return matchesFound;
        }

        /// <summary>
        /// Retrive an enumeration of all documents known by the user on all accounts 
        /// subscribed to (regardless of sync status)
        /// </summary>
        public IEnumerable<MatchBasic> GetAllDocumentsForAllAccounts()
        {
            // Null from the repository is returned to the caller as null rather than an empty
            // sequence, so callers must check for it.
            List<RGMatchExtended> loadedDocsList = m_repository.GetAllDocumentsForAllAccounts();
            // Cast is deferred, so each element is converted to MatchBasic only as the caller
            // enumerates, and a failing conversion throws at that point, not here.
            if (loadedDocsList != null)
                return loadedDocsList.Cast<MatchBasic>();

            return null;
        }

        #endregion  

        #region ILibrarySession Implementation (Tagging Template).

        /// <summary>
        /// Add a tagging template to the session.
        /// </summary>
        public void AddTaggingTemplate(ITaggingTemplate taggingTemplate)
        {
            if (taggingTemplate != null)
            {
                // As with AddMatch, the tagging template is added without a serialization file.
                m_repository.AddNewTaggingTemplate(taggingTemplate, null);
            }
        }

        /// <summary>
        /// Commit modifications.
        /// </summary>
        public void Commit(ITaggingTemplate template, string serializationFile)
        {
            // Templates with a non-positive Id are skipped; the serializationFile argument is
            // unused.
            if (template != null && template.Id > 0)
            {
                m_repository.UpdateTaggingTemplate(template);
            }
        }

        /// <summary>
        /// Get a tagging Template for a given templateRef.
        /// </summary>
        public ITaggingTemplate GetTaggingTemplate(DCPReference templateRef, string serializationFile)
        {
            // A null reference returns null without a repository call.
            if (templateRef != null)
            {
                return m_repository.GetTaggingTemplate(templateRef, false);
            }

            return null;
        }

        /// <summary>
        /// Get the tagging template id associated to a given content reference.
        /// </summary>
        public long GetTaggingTemplateId(DCPReference templateRef)
        {
            // Unlike GetTaggingTemplate, no null check is made, so a null reference throws
            // NullReferenceException.
            return templateRef.TaggingTemplateId;
        }

        /// <summary>
        /// Remove a tagging template from a local session.
        /// </summary>
        public void RemoveTaggingTemplate(DCPReference templateRef)
        {
            // A null reference is ignored rather than passed to the repository.
            if (templateRef != null)
            {
                m_repository.DeleteTaggingTemplate(templateRef);
            }
        }

        /// <summary>
        /// Search for Tagging Templates.
        /// </summary>
        public TaggingTemplateBasic[] SearchTaggingTemplates(SearchContext searchContext, int startIndex, int endIndex, TaggingTemplateKindEnum taggingTemplateKind)
        {
            return m_repository.SearchTaggingTemplates(searchContext, startIndex, endIndex, taggingTemplateKind);
        }

        #endregion

        #region ILibrarySession Implementation (generic)

        public void StartSession()
        {
            // String equality here compares values, so this holds while DocumentBasePath still
            // carries the path read in the constructor, even if it was reassigned the same text.
            if (m_documentBasePath == m_repository.MediaRootDirBasePath)
            {
                // Reload session to have all the matches.
                m_repository.InitializeAndOpenSession(TimeSpan.FromSeconds(5.0));
            }
        }

        public void StopSession()
        {
            // Every repository-backed member needs the session reopened, through StartSession or a
            // new instance, after this call.
            m_repository.CloseSession();
        }

        public void InitializeFactoryForDrawingDocument(IDrawingDocumentFactory drawingDocumentFactory)
        {
            // This and the three Initialize methods that follow configure the shared document
            // factory, not the repository, so their effect reaches every user of that factory.
            Renmevik.Library.Factory.Document.InitializeFactoryForDrawingDocument(drawingDocumentFactory);
        }

        public void InitializeFactoryForDeviceTrackExtension(IDeviceTrackExtensionFactory deviceTrackExtensionFactory)
        {
            Renmevik.Library.Factory.Document.InitializeFactoryForDeviceTrackExtension(deviceTrackExtensionFactory);
        }

        /// <summary>
        /// This is mainly for Library TaggingElements like TaggingString, TaggingSet, TaggingTable.
        /// </summary>
        public void InitializeFactoryForTaggingElements(ITaggingFactory taggingFactory)
        {
            Renmevik.Library.Factory.Document.InitializeFactoryForTaggingElements(taggingFactory);
        }

        public void InitializeLogger(IExternalLogger externalLogger)
        {
            Renmevik.Library.Factory.Document.InitializeLogger(externalLogger);
        }

        public IDocument CreateFreeDocumentFromCoreBaseString(string serializedDocument)
        {
            return m_repository.CreateFreeDocumentFromCoreBaseString(serializedDocument);
        }

        public List<ItemLocalSynchInfo> EvalLocalFullSynchStatus(int accountId, object snapshot)
        {
            // A hard cast: a non-snapshot object throws InvalidCastException, while null passes
            // through as a null snapshot.
            SynchSnapshot theSnapshot = (SynchSnapshot) snapshot;
            return m_repository.EvalLocalFullSynchStatus(accountId, theSnapshot);          
        }

        public void MarkSynchronizationTimestamp(int accountId, object snapshot)
        {
            SynchSnapshot theSnapshot = (SynchSnapshot)snapshot;
            m_repository.MarkSynchronizationTimestamp(accountId, theSnapshot);
        }

        public DateTimeOffset DocumentSnapshotTimestamp
        {
            get
            {
                return m_documentSnaphotTimestamp;
            }
            set
            {
                m_documentSnaphotTimestamp = value;
            }
        }

        public DateTimeOffset CollectionSnapshotTimestamp
        {
            get
            {
                return m_collectionSnaphotTimestamp;
            }
            set
            {
                m_collectionSnaphotTimestamp = value;
            }
        }

        /// <summary>
        /// Lock, unlock and lookup calls narrow long match ids to int before reaching the
        /// repository.
        /// </summary>
        public bool TryLockDocument(long matchId)
        {
            return m_repository.TryLockDocument((int) matchId);
        }
        public void UnlockDocument(long matchId)
        {
            m_repository.UnlockDocument((int) matchId);
        }
        public void UnlockAllDocuments()
        {
            m_repository.UnlockAllDocuments();
        }

        public List<CollectionInfo> GetAllCollection(int accountId)
        {
            return m_repository.GetAllCollections(accountId);
        }

        public IDictionary<long, int> GetRemoteCollIdsToLocalMap (ICollection<long> remoteIdList)
        {
            return m_repository.GetRemoteCollIdsToLocalMap(remoteIdList);
        }

        public IDictionary<int, long> GetLocalCollIdsToRemoteMap (ICollection<int> localIdList)
        {
            return m_repository.GetLocalCollIdsToRemoteMap(localIdList);
        }



        public CollectionInfo GetCollectionInfo(int accountId, long collectionId)
        {
            return m_repository.GetCollection(accountId, (int)collectionId);
        }

        public Renmevik.Library.ICollection GetCollection(long collectionId)
        {
            return m_repository.GetCollection((int)collectionId);
        }

        public void UpdateCollection(Renmevik.Library.ICollection coll)
        {
            m_repository.UpdateCollection(coll);
        }

        public void MoveLocalDocumentToSynchronizedCollection(long matchId, long collectionId)
        {
            m_repository.MoveLocalDocumentToSynchronizedCollection((int)matchId, (int)collectionId);
        }

        public Dictionary<long, long> GetCollectionIdMappingForDocument(long localDocumentId)
        {
            // A new dictionary is always returned, empty when the repository gives null, so
            // callers never receive null from this method.
            Dictionary<long, long> collMap = new Dictionary<long, long>();
            Dictionary<int, long> loadedMap = m_repository.GetCollectionIdMappingForDocument((int)localDocumentId);
            if (loadedMap != null)
            {
                // Each int key is widened to long, so the entry 3 mapped to 1001 becomes 3L mapped
                // to 1001; keys are already unique in the source, so Add cannot hit a duplicate.
                foreach (KeyValuePair<int, long> pair in loadedMap)
                {
                    collMap.Add(pair.Key, pair.Value);
                }
            }

            return collMap;
        }

        public void ModifyDocumentLinksToCollections(long documentId, ICollection<long> collectionIdList)
        {
            // The ids are narrowed one by one as in AddSynchronizedMatch; a null collectionIdList
            // throws in the foreach before the repository is called.
            List<int> idList = new List<int>();
            foreach (long collId in collectionIdList)
            {
                idList.Add((int)collId);
            }

            m_repository.ModifyDocumentLinksToCollections((int)documentId, idList);
        }

        public long CreateNewSynchronizedCollection(int accountId, string collectionName)
        {
            // The int local id returned by the repository is widened to long for the interface.
            return m_repository.AddNewCollection(accountId, collectionName);
        }

        public MatchBasic GetMatchExtendedInfoFromId(long documentId)
        {
            return m_repository.GetMatchExtendedInfoFromId((int)documentId);
        }

        public CollDocLinkSynchInfoSet EvalLocalCollDocLinksSynchStatus(int accountId, object snapshot)
        {
            SynchSnapshot theSnapshot = (SynchSnapshot)snapshot;
            return m_repository.EvalLocalCollDocLinksSynchStatus(accountId, theSnapshot);
        }

        public void UpdateLocalLinksWithSynchData(int accountId, CollDocLinkSynchInfoSet updateSynchData)
        {
            m_repository.UpdateLocalLinksWithSynchData(accountId, updateSynchData);
        }


        public void DeleteSynchronizedCollection(long collectionId)
        {
            m_repository.DeleteSynchronizedCollection((int) collectionId);
        }

        public void UpdateSynchronizedCollection(long collectionId, object data)
        {
            // Unlike AddNewSynchronizedCollection, this uses a hard cast, so a wrong payload type
            // throws InvalidCastException instead of being ignored.
            CollectionFullSynchData collData = (CollectionFullSynchData) data;          
            m_repository.UpdateSynchronizedCollection((int)collectionId, collData);
        }

        private string ComputeMediaRootDir()
        {
            string path = string.Empty;
            // Media lives in a "Renmevik" folder under the platform videos folder; if GetFolderPath
            // returns an empty string, the result is just the relative "Renmevik".
            path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyVideos), "Renmevik");
            return path;
        }

        /// <summary>
        /// Delegates to ComputeMediaRootDir, so a change there moves both the media and cached
        /// media folders together.
        /// </summary>
        private string ComputeCachedMediaDir()
        {
            // We want the same root for cached and non cached media
            string path = ComputeMediaRootDir();

            return path;
        }

        private string ComputeDataCaptureTemplateDir()
        {
            string path = string.Empty;

            // The template folder sits under the per-user application data folder rather than
            // under the media root, so it is independent of both media paths.
            path = Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.ApplicationData), "DataCaptureTemplates");

            return path;
        }

        #endregion
    }
}
