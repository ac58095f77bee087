/*
 * Persists a library document to a relational database through parameterised commands, and keeps
 * local-only state next to the base document data: download date, source info, remote sync
 * timestamps and a media-location flag. Property changes are reported to the attached extension
 * and to event subscribers. Static helpers insert, update, delete, lock and look up rows by
 * database id. Instance methods save a new document (row first, then scenes, then segments) or
 * apply a full or hinted partial update. When a downloaded remote copy replaces a local one,
 * MergeRemoteWithLocal carries over the local identity and local file paths, matching media by the
 * last path segment of their remote URIs. XML serialisation uses the base class, with extra
 * embedded elements for source info and download date.
 */
namespace Renmevik.Library
{
    using Renmevik.Library.Base;
    using Renmevik.Library.Data;
    using Renmevik.LibraryCore.WebServices;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// XmlSerializer calls the static GetSchema named here to get the type's schema name, and
    /// GetSchema takes that name from the base document class.
    /// </summary>
    [XmlSchemaProvider("GetSchema")]
    internal class Document : Renmevik.Library.Data.Document, IDocument, IReferencable, INotifyPropertyChanged, IParentHood, ILibraryEntityVisitable, IReferenceBuildable, IReferenceLocator, IOwnership, IXmlSerializable
    {
        /// <summary>
        /// Extension object set through the Extension property. NotifyPropertyChanged forwards
        /// every notification to it, and InitAggregate is called on it with this document when it
        /// is attached and with null when it is detached.
        /// </summary>
        private IAggregatedObject m_aggregatedObject;
        /// <summary>
        /// Assigned only by SetParent, which casts the given owner to IOwnership.
        /// </summary>
        private IOwnership m_parent;
        /// <summary>
        /// Set to the current UTC time when the document is constructed. It is written and read as
        /// the DownloadDate element, and it is copied by DerivedDeepCopyTo and by
        /// MergeRemoteWithLocal.
        /// </summary>
        private DateTime m_downloadDate;
        /// <summary>
        /// Created with a back reference to this document. It is serialised inside the "si" element
        /// and deep-copied into the target's own instance by DerivedDeepCopyTo.
        /// </summary>
        private DocumentSourceInfo m_sourceInfo;
        /// <summary>
        /// Stored in the database as the MediaAreLocal bit of the BoolFlags column, not as a column
        /// of its own.
        /// </summary>
        private bool m_mediaAreLocal;
        /// <summary>
        /// DateTimeOffset.MinValue means unset. The insert and update commands write it as NULL,
        /// and MoveLocalDocumentToSynchronizedCollection resets the column to NULL.
        /// </summary>
        private DateTimeOffset m_modifiedDateRemote;
        /// <summary>
        /// Uses the same MinValue-means-unset rule as m_modifiedDateRemote, and is written as NULL
        /// when unset.
        /// </summary>
        private DateTimeOffset m_lastSynchTSRemote;
        /// <summary>
        /// Recognised by DerivedReadXmlAsEmbedded so that the element is consumed on read.
        /// DerivedWriteXmlAsEmbedded does not write it.
        /// </summary>
        private const string MODIFIED_DATE_ELEMENT_NAME = "ModifiedDate";
        private const string DOWNLOAD_ELEMENT_NAME = "DownloadDate";
        private const string SOURCEINFO_ELEMENT_NAME = "si";
        /// <summary>
        /// Returned through SupportedFileType and SupportedFileExtension.
        /// </summary>
        private const string FILE_EXTENSION = ".dfp";
        private object m_lock;
        private const string NAME_PROP_NAME = "Name";
        private const string ModifiedDatePropertyName = "ModifiedDate";
        private const string DownloadDatePropertyName = "DownloadDate";

        /// <summary>
        /// Deletes the Document row with this id. The affected-row count is not checked, so an id
        /// that has no row causes no error.
        /// </summary>
        public static void DeleteFromId(IDatabaseConnection connection, int docId)
        {
            using (IDbCommand comm = CreateDocumentDeleteFromIdCommand(connection.Connection, docId))
            {
                int affectedRows = comm.ExecuteNonQuery ();
            }
        }

        /// <summary>
        /// Returns the persistency path of the document, or null when no row matches. When
        /// onlyInternal is true, the SQL also drops rows whose IsInternal is not 1, so an external
        /// document then gives null and isInternal false.
        /// </summary>
        public static string GetPersistencyFilePath(IDatabaseConnection connection, int docId, bool onlyInternal, out bool isInternal)
        {
            string path = null;
            // The out parameter is set before the query so it has a defined false value when no
            // row is found.
            isInternal = false;

            IDbCommand com = CreateDocumentGetPersistencyFilePathCommand(connection.Connection, docId, onlyInternal);
            IDataReader reader = com.ExecuteReader ();

            // Each row read overwrites path and isInternal, so the method returns the values of
            // the last row read.
            while (reader.Read ())
            {
                path = reader.GetString (0);
                // IsInternal is read as an integer and only the value 1 counts as true.
                isInternal = (reader.GetInt32 (1) == 1);
            }

            reader.Close ();
            com.Dispose ();

            return path;
        }

        /// <summary>
        /// Builds a DocumentIdUpdater that maps reference ids to database ids for every scene of
        /// the document and every segment under those scenes. The UNION query returns both kinds of
        /// row in one result set.
        /// </summary>
        public static DocumentIdUpdater GetIdUpdaterForDocId(IDatabaseConnection connection, int docId)
        {
            IDbCommand com = CreateDocumentGetRefIdIdsMappingCommand (connection.Connection, docId);
            IDataReader reader = com.ExecuteReader();

            DocumentIdUpdater idUpdater = new DocumentIdUpdater();

            /* Save the docId in the idUpdater */
            idUpdater.DocumentDBId = docId;

            while (reader.Read ())
            {
                Int32 id = reader.GetInt32 (0);
                Int32 refId = reader.GetInt32 (1);
                // Arguments are passed reference id first, then database id. Column 0 of the query
                // is the database id and column 1 is the reference id.
                idUpdater.AddMapping (refId, id);
            }

            reader.Close ();
            com.Dispose ();

            return idUpdater;
        }

        /// <summary>
        /// Refreshes the fields that live only in the database: remote modified date, last sync
        /// timestamp, flags, CBSId, and the stored ModifiedDate. The document must have been saved
        /// before (Id != 0), otherwise it throws. If the row is missing, nothing changes.
        /// </summary>
        public void LoadDBOnlyOrOverriddenProperties(IDatabaseConnection connection)
        {
            if (Id == 0)
            {
                throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "call to Document.LoadDBOnlyProperties for a document with DBId == 0 (never been saved to database)");
            }


