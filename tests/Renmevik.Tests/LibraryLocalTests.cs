/*
 * Exercises Repository, the local library on SQLite, against a new temporary folder for each test.
 * The constructor opens a session there, which creates the database file and the Documents media
 * folder. Helpers add a named document, build a name search sorted by name, and run a single-value
 * SQL query directly against a database file, so tests can check what the repository actually
 * stored. The tests cover the schema version, adding, reading, updating and deleting documents,
 * collections and tagging templates, search translated to SQL, the status of collection links
 * during synchronisation, UTC storage, an upgrade that fails, and document locks.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 018: the local library (Repository) on SQLite, opened on a temporary folder.
    /// </summary>
    public class LibraryLocalTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test gets its own
        /// GUID-named folder and database.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "locallib-" + Guid.NewGuid().ToString("N"));
        private readonly Repository m_repository = new Repository();

        public LibraryLocalTests()
        {
            // Each test starts from an empty library that no other test shares.
            m_repository.InitializeAndOpenSessionExtended(TimeSpan.FromSeconds(5), m_dir);
        }

        public void Dispose()
        {
            // Microsoft.Data.Sqlite pools connections, and a pooled connection keeps the database
            // file open; without clearing the pools first, the recursive delete can fail.
            SqliteConnection.ClearAllPools();
            Directory.Delete(m_dir, true);
        }

        private string DatabaseFile
        {
            // The database file the repository creates inside the folder it was opened on.
            get { return Path.Combine(m_dir, "JalveTraHeimdal.db"); }
        }

        private IDocument NewDocument(string name)
        {
            IDocument document = Factory.Document.CreateDocument();
            document.Name = name;
            document.CommentDescription = "match of " + name;
            // Saving assigns Id, which the tests use to read the document back. Each saved
            // document also writes one .dfp body file under the media root.
            m_repository.AddNewDocument(document, null);
            return document;
        }

        private static SearchContext NameSearch(string text)
        {
            var filters = new FilterContext();
            filters.ReplaceAllFilter(new IFilter[] { new StringFilter(text) });
            return new SearchContext(new SortingContext(SortingContext.SortOrderEnum.OrderByName, true), filters);
        }

        /// <summary>
        /// Opens its own connection for each call, independent of the repository. Convert.ToString
        /// turns a null or DBNull result into an empty string. The upgrade test also uses it to
        /// build an old database file.
        /// </summary>
        private static string Scalar(string dbFile, string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + dbFile))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    return Convert.ToString(cmd.ExecuteScalar());
                }
            }
        }

        [Fact]
        public void NewDatabaseGetsTheSchemaAndVersion()
        {
            Assert.True(File.Exists(DatabaseFile));
            // A new database records its schema version in the Version row of Settings.
            Assert.Equal("5.2", Scalar(DatabaseFile, "select Value from Settings where Name = 'Version'"));
            Assert.Equal(Path.Combine(m_dir, "Documents"), m_repository.MediaRootDirBasePath);
        }

        [Fact]
        public void DocumentIsAddedReadUpdatedAndDeleted()
        {
            IDocument document = NewDocument("Cup final");
            Assert.True(document.Id > 0);
            // Adding the document wrote exactly one body file.
            Assert.Single(Directory.GetFiles(m_repository.MediaRootDirBasePath, "*.dfp"));

            IDocument read = m_repository.GetDocument((int)document.Id, false);
            Assert.Equal("Cup final", read.Name);
            Assert.Equal("match of Cup final", read.CommentDescription);
            Assert.Equal(document.Guid, read.Guid);

            read.Name = "Cup final (replay)";
            m_repository.UpdateDocument(read);
            Assert.Equal("Cup final (replay)", m_repository.GetDocument((int)document.Id, false).Name);
            // The rename also shows in the extended match info, so the update reaches both read
            // paths.
            Assert.Equal("Cup final (replay)", m_repository.GetMatchExtendedInfoFromId((int)document.Id).Name);

            m_repository.DeleteDocument((int)document.Id, false);
            Assert.Null(m_repository.GetDocument((int)document.Id, false));
            // Deleting the document also removes its body file.
            Assert.Empty(Directory.GetFiles(m_repository.MediaRootDirBasePath, "*.dfp"));
        }

        [Fact]
        public void SearchTurnsTheQueryTreeIntoSql()
        {
            NewDocument("Derby 2019");
            NewDocument("Training");
            NewDocument("derby it's 100% (away)");

            // The window is 0 to 10. "derby" matches regardless of case, Training is left out, and
            // the two matches come back in this order.
            MatchBasic[] found = m_repository.SearchDocuments(NameSearch("derby"), 0, 10, true, null, null);
            Assert.Equal(new[] { "Derby 2019", "derby it's 100% (away)" }, found.Select(m => m.Name).ToArray());
            // A high limit of -1 leaves the window open at the top.
            Assert.Equal(2, m_repository.SearchDocuments(NameSearch("derby"), 0, -1, true, null, null).Length);

            // Quotes and LIKE wildcards in the value are matched as text.
            Assert.Single(m_repository.SearchDocuments(NameSearch("it's 100%"), 0, 10, true, null, null));
            // If "_" worked as a LIKE wildcard, "1_0" would match the "100" in the third name. The
            // empty result shows the underscore is matched literally.
            Assert.Empty(m_repository.SearchDocuments(NameSearch("1_0"), 0, 10, true, null, null));
            // Neither local nor limited to an account or collection: no search at all.
            Assert.Null(m_repository.SearchDocuments(NameSearch("derby"), 0, 10, false, null, null));
        }

        [Fact]
        public void UpdatingAnUnsavedDocumentFails()
        {
            IDocument document = Factory.Document.CreateDocument();
            // A document that was never added has no row to update, so the update is refused with
            // the internal-error remote code.
            var error = Assert.Throws<LibraryCoreException>(() => m_repository.UpdateDocument(document));
            Assert.Equal(Renmevik.Library.Data.LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, error.RemoteErrorCode);
        }

        [Fact]
        public void CollectionIsAddedReadUpdatedAndDeleted()
        {
            // The collection belongs to account 7; a call for account 8 below finds nothing.
            int collId = m_repository.AddNewCollection(7, "Season 2020");
            Renmevik.Library.ICollection coll = m_repository.GetCollection(collId);
            Assert.Equal("Season 2020", coll.Name);
            Assert.Equal(new[] { "Season 2020" }, m_repository.GetAllCollections(7).Select(c => c.Name).ToArray());
            // No collection for the account: null, not an empty list.
            Assert.Null(m_repository.GetAllCollections(8));

            coll.Name = "Season 2020/21";
            m_repository.UpdateCollection(coll);
            // The overload that takes both the account and the id reads the renamed collection.
            Assert.Equal("Season 2020/21", m_repository.GetCollection(7, collId).Name);

            IDocument document = Factory.Document.CreateDocument();
            document.Name = "Opening match";
            m_repository.AddNewSynchronizedDocument(document, 7, new System.Collections.Generic.List<int> { collId });
            // Search limited to account 7 and this collection, with the local flag off.
            Assert.Single(m_repository.SearchDocuments(NameSearch("Opening"), 0, 10, false, 7, collId));

            // A local document (no remote media) moves into the collection once only.
            int localId = (int)NewDocument("Friendly").Id;
            m_repository.MoveLocalDocumentToSynchronizedCollection(localId, collId);
            // Two documents: the synchronised one and the moved local one.
            Assert.Equal(2, m_repository.GetCollection(7, collId).DocumentCount);
            // A second move of the same document is refused.
            Assert.Throws<LibraryCoreException>(() => m_repository.MoveLocalDocumentToSynchronizedCollection(localId, collId));
            // Deleted so the collection is left holding only the synchronised document for the
            // next check.
            m_repository.DeleteDocument(localId, false);

            // Its only document would be left without a collection.
            var error = Assert.Throws<LibraryCoreException>(() => m_repository.DeleteSynchronizedCollection(collId));
            Assert.Equal(LibraryCoreException.ErrorCodes.ERR_ORPHAN_IF_DELETING_COLL, error.ErrorCode);
            m_repository.DeleteDocument((int)document.Id, false);
            // Once its document is gone, the collection can be deleted, and the account has no
            // collections left.
            m_repository.DeleteSynchronizedCollection(collId);
            Assert.Null(m_repository.GetAllCollections(7));
        }

        [Fact]
        public void SynchronizedDocumentNeedsAnExistingCollection()
        {
            IDocument document = Factory.Document.CreateDocument();
            // Collection 99 was never created, so adding the document is refused.
            var error = Assert.Throws<LibraryCoreException>(() => m_repository.AddNewSynchronizedDocument(document, 7, new System.Collections.Generic.List<int> { 99 }));
            Assert.Equal(LibraryCoreException.ErrorCodes.ERR_COLLECTION_DOES_NOT_EXIST, error.ErrorCode);
            // Id stays 0: nothing was saved when the check failed.
            Assert.Equal(0, document.Id);
        }

        [Fact]
        public void TaggingTemplateIsAddedSearchedUpdatedAndDeleted()
        {
            ITaggingTemplate template = Factory.Document.CreateTaggingTemplate();
            template.Name = "Football";
            m_repository.AddNewTaggingTemplate(template, null);
            // Later calls reach the template through a reference built from its local id.
            DCPReference reference = DCPReference.CreateTaggingTemplateReferenceForLocalId((int)template.Id);

            Assert.Equal("Football", m_repository.GetTaggingTemplate(reference, false).Name);
            // "foot" finds "Football" among templates of the Normal kind.
            TaggingTemplateBasic[] found = m_repository.SearchTaggingTemplates(NameSearch("foot"), 0, 10, TaggingTemplateKindEnum.Normal);
            Assert.Equal(new[] { "Football" }, found.Select(t => t.Name).ToArray());

            template.Name = "Football U21";
            m_repository.UpdateTaggingTemplate(template);
            Assert.Equal("Football U21", m_repository.GetTaggingTemplate(reference, false).Name);

            m_repository.DeleteTaggingTemplate(reference);
            Assert.Null(m_repository.GetTaggingTemplate(reference, false));
        }

        [Fact]
        public void NewLinkOfASynchronizedDocumentIsCreatedRemotely()
        {
            // 70 is the remote id of the collection; the returned collId is the local one.
            int collId = m_repository.AddNewSynchronizedCollection(7, new CollectionFullSynchData { Id = 70, Name = "Club", ModifiedDate = new DateTime(2020, 5, 1) });
            IDocument document = Factory.Document.CreateDocument();
            document.Name = "Opening match";
            m_repository.AddNewSynchronizedDocument(document, 7, new System.Collections.Generic.List<int> { collId });
            // 42 becomes the remote id of the document, the same id the snapshot below reports.
            m_repository.UpdateDocumentWithUploadSynchData(document, new DocUploadUpdateSynchData { CBSId = 42, ModifiedDateRemote = new DateTime(2020, 5, 2) });

            // The link was made here and never synchronised: the remote document has no link yet.
            var snapshot = new SynchSnapshot
            {
                Kind = SynchSnapshot.KindEnum.Document,
                SynchInfoList = new[] { new RemoteSynchInfo { RemoteDBId = 42, LastModifiedDateRemoteUTC = new DateTime(2020, 5, 2) } },
                SynchUTCTSRemote = new DateTimeOffset(2020, 6, 1, 0, 0, 0, TimeSpan.Zero)
            };
            // Compares the local links between collections and documents of account 7 with the
            // snapshot from the server.
            CollDocLinkSynchInfoSet links = m_repository.EvalLocalCollDocLinksSynchStatus(7, snapshot);
            // RemoteToCreate is keyed by remote document id (42) and lists the remote collection
            // ids (70) the server must link it to.
            Assert.Equal(new long[] { 70 }, links.RemoteToCreate[42].ToArray());
            Assert.Empty(links.LocalToDelete);
        }

        [Fact]
        public void CollectionRemoteTimeIsStoredInUtc()
        {
            int collId = m_repository.AddNewSynchronizedCollection(7, new CollectionFullSynchData { Id = 70, Name = "Club", ModifiedDate = new DateTime(2020, 5, 1) });
            // A server time of 12:00 at +02:00 is 10:00 UTC.
            m_repository.UpdateCollectionWithUploadSynchData(collId, new DateTimeOffset(2020, 6, 1, 12, 0, 0, TimeSpan.FromHours(2)), null);
            // The value read back has no offset: it is the UTC time.
            Assert.Equal(new DateTime(2020, 6, 1, 10, 0, 0), m_repository.GetCollection(collId).ModifiedDate);
        }

        [Fact]
        public void AFailedUpdateLeavesTheOldDatabaseWhole()
        {
            // A 4.0 database whose update stops at its Account table, which is there already.
            string dir = Path.Combine(m_dir, "old");
            // A separate folder holds the hand-built old database, which sits inside m_dir so
            // Dispose removes it too.
            Directory.CreateDirectory(dir);
            string dbFile = Path.Combine(dir, "JalveTraHeimdal.db");
            // A minimal old database: Settings says 4.0 and the Account table exists already, so
            // creating it during the upgrade fails.
            Scalar(dbFile, "create table Document (id integer primary key); create table Segment (id integer primary key); " +
                "create table Account (CBSId integer primary key); create table Settings (Name text, Value text); " +
                "insert into Settings values ('Version', '4.0')");

            // Opening the folder runs the upgrade, which throws.
            Assert.ThrowsAny<Exception>(() => new Repository().InitializeAndOpenSessionExtended(TimeSpan.FromSeconds(5), dir));
            // The Document table has no ThumbnailRemote column and the version is still 4.0, so
            // the failed upgrade left no partial change.
            Assert.Equal("0", Scalar(dbFile, "select count(*) from pragma_table_info('Document') where name = 'ThumbnailRemote'"));
            Assert.Equal("4.0", Scalar(dbFile, "select Value from Settings where Name = 'Version'"));
        }

        [Fact]
        public void DocumentLockIsTakenOnce()
        {
            int id = (int)NewDocument("Locked").Id;
            // The first lock succeeds and the second on the same id is refused while the first is
            // held.
            Assert.True(m_repository.TryLockDocument(id));
            Assert.False(m_repository.TryLockDocument(id));
            Assert.True(m_repository.IsDocumentLocked(id));
            m_repository.UnlockDocument(id);
            Assert.False(m_repository.IsDocumentLocked(id));
            // After UnlockDocument the id can be locked again, and UnlockAllDocuments releases it
            // as well.
            Assert.True(m_repository.TryLockDocument(id));
            m_repository.UnlockAllDocuments();
            Assert.False(m_repository.IsDocumentLocked(id));
        }
    }
}
