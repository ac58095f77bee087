/*
 * Runs LibraryCoreHeimdallSession against a real SQLite library that it creates under a fresh
 * temporary folder, pointing XDG_DATA_HOME there so that local application data resolves inside
 * it. Each test builds its own session, and building it alone creates or opens the library
 * database. The Scalar and Execute helpers open separate connections to the same file, so a test
 * can read the stored state or rewrite the schema between sessions. The constructor must redirect
 * the variable before any session exists, and Dispose undoes the redirect, releases pooled
 * connections and deletes the folder. The shared xUnit collection keeps these tests from running
 * in parallel with others that change the same variable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.LocalSession;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 051: the local session as the capture app opens it (new LibraryCoreHeimdallSession()), with the
    /// local application data folder pointed at a temporary folder.
    /// </summary>
    [Collection("LocalApplicationData")]
    public class ModelLocalSessionTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own empty folder
        /// and library.
        /// </summary>
        private readonly string m_appData = Path.Combine(Path.GetTempPath(), "localsession-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor overwrites it and may be null when the variable was
        /// unset; Dispose puts this value back as it was.
        /// </summary>
        private readonly string m_oldAppData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public ModelLocalSessionTests()
        {
            // Mono takes LocalApplicationData from XDG_DATA_HOME.
            Directory.CreateDirectory(m_appData);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_appData);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_oldAppData);
            // Pooled connections can keep the database file open, so they are released before the
            // folder is deleted.
            SqliteConnection.ClearAllPools();
            Directory.Delete(m_appData, true);
        }

        private string LibraryDir
        {
            // The library folder the session is expected to use under the redirected data folder,
            // as the first test asserts.
            get { return Path.Combine(m_appData, "Renmevik", "Library"); }
        }

        /// <summary>
        /// Opens a new connection for each call and returns the first column of the first row, or
        /// null when the query yields no rows.
        /// </summary>
        private static object Scalar(string dbFile, string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + dbFile))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Runs the statements in the given order on one connection without a transaction, so a
        /// statement that throws leaves the earlier ones applied.
        /// </summary>
        private static void Execute(string dbFile, params string[] statements)
        {
            using (var connection = new SqliteConnection("Data Source=" + dbFile))
            {
                connection.Open();
                foreach (string sql in statements)
                {
                    using (var cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Only creates and names the document through the session's factory; it is not stored
        /// until a test passes it to AddMatch or AddSynchronizedMatch.
        /// </summary>
        private static IDocument NewDocument(LibraryCoreHeimdallSession session, string name)
        {
            IDocument document = session.Factory.CreateDocument();
            document.Name = name;
            return document;
        }

        [Fact]
        public void SessionOpensANewLibraryUnderLocalApplicationData()
        {
            // No StartSession call is made here: building the session is already enough to create
            // the library folder and its database.
            var session = new LibraryCoreHeimdallSession();

            Assert.Equal(Path.Combine(LibraryDir, "Documents"), session.DocumentBasePath);
            Assert.Equal("5.2", Scalar(Path.Combine(LibraryDir, "JalveTraHeimdal.db"), "select Value from Settings where Name = 'Version'"));

            // The four paths can be set; StartSession leaves the library alone once the document
            // path no longer is the library's.
            session.DocumentBasePath = m_appData;
            session.MediaBasePath = "media";
            session.CachedMediaBasePath = "cache";
            session.DataCaptureTemplateBasePath = "templates";
            session.StartSession();
            Assert.Equal(new[] { m_appData, "media", "cache", "templates" },
                new[] { session.DocumentBasePath, session.MediaBasePath, session.CachedMediaBasePath, session.DataCaptureTemplateBasePath });
        }

        [Fact]
        public void SessionUpgradesA40Library()
        {
            // A 4.0 library: the 5.2 schema less what the 4.0 -> 5.2 step adds.
            new LibraryCoreHeimdallSession().StopSession();
            string dbFile = Path.Combine(LibraryDir, "JalveTraHeimdal.db");
            // Drops connections still pooled from the stopped session before Execute edits the
            // schema on its own connection.
            SqliteConnection.ClearAllPools();
            Execute(dbFile,
                "DROP TABLE CollDoc", "DROP TABLE Collection", "DROP TABLE Account",
                "ALTER TABLE Document DROP COLUMN ThumbnailRemote", "ALTER TABLE Document DROP COLUMN BoolFlags",
                "ALTER TABLE Document DROP COLUMN LastSynchTSRemote", "ALTER TABLE Document DROP COLUMN ModifiedDateRemote",
                "ALTER TABLE Document DROP COLUMN CBSId", "ALTER TABLE Document DROP COLUMN Lock",
                "ALTER TABLE Segment DROP COLUMN ThumbnailRemote",
                "UPDATE Settings SET Value = '4.0' WHERE Name = 'Version'");

            // Opening a new session on the stripped file must bring it back to 5.2 before the
            // checks below run.
            var session = new LibraryCoreHeimdallSession();

            Assert.Equal("5.2", Scalar(dbFile, "select Value from Settings where Name = 'Version'"));
            // These calls use collections, document membership and locking, whose tables and
            // columns were dropped above, so they can only pass if the upgrade restored them.
            long collId = session.CreateNewSynchronizedCollection(3, "Upgraded");
            IDocument document = NewDocument(session, "After upgrade");
            session.AddSynchronizedMatch(document, 3, new List<long> { collId });
            Assert.True(session.TryLockDocument(document.Id));
            Assert.Equal(1, session.GetCollectionInfo(3, collId).DocumentCount);
        }

        [Fact]
        public void MatchIsCommittedClonedAndRemoved()
        {
            var session = new LibraryCoreHeimdallSession();
            IDocument document = NewDocument(session, "Semi final");
            // AddMatch stores the document and leaves the id that the reads below use in
            // document.Id.
            session.AddMatch(document);

            IDocument read = session.GetMatch(document.Id, null);
            read.CommentDescription = "second half only";
            // Commit writes back the change made on the copy returned by GetMatch, and the next
            // read returns the updated value.
            session.Commit(read, null);
            Assert.Equal("second half only", session.GetMatch(document.Id, null).CommentDescription);

            IDocument clone = session.CloneDocument(read);
            Assert.Equal(new[] { "Semi final", "second half only" }, new[] { clone.Name, clone.CommentDescription });
            // The clone copies the name and comment, but it has id 0 because it has not been
            // stored.
            Assert.Equal(0, clone.Id);

            // The clone was never added, so a search with an empty SearchContext finds only the
            // original.
            Assert.Single(session.SearchMatches(new SearchContext(), 0, 10, true, null, null));

            session.RemoveMatch(document.Id);
            // A removed match is gone: null, as for an id that never was.
            Assert.Null(session.GetMatch(document.Id, null));
            Assert.Null(session.GetMatch(0, null));
        }

        [Fact]
        public void TemplateIsFoundByItsReference()
        {
            var session = new LibraryCoreHeimdallSession();
            ITaggingTemplate template = session.Factory.CreateTaggingTemplate();
            template.Name = "Hockey";
            session.AddTaggingTemplate(template);

            // A local reference is built from the template's numeric id, narrowed to int.
            DCPReference reference = DCPReference.CreateTaggingTemplateReferenceForLocalId((int)template.Id);
            Assert.Equal(template.Id, session.GetTaggingTemplateId(reference));
            Assert.Equal(template.Guid, session.GetTaggingTemplate(reference, null).Guid);
            // A portable reference finds it by its Guid and gives back its local id.
            Assert.Equal(template.Id, session.GetTaggingTemplate(DCPReference.CreateTaggingTemplateReference(template.Guid), null).Id);

            session.RemoveTaggingTemplate(reference);
            Assert.Null(session.GetTaggingTemplate(reference, null));
            // A null reference gives null rather than throwing.
            Assert.Null(session.GetTaggingTemplate(null, null));
        }

        [Fact]
        public void SynchStatusComparesLocalAndRemoteDocuments()
        {
            var session = new LibraryCoreHeimdallSession();
            long collId = session.CreateNewSynchronizedCollection(5, "Club");
            IDocument local = NewDocument(session, "Made here");
            session.AddSynchronizedMatch(local, 5, new List<long> { collId });

            // Remote document 42 has no local counterpart, and its modification time is a month
            // before the snapshot time.
            var remote = new RemoteSynchInfo { RemoteDBId = 42, LastModifiedDateRemoteUTC = new DateTime(2020, 5, 1, 0, 0, 0, DateTimeKind.Utc) };
            var snapshot = new SynchSnapshot
            {
                Kind = SynchSnapshot.KindEnum.Document,
                SynchInfoList = new[] { remote },
                SynchUTCTSRemote = new DateTimeOffset(2020, 6, 1, 0, 0, 0, TimeSpan.Zero)
            };

            // No synchronization timestamp has been marked yet, so the unsent local document is
            // LocalIsNew and the remote-only one is RemoteIsNew.
            List<ItemLocalSynchInfo> status = session.EvalLocalFullSynchStatus(5, snapshot);
            Assert.Contains(status, s => s.LocalDBId == (int)local.Id && s.SynchStatus == ItemLocalSynchInfo.SynchStatusEnum.LocalIsNew);
            Assert.Contains(status, s => s.RemoteDBId == 42 && s.SynchStatus == ItemLocalSynchInfo.SynchStatusEnum.RemoteIsNew);

            // Once the snapshot time is marked, a remote document older than it that is not here was
            // deleted here: the remote copy must go.
            session.MarkSynchronizationTimestamp(5, snapshot);
            status = session.EvalLocalFullSynchStatus(5, snapshot);
            Assert.Contains(status, s => s.RemoteDBId == 42 && s.SynchStatus == ItemLocalSynchInfo.SynchStatusEnum.RemoteMustBeDeleted);
        }
    }
}
