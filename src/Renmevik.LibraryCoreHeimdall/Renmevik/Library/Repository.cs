/*
 * Stores documents, collections and tagging templates locally by pairing XML persistency files on
 * disk, managed through a FileRepository, with a SQLite database, managed through
 * LocalDatabaseManagement. A session open (InitializeAndOpenSession or its Extended form) must
 * come first: it sets the root and documents directories and creates m_dbManagement, which the
 * data methods dereference directly. Most public operations take the single m_lock, create a fresh
 * DatabaseConnection, open it, hand the SQL work to static helpers such as Document, Collection
 * and CollectionHelpers, and close the connection in a finally block. Saves write the file first
 * and then the database row. Loads read the stored file path from the database, resolve it against
 * the documents directory when it is relative, and then parse the file. Many methods rewrap
 * SqliteException, or in some cases any exception, into LibraryCoreException with an error code
 * and the original message.
 */
using Renmevik.Library.Base;
using Renmevik.Library.Data;
using Microsoft.Data.Sqlite;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;
using Renmevik.LibraryCore.WebServices;
using Renmevik.LibraryCore.WebServices.QueryBuilder;
using Renmevik.LibraryCore.WebServices.Queries;
using Renmevik.Library.Queries;

namespace Renmevik.Library
{
    /// <summary>
    /// Implements IRepository over one database and one documents directory. The lock object is per
    /// instance, so two Repository instances do not serialize against each other.
    /// </summary>
    public class Repository : IRepository
    {
        /// <summary>
        /// Jitter in milliseconds, passed unchanged to the two synch-status evaluators,
        /// EvalLocalFullSynchStatus and EvalLocalCollDocLinksSynchStatus. This class does no
        /// arithmetic with it itself.
        /// </summary>
        private const int TIME_SYNCHRO_JITTER_IN_MSEC = 10;

        #region Public methods

        /// <summary>
        /// Creates only the lock and the file repository. No directory or database is set up until
        /// a session is opened, so a data method called before that reaches a null m_dbManagement.
        /// </summary>
        public Repository()
        {
            // Every lock statement in the class uses this one object, including the nested ones in
            // the private helpers.
            m_lock = new object();
            m_fileRepository = new FileRepository();
        }

        /// <summary>
        /// Opens a session in the default per-user location. Directory setup and file repository
        /// initialization run on every call, while the database manager is built only while none
        /// exists. A second call therefore keeps the manager created by the first one.
        /// </summary>
        public void InitializeAndOpenSession(TimeSpan timeout)
        {
          lock (m_lock)
          {
            // Null selects the LocalApplicationData default, which fills m_databaseRootDir and
            // m_documentBaseDir before the file repository reads them.
            InitializeDBDirectoryLocation(null);

            // Must follow InitializeDBDirectoryLocation because it reads m_documentBaseDir. It
            // registers the document and tagging template persistency extensions with the file
            // repository.
            m_fileRepository.Initialize(m_documentBaseDir, true, Data.Document.PersistencyFileExtension,
                                        Data.TaggingTemplate.PersistencyFileExtension);

            // Because of this guard, repeated opens check or create the database only while no
            // manager is set.
            if (m_dbManagement == null)
            {
              // we want to deactivate Create Connection command
              // in case the InitializeDatabase cannot be fullfiled (lock for example)
              // This will also avoid the caller to forget calling close connection when
              // the Initialize fail.
              try
              {
                // Uses m_databaseRootDir, so the database lives in the same root as the Documents
                // subfolder.
                m_dbManagement = new LocalDatabaseManagement(m_databaseRootDir, DATABASE_NAME);
                m_dbManagement.CheckAndOrCreateDatabase();
              }
              catch (Exception)
              {
                // Clearing the field after a failure means the next open call retries the creation
                // rather than finding a manager that is set but failed.
                m_dbManagement = null;
                // A bare throw keeps the original exception type and stack trace for the caller.
                throw;
              }
            }
          }
        }

        /// <summary>
        /// Same sequence as InitializeAndOpenSession with a caller-chosen root. For example,
        /// databaseDirPath "D:/lib" becomes the database root, and the persistency files go into
        /// its Documents subfolder.
        /// </summary>
        public void InitializeAndOpenSessionExtended(TimeSpan timeout, string databaseDirPath)
        {
          lock (m_lock)
          {
            // A non-empty path replaces the default root; a null or empty path falls back to
            // LocalApplicationData as in the plain open.
            InitializeDBDirectoryLocation(databaseDirPath);

            m_fileRepository.Initialize(m_documentBaseDir, true, Data.Document.PersistencyFileExtension,
                                        Data.TaggingTemplate.PersistencyFileExtension);

            if (m_dbManagement == null)
            {
              // we want to deactivate Create Connection command
              // in case the InitializeDatabase cannot be fullfiled (lock for example)
              // This will also avoid the caller to forget calling close connection when
              // the Initialize fail.
              try
              {
                // Passes the caller's path as given, which matches m_databaseRootDir whenever that
                // path is non-empty.
                m_dbManagement = new LocalDatabaseManagement(databaseDirPath, DATABASE_NAME);
                m_dbManagement.CheckAndOrCreateDatabase();
              }
              catch (Exception)
              {
                m_dbManagement = null;
                throw;
              }
            }
          }
        }

        /// <summary>
        /// There is nothing to release here: connections are opened and closed per operation, and
        /// m_dbManagement stays set.
        /// </summary>
        public void CloseSession()
        {
        }

        // misc
        public string MediaRootDirBasePath
        {
            // Delegates to the file repository, so the value reflects the directory given at the
            // last session open.
            get { return m_fileRepository.FileRootDirPath; }
        }

        // doc operations
        public void AddNewDocument(IDocument document, string filePath)
        {
          // The lock is taken here and again inside InternalSaveNewDocument. C# monitors are
          // reentrant, so the nested lock on the same thread does not block.
          lock (m_lock)
          {
            // false selects the local save path. A null or empty filePath makes the helper
            // generate an internal persistency file name.
            InternalSaveNewDocument(document, filePath, false);
          }
        }