            using (IDbCommand comm = CreateDBOnlyPropertiesGetCmd(connection.Connection, (int)Id))
            {
                using (IDataReader reader = comm.ExecuteReader(CommandBehavior.SingleRow))
                {
                    if (reader.Read())
                    {
                        // Column indexes follow the select list of CreateDBOnlyPropertiesGetCmd: 0
                        // ModifiedDateRemote, 1 LastSynchTSRemote, 2 BoolFlags, 3 CBSId, 4
                        // ModifiedDate.
                        DBFlagsEnum flags = (DBFlagsEnum)reader.GetInt32(2);
                        m_mediaAreLocal = ((flags & DBFlagsEnum.MediaAreLocal) != 0);
                        m_modifiedDateRemote = SQLQueryHelpers.ReadDateTimeOffsetFromReader(reader, 0);
                        m_lastSynchTSRemote = SQLQueryHelpers.ReadDateTimeOffsetFromReader(reader, 1);
                        // A NULL CBSId becomes 0, the same value the insert and update commands
                        // turn back into NULL.
                        CBSId = reader.IsDBNull(3) ? 0 : reader.GetInt64(3);
                        // Assigned through the ModifiedDate property, so PropertyChanged fires.
                        // Only the clock time of the offset value is kept (its DateTime part).
                        ModifiedDate = SQLQueryHelpers.ReadDateTimeOffsetFromReader(reader, 4).DateTime;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts this document as a new row and then saves its scene and segment lists. A null or
        /// empty persistencyPath throws ArgumentNullException, and an Id that is already set throws
        /// LibraryCoreException, so a document can only be inserted once through this method.
        /// </summary>
        public void SaveNewToDatabase(IDatabaseConnection connection, string persistencyPath, bool isInternal)
        {
            if (String.IsNullOrEmpty(persistencyPath))
                throw new ArgumentNullException("persistencyPath in Document.SaveNewToDatabase");

            if (Id != 0)
                throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "call to Document.SaveNewToDatabase while document is already saved");
            
            // The cached overall video duration is computed from the current scene list at save
            // time. Keywords and Scenes are cast to their concrete list types, which the command
            // builders need.
            using (IDbCommand comm = CreateDocumentInsertCommand (connection.Connection, this.Uuid, this.Name, this.CommentDescription, this.Date, this.ModifiedDate, 
                                                                  (KeywordList)this.Keywords, this.Thumbnail, ((SceneList)this.Scenes).GetOveralVideoDuration(), this.OveralMediaSizeInBytes,
                                                                  persistencyPath, isInternal, this.ThumbnailRemote, m_modifiedDateRemote, m_lastSynchTSRemote, m_mediaAreLocal, CBSId))
            {
                int nRes = comm.ExecuteNonQuery ();
            }

            // The new id is read from the connection straight after the insert, before any other
            // insert runs on it. It is assigned before scenes and segments are saved, and scenes
            // are saved before segments.
            SetId(connection.GetLastInsertedId());

            ((SceneList)Scenes).SaveNewToDatabase(connection);
            ((SegmentList)Segments).SaveNewToDatabase(connection);
        }

        /// <summary>
        /// Chooses between a full rewrite and a targeted change from the hint. A Document hint only
        /// rewrites the row. A Scene hint rewrites the row and then adds, syncs or deletes scenes.
        /// Any other element kind is treated as a segment and leaves the row untouched.
        /// </summary>
        public void UpdateInDatabase(IDatabaseConnection connection, DocumentFastUpdateHint fastUpdateHint)
        {
            // if no hint found, do update with full document only
            if (fastUpdateHint == null)
            {
                FullUpdateInDatabase(connection);
                return;
            }

            // The document row carries CachedOverallVideoDuration, which is computed from the
            // scene list, so scene hints refresh the row as well as document hints do.
            if (fastUpdateHint.Element == DocumentFastUpdateHint.UpdatedElementKind.Document || fastUpdateHint.Element == DocumentFastUpdateHint.UpdatedElementKind.Scene)
            {
                UpdateDatabaseValues(connection);
            }

            // A Document hint is complete at this point. Every element kind other than Document
            // and Scene goes to the final branch and is handled as a segment.
            if (fastUpdateHint.Element == DocumentFastUpdateHint.UpdatedElementKind.Document)
            {
                return;
            }
            else if (fastUpdateHint.Element == DocumentFastUpdateHint.UpdatedElementKind.Scene)
            {
                // for a scene, we can't just insert it because it may has already been inserted  previously
                if (fastUpdateHint.Operation == DocumentFastUpdateHint.UpdateOperationKind.Added || fastUpdateHint.Operation == DocumentFastUpdateHint.UpdateOperationKind.AddedMultiple)
                {
                    ((SceneList)Scenes).CreateNonExistingInDatabase(connection);
                }
                else if (fastUpdateHint.Operation == DocumentFastUpdateHint.UpdateOperationKind.Modified)
                {
                    ((SceneList)Scenes).SynchWithDatabase(connection);
                }
                else if (fastUpdateHint.Operation == DocumentFastUpdateHint.UpdateOperationKind.Deleted)
                {
                    // Deletion goes straight to the database by row id, so only a DatabaseId
                    // locator is accepted. Any other locator kind throws ArgumentException before
                    // anything is deleted.
                    if (fastUpdateHint.LocatorKind != DocumentFastUpdateHint.LocatorKindKind.DatabaseId)
                    {
                        throw new ArgumentException("FastUpdateHint locator kind must be \"DatabaseId\" when operation is \"Deleted\"");
                    }

                    Scene.DeleteFromId(connection, fastUpdateHint.Locator);
                }
            }
            else
            {               
                // for a segment, we can't just insert it because it may has already been inserted  previously         
                if (fastUpdateHint.Operation == DocumentFastUpdateHint.UpdateOperationKind.Added || fastUpdateHint.Operation == DocumentFastUpdateHint.UpdateOperationKind.AddedMultiple)
                {
                    ((SegmentList)Segments).CreateNonExistingInDatabase(connection, true);
                }
                else if (fastUpdateHint.Operation == DocumentFastUpdateHint.UpdateOperationKind.Modified)
                {
                    // The modified segment is found in the in-memory list by one of three locator
                    // kinds: list index, local database id or reference id.
                    Segment updatedSegment =null;
                    if (fastUpdateHint.LocatorKind == DocumentFastUpdateHint.LocatorKindKind.IndexInList)
                    {
                        updatedSegment = (Segment) Segments[fastUpdateHint.Locator];
                    }
                    else if(fastUpdateHint.LocatorKind == DocumentFastUpdateHint.LocatorKindKind.DatabaseId)
                    {
                        updatedSegment = ((SegmentList)Segments).LocateSegmentByLocalDbId(fastUpdateHint.Locator);
                    }
                    else // fastUpdateHint.LocatorKind == DocumentFastUpdateHint.LocatorKindKind.ReferenceId
                    {
                        updatedSegment = ((SegmentList)Segments).LocateSegmentByRefId(fastUpdateHint.Locator);
                    }

                    // If the locator finds no segment, the method throws ERR_NOT_FOUND_UPDATE_HINT
                    // and nothing is written.
                    if (updatedSegment == null)
                    {
                        throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_NOT_FOUND_UPDATE_HINT);
                    }

                    updatedSegment.UpdateToDatabase(connection);
                }
                else if (fastUpdateHint.Operation == DocumentFastUpdateHint.UpdateOperationKind.Deleted)
                {
                    if (fastUpdateHint.LocatorKind != DocumentFastUpdateHint.LocatorKindKind.DatabaseId)
                    {
                        throw new ArgumentException("FastUpdateHint locator kind must be \"DatabaseId\" when operation is \"Deleted\"");
                    }

                    Segment.DeleteSegmentFromId(connection, fastUpdateHint.Locator);
                }
            }
        }

        /// <summary>
        /// Rewrites every mutable column of the existing row from the current in-memory values. It
        /// throws when Id is 0. Guid, Date, PersistencyPath and IsInternal are not in the update
        /// statement, so they keep the values from the insert.
        /// </summary>
        internal void UpdateDatabaseValues(IDatabaseConnection connection)
        {
            if (Id == 0)
            {
                throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "call to Document.UpdateDatabaseValues while document id = 0");
            }

            using (IDbCommand comm = CreateDocumentUpdateCommand(connection.Connection, (int)Id, this.Name, this.CommentDescription, (KeywordList)this.Keywords, this.Thumbnail, ((SceneList)Scenes).GetOveralVideoDuration(), 
                                     OveralMediaSizeInBytes, this.ThumbnailRemote, m_modifiedDateRemote, m_lastSynchTSRemote, m_mediaAreLocal, CBSId, ModifiedDate))
            {
                comm.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Locking works as a test-and-set: the update only matches when Lock = 0, so a true result
        /// means this call changed the row. For example, if two callers lock the same document, the
        /// first updates 1 row and gets true, and the second updates 0 rows and gets false. A
        /// missing id also gives false. Unlocking always returns true.
        /// </summary>
        internal static bool SetDocumentLock(IDatabaseConnection connection, int docId, bool doLock)
        {
            if (docId == 0)
            {
                throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "call to SetDocumentLock with docId == 0");
            }

            using (IDbCommand comm = CreateDocumentSetLockCmd(connection.Connection, docId, doLock))
            {
                if (doLock)
                {
                    int nbUpdatedRows = comm.ExecuteNonQuery();
                    return nbUpdatedRows == 1;
                }
                else
                {
                    // no need to check return code to care whether any row was updated or not
                    comm.ExecuteNonQuery();

                    return true;
                }
            }
        }

        /// <summary>
        /// A docId of 0 returns false without querying. A missing row or a NULL Lock also counts as
        /// unlocked. The final cast expects the provider to return the Lock value as a long.
        /// </summary>
        internal static bool IsDocumentLocked(IDatabaseConnection connection, int docId)
        {
            if (docId == 0)
            {
                return false;
            }

            using (IDbCommand comm = CreateDocumentIsLockedCmd(connection.Connection, docId))
            {
                object retVal = comm.ExecuteScalar();
                if (retVal == null || Object.ReferenceEquals(retVal, DBNull.Value))
                {
                    return false;
                }

                return ((long)retVal) == 1;
            }
        }

        /// <summary>
        /// Clears Lock on every Document row, whatever its current value.
        /// </summary>
        internal static void UnlockAllDocuments(IDatabaseConnection connection)
        {
            using (IDbCommand comm = CreateUnlockAllDocumentsCmd(connection.Connection))
            {
                comm.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Attaches a document that is in no collection to targetCollId and clears its remote sync
        /// columns. It throws ERR_DOCUMENT_IS_NOT_LOCAL if the document already belongs to a
        /// collection. The three commands run one after another, and no transaction is opened here.
        /// </summary>
        internal static void MoveLocalDocumentToSynchronizedCollection(IDatabaseConnection connection, int localDocumentId, int targetCollId)
        {
            // Make sure the doc is not a synchronized doc (because we don't want to associate a doc with 2 collections)
            using (IDbCommand verifComm = connection.Connection.CreateCommand())
            {
                verifComm.CommandText = @"
select d.id
from Document as d left outer join
     CollDoc on CollDoc.Document = d.id
where d.id = @docId and CollDoc.Collection is not null
;";
                SQLQueryHelpers.AddValueParam(verifComm, "@docId", localDocumentId);
                var qResult = verifComm.ExecuteScalar();
                // The query returns a row only when a CollDoc link exists, and ExecuteScalar then
                // gives its id. A document with no link, or a docId with no Document row, gives
                // null and passes the check.
                if (qResult != null)  // means CollId is not NULL
                    throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_DOCUMENT_IS_NOT_LOCAL, localDocumentId.ToString());
            }

            // associate coll and doc
            using (IDbCommand insertComm = connection.Connection.CreateCommand())
            {
                insertComm.CommandText = @"
insert into CollDoc (Collection, Document) VALUES (@ColldId, @DocId);";

                SQLQueryHelpers.AddValueParam(insertComm, "@DocId", localDocumentId);
                SQLQueryHelpers.AddValueParam(insertComm, "@ColldId", targetCollId);
                insertComm.ExecuteNonQuery();
            }

            // unset the remote properties
            using (IDbCommand verifComm = connection.Connection.CreateCommand())
            {
                // Sets the remote columns to NULL. LoadDBOnlyOrOverriddenProperties reads a NULL
                // CBSId back as 0.
                verifComm.CommandText = @"
update Document set LastSynchTSRemote = NULL, ModifiedDateRemote = NULL, CBSId = NULL where id = @DocId";

                SQLQueryHelpers.AddValueParam(verifComm, "@DocId", localDocumentId);
                verifComm.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes the whole document: the row first, then existing segments are pruned or updated,
        /// then scenes are synchronised, then new segments are inserted. This order puts segment
        /// deletions before scene changes and segment inserts after them. Segments refer to scenes
        /// through SceneId, as the id-mapping query's join shows.
        /// </summary>
        private void FullUpdateInDatabase(IDatabaseConnection connection)
        {
            UpdateDatabaseValues(connection);
            ((SegmentList)Segments).DeleteNoLongerExistingAndUpdateExistingInDatabase(connection);
            ((SceneList)Scenes).SynchWithDatabase(connection);
            ((SegmentList)Segments).CreateNonExistingInDatabase(connection, true);
        }

        /// <summary>
        /// Builds, but does not run, the insert command. The caller owns the returned command and
        /// disposes of it.
        /// </summary>
        private static IDbCommand CreateDocumentInsertCommand(IDbConnection connection, System.Guid docGuid, string name, string description, System.DateTime date, System.DateTime modifiedDate,
                                                             KeywordList keywords, 
                                                             string thumbnail, Int64 cachedOveralVideoDuraction, long overallMediaSizeInBytes, string persistencyPath, bool isInternal,
                                                             string thumbnailRemote, DateTimeOffset modifiedDateRemote, DateTimeOffset lastSynchTSRemote, bool mediaAreLocal, Int64 CBSId)
        {
            IDbCommand comm = connection.CreateCommand();

            comm.CommandText = "INSERT INTO Document(Name, Name_NA, guid, Description, Date, ModifiedDate, Keywords, Keywords_NA, Thumbnail, CachedOverallVideoDuration, OverallMediaSizeInBytes, PersistencyPath, "
                                                     + "IsInternal, ThumbnailRemote, ModifiedDateRemote, LastSynchTSRemote, BoolFlags, CBSId) VALUES(@Name, @Name_NA, @guid, @Description, @Date, @ModifiedDate, @Keywords, @Keywords_NA, "
                                                     + "@Thumbnail, @CachedOverallVideoDuration, @OverallMediaSizeInBytes, @PersistencyPath, @IsInternal, @ThumbnailRemote, @ModifiedDateRemote, @LastSynchTSRemote, @BoolFlags, @CBSId)";
            SQLQueryHelpers.AddValueParam(comm, "@Name", name);
            // Name_NA holds the name with diacritics removed. A null or empty name stores NULL
            // there.
            SQLQueryHelpers.AddValueParam(comm, "@Name_NA", String.IsNullOrEmpty(name) ? null : Keyword.RemoveDiacritics(name));
            SQLQueryHelpers.AddValueParam(comm, "@Description", description == null ? "" : description);
            SQLQueryHelpers.AddValueParam(comm, "@Date", date);
            // The date is marked UTC without being converted and stored as a round-trip "o"
            // string. For example, a value holding 14:00 is stored as 14:00 with a Z suffix,
            // whatever its original Kind.
            SQLQueryHelpers.AddValueParam(comm, "@ModifiedDate", System.DateTime.SpecifyKind(modifiedDate, DateTimeKind.Utc).ToString("o"));
            // With no keyword list, both keyword columns get empty strings. Otherwise the same
            // list produces a plain column and a diacritic-free column.
            if (keywords == null)
            {
                SQLQueryHelpers.AddValueParam(comm, "@Keywords", "");
                SQLQueryHelpers.AddValueParam(comm, "@Keywords_NA", "");
            }
            else
            {
                SQLQueryHelpers.AddValueParam(comm, "@Keywords", keywords.GenerateDBColumn(false));
                SQLQueryHelpers.AddValueParam(comm, "@Keywords_NA", keywords.GenerateDBColumn(true));
            }
            // Format "D" writes the Guid as 32 hex digits in hyphen-separated groups.
            SQLQueryHelpers.AddValueParam(comm, "@guid", docGuid.ToString("D"));
            SQLQueryHelpers.AddValueParam(comm, "@Thumbnail", thumbnail);
            SQLQueryHelpers.AddValueParam(comm, "@PersistencyPath", persistencyPath);
            SQLQueryHelpers.AddValueParam(comm, "@IsInternal", isInternal);
            SQLQueryHelpers.AddValueParam(comm, "@CachedOverallVideoDuration", cachedOveralVideoDuraction);
            SQLQueryHelpers.AddValueParam(comm, "@OverallMediaSizeInBytes", overallMediaSizeInBytes);
            SQLQueryHelpers.AddValueParam(comm, "@ThumbnailRemote", thumbnailRemote);
            // MinValue is the unset marker and becomes NULL in the database.
            if (modifiedDateRemote == DateTimeOffset.MinValue)
            {
                SQLQueryHelpers.AddValueParam(comm, "@ModifiedDateRemote", null);
            }
            else
            {
                // Only the clock time of the offset is kept and then marked UTC. For example,
                // 10:00+02:00 is stored as 10:00Z.
                SQLQueryHelpers.AddValueParam(comm, "@ModifiedDateRemote", System.DateTime.SpecifyKind(modifiedDateRemote.DateTime, DateTimeKind.Utc).ToString("o"));
            }
            if (lastSynchTSRemote == DateTimeOffset.MinValue)
            {
                SQLQueryHelpers.AddValueParam(comm, "@LastSynchTSRemote", null);
            }
            else
            {
                SQLQueryHelpers.AddValueParam(comm, "@LastSynchTSRemote", System.DateTime.SpecifyKind(lastSynchTSRemote.DateTime, DateTimeKind.Utc).ToString("o"));
            }
            // Packs the boolean properties into one integer column, using DBFlagsEnum bit values.
            SQLQueryHelpers.AddValueParam(comm, "@BoolFlags", BoolPropertiesToFlags(mediaAreLocal));
            // A CBSId of 0 is stored as NULL, which LoadDBOnlyOrOverriddenProperties reads back as
            // 0.
            if (CBSId == 0)
            {
                SQLQueryHelpers.AddValueParam(comm, "@CBSId", null);
            }
            else
            {
                SQLQueryHelpers.AddValueParam(comm, "@CBSId", CBSId);
            }
           

            // Called after every parameter has been added, so it sees all of them, including those
            // set to null above.
            SQLQueryHelpers.ReplaceNullParameters(comm);
            
            return comm;
        }

        private static IDbCommand CreateDocumentDeleteFromIdCommand(IDbConnection connection, int docId)
        {
            IDbCommand comm = connection.CreateCommand();

            comm.CommandText = "DELETE FROM Document WHERE Document.Id = @DocId";

            SQLQueryHelpers.AddValueParam(comm, "@DocId", docId);

            return comm;
        }

        private static IDbCommand CreateDocumentGetPersistencyFilePathCommand(IDbConnection connection, int docId, bool onlyInternal)
        {
            IDbCommand comm = connection.CreateCommand();

            // When @OnlyInternal is 0 the OR is always true and IsInternal does not filter. When
            // it is 1, only internal documents match.
            comm.CommandText = "SELECT PersistencyPath, IsInternal FROM Document WHERE Document.Id = @DocId AND ((Document.IsInternal = 1) OR (@OnlyInternal = 0))";

            SQLQueryHelpers.AddValueParam(comm, "@DocId", docId);
            SQLQueryHelpers.AddValueParam(comm, "@OnlyInternal", onlyInternal ? 1 : 0);

            return comm;
        }

        private static IDbCommand CreateDocumentGetRefIdIdsMappingCommand(IDbConnection connection, int docId)
        {
            IDbCommand comm = connection.CreateCommand();

            // Scenes are selected directly by documentid. Segments are reached by joining to their
            // scene, because the segment table is linked to scene, not to document.
            comm.CommandText = "SELECT scene.id as id, scene.referenceid as referenceid from scene where scene.documentid = @docId UNION select segment.id as id, segment.referenceid as referenceid from segment inner join scene on scene.id = Segment.SceneId where scene.documentid = @docId";

            SQLQueryHelpers.AddValueParam (comm, "@docId", docId);
            
            return comm;
        }

        private static IDbCommand CreateDocumentSetLockCmd(IDbConnection connection, int docId, bool doLock)
        {
            IDbCommand comm = connection.CreateCommand();

            // The lock statement only matches an unlocked row, which lets SetDocumentLock tell
            // success from contention by the row count. The unlock statement matches regardless of
            // the current value.
            comm.CommandText = doLock ? 
@"
UPDATE Document SET Lock = 1 where id = @DocId and Lock = 0" 
: 
@"
UPDATE Document SET Lock = 0 WHERE Id = @DocId";
            
            SQLQueryHelpers.AddValueParam(comm, "@DocId", docId);
            

            return comm;
        }

        private static IDbCommand CreateUnlockAllDocumentsCmd(IDbConnection connection)
        {
            IDbCommand comm = connection.CreateCommand();

            comm.CommandText = @"
UPDATE Document SET Lock = 0;";

            return comm;
        }

        private static IDbCommand CreateDocumentIsLockedCmd(IDbConnection connection, int docId)
        {
            IDbCommand comm = connection.CreateCommand();

            comm.CommandText = @"
select Lock from Document where id = @DocId;";

            SQLQueryHelpers.AddValueParam(comm, "@DocId", docId);

            return comm;
        }

        /// <summary>
        /// Builds the update used by UpdateDatabaseValues. It applies the same null-to-empty,
        /// MinValue-to-NULL and zero-CBSId-to-NULL rules as the insert builder.
        /// </summary>
        private static IDbCommand CreateDocumentUpdateCommand(IDbConnection connection, int docId, string name, string description,
                                                               KeywordList keywords,
                                                               string thumbnail, Int64 cachedOveralVideoDuraction, long overallMediaSizeInBytes,
                                                               string thumbnailRemote, DateTimeOffset modifiedDateRemote, DateTimeOffset lastSynchTSRemote, bool mediaAreLocal, Int64 CBSId,
                                                               DateTime modifiedDate)
        {
            IDbCommand comm = connection.CreateCommand();

            comm.CommandText = @"update Document
  set Name = @Name, Name_NA = @Name_NA, Description = @Description, ModifiedDate = @ModifiedDate, Keywords = @Keywords,
             Keywords_NA = @Keywords_NA, Thumbnail = @Thumbnail, CachedOverallVideoDuration = @CachedOverallVideoDuration,
             OverallMediaSizeInBytes = @OverallMediaSizeInBytes, ThumbnailRemote = @ThumbnailRemote,
             ModifiedDateRemote = @ModifiedDateRemote, LastSynchTSRemote = @LastSynchTSRemote, BoolFlags = @BoolFlags, CBSId = @CBSId
  where Document.id = @DocId";

            SQLQueryHelpers.AddValueParam(comm, "@Name", name);
            SQLQueryHelpers.AddValueParam(comm, "@Name_NA", Keyword.RemoveDiacritics(name));
            SQLQueryHelpers.AddValueParam(comm, "@Description", description == null ? "" : description);
            // ModifiedDate is stored with the same mark-as-UTC round-trip formatting as in the
            // insert.
            SQLQueryHelpers.AddValueParam(comm, "@ModifiedDate", System.DateTime.SpecifyKind(modifiedDate, DateTimeKind.Utc).ToString("o"));
            if (keywords == null)
            {
                SQLQueryHelpers.AddValueParam(comm, "@Keywords", "");
                SQLQueryHelpers.AddValueParam(comm, "@Keywords_NA", "");
            }
            else
            {
                SQLQueryHelpers.AddValueParam(comm, "@Keywords", keywords.GenerateDBColumn(false));
                SQLQueryHelpers.AddValueParam(comm, "@Keywords_NA", keywords.GenerateDBColumn(true));
            }
            SQLQueryHelpers.AddValueParam(comm, "@Thumbnail", thumbnail);
            SQLQueryHelpers.AddValueParam(comm, "@CachedOverallVideoDuration", cachedOveralVideoDuraction);
            SQLQueryHelpers.AddValueParam(comm, "@OverallMediaSizeInBytes", overallMediaSizeInBytes);
            SQLQueryHelpers.AddValueParam(comm, "@DocId", docId);
            SQLQueryHelpers.AddValueParam(comm, "@ThumbnailRemote", thumbnailRemote);
            if (modifiedDateRemote == DateTimeOffset.MinValue)
            {
                SQLQueryHelpers.AddValueParam(comm, "@ModifiedDateRemote", null);
            }
            else
            {
                SQLQueryHelpers.AddValueParam(comm, "@ModifiedDateRemote", System.DateTime.SpecifyKind(modifiedDateRemote.DateTime, DateTimeKind.Utc).ToString("o"));
            }
            if (lastSynchTSRemote == DateTimeOffset.MinValue)
            {
                SQLQueryHelpers.AddValueParam(comm, "@LastSynchTSRemote", null);
            }
            else
            {
                SQLQueryHelpers.AddValueParam(comm, "@LastSynchTSRemote", System.DateTime.SpecifyKind(lastSynchTSRemote.DateTime, DateTimeKind.Utc).ToString("o"));
            }
            SQLQueryHelpers.AddValueParam(comm, "@BoolFlags", BoolPropertiesToFlags(mediaAreLocal));
            if (CBSId == 0)
            {
                SQLQueryHelpers.AddValueParam(comm, "@CBSId", null);
            }
            else
            {
                SQLQueryHelpers.AddValueParam(comm, "@CBSId", CBSId);
            }


            SQLQueryHelpers.ReplaceNullParameters(comm);
            

            return comm;
        }

        /// <summary>
        /// The select order must stay in step with the column indexes used in
        /// LoadDBOnlyOrOverriddenProperties.
        /// </summary>
        private static IDbCommand CreateDBOnlyPropertiesGetCmd(IDbConnection connection, int docId)
        {
            IDbCommand comm = connection.CreateCommand();

            comm.CommandText = @"select ModifiedDateRemote, LastSynchTSRemote, BoolFlags, CBSId, ModifiedDate
from Document
where id = @DocId
";

            SQLQueryHelpers.AddValueParam(comm, "@DocId", docId);

            return comm;
        }

        /// <summary>
        /// Turns the boolean properties into the BoolFlags integer: true gives 1 and false gives 0.
        /// </summary>
        private static int BoolPropertiesToFlags(bool mediaAreLocal)
        {
            DBFlagsEnum flags = 0;
            if (mediaAreLocal)
            {
                flags |= DBFlagsEnum.MediaAreLocal;
            }
            return (int)flags;
        }

        /// <summary>
        /// Factory that passes drawing-document and device-track-extension creation to
        /// DocumentFactory.Instance and takes everything else from DefaultFactory. SlicingDocument
        /// is built with it.
        /// </summary>
        private class SlicingDocumentFactory : DefaultFactory, IElementFactory
        {
            public override Base.IDrawingDocument CreateDrawingDocument()
            {
                return DocumentFactory.Instance.CreateDrawingDocument();
            }

            public override IDeviceTrackExtension CreateDeviceTrackExtension(Guid kind)
            {
                return DocumentFactory.Instance.CreateDeviceTrackExtension(kind);
            }
        }

        /// <summary>
        /// Plain base-class document built with SlicingDocumentFactory. GetBaseDeepCopy uses it to
        /// produce a copy that is not this derived type.
        /// </summary>
        private class SlicingDocument : Renmevik.Library.Base.Document
        {
            public SlicingDocument() : base(new SlicingDocumentFactory())
            {
            }
        }

        /// <summary>
        /// Bit values stored in the BoolFlags column. Only MediaAreLocal (bit value 1) is defined.
        /// </summary>
        [Flags]
        private enum DBFlagsEnum
        {
            MediaAreLocal = 1
        }

        /// <summary>
        /// Creates an unsaved document (Id 0) whose download date is now in UTC. Both remote
        /// timestamps start unset and media are marked as not local.
        /// </summary>
        public Document() : base(DocumentFactory.Instance)
        {
            m_lock = new object();
            m_sourceInfo = new DocumentSourceInfo(this);
            m_downloadDate = DateTime.UtcNow; 

            m_mediaAreLocal = false;
            m_modifiedDateRemote = DateTimeOffset.MinValue;
            m_lastSynchTSRemote = DateTimeOffset.MinValue;
        }

        /// <summary>
        /// Creates a document bound to an existing row id. The remote fields keep their default
        /// values, and default(DateTimeOffset) equals DateTimeOffset.MinValue, so they still count
        /// as unset.
        /// </summary>
        public Document(long localDBId) : base(DocumentFactory.Instance)
        {
            m_lock = new object();
            m_sourceInfo = new DocumentSourceInfo(this);
            m_downloadDate = DateTime.UtcNow;
            SetId(localDBId);
        }

        /// <summary>
        /// Static schema hook named by the XmlSchemaProvider attribute. It returns the base
        /// document's schema.
        /// </summary>
        public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
        {
            return Renmevik.Library.Base.Document.GetSchema(schemaSet);
        }

        /// <summary>
        /// Hides the base method and passes the call on to the base unchanged.
        /// </summary>
        public new void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
        }

        /// <summary>
        /// Hides the base method and passes the call on to the base unchanged.
        /// </summary>
        public new void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
        }

        /// <summary>
        /// Two documents match when their CBSId values are equal, so two documents that both have
        /// CBSId 0 also compare equal.
        /// </summary>
        public bool CompareRemoteIds(Document other)
        {
            return this.CBSId == other.CBSId;
        }

        public bool CompareDBRemoteId(long id)
        {
            return this.CBSId == id;
        }

        public static string SupportedFileType
        {
            get
            {
                return FILE_EXTENSION;
            }
        }

        /// <summary>
        /// Builds a new one-element array on each call, so a caller that changes it does not affect
        /// other callers.
        /// </summary>
        public string[] SupportedFileExtension
        {
            get
            {
                string[] exts = {SupportedFileType};
                return exts;
            }
        }

        public System.Guid Guid
        {
            get
            {
                return Uuid;
            }
        }

        /// <summary>
        /// Returns CBSId unchanged. A value of 0 means no remote association.
        /// </summary>
        public long RemoteDBId
        {
            get
            {
                return this.CBSId;
            }
        }

        internal long ForeignCBSId
        {
            get
            {
                return this.CBSId;
            }
        }

        /// <summary>
        /// The setter raises a notification on every assignment, even when the value does not
        /// change. The value is persisted through BoolFlags.
        /// </summary>
        public bool MediaAreLocal
        {
            get
            {
                return m_mediaAreLocal;
            }

            set
            {
                m_mediaAreLocal = value;
                this.NotifyPropertyChanged("MediaAreLocal"); 
            }
        }

        /// <summary>
        /// Unlike most properties here, this setter raises no change notification.
        /// </summary>
        internal DateTimeOffset ModifiedDateRemote
        {
            get
            {
                return m_modifiedDateRemote;
            }

            set
            {
                m_modifiedDateRemote = value;
            }
        }

        internal DateTimeOffset LastSynchTSRemote
        {
            get
            {
                return m_lastSynchTSRemote;
            }
            set
            {
                m_lastSynchTSRemote = value;
            }
        }

        /// <summary>
        /// After an upload, aligns the local sync state with the server's answer. The remote
        /// modified date is taken as UTC and copied into ModifiedDate and LastSynchTSRemote, so all
        /// three hold the same instant. The method then stores the remote id and media root and
        /// remaps media URLs with the returned prefix.
        /// </summary>
        internal void UpdateWithUploadUpdateSynchData(DocUploadUpdateSynchData uploadSynchData)
        {
            // SpecifyKind Utc makes the new DateTimeOffset carry a +00:00 offset, so the clock
            // time read later through DateTime is the same UTC time.
            this.ModifiedDateRemote = new DateTimeOffset(DateTime.SpecifyKind(uploadSynchData.ModifiedDateRemote, DateTimeKind.Utc));
            this.ModifiedDate = this.ModifiedDateRemote.DateTime;
            this.m_lastSynchTSRemote = this.ModifiedDateRemote;
            this.CBSId = uploadSynchData.CBSId;
            this.MediaRootDirRemote = uploadSynchData.DocMediaRootDir;
            // now do update the urls of media for the document
            DocumentMediaProcessor mp = new DocumentMediaProcessor();
            mp.RemapRemoteMedia(this, uploadSynchData.MediaRemappingPrefix);
        }

        /// <summary>
        /// Hides the base property only to add a change notification. The base value is still the
        /// one stored and serialised.
        /// </summary>
        public new DateTime ModifiedDate
        {
            get
            {
                return base.ModifiedDate;
            }

            set
            {
                base.ModifiedDate = value;
                NotifyPropertyChanged("ModifiedDate");
            }
        }

        public new string Name
        {
            get
            {
                return base.Name;
            }

            set
            {
                base.Name = value;
                NotifyPropertyChanged(NAME_PROP_NAME);
            }
        }

        public new Document.KindEnum Kind
        {
            get
            {
                return base.Kind;
            }

            set
            {
                base.Kind = value;
                NotifyPropertyChanged("Kind"); 
            }
        }

        /// <summary>
        /// Setting null detaches the current extension without raising a notification. Setting a
        /// different object detaches the old one, attaches the new one and raises "Extension".
        /// Assigning the same reference again does nothing.
        /// </summary>
        public IAggregatedObject Extension
        {
            get
            {
                return m_aggregatedObject;
            }
            set
            {
                if (value == null)
                {
                    if (m_aggregatedObject != null)
                    {
                        m_aggregatedObject.InitAggregate(null);
                        m_aggregatedObject = null;
                    }
                    return;
                }

                if (!ReferenceEquals(m_aggregatedObject, value))
                {
                    if (m_aggregatedObject != null)
                    {
                        m_aggregatedObject.InitAggregate(null);
                    }
                    m_aggregatedObject = value;
                    m_aggregatedObject.InitAggregate(this);
                    NotifyPropertyChanged("Extension");
                }
            }
        }

        public DCPReference GetDCPReference(bool inAnyCase)
        {
            if (inAnyCase)
            {
                throw new System.NotImplementedException();
            }

            // The reference is built from the database Id, with -1 in its first two positions.
            return new DCPReference(-1, -1, Id);
        }

        /// <summary>
        /// Two references match when CompareTo returns 0 for this document's reference and the one
        /// given.
        /// </summary>
        public bool MatchDCPReference(DCPReference reference)
        {
            return GetDCPReference(false).CompareTo(reference) == 0;
        }

        public IDocumentElementFactory Factory
        {
            get
            {
                return DocumentFactory.Instance;
            }
        }

        public new DCPReference TaggingTemplateReference
        {
            get
            {
                return base.TaggingTemplateReference;
            }

            set
            {
                base.TaggingTemplateReference = value;
            }
        }

        /// <summary>
        /// The copy is made into a SlicingDocument. DerivedDeepCopyTo's cast to Document then gives
        /// null, so the result holds only base-class data, without the download date, source info
        /// or sync fields.
        /// </summary>
        public Renmevik.Library.Base.Document GetBaseDeepCopy()
        {
            Renmevik.Library.Base.Document d = new SlicingDocument();
            DeepCopyTo(d);
            return d;
        }

        /// <summary>
        /// Null is rejected with ArgumentNullException; use an empty string for no description. The
        /// database builders also store null as an empty string.
        /// </summary>
        public new string CommentDescription
        {
            get
            {
                return base.CommentDescription;
            }

            set
            {
                if (value == null)
                    throw new System.ArgumentNullException();
                base.CommentDescription = value;
                NotifyPropertyChanged("CommentDescription");
            }
        }

        public new DateTime Date
        {
            get
            {
                return base.Date;
            }

            set
            {
                base.Date = value;
                NotifyPropertyChanged("Date");
            }
        }

        /// <summary>
        /// Read-only view of the base keyword collection, cast to the interface type.
        /// </summary>
        public new IKeywordListList Keywords
        {
            get
            {
                return (IKeywordListList)base.Keywords;
            }
        }

        public new string Thumbnail
        {
            get
            {
                return base.Thumbnail;
            }

            set
            {
                base.Thumbnail = value;
                NotifyPropertyChanged("Thumbnail");
            }
        }

        public new string ThumbnailRemote
        {
            get
            {
                return base.ThumbnailRemote;
            }

            set
            {
                base.ThumbnailRemote = value;
                NotifyPropertyChanged("ThumnailRemote");
            }
        }

        public new string MediaRootDirRemote
        {
            get
            {
                return base.MediaRootDirRemote;
            }
            set
            {
                base.MediaRootDirRemote = value;
                NotifyPropertyChanged("MediaRootDirRemote");
            }
        }

        public new int ThumbnailSceneIndex
        {
            get
            {
                return base.ThumbnailSceneIndex;
            }
            set
            {
                base.ThumbnailSceneIndex = value;
                NotifyPropertyChanged("ThumbnailSceneIndex");
            }
        }

        public new long ThumbnailPosition
        {
            get
            {
                return base.ThumbnailPosition;
            }
            set
            {
                base.ThumbnailPosition = value;
                NotifyPropertyChanged("ThumbnailPosition");
            }
        }

        public new string Trailer
        {
            get
            {
                return base.Trailer;
            }

            set
            {
                base.Trailer = value;
                NotifyPropertyChanged("Trailer");
            }
        }

        public new string TrailerRemote
        {
            get
            {
                return base.TrailerRemote;
            }

            set
            {
                base.TrailerRemote = value;
                NotifyPropertyChanged("TrailerRemote");
            }
        }

        public IMediaList Medias
        {
            get
            {
                return (IMediaList)base.Medias;
            }
        }

        public ISceneList Scenes
        {
            get
            {
                return (ISceneList)base.Scenes;
            }
        }

        public ISegmentList Segments
        {
            get
            {
                return (ISegmentList)base.Segments;
            }
        }

        /// <summary>
        /// The setter casts to the concrete base list type, so an object of another
        /// IAttachedFileList implementation throws InvalidCastException.
        /// </summary>
        public new IAttachedFileList AttachedFileList
        {
            get
            {
                return (IAttachedFileList)base.AttachedFileList;
            }

            set
            {
                base.AttachedFileList = (Renmevik.Library.Base.FileDescriptionList)value;
                NotifyPropertyChanged("AttachedFileList");
            }
        }

        public new long OveralMediaSizeInBytes
        {
            get
            {
                return base.OveralMediaSizeInBytes;
            }


            set
            {
                base.OveralMediaSizeInBytes = value;
                NotifyPropertyChanged("OveralMediaSizeInBytes"); 
            }
        }

        /// <summary>
        /// The setter casts to the concrete AudioCommentList type, so another implementation throws
        /// InvalidCastException.
        /// </summary>
        public new IAudioCommentList AudioComments
        {
            get
            {
                return (IAudioCommentList)base.AudioComments;
            }

            set
            {
                base.AudioComments = (Renmevik.Library.Base.AudioCommentList)value;
                NotifyPropertyChanged("AudioComments");
            }
        }

        /// <summary>
        /// The setter casts to the concrete Drawing type, so another implementation throws
        /// InvalidCastException.
        /// </summary>
        public new IDrawing Drawing
        {
            get
            {
                return (IDrawing)base.Drawing;
            }

            set
            {
                base.Drawing = (Renmevik.Library.Base.Drawing)value;
                NotifyPropertyChanged("Drawing");
            }
        }

        public new IGraphicDataOverlay DataOverlay
        {
            get
            {
                return (IGraphicDataOverlay)base.DataOverlay;
            }

            set
            {
                base.DataOverlay = (Renmevik.Library.Base.GraphicDataOverlay)value;
                NotifyPropertyChanged("DataOverlay");
            }
        }

        public IDocumentSourceInfo SourceOriginInfo
        {
            get { return m_sourceInfo; }
        }

        /// <summary>
        /// Local-only value, set at construction or on merge, and kept in XML rather than in the
        /// database columns written here.
        /// </summary>
        public DateTime DownloadDate
        {
            get
            {
                return m_downloadDate;
            }
            set
            {
                m_downloadDate = value;
                NotifyPropertyChanged("DownloadDate");
            }
        }

        public new string MediaRootDir
        {
            get
            {
                return base.MediaRootDir;
            }

            set
            {
                base.MediaRootDir = value;
                NotifyPropertyChanged("MediaRootDir");
            }
        }

        public new string UrlOfUploadedInstance
        {
            get
            {
                return base.UrlOfUploadedInstance;
            }

            set
            {
                base.UrlOfUploadedInstance = value;
                NotifyPropertyChanged("UrlOfUploadedInstance");
            }
        }

        /// <summary>
        /// Called on the freshly received remote document, with the local one as argument. It takes
        /// on the local Id and Guid, upload URL, download date, media root and media-local flag. It
        /// sets both remote timestamps to its own ModifiedDate and then copies local file paths
        /// onto matching media. It always returns null, and an argument of another type throws
        /// ArgumentException.
        /// </summary>
        public IDocumentDifference MergeRemoteWithLocal(IDocument localDocument)
        {
            // XP: We are cheating here slicing Document instances that may come in input. Merges don't have to deal with code changes in packages.
            Document localDoc = localDocument as Document;
            if (localDoc == null)
            {
                throw new System.ArgumentException("argument newDocument is of the wrong type");
            }

             // clone and reconstruct the old local document in memory, taking advantage of its local id from his persistency file
            this.SetId(localDoc.Id);

            // overriding the data of the document model in memory 
            this.OverrideGuid(localDoc.Uuid);

            // conserve the pointer to the previous url from the server (we need to get it back because...)
            this.UrlOfUploadedInstance = localDoc.UrlOfUploadedInstance;

            // back up Local info to the new document
            this.DownloadDate = localDoc.DownloadDate;
            this.MediaRootDir = localDoc.MediaRootDir;
            this.m_mediaAreLocal = localDoc.m_mediaAreLocal;

            // these don't change on sync down
            this.ModifiedDateRemote = this.ModifiedDate;
            // Both timestamps are set to the same value, so the document reads as fully
            // synchronised right after the merge.
            this.m_lastSynchTSRemote = this.ModifiedDate;

            // move local media to the place of remote matches
            this.MoveLocalMediaToRemoteAndMerge(localDoc);

            return null;
        }

        /// <summary>
        /// The factory creates the new document and DeepCopyTo fills it, so the clone carries the
        /// derived fields as well as the base data.
        /// </summary>
        public IDocument Clone()
        {
            IDocument newDoc = this.Factory.CreateDocument();
            Document doc = newDoc as Document;
            DeepCopyTo(doc);
            return newDoc;
        }

        /// <summary>
        /// Delegates to DocumentMediaProcessor, which works on this document's media links.
        /// </summary>
        public void ZapAllRemoteMediaLinks()
        {
            DocumentMediaProcessor mrp = new DocumentMediaProcessor();
            mrp.ZapAllRemoteMediaLinks(this);
        }

        /// <summary>
        /// Delegates the check to DocumentMediaProcessor.
        /// </summary>
        public bool HasRemoteMedia()
        {
            DocumentMediaProcessor mrp = new DocumentMediaProcessor();
            return mrp.HasRemoteMedia(this);
        }

        /// <summary>
        /// Only CBSId is cleared. The next save writes NULL to that column, and the remote
        /// timestamps keep their values.
        /// </summary>
        public void DisassociateFromRemote()
        {
            this.CBSId = 0;
        }

        /// <summary>
        /// The reference is built by ReferenceBuilder from this document.
        /// </summary>
        public Renmevik.Library.Base.DCPReference GetDCPReference()
        {
            ReferenceBuilder rb = new ReferenceBuilder();
            return rb.CreateDCPReference(this);
        }

        public new int ReferenceId
        {
            get
            {
                throw new System.NotImplementedException("For Ragnarok, this must be rewritten");
            }
        }

        /// <summary>
        /// Only the type found by the name "Renmevik.Library.IScene" is handled, by looking up the
        /// scene with that reference id. Any other type, or a Scenes list that is not a SceneList,
        /// gives null.
        /// </summary>
        public IReferenceBuildable LocateReferencedItem(System.Type itemType, int referenceId)
        {
            if (itemType == System.Type.GetType("Renmevik.Library.IScene"))
            {
                SceneList sl = Scenes as SceneList;
                if (sl == null)
                {
                    return null;
                }
                return sl.LocateSceneByRefId(referenceId);
            }

            return null;
        }

        // When inserting, docs automatically are added to the collection
        // when removing, the collection has to remove the doc
        public void SetParent(IParentHood owner)
        {
            // Added the following cast because SetParent has got args of different types in IDocument and IReferenceBuildable
            m_parent = (IOwnership)owner;
        }

        /// <summary>
        /// Holds whatever was last passed to SetParent. It is null until then.
        /// </summary>
        public IParentHood Parent
        {
            get { return m_parent; }
        }

        /// <summary>
        /// Raised by NotifyPropertyChanged after the extension has been told.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region ILibraryEntityVisitable Members

        /// <summary>
        /// Visits the document first, then every scene, then every segment, in that order.
        /// </summary>
        public void Accept(ILibraryEntityVisitor visitor)
        {
            visitor.VisitDocument(this);
            (Scenes as ILibraryEntityVisitable).Accept(visitor);
            (Segments as ILibraryEntityVisitable).Accept(visitor);
        }

        #endregion

        /// <summary>
        /// The base data is copied first. The derived fields are copied only when the target is
        /// also this Document type, so a SlicingDocument target receives none of them.
        /// </summary>
        protected override void DerivedDeepCopyTo(Renmevik.Library.Base.Document target)
        {
            base.DerivedDeepCopyTo(target);

            Document doc = target as Document;
            if (doc != null)
            {
                // Source info is deep-copied into the target's existing instance, not shared by
                // reference.
                m_sourceInfo.DeepCopyTo(doc.m_sourceInfo);

                doc.m_downloadDate = this.m_downloadDate;

                doc.m_mediaAreLocal = this.m_mediaAreLocal;
                doc.m_modifiedDateRemote = this.m_modifiedDateRemote;
                doc.m_lastSynchTSRemote = this.m_lastSynchTSRemote;
            }
        }

        /// <summary>
        /// Returns true when it consumed the current element, so the caller moves on, and false to
        /// let other readers try. Base-class elements are checked before this class's elements.
        /// </summary>
        protected override bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
        {
            if (base.DerivedReadXmlAsEmbedded(xmlReader))
            {   
                return true;
            }

            if (xmlReader.IsStartElement(MODIFIED_DATE_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement(MODIFIED_DATE_ELEMENT_NAME);
                // The element is read through to its end so the reader moves past it. The parsed
                // date is kept only in this local variable.
                DateTime modifiedDate = xmlReader.ReadContentAsDateTime();
                xmlReader.ReadEndElement();

                return true;
            }
            else if (xmlReader.IsStartElement(SOURCEINFO_ELEMENT_NAME))
            {
                // pass this element to m_sourceInfo
                xmlReader.ReadStartElement(SOURCEINFO_ELEMENT_NAME);
                // The content between the "si" tags is handed to the source info object, which
                // must read exactly that content.
                m_sourceInfo.ReadXmlAsEmbedded(xmlReader);
                xmlReader.ReadEndElement();

                return true;
            }
            else if (xmlReader.IsStartElement(DOWNLOAD_ELEMENT_NAME))
            {
                xmlReader.ReadStartElement(DOWNLOAD_ELEMENT_NAME);
                m_downloadDate = xmlReader.ReadContentAsDateTime();
                xmlReader.ReadEndElement();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the base elements, then "si", then DownloadDate. This matches the elements
        /// DerivedReadXmlAsEmbedded recognises.
        /// </summary>
        protected override void DerivedWriteXmlAsEmbedded(XmlWriter writer)
        {
            base.DerivedWriteXmlAsEmbedded(writer);

            writer.WriteStartElement(SOURCEINFO_ELEMENT_NAME);
            m_sourceInfo.WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();

            writer.WriteStartElement(DOWNLOAD_ELEMENT_NAME);
            writer.WriteValue(m_downloadDate);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The extension is notified before event subscribers, and both are skipped when absent.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (m_aggregatedObject != null)
            {
                m_aggregatedObject.NotifyPropertyChanged(propertyName);
            }

            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// For each media-bearing part of the document (thumbnail, trailer, drawing, attached
        /// files, audio comments, scenes, segments and media list), copies the local path from the
        /// old document when the remote URIs match by file name.
        /// </summary>
        private void MoveLocalMediaToRemoteAndMerge(Document localDoc)
        {
            // XP: it is not critical that we slice here because the input (this) is a newly DeserializeDocument'ed document that doesn't take advantage of packaging life cylce for now. 
            if (CompareFilepartOfMediaUri(localDoc.ThumbnailRemote, ThumbnailRemote))
            {
                Thumbnail = localDoc.Thumbnail;
            }

            // handling doc trailer
            if (CompareFilepartOfMediaUri(localDoc.TrailerRemote, TrailerRemote))
            {
                Trailer = localDoc.Trailer;
            }

            SynchronizeDrawing(Drawing, localDoc.Drawing);
            SynchronizeAttachedFileList((AttachedFileList)AttachedFileList, (AttachedFileList)localDoc.AttachedFileList);
            SynchronizeAudioComments(AudioComments, localDoc.AudioComments);

            SynchronizeSceneList(Scenes, localDoc.Scenes);
            SynchronizeSegmentList(Segments, localDoc.Segments);
            SynchronizeMediaList(Medias, localDoc.Medias);
        }

        /// <summary>
        /// For each new attachment, the first old attachment whose remote URL matches by file part
        /// supplies the local DownloadURL, and the search then stops. Attachments with no match
        /// keep their own value.
        /// </summary>
        private static void SynchronizeAttachedFileList(AttachedFileList target, AttachedFileList old)
        {
            if (target == null || old == null)
            {
                return;
            }

            foreach (AttachedFile attach in target)
            {
                foreach (AttachedFile oldAttach in old)
                {
                    if (CompareFilepartOfMediaUri(attach.DownloadURLRemote, oldAttach.DownloadURLRemote))
                    {
                        attach.DownloadURL = oldAttach.DownloadURL;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Old scenes are indexed by ReferenceId so that each new scene is matched directly.
        /// Duplicate reference ids in the old list make Dictionary.Add throw ArgumentException.
        /// </summary>
        private static void SynchronizeSceneList(ISceneList target, ISceneList old)
        {
            if (target == null || old == null)
            {
                return;
            }

            IDictionary<int, IScene> oldRefLookup = ConvertToFastLookup(old, delegate(IScene x)
                                                                                 {
                                                                                     return x.ReferenceId;
                                                                                 });

            // An empty old list leaves every new scene unchanged.
            if (oldRefLookup == null || oldRefLookup.Count == 0)
            {
                return;
            }

            foreach (Scene scene in target)
            {
                IScene matchingOldScene;
                if (oldRefLookup.TryGetValue(scene.ReferenceId, out matchingOldScene))
                {
                    // The thumbnail is carried over only when the remote thumbnail names the same
                    // file. Drawing and audio comments are carried over for every matched scene.
                    if (CompareFilepartOfMediaUri(scene.ThumbnailRemote, matchingOldScene.ThumbnailRemote))
                    {
                        scene.Thumbnail = matchingOldScene.Thumbnail;
                    }

                    SynchronizeDrawing(scene.Drawing, matchingOldScene.Drawing);
                    SynchronizeAudioComments(scene.AudioComments, matchingOldScene.AudioComments);
                }
            }
        }

        /// <summary>
        /// Works like SynchronizeSceneList, but matches segments by ReferenceId.
        /// </summary>
        private static void SynchronizeSegmentList(ISegmentList target, ISegmentList old)
        {
            if (target == null || old == null)
            {
                return;
            }

            IDictionary<int, ISegment> oldRefLookup = ConvertToFastLookup(old, delegate(ISegment x)
                                                                            {
                                                                                return x.ReferenceId;
                                                                            });

            if (oldRefLookup == null || oldRefLookup.Count == 0)
            {
                return;
            }

            foreach (Segment segment in target)
            {
                ISegment matchingOldSegment;
                if (oldRefLookup.TryGetValue(segment.ReferenceId, out matchingOldSegment))
                {
                    if (CompareFilepartOfMediaUri(segment.ThumbnailRemote, matchingOldSegment.ThumbnailRemote))
                    {
                        segment.Thumbnail = matchingOldSegment.Thumbnail;
                    }

                    SynchronizeDrawing(segment.Drawing, matchingOldSegment.Drawing);
                    SynchronizeAudioComments(segment.AudioComments, matchingOldSegment.AudioComments);
                }
            }
        }

        /// <summary>
        /// Copies the local image URI when both remote image URIs point to the same file name.
        /// </summary>
        private static void SynchronizeDrawing(IDrawing target, IDrawing old)
        {
            if (target == null || old == null)
            {
                return;
            }

            if (CompareFilepartofUriMediaUri(target.ImageUriRemote, old.ImageUriRemote))
            {
                target.ImageUri = old.ImageUri;
            }
        }

        /// <summary>
        /// For each new comment, the first old comment with a matching remote URL supplies
        /// AudioURL, and the search then stops.
        /// </summary>
        private static void SynchronizeAudioComments(IAudioCommentList target, IAudioCommentList old)
        {
            if (target == null || old == null)
            {
                return;
            }

            foreach (AudioComment comment in target)
            {
                foreach (AudioComment refComment in old)
                {
                    if (CompareFilepartofUriMediaUri(comment.AudioURLRemote, refComment.AudioURLRemote))
                    {
                        comment.AudioURL = refComment.AudioURL;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// There is no break, so each new media entry is compared with every old one. Each of the
        /// three fields takes its value from the last old entry that matches that field, and the
        /// three may come from different entries.
        /// </summary>
        private static void SynchronizeMediaList(IMediaList target, IMediaList old)
        {
            if (target == null || old == null)
            {
                return;
            }

            foreach (Media media in target)
            {
                foreach (Media refMedia in old)
                {
                    if (CompareFilepartOfMediaUri(media.LocalURLRemote, refMedia.LocalURLRemote))
                    {
                        media.LocalURL = refMedia.LocalURL;
                    }

                    if (CompareFilepartOfMediaUri(media.ThumbnailRemote, refMedia.ThumbnailRemote))
                    {
                        media.Thumbnail = refMedia.Thumbnail;
                    }

                    if (CompareFilepartOfMediaUri(media.PreviewPDURLRemote, refMedia.PreviewPDURLRemote))
                    {
                        media.PreviewPDURL = refMedia.PreviewPDURL;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a null or empty input, which callers treat as nothing to match.
        /// Duplicate keys make Dictionary.Add throw ArgumentException.
        /// </summary>
        private static IDictionary<K, T> ConvertToFastLookup<K, T>(ICollection<T> input, Func<T,K> keyExtractor)
        {
            if (input == null || input.Count == 0)
            {
                return null;
            }

            Dictionary<K, T> result = new Dictionary<K,T>(input.Count);
            foreach (T item in input)
            {
                result.Add(keyExtractor(item), item);
            }

            return result;
        }

        private static bool CompareFilepartOfMediaUri(string local, string remote)
        {
            if (local == remote)
            {
                return true;
            }

            if ((local == null) != (remote == null))
            {
                return false;
            }

            int i = local.LastIndexOf('/');
            int j = remote.LastIndexOf('/');

            // The comparison is an ordinal, case-sensitive string equality. Backslashes are not
            // treated as separators.
            return local.Substring(i == -1 ? 0 : i) == remote.Substring(j == -1 ? 0 : j);
        }

        /// <summary>
        /// Matches when both are the same reference (including two nulls). A single null does not
        /// match. Otherwise the OriginalString texts are compared with CompareFilepartOfMediaUri.
        /// </summary>
        private static bool CompareFilepartofUriMediaUri(Uri thisOne, Uri another)
        {
            if (ReferenceEquals(thisOne, another))
            {
                return true;
            }

            if ((thisOne == null) != (another == null))
            {
                return false;
            }

            return CompareFilepartOfMediaUri(thisOne.OriginalString, another.OriginalString);
        }
    }
}
