/*
 * Reads and writes the local Collection table and the CollDoc table that links documents to
 * collections, and maps local collection ids to remote CBSId values during synchronization. Each
 * public method takes an open connection, builds its command with one of the private Create...Cmd
 * helpers or inline, runs it at once and disposes it. Whenever a name, description or keyword
 * column is written, an accent-stripped copy goes into the matching _NA column through
 * Keyword.RemoveDiacritics. Modified timestamps are stored as round-trip ("o") UTC text. Several
 * lookups return null instead of an empty collection, so callers must check for null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Library
{
    internal static class CollectionHelpers
    {
        /// <summary>
        /// Returns true only when the number of Collection rows in the account that match the given
        /// ids equals the list length. The flag chooses whether the ids are matched against local
        /// Id or remote CBSId. For example, ids {3, 8} with both present count 2 and give true,
        /// while a repeated id such as {3, 3} matches one row and gives false.
        /// </summary>
        public static bool CheckCollectionListExist (
            IDbConnection connection,
            int accountId,
            List<int> collectionIdList,
            bool collectionIdsAreRemoteIds)
        {
            using (IDbCommand cmd = CreateCheckCollectionListExistCmd (connection, accountId, collectionIdList, collectionIdsAreRemoteIds)) {
                // The cast to long requires COUNT(*) to come back boxed as a 64-bit integer.
                long count = (long) cmd.ExecuteScalar ();
                return count == collectionIdList.Count;
            }
        }

        /// <summary>
        /// Sets ModifiedDate and ModifiedDateRemote to the same remote timestamp, so the two match
        /// after the call. When data is supplied, the remote CBSId is also written to the row.
        /// </summary>
        public static void SynchronizeCollectionWithRemoteSynchData (
            IDbConnection connection,
            int collId,
            DateTimeOffset remoteSynchTS,
            CollUploadUpdateSynchData data)
        {
            using (IDbCommand cmd = connection.CreateCommand ()) {
                // With no data, CBSId is left unchanged and only the timestamps move.
                if (data == null) {
                    cmd.CommandText = @"
update Collection
set ModifiedDateRemote = @RemoteTS, ModifiedDate = @RemoteTS
where id = @CollId
";
                } else {
                    cmd.CommandText = @"
update Collection
set CBSId = @CBSId, ModifiedDateRemote = @RemoteTS, ModifiedDate = @RemoteTS
where id = @CollId
";
                    SQLQueryHelpers.AddValueParam (cmd, "@CBSId", data.CBSId);
                }
                SQLQueryHelpers.AddValueParam (cmd, "@CollId", collId);
                // The timestamp is converted to UTC using its offset before it is stored.
                SQLQueryHelpers.AddValueParam (
                    cmd,
                    "@RemoteTS",
                    DateTime.SpecifyKind(remoteSynchTS.UtcDateTime, DateTimeKind.Utc).ToString ("o"));
                cmd.ExecuteNonQuery ();
            }
        }

        /// <summary>
        /// Overwrites every descriptive field of a local collection with the server's version. Both
        /// modified timestamps take data.ModifiedDate.
        /// </summary>
        public static void UpdateCollectionWithRemoteSynchData (
            IDbConnection connection,
            int collId,
            CollectionFullSynchData data)
        {
            using (IDbCommand cmd = connection.CreateCommand ()) {
                cmd.CommandText = @"
update Collection
set Name = @Name, Name_NA = @Name_NA, Description = @Descri,
    Description_NA = @Descri_NA, LongDescription = @LongDescri,
    LongDescription_NA = @LongDescri_NA,
    ModifiedDate = @ModifiedDate, ModifiedDateRemote = @ModifiedDate,
    Keywords = @Keywords, Keywords_NA = @Keywords_NA,
    LogoUrl = @LogoUrl, LogoUrlRemote = @LogoUrlRemote
where id = @CollId
";
                SQLQueryHelpers.AddValueParam (cmd, "@Name", data.Name);
                SQLQueryHelpers.AddValueParam (cmd, "@Name_NA", Keyword.RemoveDiacritics (data.Name));
                SQLQueryHelpers.AddValueParam (cmd, "@Descri", data.Description);
                // A null or empty description is passed through as it is, so Description_NA
                // mirrors Description instead of going through RemoveDiacritics.
                SQLQueryHelpers.AddValueParam (cmd, "@Descri_NA",
                    string.IsNullOrEmpty (data.Description) ? data.Description : Keyword.RemoveDiacritics (data.Description));
                SQLQueryHelpers.AddValueParam (cmd, "@LongDescri", data.LongDescription);
                SQLQueryHelpers.AddValueParam (cmd, "@LongDescri_NA",
                    string.IsNullOrEmpty (data.LongDescription) ? data.LongDescription : Keyword.RemoveDiacritics (data.LongDescription));
                // SpecifyKind only relabels the value as UTC without shifting its clock time, so
                // data.ModifiedDate is stored exactly as given; "o" writes ISO 8601 text ending in
                // Z.
                SQLQueryHelpers.AddValueParam (
                    cmd,
                    "@ModifiedDate",
                    DateTime.SpecifyKind(data.ModifiedDate, DateTimeKind.Utc).ToString ("o"));
                SQLQueryHelpers.AddValueParam (cmd, "@Keywords", data.DBRawKeywords);
                // Unlike the descriptions, missing keywords store an empty string in Keywords_NA
                // rather than null or the raw value.
                SQLQueryHelpers.AddValueParam (cmd, "@Keywords_NA", 
                    string.IsNullOrEmpty(data.DBRawKeywords) ? string.Empty : Keyword.RemoveDiacritics (data.DBRawKeywords));
                // The local logo column is set to null, and the server's URL goes into
                // LogoUrlRemote.
                SQLQueryHelpers.AddValueParam (cmd, "@LogoUrl", null);
                SQLQueryHelpers.AddValueParam (cmd, "@LogoUrlRemote", data.LogoUrl);
                SQLQueryHelpers.AddValueParam (cmd, "@CollId", collId);
                cmd.ExecuteNonQuery ();
            }
        }

        /// <summary>
        /// Deletes a collection and its document links. It first throws
        /// ERR_ORPHAN_IF_DELETING_COLL, with the collection id and the orphan count, when any
        /// document is linked to this collection alone, because deleting it would leave that
        /// document in no collection.
        /// </summary>
        public static void DeleteCollection (
            IDbConnection connection,
            int localCollId
            )
        {
            List<int> orphanDocIds = GetDocIdBelongingToASingleCollection (connection, localCollId);
            if (orphanDocIds != null && orphanDocIds.Count > 0) {
                throw new LibraryCoreException (
                    LibraryCoreException.ErrorCodes.ERR_ORPHAN_IF_DELETING_COLL,
                    localCollId.ToString (),
                    orphanDocIds.Count.ToString ());
            }
            // CollDoc rows are removed first so that no link still points at the removed
            // Collection id.
            using (IDbCommand cmd = connection.CreateCommand ()) {
                cmd.CommandText = "delete from CollDoc where Collection = @Collid";
                SQLQueryHelpers.AddValueParam (cmd, "@Collid", localCollId);
                cmd.ExecuteNonQuery ();
            }
            using (IDbCommand cmd = connection.CreateCommand ()) {
                cmd.CommandText = "delete from Collection where id = @Collid";
                SQLQueryHelpers.AddValueParam (cmd, "@Collid", localCollId);
                cmd.ExecuteNonQuery ();
            }
        }

        /// <summary>
        /// Applies a link diff for an account. LocalToCreate maps a local document id to remote
        /// collection CBSIds, and LocalToDelete maps it to local collection ids. Afterwards every
        /// link of the account's collections gets the sync timestamp.
        /// </summary>
        public static void SynchronizeDocCollLinks (
            IDbConnection connection,
            CollDocLinkSynchInfoSet data,
            int accountId)
        {
            foreach (var docId2colls in data.LocalToCreate) {
                // Documents with no collections to change are skipped, so no command is run for
                // them.
                if (docId2colls.Value.Count > 0) {
                    // A remote id with no local Collection row selects nothing and adds no link.
                    using (IDbCommand cmd = CreateInsertCollDocLinksWithCollCBSIdCmd (connection, docId2colls.Key, docId2colls.Value)) {
                        cmd.ExecuteNonQuery ();
                    }
                }
            }
            foreach (var docId2colls in data.LocalToDelete) {
                if (docId2colls.Value.Count > 0) {
                    using (IDbCommand cmd = CreateInsertDeleteCollDocLinkCmd(connection, docId2colls.Key, docId2colls.Value, false)) {
                        cmd.ExecuteNonQuery ();
                    }
                }
            }
            // This runs after both loops, so the stamp covers the links just inserted as well as
            // the account's existing links.
            using (IDbCommand cmd = CreateSetRemoteTSForAllCollDocLinksForAccountIdCmd (connection, data.SynchUTCTSRemote, accountId)) {
                cmd.ExecuteNonQuery ();
            }
        }

        /// <summary>
        /// Adds links from one document to local collection ids. A null or empty list does nothing.
        /// </summary>
        public static void InsertDocCollLinks (
            IDbConnection connection,
            int docId,
            List<int> collectionIdList
            )
        {
            if (collectionIdList == null || collectionIdList.Count == 0) {
                return;
            }
            using (IDbCommand cmd = CreateInsertDeleteCollDocLinkCmd (
                    connection,
                    docId,
                    collectionIdList,
                    true))
            {
                cmd.ExecuteScalar ();
            }
        }

        /// <summary>
        /// Inserts a collection received from the server and returns its new local id.
        /// GetLastInsertedId reads that id on the same connection right after the insert, so the
        /// lookup must directly follow the insert.
        /// </summary>
        public static int AddNewSynchronizedCollection (
            DatabaseConnection connection,
            int accountId,
            CollectionFullSynchData collectionData)
        {
            using (IDbCommand cmd = CreateInsertNewCollectionCmd (connection.Connection, accountId, collectionData)) {
                cmd.ExecuteNonQuery ();
                return connection.GetLastInsertedId ();
            }
        }

        /// <summary>
        /// Creates a local-only collection with just a name. The insert does not set CBSId, the
        /// descriptions, the keywords or ModifiedDateRemote.
        /// </summary>
        public static int AddNewCollectionDirect (
            DatabaseConnection connection,
            int accountId,
            string collectionName)
        {
            using (IDbCommand cmd = CreateInsertNewCollectionDirectCmd (connection.Connection, accountId, collectionName)) {
                cmd.ExecuteNonQuery ();
                return connection.GetLastInsertedId ();
            }
        }

        /// <summary>
        /// Returns the local id for a remote CBSId, or null when no row matches. With several
        /// matches, the first row returned is used.
        /// </summary>
        public static int? MapRemoteCollIdToLocal (
            DatabaseConnection connection,
            long remoteCollId)
        {
            using (IDbCommand cmd = CreateMapCollRemoteIdToLocalCmd (connection.Connection, remoteCollId)) {
                object qObj = cmd.ExecuteScalar ();
                if (qObj == null || DBNull.Value.Equals (qObj)) {
                    return null;
                }
                // The id comes back boxed as a 64-bit integer, so it is unboxed as long before
                // being narrowed to int.
                return (int) (long) qObj;
            }
        }

        /// <summary>
        /// Builds a CBSId-to-local-id map. Null or empty input returns null, while input that
        /// matches no rows returns an empty map; a CBSId found on two rows would make Add throw.
        /// </summary>
        public static IDictionary<long, int> GetRemoteCollIdsToLocalMap (
            DatabaseConnection connection,
            ICollection<long> remoteIdList)
        {
            if (remoteIdList == null || remoteIdList.Count == 0) {
                return null;
            }
            var map = new Dictionary<long, int> ();
            using (var cmd = connection.Connection.CreateCommand ()) {
                cmd.CommandText = SQLQueryHelpers.BuildQueryWithIdListIn (
                    "SELECT c.id, c.CBSId FROM Collection as c WHERE c.CBSId IN (",
                    remoteIdList,
                    ")");
                using (IDataReader reader = cmd.ExecuteReader ()) {
                    while (reader.Read ()) {
                        // Column 1, CBSId, is the key and column 0, the local id, is the value.
                        map.Add (reader.GetInt64 (1), reader.GetInt32 (0));
                    }
                }
            }
            return map;
        }

        /// <summary>
        /// The reverse lookup, keyed by local id. Null or empty input returns null.
        /// </summary>
        public static IDictionary<int, long> GetLocalCollIdsToRemoteMap (
            DatabaseConnection connection,
            ICollection<int> localIdList)
        {
            if (localIdList == null || localIdList.Count == 0) {
                return null;
            }
            var map = new Dictionary<int, long> ();
            using (var cmd = connection.Connection.CreateCommand ()) {
                cmd.CommandText = SQLQueryHelpers.BuildQueryWithIdListIn (
                    "SELECT c.id, c.CBSId FROM Collection as c WHERE c.id IN (",
                    localIdList,
                    ")");
                using (IDataReader reader = cmd.ExecuteReader ()) {
                    while (reader.Read ()) {
                        // Collections with a null CBSId map to 0.
                        map.Add (reader.GetInt32 (0), reader.IsDBNull (1) ? 0 : reader.GetInt64(1));
                    }
                }
            }
            return map;
        }

        /// <summary>
        /// Lists the collections a document is linked to, as local id to CBSId, with 0 standing for
        /// a null CBSId. The map is created only on the first row, so a document with no links
        /// yields null rather than an empty dictionary.
        /// </summary>
        public static Dictionary<int, long> GetCollectionIdMappingForDocument (
            DatabaseConnection connection,
            int localDocumentId)
        {
            Dictionary<int, long> map = null;
            using (IDbCommand cmd = connection.Connection.CreateCommand ()) {
                cmd.CommandText = @"
select col.id, col.CBSId
from CollDoc inner join
     Collection as col on col.id = CollDoc.Collection
where CollDoc.Document = @DocId";
                SQLQueryHelpers.AddValueParam (cmd, "@DocId", localDocumentId);
                using (IDataReader reader = cmd.ExecuteReader ()) {
                    while (reader.Read ()) {
                        if (map == null) {
                            map = new Dictionary<int, long> ();
                        }
                        map.Add (reader.GetInt32 (0), reader.IsDBNull (1) ? 0 : reader.GetInt64(1));
                    }
                }
            }
            return map;
        }

        /// <summary>
        /// Replaces a document's collection links with exactly collIdList, inserting missing links
        /// and deleting extra ones. Null leaves the links as they are, while an empty list throws,
        /// so this method cannot remove every link. All target collections must be in the account
        /// of the document's current collections, so the document must already have at least one
        /// link.
        /// </summary>
        public static void ModifyDocumentLinksToCollections(
            IDbConnection connection,
            int docId,
            ICollection<int> collIdList)
        {
            if (collIdList == null) {
                return;
            }

            if (collIdList.Count == 0) {
                throw new ArgumentException("empty collIdList");
            }

            HashSet<int> currentLinkIds;

            // The check returns one row for each of the document's accounts, counting the
            // requested collections in it. For example, a document linked to collection 5 in
            // account 7, with request {5, 9} and collection 9 also in account 7, gives the single
            // row (7, 2) and passes. If 9 were in another account, the row would be (7, 1) and the
            // count check would throw.
            using (IDbCommand cmd = CreateCheckCollectionsInSameAccountCmd(connection, docId, collIdList))
            {
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // A count below the list size means some requested ids do not exist or
                        // belong to other accounts.
                        int count = (int)reader.GetInt64(1);
                        if (count != collIdList.Count)
                        {
                            throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_CROSS_ACCOUNT_COLLECTION);
                        }
                    }
                    else
                    {
                        // No row means the document has no links, or none of the requested
                        // collections is in any of the document's accounts.
                        throw new ArgumentException("non existing Document, non existing Collection or mismatch in account id");
                    }

                    // A second row means the requested collections fall in more than one of the
                    // document's accounts.
                    if (reader.Read())
                    {
                        throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_CROSS_ACCOUNT_COLLECTION);
                    }
                }
            }

            currentLinkIds = new HashSet<int>();

            // Current links are read only after the account check has passed.
            using (IDbCommand cmd = CreateGetCollIdsFromDocIdCmd(connection, docId))
            {
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        currentLinkIds.Add(reader.GetInt32(0));
                    }
                }
            }

            {
                HashSet<int> newItemsToInsert = null;
                // Continuing the example, current links {5} and request {5, 9} leave {9} to
                // insert.
                foreach (int collId in collIdList)
                {
                    if (!currentLinkIds.Contains(collId))
                    {
                        if (newItemsToInsert == null)
                        {
                            newItemsToInsert = new HashSet<int>();
                        }
                        newItemsToInsert.Add(collId);
                    }
                }
                if (newItemsToInsert != null && newItemsToInsert.Count > 0)
                {
                    using (IDbCommand cmd = CreateInsertDeleteCollDocLinkCmd(connection, docId, newItemsToInsert, true))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                // After ExceptWith, currentLinkIds holds the links that are no longer requested.
                // In the example that set is empty, so nothing is deleted.
                currentLinkIds.ExceptWith(collIdList);
                if (currentLinkIds != null && currentLinkIds.Count > 0)
                {
                    using (IDbCommand cmd = CreateInsertDeleteCollDocLinkCmd(connection, docId, currentLinkIds, false))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the distinct account ids that own at least one collection. Accounts with no
        /// collections do not appear.
        /// </summary>
        public static HashSet<int> GetExistingAccounts (IDbConnection connection)
        {
            var result = new HashSet<int>();
            using (IDbCommand cmd = connection.CreateCommand ()) {
                cmd.CommandText = "select CBSAccountId from Collection group by CBSAccountId";
                using (IDataReader reader = cmd.ExecuteReader ()) {
                    while (reader.Read ()) {
                        result.Add (reader.GetInt32 (0));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the documents whose only link is to collId, or null when there are none.
        /// </summary>
        private static List<int> GetDocIdBelongingToASingleCollection (
            IDbConnection connection,
            int collId)
        {
            List<int> result = null;
            using (IDbCommand cmd = CreateDocIdListBelongingOnlyToCollIdCmd (connection, collId)) {
                using (IDataReader reader = cmd.ExecuteReader ()) {
                    while (reader.Read ()) {
                        if (result == null) {
                            result = new List<int> ();
                        }
                        result.Add (reader.GetInt32 (0));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A single id is bound as a parameter; several ids are written into the IN list as decimal
        /// text. The account filter is a parameter in both shapes.
        /// </summary>
        private static IDbCommand CreateCheckCollectionListExistCmd (
            IDbConnection connection,
            int accountId,
            List<int> collectionIdList,
            bool collectionIdsAreRemoteIds)
        {
            IDbCommand cmd = connection.CreateCommand ();
            if (collectionIdList.Count == 1) {
                if (collectionIdsAreRemoteIds) {
                    cmd.CommandText = "SELECT COUNT(*) FROM Collection WHERE CBSId = @id AND CBSAccountId = @AccountId";
                } else {
                    cmd.CommandText = "SELECT COUNT(*) FROM Collection WHERE Id = @id AND CBSAccountId = @AccountId";
                }
                SQLQueryHelpers.AddValueParam (cmd, "@id", collectionIdList[0]);
            } else {
                var sb = new StringBuilder (
                    collectionIdsAreRemoteIds ? "SELECT COUNT(*) FROM Collection WHERE CBSAccountId = @AccountId AND CBSId IN ("
                        : "SELECT COUNT(*) FROM Collection WHERE CBSAccountId = @AccountId AND Id IN (");
                for (int i = 0; i < collectionIdList.Count; i++) {
                    if (i != 0) {
                        sb.Append (",");
                    }
                    sb.Append (collectionIdList[i].ToString ());
                }
                sb.Append (")");
                cmd.CommandText = sb.ToString ();
            }
            SQLQueryHelpers.AddValueParam (cmd, "@AccountId", accountId);
            return cmd;
        }

        /// <summary>
        /// Builds an insert or a delete of CollDoc links for one document. One id uses parameters.
        /// Several ids give either a multi-row insert, where collections {4, 6} and document 10
        /// give VALUES (4,10),(6,10), or a delete with an IN list.
        /// </summary>
        private static IDbCommand CreateInsertDeleteCollDocLinkCmd (
            IDbConnection connection,
            int docId,
            ICollection<int> collectionIdList,
            bool insert)
        {
            IDbCommand cmd = connection.CreateCommand ();
            if (collectionIdList.Count == 1) {
                if (insert) {
                    cmd.CommandText = "insert into CollDoc (Collection, Document) VALUES (@Collection, @Document)";
                } else {
                    cmd.CommandText = "delete from CollDoc where Collection = @Collection and Document = @Document";
                }
                SQLQueryHelpers.AddValueParam (cmd, "@Document", docId);
                SQLQueryHelpers.AddValueParam (cmd, "@Collection", collectionIdList.First ());
            } else if (insert) {
                var sb = new StringBuilder ("insert into CollDoc (Collection, Document) VALUES ");
                int i = 0;
                foreach (int collId in collectionIdList) {
                    if (i == 0) {
                        sb.AppendFormat ("({0},{1})", collId, docId);
                    } else {
                        sb.AppendFormat (",({0},{1})", collId, docId);
                    }
                    ++i;
                }
                cmd.CommandText = sb.ToString ();
            } else {
                cmd.CommandText = SQLQueryHelpers.BuildQueryWithIdListIn (
                    "delete from CollDoc where Document = @Document and Collection in (",
                    collectionIdList,
                    ")");
                SQLQueryHelpers.AddValueParam (cmd, "@Document", docId);
            }
            return cmd;
        }

        /// <summary>
        /// ModifiedDate and ModifiedDateRemote both take the server's ModifiedDate, so a new row
        /// starts with equal timestamps. CreationDate is the current UTC time, passed as a DateTime
        /// rather than as "o" text.
        /// </summary>
        private static IDbCommand CreateInsertNewCollectionCmd (
            IDbConnection connection,
            int accountId,
            CollectionFullSynchData collectionData)
        {
            IDbCommand cmd = connection.CreateCommand ();
            cmd.CommandText = @"
insert into Collection (CBSId, CBSAccountId, Name, Name_NA, Description, Description_NA, LongDescription,
    LongDescription_NA, CreationDate, ModifiedDate, ModifiedDateRemote, Keywords, Keywords_NA, LogoURL, LogoURLRemote)
VALUES (@CBSId, @CBSAccountId, @Name, @Name_NA, @Description, @Description_NA, @LongDescription,
    @LongDescription_NA, @CreationDate, @ModifiedDate, @ModifiedDateRemote, @Keywords, @Keywords_NA, @LogoURL, @LogoURLRemote)
";
            // The server-side Id of the collection is stored as CBSId.
            SQLQueryHelpers.AddValueParam (cmd, "@CBSId", collectionData.Id);
            SQLQueryHelpers.AddValueParam (cmd, "@CBSAccountId", accountId);
            SQLQueryHelpers.AddValueParam (cmd, "@Name", collectionData.Name);
            SQLQueryHelpers.AddValueParam (cmd, "@Name_NA", Keyword.RemoveDiacritics (collectionData.Name));
            SQLQueryHelpers.AddValueParam (cmd, "@Description", collectionData.Description);
            SQLQueryHelpers.AddValueParam (cmd, "@Description_NA",
                string.IsNullOrEmpty (collectionData.Description) ? collectionData.Description : Keyword.RemoveDiacritics (collectionData.Description));
            SQLQueryHelpers.AddValueParam (cmd, "@LongDescription", collectionData.LongDescription);
            SQLQueryHelpers.AddValueParam (cmd, "@LongDescription_NA",
                string.IsNullOrEmpty (collectionData.LongDescription) ? collectionData.LongDescription : Keyword.RemoveDiacritics (collectionData.LongDescription));
            SQLQueryHelpers.AddValueParam (cmd, "@CreationDate", DateTime.UtcNow);
            SQLQueryHelpers.AddValueParam (
                cmd, "@ModifiedDate",
                DateTime.SpecifyKind(collectionData.ModifiedDate, DateTimeKind.Utc).ToString ("o"));
            SQLQueryHelpers.AddValueParam (
                cmd, "@ModifiedDateRemote",
                DateTime.SpecifyKind(collectionData.ModifiedDate, DateTimeKind.Utc).ToString ("o"));
            SQLQueryHelpers.AddValueParam (cmd, "@Keywords", collectionData.DBRawKeywords);
            SQLQueryHelpers.AddValueParam (cmd, "@Keywords_NA",
                   string.IsNullOrEmpty(collectionData.DBRawKeywords) ? string.Empty : Keyword.RemoveDiacritics(collectionData.DBRawKeywords));
            SQLQueryHelpers.AddValueParam (cmd, "@LogoURL", null);
            SQLQueryHelpers.AddValueParam (cmd, "@LogoURLRemote", collectionData.LogoUrl);
            return cmd;
        }

        private static IDbCommand CreateInsertNewCollectionDirectCmd (
            IDbConnection connection,
            int accountId,
            string name)
        {
            IDbCommand cmd = connection.CreateCommand ();
            cmd.CommandText = @"
insert into Collection (CBSAccountId, Name, Name_NA, CreationDate, ModifiedDate)
VALUES (@CBSAccountId, @Name, @Name_NA, @CreationDate, @ModifiedDate)
";
            SQLQueryHelpers.AddValueParam (cmd, "@CBSAccountId", accountId);
            SQLQueryHelpers.AddValueParam (cmd, "@Name", name);
            SQLQueryHelpers.AddValueParam (cmd, "@Name_NA", Keyword.RemoveDiacritics (name));
            SQLQueryHelpers.AddValueParam (cmd, "@CreationDate", DateTime.UtcNow);
            // ModifiedDate is written as "o" text like the other modified stamps, while
            // CreationDate stays a DateTime.
            SQLQueryHelpers.AddValueParam (cmd, "@ModifiedDate", DateTime.UtcNow.ToString("o"));
            return cmd;
        }

        /// <summary>
        /// Inserts one CollDoc row for each Collection whose CBSId is in the list, translating
        /// remote ids to local ids inside the query. Every row uses the same document id.
        /// </summary>
        private static IDbCommand CreateInsertCollDocLinksWithCollCBSIdCmd (
                IDbConnection connection,
                int docId,
                ICollection<long> collectionIdList)
        {
            IDbCommand cmd = connection.CreateCommand ();
            cmd.CommandText = SQLQueryHelpers.BuildQueryWithIdListIn (@"
insert into CollDoc (Document, Collection)
select @DocId, c.id
from Collection as c
where c.CBSId in (",
                collectionIdList,
                ")");
            SQLQueryHelpers.AddValueParam (cmd, "@DocId", docId);
            return cmd;
        }

        private static IDbCommand CreateMapCollRemoteIdToLocalCmd (
            IDbConnection connection,
            long remoteLocalId)
        {
            IDbCommand cmd = connection.CreateCommand ();
            cmd.CommandText = "select id from Collection where CBSId = @remoteId";
            SQLQueryHelpers.AddValueParam (cmd, "@remoteId", remoteLocalId);
            return cmd;
        }

        private static IDbCommand CreateCheckCollectionsInSameAccountCmd(
            IDbConnection connection,
            int docId,
            ICollection<int> collIdList)
        {
            IDbCommand cmd = connection.CreateCommand();
            // The inner select finds the accounts of the collections the document is already
            // linked to. Grouping the outer rows by account lets the caller detect a request that
            // spans several accounts.
            cmd.CommandText = SQLQueryHelpers.BuildQueryWithIdListIn(@"
select co.CBSAccountId, COUNT(*) as collCount
from Collection as co
where co.id in (", collIdList, @") and
      co.CBSAccountId in
      (
        select c1.CBSAccountId
        from CollDoc as cd inner join
             Collection as c1 on cd.Collection = c1.id
        where cd.Document = @DocId
        group by c1.CBSAccountId
      )
group by co.CBSAccountId
");
            SQLQueryHelpers.AddValueParam(cmd, "@DocId", docId);
            return cmd;
        }

        private static IDbCommand CreateGetCollIdsFromDocIdCmd(IDbConnection connection, int docId)
        {
            IDbCommand cmd = connection.CreateCommand();
            cmd.CommandText = @"
select Collection from CollDoc where Document = @DocId
";
            SQLQueryHelpers.AddValueParam(cmd, "@DocId", docId);
            return cmd;
        }

        /// <summary>
        /// Stamps ModifiedDateRemote on every link whose collection belongs to the account, not
        /// only on the links changed in this sync.
        /// </summary>
        private static IDbCommand CreateSetRemoteTSForAllCollDocLinksForAccountIdCmd(IDbConnection connection,
                DateTimeOffset remoteTS, int accountId)
        {
            IDbCommand cmd = connection.CreateCommand();
            cmd.CommandText = @"
update CollDoc
set ModifiedDateRemote = @TSRemote
where CollDoc.Collection in
(
  select c.id
  from Collection as c
  where c.CBSAccountId = @AccountId
)";
            SQLQueryHelpers.AddValueParam(cmd, "@AccountId", accountId);
            SQLQueryHelpers.AddValueParam(cmd, "@TSRemote", DateTime.SpecifyKind(remoteTS.UtcDateTime, DateTimeKind.Utc).ToString("o"));
            return cmd;
        }

        private static IDbCommand CreateDocIdListBelongingOnlyToCollIdCmd(
                IDbConnection connection,
                int localCollId
                )
        {
            IDbCommand cmd = connection.CreateCommand();
            // Groups all linked documents and keeps those that have exactly one link, where that
            // link is to @CollId. For example, when deleting collection 5, a document linked to
            // collections 2 and 5 has count 2 and is not returned, while a document linked only to
            // 5 has count 1 and sum 1 and is returned.
            cmd.CommandText = @"
select d.id
from Document as d inner join
     CollDoc as cd on cd.Document = d.id
group by d.id
having (count(*) = 1 and sum(case when cd.Collection = @CollId then 1 else 0 end) = 1)
";
            SQLQueryHelpers.AddValueParam (cmd, "@CollId", localCollId);
            return cmd;
        }
    }
}
