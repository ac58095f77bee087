using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Moq;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.DCP.DCPSpecific;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Library.Web;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Publishing.MediaConversionService;
using Renmevik.Publishing.MediaGenerationService;
using Xunit;

namespace Renmevik.Tests
{
    // The platform service's operations the publishing jobs call (contract of 033's IJalveTraService).
    [ServiceContract(Namespace = "http://www.renmevik.example/2013/PlatformServices2013", Name = "IJalveTraService")]
    public interface ITestPublishingPlatformService
    {
        /// <summary>
        /// WCF dispatches by Action, so the Action and ReplyAction of each operation must match
        /// what the client sends.
        /// </summary>
        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUploaderSettings", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUploaderSettingsResponse")]
        UploaderSettings GetUploaderSettings(long poolId, SessionSecurityToken token);

        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateMediaUploadSessionContext", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateMediaUploadSessionContextResponse")]
        CBSUploadContextAck CreateMediaUploadSessionContext(long collectionId, CBSUploadContextRequest request, SessionSecurityToken securityToken);

        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollection", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollectionResponse")]
        string AddDocumentToCollection(long collectionId, string documentAsXmlString, SessionSecurityToken token);

        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/DeleteDocumentInPool", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/DeleteDocumentInPoolResponse")]
        void DeleteDocumentInPool(long docId, SessionSecurityToken securityToken);

        // The synchronisation jobs' operations (053)
        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetLibraryItemSynchInfo", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetLibraryItemSynchInfoResponse")]
        SynchSnapshot GetLibraryItemSynchInfo(long poolId, int target, SessionSecurityToken securityToken);

        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCollectionForSynchronization", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCollectionForSynchronizationResponse")]
        CollectionFullSynchData[] GetCollectionForSynchronization(long[] coolIdList, SessionSecurityToken securityToken);

        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentForSynchronization", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentForSynchronizationResponse")]
        string GetDocumentForSynchronization(long docId, SessionSecurityToken securityToken);

        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollectionsWithSynch", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollectionsWithSynchResponse")]
        DocUploadUpdateSynchData AddDocumentToCollectionsWithSynch(long[] coolIdList, string document, SessionSecurityToken securityToken, bool directUpload);

        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocument", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocumentResponse")]
        DocUploadUpdateSynchData SynchronizeDocument(string document, SessionSecurityToken securityToken, bool directUpload);

        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocumentCollectionLinks", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocumentCollectionLinksResponse")]
        void SynchronizeDocumentCollectionLinks(CollDocLinksUpdateSynchInfo data, SessionSecurityToken securityToken);
    }

    /// <summary>
    /// The platform service on 127.0.0.1 (https, at the address WebServiceClient.ServerBaseUrl
    /// gives), recording what the jobs send.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TestPlatformService : ITestPublishingPlatformService, IDisposable
    {
        /// <summary>
        /// One entry per call, with the operation name and its main id. A ConcurrentQueue is used
        /// because ConcurrencyMode.Multiple lets calls arrive on several threads at once.
        /// </summary>
        public ConcurrentQueue<string> Calls = new ConcurrentQueue<string>();
        /// <summary>
        /// The last document body received, from either AddDocumentToCollection or one of the
        /// synchronisation uploads.
        /// </summary>
        public string PublishedDocument;
        /// <summary>
        /// When set, DeleteDocumentInPool throws this after recording the call.
        /// </summary>
        public Exception Fault;
        private readonly System.ServiceModel.ServiceHost m_host;
        private readonly IDisposable m_https;
        /// <summary>
        /// Captured at construction, before the constructor changes the URL, and restored in
        /// Dispose.
        /// </summary>
        private readonly string m_previousUrl = WebServiceClient.ServerBaseUrl;

        public TestPlatformService()
        {
            // WebSessionTests' https port: a certificate for 127.0.0.1 the client accepts
            Type type = typeof(WebSessionTests).GetNestedType("HttpsPort", BindingFlags.NonPublic);
            // HttpsPort is a non-public nested type of WebSessionTests. The true argument allows
            // its non-public constructor, and Port is read by reflection.
            m_https = (IDisposable)Activator.CreateInstance(type, true);
            int port = (int)type.GetProperty("Port").GetValue(m_https);
            // Transport mode means HTTPS. The maximum message size is 1 << 24 bytes (16,777,216),
            // so large document bodies are accepted.
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport) { MaxReceivedMessageSize = 1 << 24 };
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            // The host is given this instance itself, which is why the class is marked
            // InstanceContextMode.Single; every call reaches the same recorded state.
            m_host = new System.ServiceModel.ServiceHost(this, new Uri("https://127.0.0.1:" + port + "/RenmevikLibraryServiceFull/Platform"));
            m_host.AddServiceEndpoint(typeof(ITestPublishingPlatformService), binding, "");
            m_host.Open();
            // Set only after Open, so the client is pointed at the port once the host is already
            // listening.
            WebServiceClient.ServerBaseUrl = "https://127.0.0.1:" + port;
        }

        public UploaderSettings GetUploaderSettings(long poolId, SessionSecurityToken token)
        {
            Calls.Enqueue("GetUploaderSettings " + poolId);
            var settings = new UploaderSettings();
            // Segment thumbnails are 160 by 90 pixels at quality 80.
            settings.ThumbnailSettings = new ThumbnailSettings { ThumbnailSegmentSizeWidth = 160, ThumbnailSegmentSizeHeight = 90, ThumbnailSegmentQuality = 80 };
            settings.EncodingProfiles = new EncodingProfiles();
            // A progressive-download profile as the library stores it: six header bytes, then its XML
            settings.EncodingProfiles[EncodeProfileEnum.ProgressivePreview] = new byte[6].Concat(System.Text.Encoding.UTF8.GetBytes("<Profile Id=\"pd\"><x/></Profile>")).ToArray();
            return settings;
        }

        public CBSUploadContextAck CreateMediaUploadSessionContext(long collectionId, CBSUploadContextRequest request, SessionSecurityToken securityToken)
        {
            Calls.Enqueue("CreateMediaUploadSessionContext " + collectionId);
            // The root folder is "root" plus the collection id, for example root42 for collection
            // 42. The publishing test looks for that prefix in the storage keys and in the
            // published body.
            return new CBSUploadContextAck
            {
                AWSBucket = "media-bucket",
                ValidatedRootFolder = "root" + collectionId,
                MediaServerAddress = "eu-west-1",
                AWSCredentials = new CBSAWSCredentials { AWSAccessKeyId = "AKIDLOCAL", AWSSecretAccessKey = "local-secret", AWSSessionToken = "token" }
            };
        }

        public string AddDocumentToCollection(long collectionId, string documentAsXmlString, SessionSecurityToken token)
        {
            Calls.Enqueue("AddDocumentToCollection " + collectionId);
            PublishedDocument = documentAsXmlString;
            // The returned string becomes the job's RemoteDocumentURL, as the publishing test
            // checks.
            return "https://library.example/collections/" + collectionId + "/documents/1";
        }

        public void DeleteDocumentInPool(long docId, SessionSecurityToken securityToken)
        {
            Calls.Enqueue("DeleteDocumentInPool " + docId);
            // The call is recorded before the fault is thrown, so a test can see the attempt even
            // when it fails.
            if (Fault != null) throw Fault;
        }

        // The cloud library of the synchronisation tests: its snapshots by kind, its collections and
        // its documents' bodies; a document it receives gets the id NextId (an updated one keeps
        // UpdatedId) and the time Now.
        public SynchSnapshot[] Snapshots = new SynchSnapshot[2];
        /// <summary>
        /// Keyed by remote collection id.
        /// </summary>
        public Dictionary<long, CollectionFullSynchData> Collections = new Dictionary<long, CollectionFullSynchData>();
        public Dictionary<long, string> Documents = new Dictionary<long, string>();
        public long NextId = 100;
        public long UpdatedId;
        public DateTime Now = DateTime.UtcNow;

        public SynchSnapshot GetLibraryItemSynchInfo(long poolId, int target, SessionSecurityToken securityToken)
        {
            // target indexes Snapshots directly. The array has two slots, so only targets 0 and 1
            // are valid; others throw IndexOutOfRangeException.
            return Snapshots[target];
        }

        public CollectionFullSynchData[] GetCollectionForSynchronization(long[] coolIdList, SessionSecurityToken securityToken)
        {
            Calls.Enqueue("GetCollectionForSynchronization " + string.Join(",", coolIdList));
            // Ids not present in Collections are skipped without error; the rest keep the order
            // they were requested in.
            return coolIdList.Where(Collections.ContainsKey).Select(id => Collections[id]).ToArray();
        }

        public string GetDocumentForSynchronization(long docId, SessionSecurityToken securityToken)
        {
            Calls.Enqueue("GetDocumentForSynchronization " + docId);
            // An unknown id throws KeyNotFoundException from the dictionary.
            return Documents[docId];
        }

        public DocUploadUpdateSynchData AddDocumentToCollectionsWithSynch(long[] coolIdList, string document, SessionSecurityToken securityToken, bool directUpload)
        {
            Calls.Enqueue("AddDocumentToCollectionsWithSynch " + string.Join(",", coolIdList));
            PublishedDocument = document;
            // Every new document gets NextId, which never changes here.
            return new DocUploadUpdateSynchData { CBSId = NextId, ModifiedDateRemote = Now };
        }

        public DocUploadUpdateSynchData SynchronizeDocument(string document, SessionSecurityToken securityToken, bool directUpload)
        {
            Calls.Enqueue("SynchronizeDocument");
            PublishedDocument = document;
            // An updated document gets UpdatedId.
            return new DocUploadUpdateSynchData { CBSId = UpdatedId, ModifiedDateRemote = Now };
        }

        public void SynchronizeDocumentCollectionLinks(CollDocLinksUpdateSynchInfo data, SessionSecurityToken securityToken)
        {
            // Only the call is recorded; the link data is not kept.
            Calls.Enqueue("SynchronizeDocumentCollectionLinks");
        }

        public void Dispose()
        {
            // The URL is restored first. Abort, not Close, stops the host at once without waiting
            // for calls in progress. The HTTPS port is released last.
            WebServiceClient.ServerBaseUrl = m_previousUrl;
            m_host.Abort();
            m_https.Dispose();
        }
    }

    /// <summary>
    /// 014: a document of the local library whose media are on a server, published into a
    /// collection by DocumentPublisherScheduler: media downloaded, a segment thumbnail created,
    /// media converted, uploaded to the cloud storage, the body added, the local copies removed.
    /// The platform's media engine is played by test doubles.
    /// </summary>
    [Collection("LocalS3")]
    public class LibraryPublishingTests : IDisposable
    {
        private readonly LocalS3Fixture m_s3;
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "publish-" + Guid.NewGuid().ToString("N"));

        public LibraryPublishingTests(LocalS3Fixture s3)
        {
            m_s3 = s3;
            // The fixture is shared by every class in the LocalS3 collection, so each test resets
            // Gate to a lambda that returns 0 for any argument, and a gate set by another test
            // does not carry over.
            m_s3.Gate = r => 0;
            Directory.CreateDirectory(m_root);
        }

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        // The application's media manager: media paths are relative to the media root.
        public class MediaFolder : IMediaManager
        {
            public string Root;
            /// <summary>
            /// Paths starting with http are passed through unchanged as remote; any other path is
            /// combined with Root.
            /// </summary>
            public string GetFullPath(string path) { return path.StartsWith("http") ? path : Path.Combine(Root, path); }
            /// <summary>
            /// Strips the Root prefix and its slash: with Root "R", "R/a.mp4" gives "a.mp4". A path
            /// outside Root is returned unchanged.
            /// </summary>
            public string GetRelativePath(string fullPath) { return fullPath.StartsWith(Root + "/") ? fullPath.Substring(Root.Length + 1) : fullPath; }
            public Uri GetAbsoluteUri(Uri relativeUri) { return new Uri(GetFullPath(relativeUri.OriginalString)); }
            /// <summary>
            /// RelativeOrAbsolute allows the result to be either kind, because GetRelativePath
            /// returns paths outside Root unchanged.
            /// </summary>
            public Uri GetRelativeUri(Uri absoluteUri) { return new Uri(GetRelativePath(absoluteUri.LocalPath), UriKind.RelativeOrAbsolute); }
            /// <summary>
            /// Reads the size from the file on disk, so the media must already be downloaded.
            /// </summary>
            public long GetFileSizeInBytes(Uri mediaURL) { return new FileInfo(mediaURL.LocalPath).Length; }
            public string GetSafeFileName(string filename) { return filename; }
            public bool IsRelativeToMediaRootDirBasePath(string path) { return path.StartsWith(Root); }
            public bool IsRelativeToMediaRootDirBasePath(Uri uri) { return IsRelativeToMediaRootDirBasePath(uri.LocalPath); }
            /// <summary>
            /// All four base paths are the same folder, so downloads, cached media and bodies all
            /// land in m_root, which the first test expects to be empty at the end.
            /// </summary>
            public string DocumentDirBasePath { get { return Root; } }
            public string CachedMediaDirBasePath { get { return Root; } }
            public string MediaRootDirBasePath { get { return Root; } }
            public string DataCaptureTemplateDirPath { get { return Root; } }
            public string GetFullDocumentPath(string relativePath) { throw new NotSupportedException(); }
            public IMediaInfo CreateMediaInfo(Uri mediaURL) { throw new NotSupportedException(); }
            public string GetPathWithSafeFileName(string filepath) { throw new NotSupportedException(); }
            public string[] UnsupportedExtensions { get; set; }
        }

        // The platform's media engine: conversions copy their input, thumbnails are small files.
        public class MediaEngine : IVideoConverter, IImageConverter, IImageCreator
        {
            /// <summary>
            /// Names of the input files of video conversions and image resizes, in one queue.
            /// </summary>
            public ConcurrentQueue<string> Converted = new ConcurrentQueue<string>();
            /// <summary>
            /// When set, Start reports Failed and Error returns this exception.
            /// </summary>
            public Exception Failure;
            private IConversionDocument m_document;

            /// <summary>
            /// Runs synchronously. On Failure it sets Failed, raises StateChanged from Ready and
            /// copies nothing. Otherwise it copies the input over the output, records the input
            /// name, and raises StateChanged from the previous state to Completed.
            /// </summary>
            public void Start(IConversionDocument conversionDocument)
            {
                m_document = conversionDocument;
                if (Failure != null)
                {
                    State = MediaConverterState.Failed;
                    StateChanged?.Invoke(this, m_document, MediaConverterState.Ready, State);
                    return;
                }
                File.Copy(conversionDocument.InputPath.LocalPath, conversionDocument.OutputPath.LocalPath, true);
                Converted.Enqueue(Path.GetFileName(conversionDocument.InputPath.LocalPath));
                var old = State;
                State = MediaConverterState.Completed;
                StateChanged?.Invoke(this, m_document, old, State);
            }

            public void ResizeImage(Uri inputPath, Uri outputPath, IImageEncodingProfile encodingProfile)
            {
                // Resizing is also a plain copy and is counted in Converted.
                File.Copy(inputPath.LocalPath, outputPath.LocalPath, true);
                Converted.Enqueue(Path.GetFileName(inputPath.LocalPath));
            }

            public bool CreateFileImage(Uri mediaPath, FrameRate frameRate, VideoOrientationEnum videoOrientation, ThumbnailDescriptor thumbnailDescriptor)
            {
                // Writes a small four-byte file to the descriptor's destination path and always
                // reports success.
                File.WriteAllBytes(thumbnailDescriptor.DestPath.LocalPath, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
                return true;
            }

            public IImage CreateMemoryImage(Uri mediaPath, FrameRate frameRate, VideoOrientationEnum videoOrientation, ThumbnailDescriptor thumbnailDescriptor) { throw new NotSupportedException(); }
            public void Cancel() { }
            /// <summary>
            /// Returns the engine to Ready so it can be reused after Completed or Failed.
            /// </summary>
            public void Reset() { State = MediaConverterState.Ready; }
            public MediaConverterState State { get; private set; }
            /// <summary>
            /// Progress is always reported as complete.
            /// </summary>
            public Progress Progress { get { return new Progress(1, 1); } }
            /// <summary>
            /// Exposing Failure here is how "unknown codec" reaches the job's Error in the failure
            /// test.
            /// </summary>
            public Exception Error { get { return Failure; } }
            public event MediaConverterStateChangedHandler StateChanged;
            /// <summary>
            /// Subscribers are ignored, so no progress events are ever raised.
            /// </summary>
            public event MediaConverterProgressChangedHandler ProgressChanged { add { } remove { } }
            public void Dispose() { }
        }

        /// <summary>
        /// One engine serves all three roles, so Converted counts video conversions and image
        /// resizes together.
        /// </summary>
        public static IVideoComponentFactory Engine(MediaEngine engine)
        {
            var factory = new Mock<IVideoComponentFactory>();
            factory.Setup(f => f.CreateVideoConverter()).Returns(engine);
            factory.Setup(f => f.CreateImageConverter()).Returns(engine);
            factory.Setup(f => f.CreateImageCreator()).Returns(engine);
            return factory.Object;
        }

        /// <summary>
        /// A mocked session context: the security token is a new GUID string, the library session's
        /// factory is Factory.Document, and the given media manager is returned.
        /// </summary>
        public static ISessionContext Session(IMediaManager mediaManager)
        {
            var sessionManager = new Mock<ISessionManager>();
            sessionManager.SetupGet(s => s.SecurityToken).Returns(Guid.NewGuid().ToString());
            var librarySession = new Mock<ILibrarySession>();
            librarySession.SetupGet(s => s.Factory).Returns(Factory.Document);
            var context = new Mock<ISessionContext>();
            context.SetupGet(c => c.SessionManager).Returns(sessionManager.Object);
            context.SetupGet(c => c.LibrarySession).Returns(librarySession.Object);
            context.SetupGet(c => c.MediaManager).Returns(mediaManager);
            return context.Object;
        }

        // A document of the local library whose video stays on the server, with one segment
        // (without thumbnail) in a scene that plays it.
        private Document RemoteMediaDocument(string videoUrl)
        {
            var document = (Document)Factory.Document.CreateDocument();
            var f = (IElementFactory)Factory.Document;
            document.Name = "Final";
            // The media root is the test folder, where downloads and thumbnails are written.
            document.MediaRootDir = m_root;
            ((IDocument)document).MediaAreLocal = false;
            Media media = f.CreateMedia();
            media.OriginalFilename = "final.mov";
            // The preview URL points at a file the storage fixture serves.
            media.PreviewPDURL = videoUrl;
            media.VideoProperties = f.CreateMediaProperties();
            // 1280 by 720 at a frame rate of 25/1.
            media.VideoProperties.Width = 1280;
            media.VideoProperties.Height = 720;
            media.VideoProperties.FrameRateNumerator = 25;
            media.VideoProperties.FrameRateDenominator = 1;
            document.Medias.Add(media);
            Scene scene = f.CreateScene();
            document.Scenes.Add(scene);
            DeviceTrack videoTrack = f.CreateDeviceTrack();
            scene.DeviceTracks.Add(videoTrack);
            TrimmedMedia trimmed = f.CreateTrimmedMedia();
            videoTrack.MediaList.Add(trimmed);
            // The trimmed media links the scene's device track to the video, so the segment's
            // scene plays this media.
            trimmed.Media = media;
            Segment segment = f.CreateSegment();
            document.Segments.Add(segment);
            // The segment has no thumbnail, so the publisher has to create one from the video.
            segment.Scene = scene;
            segment.CueIn = 50000000;
            return document;
        }

        [Fact]
        public void SchedulerPublishesADocumentThroughDownloadThumbnailConversionUploadAndLocalMediaRemoval()
        {
            var engine = new MediaEngine();
            // Both managers are process-wide singletons; each gets a factory that returns this one
            // engine.
            MediaConversionManager.Instance.VideoComponentFactory = Engine(engine);
            MediaGenerationManager.Instance.VideoComponentFactory = Engine(engine);
            // The bytes behind the video URL, compared later with the uploaded .mp4.
            m_s3.Files["final.mp4"] = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
            var mediaFolder = new MediaFolder { Root = m_root };
            var lifeCycle = new Mock<IApplicationLifeCycle>();

            using (var platform = new TestPlatformService())
            {
                DocumentPublisherScheduler scheduler = DocumentPublisherScheduler.Instance;
                scheduler.Initialize(Session(mediaFolder), Session(mediaFolder), lifeCycle.Object);
                // The scheduler must be Idle before anything is scheduled.
                Assert.Equal(SchedulerState.Idle, scheduler.State);
                IDocumentPublisher published = null;
                var done = new ManualResetEventSlim();
                // The handler is attached before scheduling, so a job that finishes quickly cannot
                // complete before anyone is listening.
                PublishingJobCompletedHandler completed = job => { published = job; done.Set(); };
                scheduler.PublishingJobCompleted += completed;
                try
                {
                    Document document = RemoteMediaDocument(m_s3.Url + "/files/final.mp4");
                    // Per the recorded calls below, 42 reaches the platform as the collection id
                    // and 7 as the pool id of GetUploaderSettings.
                    Guid id = scheduler.SchedulePublishingFor(document, 42, 7);

                    PublishingJobItem item = scheduler.PublishingJobs.Single(j => j.Id == id);
                    Assert.Equal("Final", item.Name);
                    // Waits up to 60 seconds; on timeout the message shows the item's state and
                    // the job's error.
                    Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "publishing did not complete: " + item.State + " " + item.PublisherJob.Error);
                    Assert.Equal(BackgroundWorkerState.Completed, item.State);
                    Assert.Equal(1.0, item.Progress);
                    Assert.Same(item.PublisherJob, published);
                    Assert.Equal("https://library.example/collections/42/documents/1", published.RemoteDocumentURL);
                }
                finally
                {
                    scheduler.PublishingJobCompleted -= completed;
                    // The scheduler is a singleton shared by all tests, so the handler is removed
                    // and the jobs cleared even when an assertion fails.
                    scheduler.Clear();
                }

                // Exactly these three calls, in this order: settings first, then the upload
                // context, and the body last.
                Assert.Equal(new[] { "GetUploaderSettings 7", "CreateMediaUploadSessionContext 42", "AddDocumentToCollection 42" }, platform.Calls.ToArray());
                // The video was downloaded, then converted with the thumbnail made for the segment
                Assert.Contains("final.mp4", engine.Converted);
                // Two conversions in all: the downloaded video and one more file.
                Assert.Equal(2, engine.Converted.Count);
                // Both files went to the cloud storage, under the session's root folder, and the
                // body refers to them there
                string[] keys = m_s3.Objects.Keys.Where(k => k.StartsWith("media-bucket/root42/")).ToArray();
                // Two objects under the session's root folder: the video and the thumbnail.
                Assert.Equal(2, keys.Length);
                Assert.Contains(keys, k => k.EndsWith(".mp4") && m_s3.Objects[k].SequenceEqual(m_s3.Files["final.mp4"]));
                // The root folder appears as element text in the body.
                Assert.Contains(">root42<", platform.PublishedDocument);
                foreach (string key in keys)
                    Assert.Contains(key.Substring("media-bucket/root42/".Length), platform.PublishedDocument);
                // The local copies are gone
                Assert.Empty(Directory.GetFiles(m_root));
            }
        }

        [Fact]
        public void FailedConversionFailsThePublishingUploadsNothingAndDropsTheDownloadedMedia()
        {
            // Every conversion fails with this exception.
            var engine = new MediaEngine { Failure = new InvalidDataException("unknown codec") };
            MediaConversionManager.Instance.VideoComponentFactory = Engine(engine);
            MediaGenerationManager.Instance.VideoComponentFactory = Engine(engine);
            m_s3.Files["final.mp4"] = new byte[] { 1, 2, 3, 4 };
            var mediaFolder = new MediaFolder { Root = m_root };

            using (var platform = new TestPlatformService())
            {
                DocumentPublisherScheduler scheduler = DocumentPublisherScheduler.Instance;
                scheduler.Initialize(Session(mediaFolder), Session(mediaFolder), new Mock<IApplicationLifeCycle>().Object);
                IDocumentPublisher failedJob = null;
                Exception failure = null;
                var failed = new ManualResetEventSlim();
                PublishingJobFailedHandler onFailed = (job, ex) => { failedJob = job; failure = ex; failed.Set(); };
                scheduler.PublishingJobFailed += onFailed;
                // Collection 43 gives the prefix root43, which cannot match objects the other test
                // left in the shared fixture under root42.
                Guid id = scheduler.SchedulePublishingFor(RemoteMediaDocument(m_s3.Url + "/files/final.mp4"), 43, 7);
                PublishingJobItem item = scheduler.PublishingJobs.Single(j => j.Id == id);
                try
                {
                    // Polls the item's state; on timeout SpinUntil just returns, and the next
                    // assertion reports the failure.
                    SpinWait.SpinUntil(() => item.State == BackgroundWorkerState.Error, TimeSpan.FromSeconds(60));
                    Assert.Equal(BackgroundWorkerState.Error, item.State);
                    Assert.Contains("unknown codec", item.PublisherJob.Error.ToString());
                    // The scheduler tells its listeners of the failed job and why it failed.
                    Assert.True(failed.Wait(TimeSpan.FromSeconds(10)), "PublishingJobFailed was not raised");
                    Assert.Same(item.PublisherJob, failedJob);
                    Assert.Same(item.PublisherJob.Error, failure);
                }
                finally
                {
                    scheduler.PublishingJobFailed -= onFailed;
                    scheduler.Clear();
                }
                // No upload context was asked for and no body was sent.
                Assert.DoesNotContain(platform.Calls, c => c.StartsWith("CreateMediaUploadSessionContext") || c.StartsWith("AddDocumentToCollection"));
                Assert.DoesNotContain(m_s3.Objects.Keys, k => k.StartsWith("media-bucket/root43/"));
                // The downloaded copy of the video was removed after the failure.
                Assert.False(File.Exists(Path.Combine(m_root, "final.mp4")));
            }
        }

        // The download visitors' steps for one reference, once the document's media root is known.
        class DownloadVisitor : MediaDownloadVisitorBase
        {
            /// <summary>
            /// Uses the process-wide download manager and a MediaFolder on the same root, and sets
            /// both the media root and the destination folder to that root.
            /// </summary>
            public DownloadVisitor(string root) : base(Renmevik.Publishing.BackgroundTransferService.BackgroundDownloadManager.Instance, new MediaFolder { Root = root }, Guid.NewGuid()) { MediaRootDir = DestinationFolder = root; }
            /// <summary>
            /// Passes the source to ShouldCreateJobFor with the DrawingImage referer.
            /// </summary>
            public bool ShouldDownload(Uri source) { return ShouldCreateJobFor(source, MediaReferer.DrawingImage); }
            public Renmevik.Publishing.BackgroundTransferService.IBackgroundTransferJob Download(string source) { return CreateJobFor(source); }
            /// <summary>
            /// Every visit is a no-op, so only the two helper methods above do anything.
            /// </summary>
            public override void VisitAudioComment(AudioComment comment) { }
            public override void VisitDocument(Document document) { }
            public override void VisitDrawing(Drawing drawing) { }
            public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem) { }
            public override void VisitMedia(Media media) { }
            public override void VisitScene(Scene scene) { }
            public override void VisitSegment(Segment segment) { }
            public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp) { }
        }

        [Fact]
        public void MediaPathsRelativeToTheMediaRootAreLocalAndNeedNoDownloadJob()
        {
            var visitor = new DownloadVisitor(m_root);
            // ShouldCreateJobFor returns true for the relative path "sketch.png".
            Assert.True(visitor.ShouldDownload(new Uri("sketch.png", UriKind.Relative)));
            // CreateJobFor on a path relative to the media root returns null: no background
            // download job is created.
            Assert.Null(visitor.Download("notes.pdf"));
        }
    }
}
