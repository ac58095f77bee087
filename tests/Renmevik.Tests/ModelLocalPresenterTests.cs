/*
 * Integration tests of local matches, each run against a fresh library under a temporary data
 * folder, with a mocked media manager and presenter context. Helpers store a one-scene match
 * straight into the library, open it as a PIMatch in a TxManager session, build the local
 * PresenterData context, list its matches and collections through retriever events, and count
 * database rows with SQLite. Tests edit, commit, roll back, export and delete through the
 * presenter items, then check the result by reading the library back through the session. The
 * class shares process-wide state, an environment variable and the TxManager singleton, which the
 * constructor sets and Dispose restores.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Moq;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Data;
using Renmevik.Model.LocalPresenter;
using Renmevik.Model.LocalSession;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 054: local matches opened from the local library (051 over 018, on a temporary local
    /// application data folder), edited and saved through TxManager, their items made by the local
    /// presenter's item factory; and listed through the local presenter context.
    /// </summary>
    [Collection("LocalApplicationData")]
    public class ModelLocalPresenterTests : IDisposable
    {
        /// <summary>
        /// Ticks per second, as TimeSpan counts them; stored CueIn and CueOut ticks are compared
        /// with multiples of it.
        /// </summary>
        private const long Second = 10000000;
        /// <summary>
        /// A new folder name for each test instance, so no test sees another's library files.
        /// </summary>
        private readonly string m_appData = Path.Combine(Path.GetTempPath(), "localpresenter-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can put the variable back as it was; a null value there removes the
        /// variable again.
        /// </summary>
        private readonly string m_oldAppData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        /// <summary>
        /// Media folder inside the temporary data folder. The mocked media manager resolves paths
        /// against it, and match media folders are created under it.
        /// </summary>
        private readonly string m_mediaRoot;
        private readonly LibraryCoreHeimdallSession m_session;
        private readonly IPresenterContext m_context;

        public ModelLocalPresenterTests()
        {
            // Mono takes LocalApplicationData from XDG_DATA_HOME.
            Directory.CreateDirectory(m_appData);
            // Setting the variable here places the library's database under m_appData, where
            // RowsOf later finds it. The Collection attribute keeps these tests from running in
            // parallel with others in that collection.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_appData);
            m_mediaRoot = Path.Combine(m_appData, "media");

            var media = new Mock<IMediaManager>();
            media.Setup(m => m.GetFullPath(It.IsAny<string>())).Returns((string path) => Path.Combine(m_mediaRoot, path));
            // Strips the media root and the separator after it, so it expects paths lying under
            // m_mediaRoot; a shorter path would make Substring throw.
            media.Setup(m => m.GetRelativePath(It.IsAny<string>())).Returns((string path) => path.Substring(m_mediaRoot.Length + 1));

            m_session = new LibraryCoreHeimdallSession();
            m_session.MediaBasePath = m_mediaRoot;
            m_session.InitializeFactoryForDrawingDocument(new Renmevik.Model.LibraryExtension.DrawingDocumentWrapperFactory());
            m_session.InitializeFactoryForDeviceTrackExtension(new Renmevik.Model.LibraryExtension.DeviceTrackExtensionFactory(media.Object));
            // TxManager is a singleton, so the session set here is seen by every later call
            // through TxManager.Instance until Dispose clears it.
            TxManager.Instance.LibrarySession = m_session;
            TxManager.Instance.AccountId = 0;

            var context = new Mock<IPresenterContext>();
            context.Setup(c => c.SessionManager).Returns(new SessionManager());
            // The cache manager is given the mocked context before the GlobalCacheManager setup
            // exists. Moq setups apply to later calls, so that context still returns the cache
            // manager once the setup below is added.
            var cacheManager = new GlobalCacheManager(context.Object, new PresenterItemFactory(null, context.Object));
            context.Setup(c => c.GlobalCacheManager).Returns(cacheManager);
            context.Setup(c => c.MediaManager).Returns(media.Object);
            m_context = context.Object;
        }

        /// <summary>
        /// Undoes the constructor. It clears the factories and TxManager's session and restores the
        /// variable. It then clears SQLite's connection pools so no pooled handle keeps the
        /// database file open, and only then deletes the temporary folder.
        /// </summary>
        public void Dispose()
        {
            m_session.InitializeFactoryForDrawingDocument(null);
            m_session.InitializeFactoryForDeviceTrackExtension(null);
            TxManager.Instance.LibrarySession = null;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_oldAppData);
            SqliteConnection.ClearAllPools();
            Directory.Delete(m_appData, true);
        }

        /// <summary>A match of one 45-minute scene, stored in the library; returns its id.</summary>
        private long Store(string name, string sceneName)
        {
            IDocument document = m_session.Factory.CreateDocument();
            document.Name = name;
            // The media folder is named after the match and created under the media root, since
            // later tests write files into it.
            document.MediaRootDir = name;
            Directory.CreateDirectory(Path.Combine(m_mediaRoot, name));
            IScene scene = m_session.Factory.CreateScene();
            scene.Name = sceneName;
            scene.CueOut = TimeSpan.FromMinutes(45);
            document.Scenes.Add(scene);
            // The document's Id is read only after AddMatch, which is expected to assign it.
            m_session.AddMatch(document);
            return document.Id;
        }

        private PIMatch Open(long matchId)
        {
            // Each open starts a new TxManager session. The reference has -1 in its two leading
            // parts and the match id last, and GetMatch must return true for the match to be
            // loaded.
            TxManager.Instance.StartSession();
            var match = new PIMatch { PresenterContext = m_context, ContentReference = new DCPReference(-1L, -1L, matchId) };
            Assert.True(match.GetMatch());
            return match;
        }

        [Fact]
        public void MatchEditedInASessionIsCommittedAndReadBack()
        {
            long id = Store("Derby", "First half");
            PIMatch match = Open(id);
            var scene = (PIScene)match.SceneList.Single();
            Assert.Equal("Derby", match.Name);
            Assert.Equal("First half", scene.Name);

            // The keyword, the scene rename and the new segment all stay pending until the single
            // UpdateDB with MatchAll writes them together.
            match.AddKeyword(new Keyword(new[] { "Team", "Home" }));
            scene.Name = "Second half";
            var segment = new PISegment { PresenterContext = m_context, Segment = m_session.Factory.CreateSegment() };
            segment.CueIn = 60 * Second;
            segment.CueOut = 90 * Second;
            scene.AddSegment(segment);
            match.UpdateDB(PresenterItemPropertyEnum.MatchAll);

            // The result is read straight from the library session, bypassing the presenter items.
            IDocument stored = m_session.GetMatch(id, null);
            // Keyword parts are stored in order, so joining them gives Team.Home.
            Assert.Equal(new[] { "Team.Home" }, stored.Keywords.Select(k => string.Join(".", k)));
            Assert.Equal("Second half", stored.Scenes.Single().Name);
            ISegment storedSegment = stored.Segments.Single();
            // The stored segment refers to the same scene object that the document's scene list
            // holds.
            Assert.Same(stored.Scenes.Single(), storedSegment.Scene);
            Assert.Equal(60 * Second, storedSegment.CueIn.Ticks);

            // The committed segment now has its library id, in the library and in the presenter.
            Assert.True(storedSegment.Id > 0);
            // Opening the match again, in a new session, shows the presenter segment carries the
            // same id.
            Assert.Equal(storedSegment.Id, Open(id).SceneList.Single().SegmentList.Single().Id);
        }

        [Fact]
        public void TaggersFastUpdateHintsCommitASegmentsAdditionChangeAndRemoval()
        {
            long id = Store("Derby", "First half");
            PIMatch match = Open(id);
            var scene = (PIScene)match.SceneList.Single();
            var hints = new LocalDocumentFastUpdateHintFactory();

            var segment = new PISegment { PresenterContext = m_context, Segment = m_session.Factory.CreateSegment() };
            segment.CueIn = 60 * Second;
            segment.CueOut = 90 * Second;
            scene.AddSegment(segment);
            // Each update passes a hint naming one change: a segment added, modified or deleted.
            // The library is read back after each step.
            match.UpdateDB(PresenterItemPropertyEnum.MatchAll, hints.CreateSegmentAddedHint(segment));
            Assert.Single(m_session.GetMatch(id, null).Segments);

            // The change is found by the segment's library id.
            segment.Name = "Goal";
            match.UpdateDB(PresenterItemPropertyEnum.Name, hints.CreateSegmentModifiedHint(segment));
            Assert.Equal("Goal", m_session.GetMatch(id, null).Segments.Single().Name);

            scene.RemoveSegment(segment);
            match.UpdateDB(PresenterItemPropertyEnum.MatchAll, hints.CreateSegmentDeletedHint(segment));
            Assert.Empty(m_session.GetMatch(id, null).Segments);
        }

        [Fact]
        public void RollbackDropsTheSessionsChanges()
        {
            long id = Store("Derby", "First half");
            PIMatch match = Open(id);
            var scene = (PIScene)match.SceneList.Single();

            match.Name = "Renamed";
            scene.Name = "Renamed scene";
            // Rolling back restores both the match's and the scene's names to what was loaded.
            match.Rollback(false);
            Assert.Equal("Derby", match.Name);
            Assert.Equal("First half", scene.Name);

            // Once rolled back, the change is no longer pending: the next update writes nothing.
            match.Name = "Renamed";
            // The rollback is made this time through TxManager itself, given the match.
            TxManager.Instance.Rollback(match);
            match.UpdateDB(PresenterItemPropertyEnum.Name);
            Assert.Equal("Derby", m_session.GetMatch(id, null).Name);
        }

        [Fact]
        public void RecordedSceneDataIsExportedAsCsvAndAttachedToTheMatch()
        {
            long id = Store("Derby", "First half");
            PIMatch match = Open(id);
            var scene = (PIScene)match.SceneList.Single();
            // The CSV file is on disk and attached before any UpdateDB, so adding the source to
            // this manager and recording into it is enough to write the file.
            var manager = new SceneDataSourceManager(scene);

            var info = new DataSourceInfo("belt");
            info.AddStreamInfo(new DataStreamInfo("bpm", DataStreamBasicType.Double));
            IDataSource source = DataSource.CreateDataSource(info);
            manager.AddDataSource(source);
            source.IsRecording = true;
            var bpm = (IDataStream<double>)source.GetDataStreamFromTag("bpm");
            bpm.AddValue(0, 60.5);
            bpm.AddValue(Second, 80);
            source.IsRecording = false;

            // The file name joins the source tag and the scene's reference id, and the file sits
            // in the match's media folder.
            string csv = Path.Combine(m_mediaRoot, "Derby", "belt_scene" + scene.ReferenceId + ".csv");
            // One line per record: the source tag, the stream tag, then time,value for each
            // sample.
            Assert.Equal(new[] { "belt", "bpm", "0,60.5", "10000000,80" }, File.ReadAllLines(csv));
            Assert.Equal(Path.GetFileName(csv), match.AttachedFileList.Single().OriginalFilename);

            match.UpdateDB(PresenterItemPropertyEnum.MatchAll);
            IDocument stored = m_session.GetMatch(id, null);
            // After the commit, the stored scene holds one device track of DataSourceWrapper's
            // kind.
            Assert.Equal(DataSourceWrapper.sKind, stored.Scenes.Single().DeviceTracks.Single().Kind);
        }

        [Fact]
        public void RemovedAttachedFileStaysRemoved()
        {
            PIMatch match = Open(Store("Derby", "First half"));
            string file = Path.Combine(m_mediaRoot, "Derby", "notes.txt");
            File.WriteAllText(file, "notes");
            match.AddAttachedFile(new FileInfo(file));
            // The file is added and removed again within one session, before any commit.
            match.RemoveAttachedFile(match.AttachedFileList.Single(), true);
            Assert.Empty(match.AttachedFileList);
        }

        [Fact]
        public void NewMatchIsAddedOnCommitAndDeletedWithItsMediaFolder()
        {
            // A downloaded copy is not in the library yet: its commit adds it and gives it its id.
            IDocument document = m_session.Factory.CreateDocument();
            document.Name = "Downloaded";
            document.MediaRootDir = "Downloaded";
            Directory.CreateDirectory(Path.Combine(m_mediaRoot, "Downloaded"));
            // The match-id part of the reference is -1 as well, since the library holds no such
            // match yet.
            var match = new PIMatch { PresenterContext = m_context, ContentReference = new DCPReference(-1L, -1L, -1L) };
            match.CreateFromDownloadedDocument(document);
            match.UpdateDB(PresenterItemPropertyEnum.MatchAll);
            Assert.True(match.Id > 0);
            Assert.Equal("Downloaded", m_session.GetMatch(match.Id, null).Name);

            long id = match.Id;
            // Deleting marks the item Deleted, removes the match from the library and removes its
            // media folder.
            match.DeleteMatch();
            Assert.Equal(PresenterItemStateEnum.Deleted, match.State);
            Assert.Null(m_session.GetMatch(id, null));
            Assert.False(Directory.Exists(Path.Combine(m_mediaRoot, "Downloaded")));
        }
    
        [Fact]
        public void LocalPresenterDataListsTheLibrarysMatches()
        {
            Store("Derby", "First half");
            Store("Final", "First half");
            // The local context is built on the library session with a current language and the
            // list of offered ones.
            var presenterData = new PresenterData("fr", new[] { "en", "fr" }, m_session);
            IPresenterItemMatch[] listed = List(presenterData);

            Assert.False(presenterData.IsWeb);
            Assert.Equal(new[] { "Derby", "Final" }, listed.Select(m => m.Name).OrderBy(n => n));
            // Each listed match has the PresenterData itself as its context, not the mocked
            // context from the constructor.
            Assert.All(listed, m => Assert.Same(presenterData, ((PIMatch)m).PresenterContext));
        }

        /// <summary>The local context as the app installs it, with its default match name.</summary>
        private PresenterData NewPresenterData()
        {
            var presenterData = new PresenterData("en", new[] { "en" }, m_session);
            // Matches made through this factory get a default name formatted from their creation
            // date.
            presenterData.GlobalCacheManager.PresenterItemFactory.DefaultNameSetterForPIMatch = m => Renmevik.Common.DataFormatter.FormatNameBasedOnDateTime(m.CreatedDate);
            return presenterData;
        }

        /// <summary>
        /// Runs the match-list retriever and captures the list from its event. The result is read
        /// right after the retrieve call returns, so it stays null unless the event is raised
        /// before then. Any error event fails the test.
        /// </summary>
        private IPresenterItemMatch[] List(PresenterData presenterData)
        {
            IPresenterItemMatch[] listed = null;
            IPresenterItemMatchListDataRetriever retriever = presenterData.PresenterItemRetrieverFactory.CreatePresenterItemMatchListDataRetriever();
            retriever.PresenterItemMatchListRetrieved += (list, token) => listed = list.ToArray();
            retriever.PresenterItemMatchListDataRetrieverError += ex => Assert.Fail(ex.ToString());
            retriever.RetrievePresenterItemMatchList(presenterData.SessionManager, presenterData.LocationManager, presenterData.SearchContext, 0, 10, null, null);
            return listed;
        }

        /// <summary>
        /// Same pattern for the manageable collection list, again read as soon as the retrieve call
        /// returns.
        /// </summary>
        private IPresenterItemCollection[] ListCollections(PresenterData presenterData)
        {
            IPresenterItemCollection[] listed = null;
            IPresenterItemCollectionListDataRetriever retriever = presenterData.PresenterItemRetrieverFactory.CreatePresenterItemCollectionListDataRetriever();
            retriever.ManageablePresenterItemCollectionListRetrieved += (list, token) => listed = list.ToArray();
            retriever.PresenterItemCollectionListDataRetrieverError += ex => Assert.Fail(ex.ToString());
            retriever.RetrieveManageablePresenterItemCollectionList(null, null, null);
            return listed;
        }

        /// <summary>
        /// A new collection of the library, placed as the collection lister does: the root
        /// collection first, then the new collection under the local pool.
        /// </summary>
        private IPresenterItemCollection NewCollection(PresenterData presenterData, string name)
        {
            presenterData.GlobalCacheManager.PresenterDataGlobalCache.FindOrCreatePresenterItem(new DCPReference(-1L, -1L));
            // The new collection is created in the library; later tests compare its Id with ids
            // read from the library.
            IPresenterItemCollection collection = presenterData.GlobalCacheManager.PresenterItemFactory.CreateTempCollection(true, name);
            presenterData.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(new DCPReference(-1L)).AddChild(collection);
            return collection;
        }

        [Fact]
        public void CapturedSingleSceneDocumentIsStoredFoundByItsReferenceAndListed()
        {
            var presenterData = NewPresenterData();
            IPresenterItemMatch added = null;
            presenterData.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemMatchAdded += m => added = m;
            // The handler attached above catches the match announced during this call.
            IPresenterItemMatch match = presenterData.GlobalCacheManager.PresenterItemFactory.CreateSingleSceneDocument();

            // The organizer's list adds what the cache announces.
            Assert.Same(match, added);
            Assert.Single(match.SceneList);
            Assert.True(Directory.Exists(match.MediaRootDir));
            // The match's media folder already exists and lies under the media root.
            Assert.StartsWith(m_mediaRoot, match.MediaRootDir);
            // A reference rebuilt from its path string form finds the same cached instance, not a
            // copy.
            var reference = new DCPReference(((IPresenterItem)match).ContentReference.ToPathStringForm());
            Assert.Same(match, presenterData.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(reference));
            Assert.Single(m_session.GetMatch(((IPresenterItem)match).Id, null).Scenes);
            Assert.Contains(match, List(presenterData));
        }

        [Fact]
        public void ImportedVideosMatchIsStoredAndListedInItsCollection()
        {
            var presenterData = NewPresenterData();
            IPresenterItemCollection training = NewCollection(presenterData, "Training");

            // As the video importers do once the video is converted: its scene is added and saved,
            // then the match is handed to the cache.
            IPresenterItemMatch match = presenterData.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true, DateTime.Now, training.Id);
            match.AddScene(presenterData.GlobalCacheManager.PresenterItemFactory.CreateTempScene(true));
            match.UpdateDB(PresenterItemPropertyEnum.MatchAll);
            // MediaAreLocal is set after the only UpdateDB. The library nonetheless reads it as
            // true afterwards, once the match has gone through AddPresenterItem with true.
            match.MediaAreLocal = true;
            IPresenterItemMatch added = null;
            // The handler is attached only now, so the one announcement caught is the one from
            // AddPresenterItem.
            presenterData.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemMatchAdded += m => added = m;
            presenterData.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(match, true);

            // The organizer's import collects the matches the cache announces.
            Assert.Same(match, added);
            long id = ((IPresenterItem)match).Id;
            Assert.True(m_session.GetMatch(id, null).MediaAreLocal);
            // The document's collection mapping holds exactly the training collection.
            Assert.Equal(new[] { training.Id }, m_session.GetCollectionIdMappingForDocument(id).Keys);
            Assert.Same(match, training.MatchList.Single());
            Assert.Same(training, match.ParentCollection);
        }

        [Fact]
        public void DownloadedDocumentHandedToTheCacheIsStoredThenCommittedWithItsScenes()
        {
            var presenterData = NewPresenterData();
            IPresenterItemMatch added = null;
            presenterData.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemMatchAdded += m => added = m;

            // As the document importer does: the downloaded body fills the new match's document.
            var match = (PIMatch)presenterData.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true, DateTime.Now, -1L);
            IScene scene = m_session.Factory.CreateScene();
            scene.Name = "First half";
            match.Match.Scenes.Add(scene);
            // The match goes to the cache with false before its document is filled and committed.
            // The announcement, the scene and the stored scene are checked after UpdateDB with
            // MediaLocal.
            presenterData.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(match, false);
            // The match's own document, now holding the new scene, is passed as the downloaded
            // document.
            match.CreateFromDownloadedDocument(match.Match);
            match.UpdateDB(PresenterItemPropertyEnum.MediaLocal);

            Assert.Same(match, added);
            Assert.Equal("First half", match.SceneList.Single().Name);
            Assert.Equal("First half", m_session.GetMatch(match.Id, null).Scenes.Single().Name);
            Assert.Contains(match, List(presenterData));
        }

        [Fact]
        public void TaggedEventIsStoredAsASegmentWithItsKeywords()
        {
            var presenterData = NewPresenterData();
            IPresenterItemMatch match = presenterData.GlobalCacheManager.PresenterItemFactory.CreateSingleSceneDocument();
            IPresenterItemScene scene = match.SceneList[0];
            var hints = new LocalDocumentFastUpdateHintFactory();

            // As the tagger's event button does.
            IPresenterItemSegment segment = presenterData.GlobalCacheManager.PresenterItemFactory.CreateSegment(scene, 60 * Second, 90 * Second, "Goal");
            // Views are created for the scene's view indices before the segment is saved.
            segment.CreateViews(((Renmevik.Model.Drawing.IMultiViewDrawingDocumentOwner)scene).ViewIndices);
            segment.Color = ColorTag.Color2;
            segment.AddKeyword(new Keyword(new[] { "Team", "Home" }));
            segment.UpdateDB(PresenterItemPropertyEnum.All, hints.CreateSegmentAddedHint(segment));
            // Two updates run in turn, the first with a hint for the new segment and the second
            // with a hint for the match. After both, the library holds the segment with its name,
            // cue out, color and keywords.
            segment.UpdateDB(PresenterItemPropertyEnum.All, hints.CreateMatchModifiedHint());

            Assert.Same(segment, scene.SegmentList.Single());
            ISegment stored = m_session.GetMatch(((IPresenterItem)match).Id, null).Segments.Single();
            Assert.Equal("Goal", stored.Name);
            Assert.Equal(90 * Second, stored.CueOut.Ticks);
            // The color is stored as the text of the enum value.
            Assert.Equal(ColorTag.Color2.ToString(), stored.Color);
            Assert.Equal(new[] { "Team.Home" }, stored.Keywords.Select(k => string.Join(".", k)));
        }

        [Fact]
        public void CollectionListShowsTheLibrarysCollectionsAndANewOne()
        {
            var presenterData = NewPresenterData();
            // A fresh library lists no collections.
            Assert.Empty(ListCollections(presenterData));
            // A collection made straight in the library is listed by its name.
            long derby = m_session.CreateNewSynchronizedCollection(0, "Derby");
            Assert.Equal(new[] { "Derby" }, ListCollections(presenterData).Select(c => c.Name));

            IPresenterItemCollection training = NewCollection(presenterData, "Training");

            Assert.Equal(new[] { derby, training.Id }, ListCollections(presenterData).Select(c => c.Id).OrderBy(i => i));
            // The listed entry for the new collection is the same instance the helper created.
            Assert.Same(training, ListCollections(presenterData).Single(c => c.Name == "Training"));
        }

        [Fact]
        public void NewMatchHasItsMediaFolderExportsItsScenesAndIsDeletedWithIt()
        {
            var presenterData = NewPresenterData();
            IPresenterItemMatch match = presenterData.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true);
            var scene = (PIScene)presenterData.GlobalCacheManager.PresenterItemFactory.CreateTempScene(true);
            match.AddScene(scene);
            match.UpdateDB(PresenterItemPropertyEnum.MatchAll);
            string folder = match.MediaRootDir;
            // The new match's media folder is a direct child of the media root.
            Assert.Equal(m_mediaRoot, Path.GetDirectoryName(folder));

            var info = new DataSourceInfo("belt");
            info.AddStreamInfo(new DataStreamInfo("bpm", DataStreamBasicType.Double));
            IDataSource source = DataSource.CreateDataSource(info);
            new SceneDataSourceManager(scene).AddDataSource(source);
            source.IsRecording = true;
            ((IDataStream<double>)source.GetDataStreamFromTag("bpm")).AddValue(0, 60.5);
            source.IsRecording = false;
            // The scene's data is exported into the match's own folder as soon as it is recorded.
            Assert.Equal(new[] { "belt", "bpm", "0,60.5" }, File.ReadAllLines(Path.Combine(folder, "belt_scene" + scene.ReferenceId + ".csv")));

            long id = ((IPresenterItem)match).Id;
            match.DeleteMatch();
            Assert.Equal(PresenterItemStateEnum.Deleted, ((IPresenterItem)match).State);
            Assert.Null(m_session.GetMatch(id, null));
            // Deleting removes the library entry, and the folder along with the CSV file inside
            // it.
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void DeletedMatchLeavesNoSceneSegmentOrCollectionLinkBehind()
        {
            var presenterData = NewPresenterData();
            IPresenterItemCollection season = NewCollection(presenterData, "Season 2024");
            // A second match is saved into the same collection, so the delete below drops the
            // count from 2 to 1 rather than to 0.
            presenterData.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true, DateTime.Now, season.Id).UpdateDB(PresenterItemPropertyEnum.MatchAll);
            IPresenterItemMatch match = presenterData.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true, DateTime.Now, season.Id);
            IPresenterItemScene scene = presenterData.GlobalCacheManager.PresenterItemFactory.CreateTempScene(true);
            match.AddScene(scene);
            presenterData.GlobalCacheManager.PresenterItemFactory.CreateSegment(scene, 60 * Second, 90 * Second, "Goal");
            match.UpdateDB(PresenterItemPropertyEnum.MatchAll);
            long id = ((IPresenterItem)match).Id;
            Assert.Equal(2, TxManager.Instance.GetCollectionInfo(season.Id).DocumentCount);
            // 3 means one scene, one segment and one collection link. Segment rows are counted for
            // the whole library, so a segment of any other match would count too.
            Assert.Equal(3L, RowsOf(id));

            match.DeleteMatch();

            Assert.Equal(1, TxManager.Instance.GetCollectionInfo(season.Id).DocumentCount);
            // Every row the match had, of all three kinds, is gone after the delete.
            Assert.Equal(0L, RowsOf(id));
        }

        /// <summary>The match's Scene and CollDoc rows and every Segment row, read from the library's database.</summary>
        private long RowsOf(long matchId)
        {
            // Single throws unless exactly one database file lies under the temporary folder.
            string database = Directory.GetFiles(m_appData, "*.db", SearchOption.AllDirectories).Single();
            using (var connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "select (select count(*) from Scene where DocumentId = @Id) + (select count(*) from Segment) + (select count(*) from CollDoc where Document = @Id)";
                command.Parameters.AddWithValue("@Id", matchId);
                // The three counts are summed in SQL, and ExecuteScalar returns that integer as a
                // long.
                return (long)command.ExecuteScalar();
            }
        }

        [Fact]
        public void MoveToDialogsCallMovesARootLevelMatchIntoACollection()
        {
            long id = Store("Derby", "First half");
            var presenterData = NewPresenterData();
            IPresenterItemCollection training = NewCollection(presenterData, "Training");
            // The stored match is found through the listing at root level, where its parent
            // collection id is -1.
            IPresenterItemMatch match = List(presenterData).Single();
            Assert.Equal(-1L, match.ParentCollection.Id);

            // The match's current parent id is passed as the source and the training collection as
            // the target.
            match.MoveToCollection(match.ParentCollection.Id, training.Id, false);

            Assert.Same(training, match.ParentCollection);
            // The library now maps the document to the training collection alone.
            Assert.Equal(new[] { training.Id }, m_session.GetCollectionIdMappingForDocument(id).Keys);
        }
    }
}