        /// <summary>
        /// Adds a document that belongs to collections of an account, in three steps. First it
        /// verifies the listed collections, then it saves the document (file plus row), then it
        /// links the document to each collection. The steps use separate open and close cycles on
        /// one DatabaseConnection object.
        /// </summary>
        public void AddNewSynchronizedDocument(IDocument document, int accountId, List<int> collectionLocalIdList)
        {
          lock (m_lock)
          {
            // A null or empty list is rejected before any database or file work.
            if (collectionLocalIdList == null || collectionLocalIdList.Count == 0)
              throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_NO_COLLECTION_SPEC);

            // check if a collection exists
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();

              // When this check reports false, the exception below is raised before the document
              // file is written or any row is inserted.
              bool listExists = CollectionHelpers.CheckCollectionListExist(connection.Connection, accountId, collectionLocalIdList, false);
              if (!listExists)
                throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_COLLECTION_DOES_NOT_EXIST);
            }
            finally
            {
              // Closed before the save because InternalSaveNewDocument creates and opens its own
              // connection.
              connection.CloseConnection();
            }

            // true marks the synchronized path, and null filePath requests a generated file name.
            // document.Id is read right after this call for the link insert.
            InternalSaveNewDocument(document, null, true);

            // we can save it now
            try
            {
              // Reopens the same wrapper object for the link insert, after the document save has
              // completed.
              connection.OpenConnection();
              // Id is cast to int for the link table. For example, a document id of 42 with
              // collections [3, 7] is passed as 42 with the list [3, 7].
              CollectionHelpers.InsertDocCollLinks(connection.Connection, (int)document.Id, collectionLocalIdList);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }


        /// <summary>
        /// Full update: rewrites the persistency file and the database row with no fast-update
        /// hint.
        /// </summary>
        public void UpdateDocument(IDocument document)
        {
          lock (m_lock)
          {
            // A null hint is what distinguishes this path from FastUpdateDocument.
            InternalUpdateDocument(document, null);
          }
        }

