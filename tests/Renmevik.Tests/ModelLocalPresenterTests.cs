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
        private const long Second = 10000000;
        private readonly string m_appData = Path.Combine(Path.GetTempPath(), "localpresenter-" + Guid.NewGuid().ToString("N"));
        private readonly string m_oldAppData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string m_mediaRoot;
        private readonly LibraryCoreHeimdallSession m_session;
        private readonly IPresenterContext m_context;

        public ModelLocalPresenterTests()
        {
            // Mono takes LocalApplicationData from XDG_DATA_HOME.
            Directory.CreateDirectory(m_appData);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_appData);
            m_mediaRoot = Path.Combine(m_appData, "media");

            var media = new Mock<IMediaManager>();
            media.Setup(m => m.GetFullPath(It.IsAny<string>())).Returns((string path) => Path.Combine(m_mediaRoot, path));
            media.Setup(m => m.GetRelativePath(It.IsAny<string>())).Returns((string path) => path.Substring(m_mediaRoot.Length + 1));

            m_session = new LibraryCoreHeimdallSession();
            m_session.InitializeFactoryForDrawingDocument(new Renmevik.Model.LibraryExtension.DrawingDocumentWrapperFactory());
            m_session.InitializeFactoryForDeviceTrackExtension(new Renmevik.Model.LibraryExtension.DeviceTrackExtensionFactory(media.Object));
            TxManager.Instance.LibrarySession = m_session;

            var context = new Mock<IPresenterContext>();
            context.Setup(c => c.SessionManager).Returns(new SessionManager());
            var cacheManager = new GlobalCacheManager(context.Object, new PresenterItemFactory(null, context.Object));
            context.Setup(c => c.GlobalCacheManager).Returns(cacheManager);
            context.Setup(c => c.MediaManager).Returns(media.Object);
            m_context = context.Object;
        }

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
            document.MediaRootDir = name;
            Directory.CreateDirectory(Path.Combine(m_mediaRoot, name));
            IScene scene = m_session.Factory.CreateScene();
            scene.Name = sceneName;
            scene.CueOut = TimeSpan.FromMinutes(45);
            document.Scenes.Add(scene);
            m_session.AddMatch(document);
            return document.Id;
        }

        private PIMatch Open(long matchId)
        {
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

            match.AddKeyword(new Keyword(new[] { "Team", "Home" }));
            scene.Name = "Second half";
            var segment = new PISegment { PresenterContext = m_context, Segment = m_session.Factory.CreateSegment() };
            segment.CueIn = 60 * Second;
            segment.CueOut = 90 * Second;
            scene.AddSegment(segment);
            match.UpdateDB(PresenterItemPropertyEnum.MatchAll);

            IDocument stored = m_session.GetMatch(id, null);
            Assert.Equal(new[] { "Team.Home" }, stored.Keywords.Select(k => string.Join(".", k)));
            Assert.Equal("Second half", stored.Scenes.Single().Name);
            ISegment storedSegment = stored.Segments.Single();
            Assert.Same(stored.Scenes.Single(), storedSegment.Scene);
            Assert.Equal(60 * Second, storedSegment.CueIn.Ticks);

            // The committed segment now has its library id, in the library and in the presenter.
            Assert.True(storedSegment.Id > 0);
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
            match.Rollback(false);
            Assert.Equal("Derby", match.Name);
            Assert.Equal("First half", scene.Name);

            // Once rolled back, the change is no longer pending: the next update writes nothing.
            match.Name = "Renamed";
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

            string csv = Path.Combine(m_mediaRoot, "Derby", "belt_scene" + scene.ReferenceId + ".csv");
            Assert.Equal(new[] { "belt", "bpm", "0,60.5", "10000000,80" }, File.ReadAllLines(csv));
            Assert.Equal(Path.GetFileName(csv), match.AttachedFileList.Single().OriginalFilename);

            match.UpdateDB(PresenterItemPropertyEnum.MatchAll);
            IDocument stored = m_session.GetMatch(id, null);
            Assert.Equal(DataSourceWrapper.sKind, stored.Scenes.Single().DeviceTracks.Single().Kind);
        }

        [Fact]
        public void NewMatchIsAddedOnCommitAndDeletedWithItsMediaFolder()
        {
            // A downloaded copy is not in the library yet: its commit adds it and gives it its id.
            IDocument document = m_session.Factory.CreateDocument();
            document.Name = "Downloaded";
            document.MediaRootDir = "Downloaded";
            Directory.CreateDirectory(Path.Combine(m_mediaRoot, "Downloaded"));
            var match = new PIMatch { PresenterContext = m_context, ContentReference = new DCPReference(-1L, -1L, -1L) };
            match.CreateFromDownloadedDocument(document);
            match.UpdateDB(PresenterItemPropertyEnum.MatchAll);
            Assert.True(match.Id > 0);
            Assert.Equal("Downloaded", m_session.GetMatch(match.Id, null).Name);

            long id = match.Id;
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
            var presenterData = new PresenterData("fr", new[] { "en", "fr" }, m_session);
            IPresenterItemMatchListDataRetriever retriever = presenterData.PresenterItemRetrieverFactory.CreatePresenterItemMatchListDataRetriever();
            IPresenterItemMatch[] listed = null;
            retriever.PresenterItemMatchListRetrieved += (list, token) => listed = list.ToArray();
            retriever.PresenterItemMatchListDataRetrieverError += ex => Assert.Fail(ex.ToString());

            retriever.RetrievePresenterItemMatchList(presenterData.SessionManager, presenterData.LocationManager, presenterData.SearchContext, 0, 10, null, null);

            Assert.False(presenterData.IsWeb);
            Assert.Equal(new[] { "Derby", "Final" }, listed.Select(m => m.Name).OrderBy(n => n));
            Assert.All(listed, m => Assert.Same(presenterData, ((PIMatch)m).PresenterContext));
        }
    }
}
