/*
 * Runs the synchronisation scheduler end to end against an in-process platform service and the
 * local S3 fixture, and also runs a few of its jobs and steps on their own. The constructor points
 * the local application data folder at a fresh temporary directory, installs the shared library
 * session in TxManager and builds a mocked local presenter context around a real global cache,
 * while the remote context only supplies a security token. Each test seeds local collections and
 * documents through the helpers, sets the snapshots the platform serves, calls Synchronize and
 * then checks the recorded platform calls and the local store. Dispose reverses the process-wide
 * settings so the next test does not inherit them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Microsoft.Data.Sqlite;
using Moq;
using Renmevik.Common;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Library.Synchronization;
using Renmevik.Library.Synchronization.RemoteDocumentToDelete;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.LocalPresenter;
using Renmevik.Model.LocalSession;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Publishing.MediaConversionService;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 053: SynchronizationScheduler compares the local library (051 over 018, on a temporary
    /// local application data folder) with the cloud library of the platform service hosted on
    /// 127.0.0.1, and runs the job each difference calls for, through the local presenter's own
    /// global cache and item factory.
    /// </summary>
    [Collection("LocalS3")]
    public class LibrarySynchronizationTests : IDisposable
    {
        /// <summary>
        /// Used as the TxManager account, as both AccountId and ChannelId of the subscription, and
        /// in every session call that takes an account.
        /// </summary>
        private const int Account = 5;
        /// <summary>
        /// Baseline UTC time of every seeded item; tests give the cloud a later time, such as T0
        /// plus one hour, to mark a remote change, and T0 itself for an unchanged item.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2020, 5, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own folder and database.
        /// </summary>
        private readonly string m_appData = Path.Combine(Path.GetTempPath(), "sync-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// May be null; restoring null in Dispose removes the variable again.
        /// </summary>
        private readonly string m_oldAppData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly LocalS3Fixture m_s3;
        private readonly LibraryCoreHeimdallSession m_session;
        private readonly IPresenterContext m_local;
        private readonly IPresenterContext m_remote;

        public LibrarySynchronizationTests(LocalS3Fixture s3)
        {
            m_s3 = s3;
            m_s3.Gate = r => 0;
            // Mono takes LocalApplicationData from XDG_DATA_HOME.
            Directory.CreateDirectory(m_appData);
            // Set before the session and contexts below are built, so the local library resolves
            // inside m_appData.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_appData);
            // One media folder under m_appData, shared by the device track factory and the local
            // context's MediaManager; the Document helper creates per-document subfolders in it.
            var media = new LibraryPublishingTests.MediaFolder { Root = Path.Combine(m_appData, "media") };

            // A single session is shared by the local context, TxManager and the test assertions,
            // so what a job stores can be read back directly.
            m_session = new LibraryCoreHeimdallSession();
            m_session.InitializeFactoryForDrawingDocument(new Renmevik.Model.LibraryExtension.DrawingDocumentWrapperFactory());
            m_session.InitializeFactoryForDeviceTrackExtension(new Renmevik.Model.LibraryExtension.DeviceTrackExtensionFactory(media));
            // TxManager is a singleton, so these values outlive the test; Dispose clears
            // LibrarySession again.
            TxManager.Instance.LibrarySession = m_session;
            TxManager.Instance.AccountId = Account;

            var local = new Mock<IPresenterContext>();
            local.Setup(c => c.SessionManager).Returns(new Renmevik.Model.LocalSession.SessionManager());
            // The cache manager and its item factory take local.Object before the
            // GlobalCacheManager setup exists; the setup added next makes the same context return
            // this instance.
            var cacheManager = new GlobalCacheManager(local.Object, new PresenterItemFactory(null, local.Object));
            local.Setup(c => c.GlobalCacheManager).Returns(cacheManager);
            local.Setup(c => c.PIHelperInternal).Returns(new LocalPIHelper());
            local.Setup(c => c.MediaManager).Returns(media);
            local.Setup(c => c.LibrarySession).Returns(m_session);
            m_local = local.Object;
            // The remote side only needs a session manager with a random token; every other member
            // of the remote mock returns Moq's loose defaults.
            var sessionManager = new Mock<ISessionManager>();
            sessionManager.SetupGet(s => s.SecurityToken).Returns(Guid.NewGuid().ToString());
            var remote = new Mock<IPresenterContext>();
            remote.Setup(c => c.SessionManager).Returns(sessionManager.Object);
            m_remote = remote.Object;
        }

        public void Dispose()
        {
            // Removes the factories installed in the constructor from the shared session.
            m_session.InitializeFactoryForDrawingDocument(null);
            m_session.InitializeFactoryForDeviceTrackExtension(null);
            TxManager.Instance.LibrarySession = null;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_oldAppData);
            // Pooled SQLite connections may still hold the database files open, which would stop
            // the recursive delete below.
            SqliteConnection.ClearAllPools();
            Directory.Delete(m_appData, true);
        }

        private static SynchSnapshot Snapshot(SynchSnapshot.KindEnum kind, params RemoteSynchInfo[] items)
        {
            // Stamped with the current time; a test that needs a fixed synchronisation time
            // overwrites SynchUTCTSRemote.
            return new SynchSnapshot { Kind = kind, SynchInfoList = items, SynchUTCTSRemote = DateTime.UtcNow };
        }

        private static RemoteSynchInfo Remote(long id, DateTime modified, long collectionId)
        {
            // Each remote item is linked to exactly one collection at T0; collection snapshots
            // pass 0 as that collection id.
            var info = new RemoteSynchInfo { RemoteDBId = id, LastModifiedDateRemoteUTC = modified };
            info.AddCollDocSynchInfo(collectionId, T0);
            return info;
        }

        /// <summary>A collection of the cloud library kept here; returns its local id.</summary>
        private int Collection(long remoteId)
        {
            // The name "Club " plus the remote id gives "Club 20" for id 20, the same name the
            // publishing test serves for that collection.
            return m_session.AddNewSynchronizedCollection(Account, new CollectionFullSynchData { Id = remoteId, Name = "Club " + remoteId, ModifiedDate = T0 });
        }

        /// <summary>A document of the cloud library kept here, as synchronised at T0.</summary>
        private IDocument Document(string name, int collection, long remoteId)
        {
            // Creates the document, adds it to the collection, then records remote id and remote
            // time T0, so it reads as already synchronised.
            IDocument document = m_session.Factory.CreateDocument();
            document.Name = name;
            document.MediaRootDir = name;
            // The document's media folder has to exist under the shared media root.
            Directory.CreateDirectory(Path.Combine(m_appData, "media", name));
            m_session.AddSynchronizedMatch(document, Account, new List<long> { collection });
            m_session.UpdateDocumentWithSynchData(document, new DocUploadUpdateSynchData { CBSId = remoteId, ModifiedDateRemote = T0 });
            return document;
        }

        /// <summary>The body of a document as the cloud library serves it.</summary>
        private static string Body(IDocument document)
        {
            // The cast requires the factory's documents to be Document instances; the XML written
            // here is what the platform returns for the document.
            var text = new System.IO.StringWriter();
            using (var writer = System.Xml.XmlWriter.Create(text))
            {
                ((Document)document).WriteXml(writer);
            }
            return text.ToString();
        }

        private void Synchronize()
        {
            // A fresh subscription mock per run: valid, with account and channel both set to
            // Account.
            var subscription = new Mock<ImyRenmevikSubscription>();
            subscription.SetupGet(s => s.IsValid).Returns(true);
            subscription.SetupGet(s => s.AccountId).Returns(Account);
            subscription.SetupGet(s => s.ChannelId).Returns(Account);
            // Initialize is called on every run because the scheduler is a singleton shared by all
            // tests.
            SynchronizationScheduler.Instance.Initialize(m_local, m_remote, subscription.Object, new Mock<IApplicationLifeCycle>().Object, null, null);
            SynchronizationScheduler.Instance.Synchronize();
        }

        [Fact]
        public void DeletionsOnEitherSideAreCarriedToTheOther()
        {
            // Two local collections, 20 and 21, and two documents in 20 with remote ids 31 and 32.
            int club = Collection(20);
            int oldClub = Collection(21);
            IDocument kept = Document("Kept", club, 31);
            IDocument gone = Document("Gone", club, 32);
            // Synchronised once, a minute after T0
            var synchronized = Snapshot(SynchSnapshot.KindEnum.Document);
            // The last synchronisation is marked one minute after T0, after every seeded item's T0
            // time.
            synchronized.SynchUTCTSRemote = T0.AddMinutes(1);
            m_session.MarkSynchronizationTimestamp(Account, synchronized);

            using (var platform = new TestPlatformService())
            {
                // The cloud lost collection 21 and document 32; document 33, known before, is no
                // longer here
                platform.Snapshots[(int)SynchSnapshot.KindEnum.Collection] = Snapshot(SynchSnapshot.KindEnum.Collection, Remote(20, T0, 0));
                platform.Snapshots[(int)SynchSnapshot.KindEnum.Document] = Snapshot(SynchSnapshot.KindEnum.Document, Remote(31, T0, 20), Remote(33, T0, 20));
                // The collections screen shows the progress the job scheduler announces
                int progressChanges = 0;
                System.ComponentModel.PropertyChangedEventHandler onProgress = (s, e) => { if (e.PropertyName == "Progress") progressChanges++; };
                // The handler is removed right after the run so that the shared job scheduler does
                // not keep counting in later tests.
                SynchronizationScheduler.Instance.SynchronizationJobScheduler.PropertyChanged += onProgress;
                Synchronize();
                SynchronizationScheduler.Instance.SynchronizationJobScheduler.PropertyChanged -= onProgress;

                Assert.True(progressChanges > 0);
                // Only deletion calls are compared: exactly one, for document 33, and none for 32,
                // which was removed locally.
                Assert.Equal(new[] { "DeleteDocumentInPool 33" }, platform.Calls.Where(c => c.StartsWith("Delete")));
                // Document 32 is missing from the cloud snapshot, so its local copy is removed;
                // document 31 is listed and stays.
                Assert.Null(m_session.GetMatch(gone.Id, null));
                Assert.Equal("Kept", m_session.GetMatch(kept.Id, null).Name);
                // Collection 21 is missing from the cloud snapshot, so its local record is
                // removed.
                Assert.Null(m_session.GetCollectionInfo(Account, oldClub));
                Assert.False(SynchronizationScheduler.Instance.IsOutdated);
            }
        }

        [Fact]
        public void ChangesOfTheCloudUpdateTheLocalCollectionAndDocument()
        {
            int club = Collection(20);
            IDocument document = Document("Match", club, 31);
            DateTime t1 = T0.AddHours(1);

            using (var platform = new TestPlatformService())
            {
                // Served by GetCollectionForSynchronization; the later time t1 in the snapshot
                // below makes collection 20 read as changed.
                platform.Collections[20] = new CollectionFullSynchData { Id = 20, Name = "Club renamed", ModifiedDate = t1 };
                IDocument remote = m_session.Factory.CreateDocument();
                remote.Name = "Final";
                // The body the platform returns for document 31, serialised from a document named
                // "Final".
                platform.Documents[31] = Body(remote);
                platform.Snapshots[(int)SynchSnapshot.KindEnum.Collection] = Snapshot(SynchSnapshot.KindEnum.Collection, Remote(20, t1, 0));
                platform.Snapshots[(int)SynchSnapshot.KindEnum.Document] = Snapshot(SynchSnapshot.KindEnum.Document, Remote(31, t1, 20));
                Synchronize();

                // The changed collection's full data is fetched from the platform before the local
                // record is updated.
                Assert.Contains("GetCollectionForSynchronization 20", platform.Calls);
                Assert.Equal("Club renamed", m_session.GetCollectionInfo(Account, club).Name);
                IDocument stored = m_session.GetMatch(document.Id, null);
                Assert.Equal("Final", stored.Name);
                Assert.False(SynchronizationScheduler.Instance.IsOutdated);
            }
        }

        [Fact]
        public void NewCollectionOfTheCloudIsCreatedHere()
        {
            using (var platform = new TestPlatformService())
            {
                // Collection 22 has no local counterpart, so its full data is fetched and a new
                // local collection created.
                platform.Collections[22] = new CollectionFullSynchData { Id = 22, Name = "Academy", ModifiedDate = T0 };
                platform.Snapshots[(int)SynchSnapshot.KindEnum.Collection] = Snapshot(SynchSnapshot.KindEnum.Collection, Remote(22, T0, 0));
                platform.Snapshots[(int)SynchSnapshot.KindEnum.Document] = Snapshot(SynchSnapshot.KindEnum.Document);
                Synchronize();

                // The indexer throws if remote id 22 was not mapped to a new local collection.
                int local = m_session.GetRemoteCollIdsToLocalMap(new long[] { 22 })[22];
                Assert.Equal("Academy", m_session.GetCollectionInfo(Account, local).Name);
                Assert.False(SynchronizationScheduler.Instance.IsOutdated);
            }
        }

        [Fact]
        public void NewDocumentOfTheCloudIsCreatedHereInItsCollection()
        {
            int club = Collection(20);
            using (var platform = new TestPlatformService())
            {
                IDocument remote = m_session.Factory.CreateDocument();
                remote.Name = "Cup final";
                platform.Documents[34] = Body(remote);
                platform.Snapshots[(int)SynchSnapshot.KindEnum.Collection] = Snapshot(SynchSnapshot.KindEnum.Collection, Remote(20, T0, 0));
                platform.Snapshots[(int)SynchSnapshot.KindEnum.Document] = Snapshot(SynchSnapshot.KindEnum.Document, Remote(34, T0, 20));
                Synchronize();

                // A reference with -1 as its first part finds the presenter item of the local
                // collection; Single fails unless exactly one match was added to it.
                var collection = (IPresenterItemCollection)m_local.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(new DCPReference(-1L, club));
                long id = ((IPresenterItem)collection.MatchList.Single()).Id;
                Assert.Equal("Cup final", m_session.GetMatch(id, null).Name);
                // The new document is mapped to the local club only.
                Assert.Equal(new long[] { club }, m_session.GetCollectionIdMappingForDocument(id).Keys);
            }
        }

        [Fact]
        public void LocalChangesAndNewDocumentsAreSentToTheCloud()
        {
            int club = Collection(20);
            IDocument edited = Document("Match", club, 31);
            edited.Name = "Match edited";
            // Modified five minutes after T0 and committed, so the local copy is newer than the
            // remote T0 of document 31.
            edited.ModifiedDate = T0.AddMinutes(5);
            m_session.Commit(edited, null);
            IDocument fresh = m_session.Factory.CreateDocument();
            fresh.Name = "Training";
            fresh.MediaRootDir = "Training";
            Directory.CreateDirectory(Path.Combine(m_appData, "media", "Training"));
            // Added to the collection without remote data, so it reads as a new local document.
            m_session.AddSynchronizedMatch(fresh, Account, new List<long> { club });

            using (var platform = new TestPlatformService())
            {
                platform.Collections[20] = new CollectionFullSynchData { Id = 20, Name = "Club 20", ModifiedDate = T0 };
                platform.UpdatedId = 31;
                platform.Snapshots[(int)SynchSnapshot.KindEnum.Collection] = Snapshot(SynchSnapshot.KindEnum.Collection, Remote(20, T0, 0));
                platform.Snapshots[(int)SynchSnapshot.KindEnum.Document] = Snapshot(SynchSnapshot.KindEnum.Document, Remote(31, T0, 20));
                Synchronize();

                Assert.Contains("SynchronizeDocument", platform.Calls);
                // The body sent for document 31 carries the local rename.
                Assert.Contains("Match edited", platform.PublishedDocument);
                // The new document is created in the cloud inside remote collection 20.
                Assert.Contains("AddDocumentToCollectionsWithSynch 20", platform.Calls);
                Assert.Equal(100, m_session.GetMatch(fresh.Id, null).RemoteDBId);
                Assert.False(SynchronizationScheduler.Instance.IsOutdated);
            }
        }

        [Fact]
        public void UpdatingTheCloudDocumentConvertsTheVideoOfANewLocalMedia()
        {
            // Builds a media item with video properties and a local file path, as a newly added
            // local video looks.
            var f = (IElementFactory)Factory.Document;
            Media media = f.CreateMedia();
            media.OriginalFilename = "training.mov";
            media.LocalURL = Path.Combine(m_appData, "training.mov");
            media.VideoProperties = f.CreateMediaProperties();
            var created = new List<MediaType>();
            var manager = new Mock<IMediaConversionManager>();
            // An empty job session, so no conversion job exists yet.
            manager.Setup(m => m.GetJobsInSession(It.IsAny<Guid>())).Returns(new ConversionJobSession());
            // Records the media type of each job the visitor asks for and returns a dummy job.
            manager.Setup(m => m.CreateJobInSession(It.IsAny<Guid>(), It.IsAny<MediaType>()))
                .Returns((Guid session, MediaType type) => { created.Add(type); return new Mock<IMediaConversionJob>().Object; });
            var visitor = new Renmevik.Library.Synchronization.RemoteDocumentToUpdate.MediaConversionVisitor(manager.Object, m_local.MediaManager, Guid.NewGuid())
            {
                ConvertVideos = true,
                DestinationFolder = m_appData,
                VideoAudioEncodingProfile = new Mock<Renmevik.Component.Media.IVideoAudioEncodingProfile>().Object
            };

            visitor.VisitMedia(media);

            // Exactly one job was created, and it converts video.
            Assert.Equal(MediaType.Video, Assert.Single(created));
        }

        // The media download step of a cloud document created here, run on its own.
        class MediaDownloader : Renmevik.Library.Synchronization.LocalDocumentToCreate.DocumentMediaDownloader
        {
            /// <summary>
            /// Runs DocumentMediaDownloader's protected steps for one document.
            /// </summary>
            public MediaDownloader(Document document, IMediaManager mediaManager) : base(document, mediaManager) { }

            public string[] QueuedSources()
            {
                // Queues the downloads, reads the sources of the jobs in this downloader's
                // session, then removes them so no transfer is left queued.
                QueueTransferJobs();
                string[] sources = m_backgroundTransferManager.GetJobsInSession(m_transferJobSessionId).Select(j => j.Source).ToArray();
                RemoveTransferJobs();
                return sources;
            }
        }

        [Fact]
        public void NewDocumentOfTheCloudHasItsDrawingImagesDownloaded()
        {
            var f = (IElementFactory)Factory.Document;
            // A document with one segment whose drawing only has a remote image URI.
            var document = (Document)Factory.Document.CreateDocument();
            document.MediaRootDir = Path.Combine(m_appData, "media");
            Segment segment = f.CreateSegment();
            document.Segments.Add(segment);
            segment.Drawing = f.CreateDrawing();
            ((IDrawing)segment.Drawing).ImageUriRemote = new Uri("https://cloud.example/media/sketch.png");

            // That remote image is the only download queued.
            Assert.Equal(new[] { "https://cloud.example/media/sketch.png" }, new MediaDownloader(document, m_local.MediaManager).QueuedSources());
        }

        [Fact]
        public void RemoteDeleteRetriesAFaultOfTheServiceThenFails()
        {
            using (var platform = new TestPlatformService())
            {
                // One session context mock is passed as both context arguments of the job.
                var session = new Mock<ISessionContext>();
                session.SetupGet(c => c.LibrarySession).Returns(m_session);
                session.SetupGet(c => c.SessionManager).Returns(m_remote.SessionManager);
                // A fault of the service counts as a network fault: three more attempts, then the
                // job fails with it
                platform.Fault = new FaultException("busy");
                // The last part of the reference, 78, is the id that shows up in the recorded
                // DeleteDocumentInPool calls.
                var job = new RemoteDocumentToDeleteSyncJob(new DCPReference(3, 5, 78), session.Object, session.Object);
                // A short retry wait keeps all four attempts well inside the 60-second wait below.
                job.WaitRetryTimeOut = 10;
                var done = new ManualResetEventSlim();
                // Attached before Resume, so a failure that comes quickly is not missed.
                job.BackgroundWorkFailed += j => done.Set();
                job.Resume();
                Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "the job did not end");
                Assert.Equal(BackgroundWorkerState.Error, job.State);
                // The job keeps the service fault itself as its error.
                Assert.IsAssignableFrom<FaultException>(job.Error);
                // Four calls: the first attempt plus three retries.
                Assert.Equal(4, platform.Calls.Count(c => c == "DeleteDocumentInPool 78"));
            }
        }
    }
}