        /// <summary>
        /// Merge the current local information of a synchronized document into the document to update.
        /// </summary>
        /// <param name="localDocId">local Id of the document that will be updated</param>
        /// <param name="documentToUpdate">document that will be used to update the persistency file, still NOT synchronized</param>
        public void UpdateSynchronizedDocument(int localDocId, IDocument documentToUpdate)
        {
          // Writes neither the file nor the database. The merged result exists only in
          // documentToUpdate when this returns.
          lock (m_lock)
          {
            // we need to load the current document information from the database
            IDocument currentDocument = GetDocument(localDocId, false /*withLocking*/);
            // GetDocument returns null when no persistency file path is stored for the id. Here
            // that becomes a does-not-exist error carrying the id as text.
            if (currentDocument == null)
              throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_DOCUMENT_DOES_NOT_EXIST, localDocId.ToString());

            //
            // Equality check is done by previous layer (methods in DocumentFactory for example)
            //

            // merge information from current document to documentToUpdate
            ((Document)documentToUpdate).MergeRemoteWithLocal(currentDocument);
          }
        }

        /// <summary>
        /// Follows the same path as UpdateDocument except that the hint is forwarded to
        /// UpdateInDatabase; the file is still rewritten in full.
        /// </summary>
        public void FastUpdateDocument(IDocument document, DocumentFastUpdateHint hint)
        {
          lock (m_lock)
          {
            InternalUpdateDocument(document, hint);
          }
        }

        /// <summary>
        /// Not supported by this repository; any call throws before touching the lock or the
        /// database.
        /// </summary>
        public void DetachDocument(int documentId, bool alsoMedia)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Deletes a document's row, optionally its media rows, and then its persistency file, all
        /// on one connection. The media ids and the file path are both read before the row is
        /// deleted, so those lookups still see the existing data. Every failure, file deletion
        /// included, surfaces as ERR_INTERNAL_UNKNOWN carrying the original message.
        /// </summary>
        public void DeleteDocument(int documentId, bool alsoMedia)
        {
          lock (m_lock)
          {
            // Declared outside the try so the outer finally can close it. It stays null if
            // CreateDBConnection throws, which the null check there handles.
            DatabaseConnection connection = null;

            try
            {
              List<int> fileRefIdList = null;
              string documentPersistencyFile = null;

              connection = m_dbManagement.CreateDBConnection();
              try
              {
                connection.OpenConnection();

                // Media ids are collected only when media deletion is requested; otherwise
                // fileRefIdList stays null and the media step below is skipped.
                if (alsoMedia)
                  fileRefIdList = Media.GetMediaIdListFromDocId(connection, documentId);

                bool relToDocumentFileRep;
                // With includePath false the stored value is returned as is. relToDocumentFileRep
                // says whether that value is relative to the documents directory and must be made
                // absolute.
                documentPersistencyFile = Document.GetPersistencyFilePath(connection, documentId, false /*includePath*/, out relToDocumentFileRep);
                if (relToDocumentFileRep)
                  documentPersistencyFile = m_fileRepository.GetAbsolutePathWithCurrentDocumentDirectory(documentPersistencyFile);

                // Runs after both lookups so they still find the document's data.
                Document.DeleteFromId(connection, documentId);

                // The extra checks skip the call when there is no media, for example a document
                // whose list came back empty.
                if (alsoMedia && fileRefIdList!=null && fileRefIdList.Count!=0)
                  Media.DeleteMediaFromIdList(connection, fileRefIdList);

                // The file goes last, after the database work. An empty stored path skips it.
                // File.Delete does not throw for a missing file in an existing directory, but it
                // does throw for access problems or a missing directory.
                if (!String.IsNullOrEmpty(documentPersistencyFile))
                  File.Delete(documentPersistencyFile);
              }
              catch (Exception) { throw; }
            }
            catch (Exception e)
            {
              // Rewraps everything, LibraryCoreException from lower layers included, into
              // ERR_INTERNAL_UNKNOWN, so callers see one code whatever the cause.
              throw new LibraryCoreException(Renmevik.Library.Data.LibraryServerError.ErrorCodes.ERR_INTERNAL_UNKNOWN, e.Message);
            }
            finally
            {
              // The null check covers a failure in CreateDBConnection before the variable was
              // assigned.
              if (connection != null)
                connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// Runs a search built from searchContext against the local database and returns the
        /// matches for the startIndex..endIndex window. A QueryBuilder created with the local
        /// factory turns the context into FullQueryParams. RGMatchExtendedLocal.SearchMatch then
        /// applies the includeLocal, account and collection filters.
        /// </summary>
        public RGMatchExtended[] SearchDocuments(SearchContext searchContext, int startIndex, int endIndex,
                                                 bool includeLocal, int? accountId, int? collId)
        {
          // in the local environment there is no way to access local document that way
          if (!includeLocal && !accountId.HasValue && !collId.HasValue)
            return null;

          // The early null return above happens before the lock. With includeLocal false and
          // neither accountId nor collId given, nothing is searched: (false, null, null) returns
          // null, while (false, 5, null) proceeds.
          lock (m_lock)
          {
            // dynamicaly instantiate a QueryBuilder according to the library architecture
            try
            {
              Renmevik.LibraryCore.WebServices.QueryBuilder.QueryBuilder queryBuilder = new Renmevik.LibraryCore.WebServices.QueryBuilder.QueryBuilder(LocalFactory.Instance);
              // The cast to the local FullQueryParams throws InvalidCastException if the builder
              // yields another type. That exception is not converted, because only SqliteException
              // is caught below.
              Queries.FullQueryParams queryParams = (Queries.FullQueryParams)queryBuilder.CreateFullQueryParams(searchContext, startIndex, endIndex);

              DatabaseConnection connection = m_dbManagement.CreateDBConnection();
              try
              {
                connection.OpenConnection();
                // Returning inside try still runs the finally, so the connection closes after the
                // array has been built.
                return RGMatchExtendedLocal.SearchMatch(connection, queryParams, includeLocal, accountId, collId);
              }
              finally
              {
                connection.CloseConnection();
              }
            }
            catch (SqliteException e)
            {
              // Only SQLite errors become ERR_SQLERROR; every other exception passes through
              // unchanged.
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
          }
        }

        /// <summary>
        /// Reads matches for all accounts in one call. It uses the same connection and SQLite error
        /// handling as SearchDocuments, without building a query.
        /// </summary>
        public List<RGMatchExtended> GetAllDocumentsForAllAccounts()
        {
          lock (m_lock)
          {
            try
            {
              DatabaseConnection connection = m_dbManagement.CreateDBConnection();
              try
              {
                connection.OpenConnection();
                return RGMatchExtendedLocal.GetAllDocumentsForAllAccounts(connection);
              }
              finally
              {
                connection.CloseConnection();
              }
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
          }
        }


        /// <summary>
        /// Single-document variant keyed by local document id, with the same open, close and SQLite
        /// wrapping pattern.
        /// </summary>
        public RGMatchExtended GetMatchExtendedInfoFromId(int documentId)
        {
          lock (m_lock)
          {
            try
            {
              DatabaseConnection connection = m_dbManagement.CreateDBConnection();

              try
              {
                connection.OpenConnection();
                return RGMatchExtendedLocal.GetFromDocId(connection, documentId);
              }
              finally
              {
                // connection is assigned before this try, so the close runs whenever the open was
                // attempted.
                if (connection != null)
                  connection.CloseConnection();
              }
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
          }
        }


        /// <summary>
        /// Builds a full document in two stages. The persistency file supplies the stored content,
        /// then database values are applied on top. The id updater is fetched first on the same
        /// open connection and applied only after the file has been read. The finally closes the
        /// connection on every exit, including the early null return.
        /// </summary>
        public IDocument GetDocument(int documentId, bool withLocking)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();

              // Fetched before loading but used only when the document exists, because a missing
              // document returns null right after.
              Data.DocumentIdUpdater idUpdater = Document.GetIdUpdaterForDocId(connection, documentId);

              // 1. Load partial document
              Document doc = LoadDocPartialFromId(connection, documentId);
              if (doc == null)
                return null;

              // 2. Update the document using current values
              idUpdater.UpdateDocumentIds(doc);
              // Runs after the id update and loads the properties that come from the database
              // rather than from the file.
              doc.LoadDBOnlyOrOverriddenProperties(connection);

              return doc;
            }
            catch (Exception) { throw; }
            finally
            {
              // Closing here also covers exceptions, which the catch above rethrows unchanged.
              if (connection != null)
                connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// Extract a free document from a Core Base string
        /// </summary>
        /// <param name="serializedDocument"></param>
        /// <returns></returns>
        public IDocument CreateFreeDocumentFromCoreBaseString(string serializedDocument)
        {
            // Builds an unsaved Document from an XML string without the repository lock or any
            // database access. Both readers are disposed by the using blocks even if parsing
            // throws.
            Document document = new Document();

            using (var stringReader = new System.IO.StringReader(serializedDocument))
            {
                using (XmlReader xmlReader = XmlReader.Create(stringReader))
                {
                    // Parsing uses the foreign-document reader, so the string is read in that
                    // format rather than through ReadFromFile.
                    document.ReadForeignDocumentFromReader(xmlReader);
                }
            }

            // init modify date remote
            // note: Local db save the date as UTC and Kind = "Unspecified"
            document.ModifiedDateRemote = DateTime.SpecifyKind(document.ModifiedDate, DateTimeKind.Utc);

            // set the same synch date remote: the document is created locally so this is the date when it was
            document.LastSynchTSRemote = document.ModifiedDateRemote;

            // The media processor runs on the document only after both remote timestamps have been
            // set.
            DocumentMediaProcessor mediaProcessor = new DocumentMediaProcessor();
            mediaProcessor.MigrateLocalToRemote(document);

            return document;
        }

        /// <summary>
        /// Perform the synchronize auditing for the doc, media, roles ... targeted toward an account
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public List<ItemLocalSynchInfo> EvalLocalFullSynchStatus(int accountId, SynchSnapshot snapshot)
        {
          // Passes the database manager rather than a connection, so the helper handles its own
          // connections. The lock still serializes it with the other repository operations.
          lock (m_lock)
          {
            return ItemLocalSynchInfoExt.EvalLocalFullSynchStatus(m_dbManagement, accountId, snapshot, TIME_SYNCHRO_JITTER_IN_MSEC);
          }
        }


        /// <summary>
        /// Evaluate the synchronize status for all couples doc/coll listed in the collection links table (using key CollId+DocId)
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="snapshot"></param>
        /// <returns></returns>
        public CollDocLinkSynchInfoSet EvalLocalCollDocLinksSynchStatus(int accountId, SynchSnapshot snapshot)
        {
          // Evaluates link status on connection.Connection, the underlying SqliteConnection,
          // rather than on the wrapper. The connection is closed in finally whether the evaluation
          // returns or throws.
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              return CollDocLinkSynchInfoExt.EvalLocalCollDocLinksSynchStatus(connection.Connection, accountId, snapshot, TIME_SYNCHRO_JITTER_IN_MSEC);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }



        /// <summary>
        /// Applies synch results to the collection/document links of one account. Only SQLite
        /// errors are rewrapped; other exceptions pass through.
        /// </summary>
        public void UpdateLocalLinksWithSynchData(int accountId, CollDocLinkSynchInfoSet updateSynchData)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              CollectionHelpers.SynchronizeDocCollLinks(connection.Connection, updateSynchData, accountId);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// Mark timestamp for synchronization according to the snapshot passed.
        ///
        /// Warning: we can only store in the database the greatesttimestamp synchro !!!!
        /// We compare the server and local snapshot to compute it.
        /// </summary>
        /// <param name="snapshot"></param>
        public void MarkSynchronizationTimestamp(int accountId, SynchSnapshot snapshot)
        {
          // Logs the remote timestamp in the round-trip "o" format, which keeps full precision and
          // offset, together with the snapshot kind.
          lock (m_lock)
          {
            // local TS does NOT jitter with +TIME_SYNCHRO_JITTER_IN_MSEC
            DocumentFactory.Instance.Logger.LogInfo("Repository.MarkSynchronizationTimestamp, accountId = {0}, LastSynchTS = {1}, snapshotKind = {2}", accountId, snapshot.SynchUTCTSRemote.ToString("o"), snapshot.Kind.ToString());
            // Delegates with the manager. The choice of which timestamp to store from the snapshot
            // is made inside the helper.
            ItemLocalSynchInfoExt.SaveSynchTimestampFromSnapshot(m_dbManagement, accountId, snapshot);
          }
        }


        /// <summary>
        /// Applies the upload results to the in-memory document and logs the new remote date and
        /// foreign id. It then persists with a full InternalUpdateDocument (null hint), rewriting
        /// both file and row. The cast requires the concrete Document type.
        /// </summary>
        public void UpdateDocumentWithUploadSynchData(IDocument document, DocUploadUpdateSynchData uploadSynchData)
        {
          lock (m_lock)
          {
            Document doc = (Document)document;
            doc.UpdateWithUploadUpdateSynchData(uploadSynchData);
            DocumentFactory.Instance.Logger.LogInfo("Repository.UpdateDocumentWithUploadSynchData, localDocId = {0}, modifiedDateRemote = {1}, CBSID = {2}", doc.Id, doc.ModifiedDateRemote.ToString(), doc.ForeignCBSId);
            InternalUpdateDocument(document, null);
          }
        }

        /// <summary>
        /// Logging happens before the lock is taken. A null uploadSynchData selects the message
        /// without the foreign id, avoiding a null dereference. Timestamps are logged to the
        /// millisecond, so stamps closer than that look identical in the log.
        /// </summary>
        public void UpdateCollectionWithUploadSynchData(int collectionId, DateTimeOffset remoteSynchTS, CollUploadUpdateSynchData uploadSynchData)
        {
          if (uploadSynchData == null)
            DocumentFactory.Instance.Logger.LogInfo("Repository.UpdateCollectionWithUploadSynchData, collId = {0}, remoteSynchTS = {1} (called after UpdateRemote)", collectionId, remoteSynchTS.ToString("yyyy-MM-ddTHH:mm:ss.fff"));
          else
            DocumentFactory.Instance.Logger.LogInfo("Repository.UpdateCollectionWithUploadSynchData, collId = {0}, remoteSynchTS = {1}, CBSID = {2} (called after AddRemote)", collectionId, remoteSynchTS.ToString("yyyy-MM-ddTHH:mm:ss.fff"), uploadSynchData.CBSId);
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              // uploadSynchData is forwarded even when null; the helper decides how to handle that
              // case.
              CollectionHelpers.SynchronizeCollectionWithRemoteSynchData(connection.Connection, collectionId, remoteSynchTS, uploadSynchData);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }


        // collection data operation
        public ICollection GetCollection(int dbId)
        {
          // Looks up a collection by local id and returns the concrete type through the
          // ICollection interface.
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              return Collection.GetFromLocalId(connection, dbId);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// Requires a Collection instance. Any other implementation throws InvalidCastException
        /// inside the try, which stays unconverted because only SqliteException is caught.
        /// </summary>
        public void UpdateCollection(ICollection coll)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              ((Collection)coll).Update(connection);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }


        /// <summary>
        /// Inserts a collection received from the server for an account and returns the local id
        /// produced by the helper.
        /// </summary>
        public int AddNewSynchronizedCollection(int accountId, CollectionFullSynchData collectionData)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              return CollectionHelpers.AddNewSynchronizedCollection(connection, accountId, collectionData);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// Overwrites the local collection's stored data with server data, keyed by local id,
        /// through the raw SqliteConnection.
        /// </summary>
        public void UpdateSynchronizedCollection(int localCollId, CollectionFullSynchData data)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              CollectionHelpers.UpdateCollectionWithRemoteSynchData(connection.Connection, localCollId, data);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// The name is validated before the lock, so a null or empty name throws ArgumentException
        /// without opening a connection.
        /// </summary>
        public int AddNewCollection(int accountId, string collectionName)
        {
          if (String.IsNullOrEmpty(collectionName))
            throw new System.ArgumentException("collectionName is null or empty");

          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              // Returns the helper's int result directly; the finally still closes the connection
              // afterwards.
              return CollectionHelpers.AddNewCollectionDirect(connection, accountId, collectionName);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }


        /// <summary>
        /// Delegates with the manager, so connection handling is inside CollectionInfoExt. Only the
        /// lock is provided here.
        /// </summary>
        public List<CollectionInfo> GetAllCollections(int accountId)
        {
          lock (m_lock)
          {
            return CollectionInfoExt.GetAllCollection(m_dbManagement, accountId);
          }
        }


        /// <summary>
        /// This overload takes an account and a collection id and returns a CollectionInfo.
        /// GetCollection(int) returns the full collection by local id.
        /// </summary>
        public CollectionInfo GetCollection(int accountId, int collectionId)
        {
          lock (m_lock)
          {
            return CollectionInfoExt.GetCollection(m_dbManagement, accountId, collectionId);
          }
        }


        /// <summary>
        /// Builds a map keyed by remote id (long) with local ids (int) as values.
        /// GetLocalCollIdsToRemoteMap goes the other way, with key and value types swapped.
        /// </summary>
        public IDictionary<long, int> GetRemoteCollIdsToLocalMap(ICollection<long> remoteIdList)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              return CollectionHelpers.GetRemoteCollIdsToLocalMap(connection, remoteIdList);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }

        public IDictionary<int, long> GetLocalCollIdsToRemoteMap(ICollection<int> localIdList)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              return CollectionHelpers.GetLocalCollIdsToRemoteMap(connection, localIdList);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }


        /// <summary>
        /// Single-id form. The nullable result gives the helper a way to return no local id.
        /// </summary>
        public int? MapRemoteCollIdToLocal(long remoteCollId)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              return CollectionHelpers.MapRemoteCollIdToLocal(connection, remoteCollId);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }


        /// <summary>
        /// Moves a local document into a synchronized collection only after loading its file and
        /// checking its media. A missing document, or one with remote media, is refused before the
        /// database changes. Those two LibraryCoreExceptions pass through as thrown, because only
        /// SqliteException is rewrapped.
        /// </summary>
        public void MoveLocalDocumentToSynchronizedCollection(int localDocumentId, int targetCollId)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();

              // 1. Check if the document has remote media attached. If so, we want to forbid the move operation.
              Document localDoc = LoadDocPartialFromId(connection, localDocumentId);
              // Null here means no persistency file path is stored for this id.
              if (localDoc == null)
                throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_DOCUMENT_NOT_FOUND);

              DocumentMediaProcessor mediaProcessor = new DocumentMediaProcessor();
              // HasRemoteMedia inspects the document loaded from its file, which is why the
              // partial load above is needed.
              if (mediaProcessor.HasRemoteMedia(localDoc))
                throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_DOC_HAS_REMOTE_MEDIA);

              // Runs on the same open connection as the checks, so checks and move happen within
              // one lock acquisition.
              Document.MoveLocalDocumentToSynchronizedCollection(connection, localDocumentId, targetCollId);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// Works on connection.Connection, the underlying SqliteConnection, rather than the
        /// DatabaseConnection wrapper that other helpers receive.
        /// </summary>
        public void ModifyDocumentLinksToCollections(int docId, ICollection<int> collIdList)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              CollectionHelpers.ModifyDocumentLinksToCollections(connection.Connection, docId, collIdList);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// There is no catch here, so exceptions are not rewrapped; the finally only closes the
        /// connection.
        /// </summary>
        public Dictionary<int, long> GetCollectionIdMappingForDocument(int localDocumentId)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              return CollectionHelpers.GetCollectionIdMappingForDocument(connection, localDocumentId);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// Deletes by local id through the raw connection, with SQLite errors rewrapped as
        /// ERR_SQLERROR.
        /// </summary>
        public void DeleteSynchronizedCollection(int localCollid)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              CollectionHelpers.DeleteCollection(connection.Connection, localCollid);
            }
            catch (SqliteException e)
            {
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }


        /// <summary>
        /// Returned as a HashSet, so each account id appears at most once. As in the other no-catch
        /// methods, errors pass through unwrapped.
        /// </summary>
        public HashSet<int> GetExistingAccountList()
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              return CollectionHelpers.GetExistingAccounts(connection.Connection);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }


        /// <summary>
        /// The document lock is a database flag set through Document.SetDocumentLock with true, and
        /// the bool comes straight from that call. m_lock only serializes the call itself.
        /// </summary>
        public bool TryLockDocument(int docBdId)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              return Document.SetDocumentLock(connection, docBdId, true);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// Same call with false. Its result is discarded, so nothing is reported for a document
        /// that was not locked.
        /// </summary>
        public void UnlockDocument(int docBdId)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              Document.SetDocumentLock(connection, docBdId, false);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// Clears the lock flags in one helper call rather than unlocking each id in turn.
        /// </summary>
        public void UnlockAllDocuments()
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              Document.UnlockAllDocuments(connection);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// Reads the flag that TryLockDocument and UnlockDocument set, on a fresh connection.
        /// </summary>
        public bool IsDocumentLocked(int docBdId)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = m_dbManagement.CreateDBConnection();
            try
            {
              connection.OpenConnection();
              return Document.IsDocumentLocked(connection, docBdId);
            }
            finally
            {
              connection.CloseConnection();
            }
          }
        }

        // tagging template operations


        public void AddNewTaggingTemplate(ITaggingTemplate taggingDoc, string filePath)
        {
          // Saves a new tagging template the way InternalSaveNewDocument saves a document: file
          // first, then the database row. One difference is the third argument to
          // CreateInternalPersistencyFilename, which is false here and true for documents.
          lock (m_lock)
          {
            TaggingTemplate tagging = (TaggingTemplate)taggingDoc;

            try
            {
                // Records whether the path had to be generated. It decides both the stored form of
                // the path and the flag passed to SaveNewToDatabase.
                bool foundEmpty = String.IsNullOrEmpty(filePath);

                if (foundEmpty)
                {
                    // 0 is passed as the second argument, as the inline note says. The generated
                    // value is later cut down with Path.GetFileName.
                    filePath = m_fileRepository.CreateInternalPersistencyFilename(true /* withMask */,
                                                                                   0 /*no CBS so 0*/, false);
                }

                // ESTIMATION of the database secure size (we don't want to save a tagging tpl if there is probably not anymore space left on the disk / or other errors writing the file)
                DatabaseConnection connection;

                // 1. Save the file on disk anyway
                try
                {
                  // The file is written before the row, so a failed write inserts nothing. The
                  // ERR_IO_LOW_ERROR raised here is caught by the outer handler and rewrapped as
                  // ERR_INTERNAL_UNKNOWN with the inner message.
                  tagging.SaveToFile(filePath);
                }
                catch (Exception ex)
                {
                  LibraryCoreException e = new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_IO_LOW_ERROR, ex.Message);
                    throw e;
                }

                // 2. Reserve an id in the database
                connection = m_dbManagement.CreateDBConnection();
                try
                {
                    connection.OpenConnection();

                    // A generated path is stored as its bare file name, for example
                    // "C:/x/Documents/t1.ext" becomes "t1.ext". A caller-supplied path is stored
                    // as given, and foundEmpty is passed in both cases.
                    if (foundEmpty)
                    {
                        tagging.SaveNewToDatabase(connection, Path.GetFileName(filePath), foundEmpty);
                    }
                    else
                    {
                        tagging.SaveNewToDatabase(connection, filePath, foundEmpty);
                    }                    
                }
                finally
                {
                    connection.CloseConnection();
                }
            }
            catch (Exception e)
            {
                // Every failure of this method, including the IO wrapper above, reaches the caller
                // as ERR_INTERNAL_UNKNOWN.
                throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_INTERNAL_UNKNOWN, e.Message);
            }
          }
        }

        /// <summary>
        /// Rewrites an existing template's file at the path stored in the database, then updates
        /// its row on the same connection. Id 0 means the template was never saved and is rejected.
        /// The cast happens before the lock and outside the try, so a wrong type throws
        /// InvalidCastException unwrapped.
        /// </summary>
        public void UpdateTaggingTemplate(ITaggingTemplate taggingDoc)
        {
            TaggingTemplate tagging = (TaggingTemplate)taggingDoc;

            lock (m_lock)
            {
                DatabaseConnection connection = null;
                try
                {
                    // Checked before a connection is created, so an unsaved template costs no
                    // database access.
                    if (tagging.Id == 0)
                    {
                        throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR,
                            "call to UpdateTaggingTemplate while tagging template id = 0 (has not been saved previously)");                        
                    }

                    connection = m_dbManagement.CreateDBConnection();
                    try
                    {
                        connection.OpenConnection();

                        // 1. Get the current local file repository path
                        bool relToDocumentFileRep;
                        // With includePath false, a relative stored name is resolved against the
                        // current documents directory below.
                        string filePath = TaggingTemplate.GetPersistencyFilePath(connection, (int)tagging.Id,
                                                                                  false, out relToDocumentFileRep);

                        // An empty path means no row was found for the id; the error message
                        // includes it.
                        if (String.IsNullOrEmpty(filePath))
                        {
                            throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR,
                                    String.Format("persistency file name is empty for docid = {0}", tagging.Id));
                        }

                        if (relToDocumentFileRep)
                            filePath = m_fileRepository.GetAbsolutePathWithCurrentDocumentDirectory(filePath);

                        // 2. Save it to the actual filename in persistancy
                        tagging.SaveToFile(filePath);

                        // 3. Update the database from memory
                        // we want to reset the lock date.
                        // this information will be stored in the connection processing method
                        tagging.UpdateInDatabase(connection);
                    }
                    finally
                    {
                        if (connection != null)
                          connection.CloseConnection();
                    }
                }
                catch (Exception e)
                {
                    // Every failure, including the LibraryCoreExceptions thrown above, is
                    // rewrapped as ERR_INTERNAL_ERROR and keeps only the message.
                    throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, e.Message);
                }
                finally
                {
                    if (connection != null)
                      connection.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Resolves a template by portable UUID or by numeric id, reads its file path, deletes the
        /// row, then deletes the file. The argument checks run before the lock, so a null or
        /// non-template reference throws a standard argument exception that is not rewrapped.
        /// </summary>
        public void DeleteTaggingTemplate(DCPReference taggingTemplateRef)
        {
            if (taggingTemplateRef == null)
            {
                throw new System.ArgumentNullException("taggingTemplateRef parameter cannot be null in DeleteTaggingTemplate method");
            }
            if (!taggingTemplateRef.IsTaggingTemplate)
            {
                throw new System.ArgumentException("provided argument for DeleteTaggingTemplate is not a TaggingTemplate reference");
            }

            lock (m_lock)
            {
                DatabaseConnection connection = null;
                try
                {
                    string filePath = null;

                    connection = m_dbManagement.CreateDBConnection();
                    try
                    {
                        connection.OpenConnection();

                        bool relToDocumentFileRep;
                        // IsPortable selects the UUID lookup; otherwise TaggingTemplateId is cast
                        // to int for the id lookup.
                        if (taggingTemplateRef.IsPortable)
                        {
                            filePath = TaggingTemplate.GetPersistencyFilePathForUuid(connection, taggingTemplateRef.TaggingTemplateUuid,
                                                                                      false /*includePath*/, out relToDocumentFileRep);
                        }
                        else
                          filePath = TaggingTemplate.GetPersistencyFilePath(connection, (int)taggingTemplateRef.TaggingTemplateId,
                                                                                      false /*includePath*/, out relToDocumentFileRep);

                        if (relToDocumentFileRep)
                            filePath = m_fileRepository.GetAbsolutePathWithCurrentDocumentDirectory(filePath);

                        // Uses the same branch as the path lookup, so the row is deleted by the
                        // key the reference was resolved with.
                        if (taggingTemplateRef.IsPortable)
                          TaggingTemplate.DeleteFromUuid(connection, taggingTemplateRef.TaggingTemplateUuid);
                        else
                          TaggingTemplate.DeleteFromId(connection, (int)taggingTemplateRef.TaggingTemplateId);

                        // An empty path skips the file step; the row delete above has already run
                        // in that case.
                        if (!String.IsNullOrEmpty(filePath))
                            File.Delete(filePath);

                    }
                    catch (Exception) { throw; }
                }
                catch (Exception e)
                {
                    // Wraps any error, argument exceptions from inside the lock included, as
                    // ERR_INTERNAL_UNKNOWN.
                    throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_INTERNAL_UNKNOWN, e.Message);
                }
                finally
                {
                    if (connection != null)
                      connection.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Loads a template from its persistency file and returns null when no path is stored. For
        /// a portable reference, the object is built with the id that GetIdFromPortableUuid
        /// returns. Otherwise it is built with the reference's TaggingTemplateId.
        /// </summary>
        public ITaggingTemplate GetTaggingTemplate(DCPReference taggingTemplateRef, bool withLocking)
        {
            if (taggingTemplateRef == null)
            {
                throw new System.ArgumentNullException("taggingTemplateRef parameter cannot be null in DeleteTaggingTemplate method");
            }
            if (!taggingTemplateRef.IsTaggingTemplate)
            {
                throw new System.ArgumentException("provided argument for DeleteTaggingTemplate is not a TaggingTemplate reference");
            }

            lock (m_lock)
            {
                string filePath = null;

                DatabaseConnection connection = m_dbManagement.CreateDBConnection();
                try
                {
                    connection.OpenConnection();

                    bool relToDocumentFileRep;
                    if (taggingTemplateRef.IsPortable)
                    {
                        filePath = TaggingTemplate.GetPersistencyFilePathForUuid(connection, taggingTemplateRef.TaggingTemplateUuid,
                                                                                  false /*includePath*/, out relToDocumentFileRep);
                    }
                    else
                      filePath = TaggingTemplate.GetPersistencyFilePath(connection, (int)taggingTemplateRef.TaggingTemplateId,
                                                                                  false /*includePath*/, out relToDocumentFileRep);

                    // Checked before the template is built, so an unknown reference costs only the
                    // path query.
                    if (String.IsNullOrEmpty(filePath))
                    {
                        // no document for requested id
                        return null;
                    }

                    // all tagging template at the moment are at least taggable documents, whatever value fits
                    TaggingTemplate taggingDoc = null;
                    if (taggingTemplateRef.IsPortable)
                      taggingDoc = new TaggingTemplate(TaggingTemplate.GetIdFromPortableUuid(connection, taggingTemplateRef.TaggingTemplateUuid));
                    else
                      taggingDoc = new TaggingTemplate(taggingTemplateRef.TaggingTemplateId);

                    // A relative stored name is made absolute with the current documents directory
                    // before reading.
                    if (relToDocumentFileRep)
                        filePath = m_fileRepository.GetAbsolutePathWithCurrentDocumentDirectory(filePath);
                    // Reads the file after the id has been set on the object. The connection stays
                    // open until the finally runs after the return.
                    taggingDoc.ReadFromFile(filePath);

                    return taggingDoc;
                }
                catch (Exception) { throw; }
                finally
                {
                    if (connection != null)
                      connection.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Builds its query the same way as SearchDocuments but searches templates of the given
        /// kind. It has no early null return, so every call runs a query.
        /// </summary>
        public TaggingTemplateBasic[] SearchTaggingTemplates(SearchContext searchContext, int startIndex, int endIndex, TaggingTemplateKindEnum templateKind)
        {
            lock (m_lock)
            {
                // dynamicaly instantiate a QueryBuilder according to the library architecture
                try
                {
                    Renmevik.LibraryCore.WebServices.QueryBuilder.QueryBuilder queryBuilder = new Renmevik.LibraryCore.WebServices.QueryBuilder.QueryBuilder(LocalFactory.Instance);
                    Queries.FullQueryParams queryParams = (Queries.FullQueryParams)queryBuilder.CreateFullQueryParams(searchContext, startIndex, endIndex);
                    DatabaseConnection connection = m_dbManagement.CreateDBConnection();
                    try
                    {
                        connection.OpenConnection();
                        return TaggingTemplateBasicLocal.SearchTaggingTemplate(connection, queryParams, templateKind);
                    }
                    finally
                    {
                        connection.CloseConnection();
                    }
                }
                catch (SqliteException e)
                {
                    throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_SQLERROR, e.Message);
                }
            }
        }

        #endregion

        #region Utils methods

        /// <summary>
        /// Sets the database root and the documents directory. Example: with no override,
        /// LocalApplicationData/Renmevik/Library for the root and
        /// LocalApplicationData/Renmevik/Library/Documents for the documents. Directories are not
        /// created here.
        /// </summary>
        private void InitializeDBDirectoryLocation(string alternateRootDir)
        {
            // Null and empty both select the default root. Only fields are assigned, so calling
            // this again simply replaces both paths.
            if (String.IsNullOrEmpty(alternateRootDir))
            {
                // LocalApplicationData is per user, so each user account gets its own database and
                // documents.
                string rootPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                // mkdir %LOCALAPPDATA%\Renmevik if needed
                // we store media/db
                m_databaseRootDir = Path.Combine(rootPath, RENMEVIK_APP_PATH);
            }
            else
            {
                m_databaseRootDir = alternateRootDir;
            }

            // The documents directory is derived from the root whether the root is the default or
            // an override.
            m_documentBaseDir = Path.Combine(m_databaseRootDir, DOC_DIR_SUPB_PATH);
        }

        /// <summary>
        /// Writes the document file, then inserts its row, which is the path AddNewDocument and
        /// AddNewSynchronizedDocument share. The nested lock is reentrant for callers that already
        /// hold m_lock.
        /// </summary>
        private void InternalSaveNewDocument(IDocument document, string filePath, bool synchronized)
        {
          lock (m_lock)
          {
            Document doc = (Document)document;

            try
            {
                // Records whether the name is generated. This decides the stored path form and the
                // flag given to SaveNewToDatabase.
                bool foundEmpty = String.IsNullOrEmpty(filePath);

                if (foundEmpty)
                {
                    // The third argument is true here and false for tagging templates; the second
                    // is 0, as noted.
                    filePath = m_fileRepository.CreateInternalPersistencyFilename(true /* withMask */,
                                                                                   0 /*no CBS so 0*/, true);
                }

                // ESTIMATION of the database secure size (we don't want to save a tagging tpl if there is probably not anymore space left on the disk / or other errors writing the file)
                DatabaseConnection connection;

                // 1. Save the file on disk anyway
                try
                {
                  // A failed file write means no row is inserted. The ERR_IO_LOW_ERROR raised here
                  // is caught by the outer handler and rewrapped as ERR_INTERNAL_UNKNOWN with its
                  // message.
                  doc.SaveToFile(filePath);
                }
                catch (Exception ex)
                {
                  LibraryCoreException e = new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_IO_LOW_ERROR, ex.Message);
                    throw e;
                }

                // 2. Reserve an id in the database
                connection = m_dbManagement.CreateDBConnection();
                try
                {
                    connection.OpenConnection();

                    // A generated path is stored as its bare file name, for example
                    // "C:/x/Documents/d1.ext" becomes "d1.ext". A caller path is stored unchanged.
                    if (foundEmpty)
                    {
                        doc.SaveNewToDatabase(connection, Path.GetFileName(filePath), foundEmpty);
                    }
                    else
                    {
                        doc.SaveNewToDatabase(connection, filePath, foundEmpty);
                    }                    
                }
                finally
                {
                    // This connection is separate from any connection the caller holds;
                    // AddNewSynchronizedDocument closes its own before calling in.
                    connection.CloseConnection();
                }
            }
            catch (Exception e)
            {
                // Callers therefore see ERR_INTERNAL_UNKNOWN for any failure of the save, IO
                // failures included.
                throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_INTERNAL_UNKNOWN, e.Message);
            }
          }
        }

        /// <summary>
        /// Common body of UpdateDocument, FastUpdateDocument and UpdateDocumentWithUploadSynchData,
        /// where a null hint means a full database update. It requires a nonzero id, finds where
        /// the file lives, rewrites that file in place, then updates the row on the same
        /// connection.
        /// </summary>
        private void InternalUpdateDocument(IDocument document, DocumentFastUpdateHint updateHint)
        {
          lock (m_lock)
          {
            DatabaseConnection connection = null;

            try
            {
              // Id 0 means the document was never saved. The check runs before any connection is
              // created.
              if (document.Id == 0)
              {
                throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR,
                    "call to UpdateDocument while document id = 0 (has not been saved previously)");
              }

              connection = m_dbManagement.CreateDBConnection();
              // Opened without an inner try. The outer finally closes it because connection is
              // already assigned by this point.
              connection.OpenConnection();

              // 1. Get the current local file repository path
              bool relToDocumentFileRep;
              string filePath = Document.GetPersistencyFilePath(connection, (int)document.Id,
                                                                        false, out relToDocumentFileRep);

              // An empty path means no row holds a file for this id; the message carries the id.
              if (String.IsNullOrEmpty(filePath))
              {
                throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR,
                        String.Format("persistency file name is empty for docid = {0}", document.Id));
              }

              Document connectionDoc = (Document)document;

              // A relative stored name is resolved against the current documents directory, so
              // files follow the directory of the open session.
              if (relToDocumentFileRep)
                  filePath = m_fileRepository.GetAbsolutePathWithCurrentDocumentDirectory(filePath);

              // 2. Save it to the actual filename in persistancy
              connectionDoc.SaveToFile(filePath);

              // 3. Update the database from memory
              // we want to reset the lock date.
              // this information will be stored in the connection processing method
              connectionDoc.UpdateInDatabase(connection, updateHint);
            }
            catch (Exception e)
            {
              // Every failure, including the checks above, surfaces as ERR_INTERNAL_ERROR with the
              // original message.
              throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, e.Message);
            }
            finally
            {
              if (connection != null)
                connection.CloseConnection();
            }
          }
        }

        /// <summary>
        /// Reads a document from its file only, on a connection the caller has already opened, and
        /// takes no lock itself because both callers hold m_lock. GetDocument completes the result
        /// with database values. MoveLocalDocumentToSynchronizedCollection uses it only to inspect
        /// media.
        /// </summary>
        private Document LoadDocPartialFromId(IDatabaseConnection connection, int docId)
        {
            // 1. Get the current local file repository path
            bool relToDocumentFileRep;
            string filePath = Document.GetPersistencyFilePath(connection, docId,
                                                                      false, out relToDocumentFileRep);

            // No stored path is reported as null rather than as an exception.
            if (String.IsNullOrEmpty(filePath))
            {
                // no document for requested id
                return null;
            }

            // all document type at the moment are at least taggable documents, whatever value fits
            Document document = new Document(docId);
            // Relative names are resolved the same way as in the update and delete paths.
            if (relToDocumentFileRep)
                filePath = m_fileRepository.GetAbsolutePathWithCurrentDocumentDirectory(filePath);

            // Errors from reading the file are not caught here and reach the caller's handlers.
            document.ReadFromFile(filePath);
            return document;
        }

        #endregion

        #region Private members

        /// <summary>
        /// Relative path appended to LocalApplicationData to form the default root.
        /// </summary>
        private const string RENMEVIK_APP_PATH = "Renmevik/Library";
        /// <summary>
        /// Subfolder of the root that holds the persistency files.
        /// </summary>
        private const string DOC_DIR_SUPB_PATH = "Documents";
        /// <summary>
        /// Passed to LocalDatabaseManagement together with the root directory.
        /// </summary>
        private const string DATABASE_NAME = "JalveTraHeimdal";

        /// <summary>
        /// Set by InitializeDBDirectoryLocation and null until a session is opened.
        /// </summary>
        private string m_databaseRootDir;
        /// <summary>
        /// Always the root combined with DOC_DIR_SUPB_PATH, and used to initialize the file
        /// repository.
        /// </summary>
        private string m_documentBaseDir;

        private FileRepository m_fileRepository;
        /// <summary>
        /// Null until a session open succeeds, and reset to null when database creation fails.
        /// </summary>
        private LocalDatabaseManagement m_dbManagement  = null;

        /// <summary>
        /// Guards all shared state. It is reentrant, so the private helpers can lock again while
        /// called from public methods.
        /// </summary>
        private object m_lock;

        #endregion
    }
}
