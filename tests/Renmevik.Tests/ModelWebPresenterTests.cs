/*
 * Tests of the web presenter's data model. The first checks how a stand-alone start derives the
 * server URL from the page address. The second hosts the platform and web-player WCF services on
 * one https port and drives favourite match retrieval, paging, promotion and moving through them.
 * The shared TestService records each call as a line in a queue, and the assertions compare those
 * lines with the requests the model is expected to make. Static state, namely the server base URL
 * and the page-address environment variable, is saved and restored around each test.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Renmevik.DCP.DCPSpecific;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Library.Web;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.WebPresenter;
using Renmevik.Model.WebSession;
using Xunit;

namespace Renmevik.Tests
{
    // What the web presenter asks of the platform service (033's IJalveTraService contract) ...
    [ServiceContract(Namespace = "http://www.renmevik.example/2013/PlatformServices2013", Name = "IJalveTraService")]
    public interface ITestPresenterPlatformService
    {
        /// <summary>
        /// Each action string must equal the one the client sends, or the host would not dispatch
        /// the call.
        /// </summary>
        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetFavoriteDocumentList", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetFavoriteDocumentListResponse")]
        DCPReference[] GetFavoriteDocumentList(SessionSecurityToken token);

        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentInfoList", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentInfoListResponse")]
        MatchBasic[] GetDocumentInfoList(long[] docIdList, SessionSecurityToken securityToken);
    }

    // ... and of the web-player data service (033's WebPlayerDataServiceWCF contract).
    [ServiceContract(Namespace = "ws.renmevik.com", Name = "WebPlayerDataServiceWCF")]
    public interface ITestPresenterWebPlayerService
    {
        /// <summary>
        /// The web-player contract has its own namespace, so its actions carry that prefix instead.
        /// </summary>
        [OperationContract(Action = "ws.renmevik.com/WebPlayerDataServiceWCF/PromoteMatchesInCollection", ReplyAction = "ws.renmevik.com/WebPlayerDataServiceWCF/PromoteMatchesInCollectionResponse")]
        void PromoteMatchesInCollection(EditionContext editionContext, long[] matchIdList, bool promote);

        [OperationContract(Action = "ws.renmevik.com/WebPlayerDataServiceWCF/MoveMatchesToCollection", ReplyAction = "ws.renmevik.com/WebPlayerDataServiceWCF/MoveMatchesToCollectionResponse")]
        void MoveMatchesToCollection(EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy);
    }

    /// <summary>
    /// 030: the web presenter's data model against both services hosted on 127.0.0.1 (https, one
    /// port: the platform service at its fixed path, the web-player service under the server URL).
    /// The collection's match search (SearchMatchIn*WithPaging) is not run: under Mono a client
    /// operation whose first parameter is an out parameter fails to serialize its request.
    /// </summary>
    [Collection("WCF services hosted on 127.0.0.1")]
    public class ModelWebPresenterTests
    {
        /// <summary>
        /// One instance serves both contracts and both hosts. Multiple concurrency lets the two
        /// overlapping page requests below be handled at the same time.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
        private class TestService : ITestPresenterPlatformService, ITestPresenterWebPlayerService
        {
            /// <summary>
            /// A ConcurrentQueue is used because concurrent calls enqueue from different threads;
            /// enumerating it gives the lines in the order they were enqueued.
            /// </summary>
            public ConcurrentQueue<string> Calls = new ConcurrentQueue<string>();

            public DCPReference[] GetFavoriteDocumentList(SessionSecurityToken token)
            {
                Calls.Enqueue("Favorites " + token.Id);
                // The favourites come back as 11 then 12, both in pool 3 and collection 7.
                return new[] { new DCPReference(3, 7, 11), new DCPReference(3, 7, 12) };
            }

            public MatchBasic[] GetDocumentInfoList(long[] docIdList, SessionSecurityToken securityToken)
            {
                Calls.Enqueue("Matches " + string.Join(",", docIdList));
                // The answer lists 12 before 11 and keeps only the ids asked for. So a result
                // ordered Final, Semi shows the matches follow the favourite references, not the
                // server's answer, and a request for 11 alone returns only Final.
                return new[]
                {
                    new MatchBasic { Id = 12, ContentPoolId = 3, CollectionId = 7, Name = "Semi" },
                    new MatchBasic { Id = 11, ContentPoolId = 3, CollectionId = 7, Name = "Final" }
                }.Where(m => docIdList.Contains(m.Id)).ToArray();
            }

            public void PromoteMatchesInCollection(EditionContext editionContext, long[] matchIdList, bool promote)
            {
                // The token is recorded so the test can check that the session's token travels in
                // the edition context.
                Calls.Enqueue("Promote " + editionContext.CollectionId + " " + string.Join(",", matchIdList) + " " + promote + " " + editionContext.SecurityToken);
            }

            public void MoveMatchesToCollection(EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy)
            {
                Calls.Enqueue("Move " + editionContext.CollectionId + " " + string.Join(",", matchIdList) + " " + targetCollectionId + " " + moveDontCopy);
            }
        }

        [Fact]
        public void HostedPresenterTakesItsServerFromThePageAddress()
        {
            string previous = WebServiceClient.ServerBaseUrl;
            string previousPage = Environment.GetEnvironmentVariable("RENMEVIK_PAGE_URI");
            // A page address on port 8123 with a path and a query; only its scheme, host and port
            // are expected to survive.
            Environment.SetEnvironmentVariable("RENMEVIK_PAGE_URI", "http://localhost:8123/presenter/Default.aspx?CR=p3c7");
            try
            {
                // A stand-alone start on a collection: the server given in the parameters is
                // replaced by the scheme, host and port of the page.
                InitParams initParams = new InitParams { ApplicationType = ApplicationType.StandAlone, Server = "http://elsewhere.example", ContentReference = new DCPReference(3, 7) };
                // Init's result is not checked here, only the URL it rewrites.
                new PresenterData(null, initParams).Init();
                Assert.Equal("http://localhost:8123", WebServiceClient.ServerBaseUrl);
                // The start-up parameters are expected to be rewritten too, not only the static
                // URL.
                Assert.Equal("http://localhost:8123", initParams.Server);
            }
            finally
            {
                // Setting null removes the variable when it was not set before the test.
                Environment.SetEnvironmentVariable("RENMEVIK_PAGE_URI", previousPage);
                WebServiceClient.ServerBaseUrl = previous;
            }
        }

        [Fact]
        public void PresenterDataOnTheServerRetrievesAMatchListThenPromotesAndMovesAMatch()
        {
            // Runs without the test runner's synchronization context on this thread, so callbacks
            // from the model are not posted to it.
            SynchronizationContext.SetSynchronizationContext(null);
            TestService service = new TestService();
            string previous = WebServiceClient.ServerBaseUrl;
            // WebSessionTests' https port: a certificate for 127.0.0.1 the client accepts
            Type httpsPort = typeof(WebSessionTests).GetNestedType("HttpsPort", BindingFlags.NonPublic);
            using (IDisposable https = (IDisposable)Activator.CreateInstance(httpsPort, true))
            {
                string root = "https://127.0.0.1:" + httpsPort.GetProperty("Port").GetValue(https);
                BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                System.ServiceModel.ServiceHost host = new System.ServiceModel.ServiceHost(service, new Uri(root + "/RenmevikLibraryServiceFull/Platform"));
                host.AddServiceEndpoint(typeof(ITestPresenterPlatformService), binding, "");
                host.Open();
                // The web-player service sits under the server URL given below plus its service
                // name, while the platform service keeps its fixed path under the bare root. Both
                // share the binding and the port.
                System.ServiceModel.ServiceHost host2 = new System.ServiceModel.ServiceHost(service, new Uri(root + "/presenter/WebPlayerDataServiceWCF"));
                host2.AddServiceEndpoint(typeof(ITestPresenterWebPlayerService), binding, "");
                host2.Open();
                try
                {
                    // An out-of-browser presenter opened on a collection: the server and the
                    // location come from the start-up parameters.
                    string token = Guid.NewGuid().ToString();
                    // For an out-of-browser start the server given is kept as it is, as the next
                    // asserts check, unlike the stand-alone case above.
                    InitParams initParams = new InitParams
                    {
                        ApplicationType = ApplicationType.OutOfBrowser,
                        Server = root + "/presenter",
                        SecurityToken = token,
                        IsUserLoggedIn = true,
                        ContentReference = new DCPReference(3, 7)
                    };
                    PresenterData presenterData = new PresenterData(null, initParams);
                    // Init is expected to return false for this start-up.
                    Assert.False(presenterData.Init());
                    Assert.Equal(root + "/presenter", WebServiceClient.ServerBaseUrl);
                    // Collection 7 comes from the content reference (3, 7).
                    Assert.Equal(7, presenterData.LocationManager.LocationContext.CollectionId);

                    // The user's favourite matches, in the order of the server's references
                    IPresenterItemMatchListDataRetriever retriever = presenterData.PresenterItemRetrieverFactory.CreateFavoritePresenterItemMatchDataRetriever();
                    List<IPresenterItemMatch> matches = null;
                    ManualResetEvent done = new ManualResetEvent(false);
                    // Each handler stores its result and sets the event, so the test thread can
                    // wait, with a timeout, for either success or failure.
                    retriever.PresenterItemMatchListRetrieved += (list, queryToken) => { matches = list.ToList(); done.Set(); };
                    Exception failure = null;
                    retriever.PresenterItemMatchListDataRetrieverError += exception => { failure = exception; done.Set(); };
                    // The two numbers are the first and last index asked for, inclusive, as the
                    // later one-match pages 0..0 and 1..1 show; 0..9 covers both favourites.
                    retriever.RetrievePresenterItemMatchList(presenterData.SessionManager, presenterData.LocationManager, presenterData.SearchContext, 0, 9, QueryTokenGenerator.GenerateNewQueryToken(), null);
                    Assert.True(done.WaitOne(20000), "no match list");
                    Assert.Null(failure);
                    Assert.Equal(new[] { "Final", "Semi" }, matches.Select(m => m.Name));
                    // Expected: one references call with the session's token, then one match call
                    // for both ids in reference order.
                    Assert.Equal(new[] { "Favorites " + token, "Matches 11,12" }, service.Calls);

                    // A page within the cached matches comes from the cache, its last match included
                    done.Reset();
                    // Indexes 0..1 lie within the two cached references, so no service call is
                    // expected; the later check for exactly four calls confirms none was made.
                    retriever.RetrievePresenterItemMatchList(presenterData.SessionManager, presenterData.LocationManager, presenterData.SearchContext, 0, 1, QueryTokenGenerator.GenerateNewQueryToken(), null);
                    Assert.True(done.WaitOne(20000), "no cached match list");
                    Assert.Equal(new[] { "Final", "Semi" }, matches.Select(m => m.Name));

                    // A page past the cached references asks the server for them again, then for the matches
                    done.Reset();
                    // Index 9 lies past the two cached references, so both the references call and
                    // the match call are repeated.
                    retriever.RetrievePresenterItemMatchList(presenterData.SessionManager, presenterData.LocationManager, presenterData.SearchContext, 0, 9, QueryTokenGenerator.GenerateNewQueryToken(), null);
                    Assert.True(done.WaitOne(20000), "no second match list");
                    Assert.Null(failure);
                    Assert.Equal(new[] { "Final", "Semi" }, matches.Select(m => m.Name));
                    Assert.Equal(new[] { "Favorites " + token, "Matches 11,12", "Favorites " + token, "Matches 11,12" }, service.Calls);

                    // Two pages asked for in a row, before the first is answered: each gets its own range
                    IPresenterItemMatchListDataRetriever pager = presenterData.PresenterItemRetrieverFactory.CreateFavoritePresenterItemMatchDataRetriever();
                    int pageCount = 0;
                    ManualResetEvent pages = new ManualResetEvent(false);
                    // Interlocked is used because the two answers may arrive on different threads
                    // at once; the event is set on the second one.
                    pager.PresenterItemMatchListRetrieved += (list, queryToken) => { if (Interlocked.Increment(ref pageCount) == 2) pages.Set(); };
                    pager.RetrievePresenterItemMatchList(presenterData.SessionManager, presenterData.LocationManager, presenterData.SearchContext, 0, 0, QueryTokenGenerator.GenerateNewQueryToken(), null);
                    // Sent before the first page is answered; each page must fetch only its own
                    // match.
                    pager.RetrievePresenterItemMatchList(presenterData.SessionManager, presenterData.LocationManager, presenterData.SearchContext, 1, 1, QueryTokenGenerator.GenerateNewQueryToken(), null);
                    Assert.True(pages.WaitOne(20000), "no two pages");
                    // Skip(4) drops the calls of the earlier steps. Completion order is not fixed,
                    // so the lines are sorted before comparing: page 0..0 asks for 11 only and
                    // page 1..1 for 12 only.
                    Assert.Equal(new[] { "Matches 11", "Matches 12" }, service.Calls.Skip(4).Where(c => c.StartsWith("Matches")).OrderBy(c => c));

                    // The first match promoted in its collection, then moved to collection 8
                    IPresenterItemMatchListDataUpdater updater = presenterData.DataUpdaterFactory.CreatePresenterItemMatchListDataUpdater();
                    // The token is passed through and expected back in the event, which lets a
                    // caller tie an answer to its request.
                    QueryToken promoteToken = QueryTokenGenerator.GenerateNewQueryToken();
                    QueryToken promotedToken = null;
                    done.Reset();
                    updater.PresenterItemMatchListPromotedInCollection += (list, promoted, queryToken) => { promotedToken = queryToken; done.Set(); };
                    // An error only sets the event and leaves promotedToken null, so the assert
                    // below fails on it.
                    updater.PresenterItemMatchListDataUpdaterError += exception => done.Set();
                    // Take(1) is Final, id 11. The session edition context carries collection 7
                    // from the location and the session's token, which gives the line "Promote 7
                    // 11 True" followed by the token.
                    updater.PromoteMatchesInCollection(presenterData.EditionContextFactory.CreateSessionEditionContext(), matches.Take(1), true, promoteToken);
                    Assert.True(done.WaitOne(20000), "no promotion");
                    Assert.Equal(promoteToken, promotedToken);
                    Assert.Contains("Promote 7 11 True " + token, service.Calls);

                    bool? movedNotCopied = null;
                    done.Reset();
                    updater.PresenterItemMatchListMovedToCollection += (list, moved, queryToken) => { movedNotCopied = moved; done.Set(); };
                    // Target collection 8; true asks to move rather than copy, and the event is
                    // expected to report that flag back.
                    updater.MoveMatchesToCollection(presenterData.EditionContextFactory.CreateSessionEditionContext(), matches.Take(1), 8, true, QueryTokenGenerator.GenerateNewQueryToken());
                    Assert.True(done.WaitOne(20000), "no move");
                    Assert.True(movedNotCopied);
                    Assert.Contains("Move 7 11 8 True", service.Calls);
                }
                finally
                {
                    WebServiceClient.ServerBaseUrl = previous;
                    host.Abort();
                    // Abort shuts both hosts down at once, without waiting for pending calls.
                    host2.Abort();
                }
            }
        }
    }
}
