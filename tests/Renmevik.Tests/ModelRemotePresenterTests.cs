/*
 * An end-to-end test of the mobile presenter's remote match. A WCF service hosted over https hands
 * out the match document, renaming the match fetches and edits that document, and handing the
 * change to the data updater scheduler starts a job that is then cancelled. Shared static state
 * (the server base URL and the network activity context) is saved first. The finally block
 * restores that state, aborts the host and deletes the temporary media folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using Renmevik.Common;
using Renmevik.DCP.DCPSpecific;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.RemotePresenter;
using Renmevik.Model.WebPresenter;
using Renmevik.Model.WebSession;
using Xunit;
using PIMatch = Renmevik.Model.RemotePresenter.PIMatch;
using PresenterItemFactory = Renmevik.Model.RemotePresenter.PresenterItemFactory;
using MobilePresenterData = Renmevik.Model.RemotePresenter.MobilePresenterData;

namespace Renmevik.Tests
{
    // The platform service's operation that hands out a remote document for editing (033's IJalveTraService contract).
    [ServiceContract(Namespace = "http://www.renmevik.example/2013/PlatformServices2013", Name = "IJalveTraService")]
    public interface ITestRemotePresenterPlatformService
    {
        /// <summary>
        /// The action strings must equal those the client sends, or the host would not dispatch the
        /// call to this method.
        /// </summary>
        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentForSynchronization", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentForSynchronizationResponse")]
        string GetDocumentForSynchronization(long docId, SessionSecurityToken securityToken);
    }

    /// <summary>
    /// 029: the mobile presenter's remote matches, edited on the document the platform service
    /// (hosted on 127.0.0.1, https) hands out, and sent back by DataUpdaterScheduler's update jobs.
    /// </summary>
    [Collection("WCF services hosted on 127.0.0.1")]
    public class ModelRemotePresenterTests
    {
        /// <summary>
        /// WCF requires single instance mode when ServiceHost is given an object, as here, and the
        /// test then reads AskedFor from that same object.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class TestService : ITestRemotePresenterPlatformService
        {
            /// <summary>
            /// Id of the last document asked for; 11 is expected once the match is renamed.
            /// </summary>
            public long AskedFor;

            public string GetDocumentForSynchronization(long docId, SessionSecurityToken securityToken)
            {
                AskedFor = docId;
                Document document = new Document { Name = "Final", MediaRootDir = "/media/11" };
                System.IO.StringWriter xml = new System.IO.StringWriter();
                // The writer is disposed before the string is read, so its buffered output is
                // flushed into the StringWriter.
                using (XmlWriter writer = XmlWriter.Create(xml))
                    document.WriteXml(writer);
                return xml.ToString();
            }
        }

        // The application's mobile presenter data, its media cache in a folder of the test's own.
        private class MobileData : MobilePresenterData
        {
            public MobileData(string cache, PresenterItemFactory factory) : base("en", new[] { "en" }, factory)
            {
                // All three media paths point at the test's folder, so documents, cached media and
                // attachments land where the finally block deletes them.
                m_mediaManager.CachedMediaDirBasePath = m_mediaManager.DocumentDirBasePath = m_mediaManager.MediaRootDirBasePath = cache;
            }
        }

        [Fact]
        public void AnEditedRemoteMatchIsScheduledForUpdateAndTheUpdateCancelled()
        {
            // Clears this thread's synchronization context, so callbacks from the model are not
            // posted to the test runner's context.
            SynchronizationContext.SetSynchronizationContext(null);
            // Each run gets a fresh folder named by a Guid in "N" format, so runs never share
            // files.
            string cache = Path.Combine(Path.GetTempPath(), "remote-" + Guid.NewGuid().ToString("N"));
            // Without a device context the network counts as available.
            NetworkInformation network = NetworkInformation.Instance;
            // The network singleton is shared, so its context is saved here and put back in
            // finally.
            var previousContext = network.ActivityContext;
            network.ActivityContext = null;
            TestService service = new TestService();
            string previous = WebServiceClient.ServerBaseUrl;
            // WebSessionTests' https port: a certificate for 127.0.0.1 the client accepts
            Type httpsPort = typeof(WebSessionTests).GetNestedType("HttpsPort", BindingFlags.NonPublic);
            using (IDisposable https = (IDisposable)Activator.CreateInstance(httpsPort, true))
            {
                string root = "https://127.0.0.1:" + httpsPort.GetProperty("Port").GetValue(https);
                // Transport security gives HTTPS, and the client is asked for no credential.
                BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                System.ServiceModel.ServiceHost host = new System.ServiceModel.ServiceHost(service, new Uri(root + "/RenmevikLibraryServiceFull/Platform"));
                // An empty relative address makes the endpoint listen at the service's base
                // address itself.
                host.AddServiceEndpoint(typeof(ITestRemotePresenterPlatformService), binding, "");
                host.Open();
                try
                {
                    WebServiceClient.ServerBaseUrl = root;
                    PresenterItemFactory factory = new PresenterItemFactory(null, new PresenterItemFactoryConfiguration
                    {
                        MatchConfiguration = Renmevik.Model.WebPresenter.PIMatch.Configuration.All,
                        SceneConfiguration = Renmevik.Model.WebPresenter.PIScene.Configuration.All,
                        SegmentConfiguration = Renmevik.Model.WebPresenter.PISegment.Configuration.All
                    });
                    MobileData data = new MobileData(cache, factory);
                    // The factory and the data refer to each other, so the factory's context can
                    // only be set once the data exists.
                    factory.PresenterContext = data;
                    // The token a sign-in would give
                    ((SessionManager)data.SessionManager).SecurityToken = Guid.NewGuid().ToString();
                    DataUpdaterScheduler scheduler = DataUpdaterScheduler.Instance;
                    // The scheduler is a singleton; Initialize ties it to this data before any
                    // update is handed to it.
                    scheduler.Initialize(data, new ApplicationLifeCycle(), null);

                    // Creates the match in the cache from its basic info: id 11, pool 3,
                    // collection 7.
                    PIMatch match = (PIMatch)((Renmevik.Model.PresenterCommon.ICommonGlobalCacheManager)data.GlobalCacheManager).CommonPresenterDataGlobalCache.UpdateOrCreatePresenterItem(new MatchBasic { Id = 11, ContentPoolId = 3, CollectionId = 7, Name = "Final" });
                    // The editor holds the match: an update job waits for it before copying the document.
                    Assert.True(match.TryAcquireLock2());
                    // The rename is expected to fetch the document before it returns. By the next
                    // asserts, the service has seen id 11, and the media root from the returned
                    // document is set on the match.
                    match.Name = "Final, extra time";
                    Assert.Equal(11, service.AskedFor);
                    Assert.Equal("/media/11", match.RemoteMediaRootDir);
                    Assert.Equal("Final, extra time", match.Document.Name);
                    Assert.True(match.IsDirty);

                    // UpdateDB hands the change to the scheduler and clears the dirty flag. The
                    // scheduler stays Running because the lock taken above is still held.
                    match.UpdateDB(PresenterItemPropertyEnum.Name);
                    Assert.False(match.IsDirty);
                    Assert.Equal(DataUpdaterScheduler.SchedulerState.Running, scheduler.State);

                    // Cancelled, the job marks the match modified again, so the edit is sent by a later update.
                    scheduler.Cancel();
                    Assert.Equal(DataUpdaterScheduler.SchedulerState.Idle, scheduler.State);
                    Assert.True(match.IsDirty);
                    // The lock is released only after the cancel, so the job cannot get past it
                    // first.
                    match.ReleaseLock2();

                    // A local attachment is kept relative to the media folder, and found there again on removal.
                    string attached = Path.Combine(cache, "notes.txt");
                    File.WriteAllText(attached, "half time");
                    // The list is set first, so the added attachment has a collection to go into.
                    match.AttachedFileList = new System.Collections.ObjectModel.ObservableCollection<DownloadFileInfo>();
                    match.AddAttachedFile(new FileInfo(attached));
                    // Removal names the file by its path relative to the media folder, not by the
                    // full path used when adding it.
                    match.RemoveAttachedFile(new DownloadFileInfo("notes.txt", "notes.txt"), false);
                    Assert.Empty(match.AttachedFileList);
                }
                finally
                {
                    WebServiceClient.ServerBaseUrl = previous;
                    network.ActivityContext = previousContext;
                    // Abort closes the host at once, without waiting for pending calls.
                    host.Abort();
                    if (Directory.Exists(cache))
                        Directory.Delete(cache, true);
                }
            }
        }
    }
}
