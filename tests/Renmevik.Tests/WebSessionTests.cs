using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Threading;
using System.Windows.Threading;
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Xunit;

namespace Renmevik.Tests
{
    // What the test services implement of the three contracts of 033: the same contract names,
    // namespaces and actions as the part's proxies send, with the one operation each test calls.

    [ServiceContract(Namespace = "ws.renmevik.com", Name = "WebPlayerDataServiceWCF")]
    public interface ITestWebPlayerDataService
    {
        /// <summary>
        /// WCF dispatches by Action, so these strings must match the proxy's exactly; otherwise the
        /// service answers with an action-not-supported fault instead of calling the method.
        /// </summary>
        [OperationContract(Action = "ws.renmevik.com/WebPlayerDataServiceWCF/GetWebServiceVersion", ReplyAction = "ws.renmevik.com/WebPlayerDataServiceWCF/GetWebServiceVersionResponse")]
        string GetWebServiceVersion();

        [OperationContract(Action = "ws.renmevik.com/WebPlayerDataServiceWCF/GetAnonymousToken", ReplyAction = "ws.renmevik.com/WebPlayerDataServiceWCF/GetAnonymousTokenResponse")]
        string GetAnonymousToken();
    }

    /// <summary>
    /// The contract Namespace and Name form the SOAP namespace of the messages, so they must equal
    /// those of the proxy's contract.
    /// </summary>
    [ServiceContract(Namespace = "http://www.renmevik.com/2007/12/MobileDeviceService", Name = "IMobileDeviceService")]
    public interface ITestMobileDeviceService
    {
        [OperationContract(Action = "http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetServiceVersion", ReplyAction = "http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetServiceVersionResponse")]
        string GetServiceVersion();
    }

    [ServiceContract(Namespace = "http://www.renmevik.example/2013/PlatformServices2013", Name = "IJalveTraService")]
    public interface ITestJalveTraService
    {
        /// <summary>
        /// Declaring the fault lets a FaultException&lt;RenmevikLibraryServiceFault&gt; thrown by
        /// the service reach the client with its typed detail and this Action.
        /// FacadeGetsThePlatformServiceVersionAndItsLibraryFault reads ErrorCode from that detail.
        /// </summary>
        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetServiceVersion", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetServiceVersionResponse")]
        [FaultContract(typeof(RenmevikLibraryServiceFault), Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetServiceVersionRenmevikLibraryServiceFaultFault", Name = "RenmevikLibraryServiceFault")]
        string GetServiceVersion();

        /// <summary>
        /// The parameter names become element names in the request body, so they must be the ones
        /// the client writes.
        /// </summary>
        [OperationContract(Action = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityTokenExt", ReplyAction = "http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityTokenExtResponse")]
        string CreateSecurityTokenExt(string allTheStuff, string securityMagic);
    }

    /// <summary>
    /// 033: each service's client, reached the way the program reaches it (the Silverlight adapter,
    /// the mobile adapter, the WebServiceClient facade), against a service the test hosts on
    /// 127.0.0.1 at the address the project's ServerBaseUrl setting gives.
    /// </summary>
    [Collection("WCF services hosted on 127.0.0.1")]
    public class WebSessionTests
    {
        /// <summary>
        /// Answers with Version, or throws Fault when it is set.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class TestService : ITestWebPlayerDataService, ITestMobileDeviceService, ITestJalveTraService
        {
            /// <summary>
            /// Default version, used by the tests that do not set their own.
            /// </summary>
            public string Version = "2.0.0.0";
            /// <summary>
            /// When set, every version call throws it, and WCF sends it to the client as a SOAP
            /// fault.
            /// </summary>
            public Exception Fault;

            public string GetWebServiceVersion()
            {
                if (Fault != null) throw Fault;
                return Version;
            }

            /// <summary>
            /// One method serves both GetServiceVersion contracts, because C# implements
            /// same-signature members of several interfaces with one public method. It therefore
            /// follows Fault and Version too.
            /// </summary>
            public string GetServiceVersion()
            {
                return GetWebServiceVersion();
            }

            /// <summary>
            /// Ignores Fault and answers at once, so repeated calls each get a reply.
            /// </summary>
            public string GetAnonymousToken()
            {
                return "anonymous";
            }

            /// <summary>
            /// Hold the last arguments of CreateSecurityTokenExt. They are written on a WCF thread
            /// and read by the test only after its done event is set.
            /// </summary>
            public string LoginInfo;
            public string LoginKey;

            public string CreateSecurityTokenExt(string allTheStuff, string securityMagic)
            {
                LoginInfo = allTheStuff;
                LoginKey = securityMagic;
                // A fixed reply that the client cannot decode, so the login ends in LoginFailed.
                return "not in the session's cipher";
            }
        }

        /// <summary>
        /// Passing an instance to ServiceHost needs InstanceContextMode.Single, which TestService
        /// declares. The empty relative address puts the endpoint at the given address itself. mode
        /// is None for http and Transport for https. A credential type of None means the client
        /// needs no certificate or authentication. The host is opened before it is returned, and
        /// callers Abort it in finally.
        /// </summary>
        private static System.ServiceModel.ServiceHost Host(TestService service, Type contract, string address, BasicHttpSecurityMode mode)
        {
            BasicHttpBinding binding = new BasicHttpBinding(mode);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            System.ServiceModel.ServiceHost host = new System.ServiceModel.ServiceHost(service, new Uri(address));
            host.AddServiceEndpoint(contract, binding, "");
            host.Open();
            return host;
        }

        /// <summary>
        /// The handler is subscribed before the call starts, so a completion that arrives quickly
        /// is not missed. The handler stores the arguments first and then sets the event, so
        /// completed is filled in when WaitOne returns. After 20 seconds the assertion fails
        /// instead of hanging.
        /// </summary>
        private static AsyncCompletedEventArgs<string> Wait(Action<EventHandler<AsyncCompletedEventArgs<string>>> subscribe, Action call)
        {
            AsyncCompletedEventArgs<string> completed = null;
            ManualResetEvent done = new ManualResetEvent(false);
            subscribe((sender, e) => { completed = e; done.Set(); });
            call();
            Assert.True(done.WaitOne(20000), "no completion");
            return completed;
        }

        /// <summary>
        /// The mobile and platform adapters bind with transport security (https only): under Mono
        /// the test host serves https with a self-signed certificate made for 127.0.0.1 and its
        /// port, which the client accepts (and no other).
        /// </summary>
        private sealed class HttpsPort : IDisposable
        {
            /// <summary>
            /// The DER certificate and the PVK key are named after the port, in the folder Mono's
            /// HttpListener looks in for the https certificate of that port.
            /// </summary>
            private string m_cer;
            private string m_pvk;

            public HttpsPort()
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
                Directory.CreateDirectory(folder);
                // Mono's TLS server cannot use some of the keys openssl makes (about one in eight):
                // a key is kept once a handshake with it has worked.
                for (int attempt = 0; ; attempt++)
                {
                    // Each attempt takes a new port, so a key that failed is never tried again on
                    // the same port.
                    Port = VersionMgmtTests.FreePort();
                    string pem = Path.Combine(Path.GetTempPath(), "web-test-" + Port);
                    m_cer = Path.Combine(folder, Port + ".cer");
                    m_pvk = Path.Combine(folder, Port + ".pvk");
                    OpenSsl("req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -keyout " + pem + ".key -out " + pem + ".crt");
                    OpenSsl("x509 -in " + pem + ".crt -outform DER -out " + m_cer);
                    OpenSsl("rsa -in " + pem + ".key -outform PVK -pvk-none -out " + m_pvk);
                    File.Delete(pem + ".key");
                    File.Delete(pem + ".crt");
                    // The thumbprint is taken fresh on each attempt, and the process-wide callback
                    // is replaced, so only this attempt's certificate passes validation.
                    string thumbprint = new X509Certificate2(m_cer).Thumbprint;
                    ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => new X509Certificate2(certificate).Thumbprint == thumbprint;
                    // Attempts run from 0 to 10, so there are eleven tries at most. After the last
                    // one the files stay even if the handshake failed, and the later https call
                    // shows the problem.
                    if (Handshakes(Port) || attempt == 10)
                    {
                        return;
                    }
                    // Removes the rejected certificate and key so the folder keeps no files for an
                    // unused port.
                    File.Delete(m_cer);
                    File.Delete(m_pvk);
                }
            }

            /// <summary>
            /// Starts a listener on the port's /probe/ prefix and makes one request with a
            /// 10-second timeout. A WebException that carries a response still means TLS worked,
            /// because an HTTP error came back over it. One without a response means the connection
            /// or handshake failed. The listener is closed in finally so the port is free for the
            /// ServiceHost.
            /// </summary>
            private static bool Handshakes(int port)
            {
                string address = "https://127.0.0.1:" + port + "/probe/";
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add(address);
                listener.Start();
                // Exceptions are swallowed because the listener can be closed before this callback
                // finishes.
                listener.BeginGetContext(result => { try { listener.EndGetContext(result).Response.Close(); } catch (Exception) { } }, null);
                try
                {
                    WebRequest request = WebRequest.Create(address);
                    request.Timeout = 10000;
                    request.GetResponse().Close();
                    return true;
                }
                catch (WebException e)
                {
                    return e.Response != null;
                }
                finally
                {
                    listener.Close();
                }
            }

            public int Port { get; private set; }

            private static void OpenSsl(string arguments)
            {
                // Standard error is redirected and read to the end before WaitForExit, so a full
                // pipe cannot block openssl while it waits to be read.
                ProcessStartInfo info = new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardError = true };
                using (Process process = Process.Start(info))
                {
                    process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    Assert.Equal(0, process.ExitCode);
                }
            }

            public void Dispose()
            {
                // Clears the callback so later https requests in the process are not limited to
                // this certificate.
                ServicePointManager.ServerCertificateValidationCallback = null;
                File.Delete(m_cer);
                File.Delete(m_pvk);
            }
        }

        [Fact]
        public void SilverlightAdapterGetsTheWebPlayerServiceVersionAndItsFault()
        {
            // Clears the current SynchronizationContext, so the adapters' completions do not
            // depend on a context served by the blocked test thread.
            SynchronizationContext.SetSynchronizationContext(null);
            TestService service = new TestService { Version = "2.1.0.0" };
            string baseUrl = "http://127.0.0.1:" + VersionMgmtTests.FreePort();
            string previous = WebServiceClientSilverlightAdapter.ServerBaseUrl;
            System.ServiceModel.ServiceHost host = Host(service, typeof(ITestWebPlayerDataService), baseUrl + "/WebPlayerDataServiceWCF", BasicHttpSecurityMode.None);
            try
            {
                WebServiceClientSilverlightAdapter.ServerBaseUrl = baseUrl;
                WebServiceClientSilverlightAdapter adapter = new WebServiceClientSilverlightAdapter();
                AsyncCompletedEventArgs<string> completed = Wait(h => adapter.GetWebServiceVersionCompleted += h, adapter.GetWebServiceVersionAsync);
                Assert.Null(completed.Error);
                Assert.Equal("2.1.0.0", completed.Result);

                // A fault of the service reaches the caller as the error, classified as remote.
                service.Fault = new FaultException("maintenance");
                // The fault call runs on a new adapter, so the first Wait's handler on the old
                // adapter cannot overwrite completed.
                adapter = new WebServiceClientSilverlightAdapter();
                completed = Wait(h => adapter.GetWebServiceVersionCompleted += h, adapter.GetWebServiceVersionAsync);
                Assert.IsAssignableFrom<FaultException>(completed.Error);
                // ErrorHelper is expected to classify a service fault as a ServiceRemoteException.
                Assert.IsType<ServiceRemoteException>(ErrorHelper.GetWCFClientResultException(completed));
            }
            finally
            {
                WebServiceClientSilverlightAdapter.ServerBaseUrl = previous;
                // Abort shuts the host down without waiting for calls still in progress.
                host.Abort();
            }
        }

        [Fact]
        public void SilverlightAdapterRaisesOneCompletionPerReplyOnARepeatedCall()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            string baseUrl = "http://127.0.0.1:" + VersionMgmtTests.FreePort();
            string previous = WebServiceClientSilverlightAdapter.ServerBaseUrl;
            System.ServiceModel.ServiceHost host = Host(new TestService(), typeof(ITestWebPlayerDataService), baseUrl + "/WebPlayerDataServiceWCF", BasicHttpSecurityMode.None);
            try
            {
                WebServiceClientSilverlightAdapter.ServerBaseUrl = baseUrl;
                WebServiceClientSilverlightAdapter adapter = new WebServiceClientSilverlightAdapter();
                Wait(h => adapter.GetAnonymousTokenCompleted += h, adapter.GetAnonymousTokenAsync);
                // The second call on the same adapter must still get its own "anonymous" reply.
                Assert.Equal("anonymous", Wait(h => adapter.GetAnonymousTokenCompleted += h, adapter.GetAnonymousTokenAsync).Result);
                // Each handler on the WCF client raises the adapter's event once per reply.
                object client = typeof(WebServiceClientSilverlightAdapter).GetField("m_client", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(adapter);
                Delegate hooks = (Delegate)client.GetType().GetField("GetAnonymousTokenCompleted", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
                // One delegate after two calls shows that the adapter hooks the WCF client's event
                // once rather than once per call.
                Assert.Single(hooks.GetInvocationList());
            }
            finally
            {
                WebServiceClientSilverlightAdapter.ServerBaseUrl = previous;
                host.Abort();
            }
        }

        [Fact]
        public void MobileAdapterGetsTheMobileServiceVersionAndItsFault()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            TestService service = new TestService { Version = "1.0.0.7" };
            string previous = WebServiceClientMobileAdapter.ServerBaseUrl;
            using (HttpsPort https = new HttpsPort())
            {
                string baseUrl = "https://127.0.0.1:" + https.Port;
                // https with Transport security, because the mobile adapter binds that way.
                System.ServiceModel.ServiceHost host = Host(service, typeof(ITestMobileDeviceService), baseUrl + "/DFMDService", BasicHttpSecurityMode.Transport);
                try
                {
                    WebServiceClientMobileAdapter.ServerBaseUrl = baseUrl;
                    WebServiceClientMobileAdapter adapter = new WebServiceClientMobileAdapter();
                    AsyncCompletedEventArgs<string> completed = Wait(h => adapter.GetWebServiceVersionCompleted += h, adapter.GetWebServiceVersionAsync);
                    Assert.Null(completed.Error);
                    Assert.Equal("1.0.0.7", completed.Result);

                    service.Fault = new FaultException("down");
                    completed = Wait(h => adapter.GetWebServiceVersionCompleted += h, adapter.GetWebServiceVersionAsync);
                    Assert.IsAssignableFrom<FaultException>(completed.Error);

                    // Another method on the same adapter gets its own reply, here the fault for an
                    // operation the service lacks.
                    ManualResetEvent answered = new ManualResetEvent(false);
                    // Only an error sets the event, because TestService has no GetUserInfo
                    // operation.
                    adapter.GetUserInfoCompleted += (sender, e) => { if (e.Error != null) answered.Set(); };
                    adapter.GetUserInfoAsync(Guid.NewGuid().ToString());
                    Assert.True(answered.WaitOne(20000), "no completion");
                }
                finally
                {
                    WebServiceClientMobileAdapter.ServerBaseUrl = previous;
                    host.Abort();
                }
            }
        }

        [Fact]
        public void AdaptersTimeOutAViewCountIncrementThatNoOneListensTo()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            // Saves the private static TIMEOUT of both adapters so that finally can restore them
            // after they are set to 1.
            FieldInfo timeout = typeof(WebServiceClientRenmevikSoftwareAdapter).GetField("TIMEOUT", BindingFlags.NonPublic | BindingFlags.Static);
            FieldInfo mobileTimeout = typeof(WebServiceClientMobileAdapter).GetField("TIMEOUT", BindingFlags.NonPublic | BindingFlags.Static);
            object previousTimeout = timeout.GetValue(null), previousMobileTimeout = mobileTimeout.GetValue(null);
            string previous = WebServiceClientRenmevikSoftwareAdapter.ServerBaseUrl, previousMobile = WebServiceClientMobileAdapter.ServerBaseUrl;
            // The service takes the connection and never answers, so the one-second timeout fires.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                timeout.SetValue(null, 1);
                mobileTimeout.SetValue(null, 1);
                WebServiceClientRenmevikSoftwareAdapter.ServerBaseUrl = "https://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
                WebServiceClientMobileAdapter.ServerBaseUrl = "https://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port;
                new WebServiceClientRenmevikSoftwareAdapter().IncrementMatchViewCountAsync(1, 2, 3, Guid.NewGuid().ToString());
                new WebServiceClientMobileAdapter().IncrementMatchViewCountAsync(1, 2, 3, Guid.NewGuid().ToString());
                // The dispatcher runs past the timeouts, which have no subscriber to report to.
                DispatcherFrame frame = new DispatcherFrame();
                new OneTimeDispatcherTimer(3000, () => frame.Continue = false);
                Dispatcher.PushFrame(frame);
            }
            finally
            {
                timeout.SetValue(null, previousTimeout);
                mobileTimeout.SetValue(null, previousMobileTimeout);
                WebServiceClientRenmevikSoftwareAdapter.ServerBaseUrl = previous;
                WebServiceClientMobileAdapter.ServerBaseUrl = previousMobile;
                silent.Stop();
            }
        }

        [Fact]
        public void FacadeGetsThePlatformServiceVersionAndItsLibraryFault()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            TestService service = new TestService { Version = "2.0.0.0" };
            string previous = WebServiceClient.ServerBaseUrl;
            using (HttpsPort https = new HttpsPort())
            {
                // The adapter keeps the scheme, host and port of ServerBaseUrl and puts the
                // platform service's path under it.
                System.ServiceModel.ServiceHost host = Host(service, typeof(ITestJalveTraService), "https://127.0.0.1:" + https.Port + "/RenmevikLibraryServiceFull/Platform", BasicHttpSecurityMode.Transport);
                try
                {
                    WebServiceClient.ServerBaseUrl = "https://127.0.0.1:" + https.Port + "/ignored/path";
                    WebServiceClient client = WebServiceClient.Create();
                    AsyncCompletedEventArgs<string> completed = Wait(h => client.GetWebServiceVersionCompleted += h, client.GetWebServiceVersionAsync);
                    Assert.Null(completed.Error);
                    Assert.Equal("2.0.0.0", completed.Result);
                    // The facade's InterfaceVersion must equal the version the service reports,
                    // which here is the TestService value.
                    Assert.Equal(WebServiceClient.InterfaceVersion, completed.Result);

                    // The library fault's code names the error: 30 is a rejected token.
                    service.Fault = new FaultException<RenmevikLibraryServiceFault>(new RenmevikLibraryServiceFault { ErrorCode = 30, Message = "expired" }, "token");
                    client = WebServiceClient.Create();
                    completed = Wait(h => client.GetWebServiceVersionCompleted += h, client.GetWebServiceVersionAsync);
                    FaultException<RenmevikLibraryServiceFault> fault = Assert.IsType<FaultException<RenmevikLibraryServiceFault>>(completed.Error);
                    Assert.Equal(30, fault.Detail.ErrorCode);
                    // The assertions expect the message to carry both the resource key
                    // "SecurityErrInvalidToken" and the fault's own message "expired".
                    ServiceRemoteException remote = Assert.IsType<ServiceRemoteException>(WebServiceClientResultException.GetResultException(completed.Error));
                    Assert.Equal(ServiceRemoteException.RemoteExceptionTypeEnum.FaultException_SecurityIndentificationFailedFault, remote.RemoteExceptionType);
                    Assert.Contains("SecurityErrInvalidToken", remote.Message);
                    Assert.Contains("expired", remote.Message);
                }
                finally
                {
                    WebServiceClient.ServerBaseUrl = previous;
                    host.Abort();
                }
            }
        }
    
        [Fact]
        public void FacadeRaisesOneCompletionForACallTriedAgainAfterANetworkError()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            QueryRetryStrategy strategy = QueryRetryStrategy.Instance;
            // QueryRetryStrategy.Instance is a shared singleton, so all three flags are saved and
            // restored.
            bool previousRetry = strategy.DoRetryOnNetworkError, previousAsk = strategy.AskUserBeforeRetry, previousSynchronous = strategy.WantSynchronousNotifications;
            string previous = WebServiceClient.ServerBaseUrl;
            try
            {
                strategy.DoRetryOnNetworkError = true;
                strategy.AskUserBeforeRetry = false;
                strategy.WantSynchronousNotifications = true;
                // No one serves the port: each attempt, on the same adapter, fails at once.
                WebServiceClient.ServerBaseUrl = "https://127.0.0.1:" + VersionMgmtTests.FreePort() + "/";
                WebServiceClient client = WebServiceClient.Create();
                int completions = 0;
                ManualResetEvent done = new ManualResetEvent(false);
                // The handler counts with Interlocked because completions can come on different
                // threads.
                client.GetUserInfoCompleted += (sender, e) => { Interlocked.Increment(ref completions); done.Set(); };
                client.GetUserInfoAsync(Guid.NewGuid().ToString());
                Assert.True(done.WaitOne(20000), "no completion");
                // Waits two more seconds so that a second completion from a retried attempt would
                // have time to arrive before the count is checked.
                Thread.Sleep(2000);
                Assert.Equal(1, completions);
            }
            finally
            {
                strategy.DoRetryOnNetworkError = previousRetry;
                strategy.AskUserBeforeRetry = previousAsk;
                strategy.WantSynchronousNotifications = previousSynchronous;
                WebServiceClient.ServerBaseUrl = previous;
            }
        }

        [Fact]
        public void LibraryFault4106IsARejectedIdentification()
        {
            // Code 4106 is expected to map to the same identification-failed type as code 30 in
            // FacadeGetsThePlatformServiceVersionAndItsLibraryFault.
            FaultException<RenmevikLibraryServiceFault> fault = new FaultException<RenmevikLibraryServiceFault>(new RenmevikLibraryServiceFault { ErrorCode = 4106 }, "token");
            ServiceRemoteException remote = Assert.IsType<ServiceRemoteException>(WebServiceClientResultException.GetResultException(fault));
            Assert.Equal(ServiceRemoteException.RemoteExceptionTypeEnum.FaultException_SecurityIndentificationFailedFault, remote.RemoteExceptionType);
        }

        /// <summary>
        /// The login sends the credentials encrypted with a session key that travels sealed with the
        /// platform's RSA public key. The matching private key is not in the tree, so the test
        /// service can read neither; it answers in clear, which the client cannot decode: the
        /// session stays logged out and LoginFailed carries the error. That is as far as the
        /// project's own code lets a test go.
        /// </summary>
        [Fact]
        public void SessionManagerLoginSendsSealedCredentialsAndFailsOnAnUndecodableReply()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            TestService service = new TestService();
            string previous = WebServiceClient.ServerBaseUrl;
            using (HttpsPort https = new HttpsPort())
            {
                System.ServiceModel.ServiceHost host = Host(service, typeof(ITestJalveTraService), "https://127.0.0.1:" + https.Port + "/RenmevikLibraryServiceFull/Platform", BasicHttpSecurityMode.Transport);
                try
                {
                    WebServiceClient.ServerBaseUrl = "https://127.0.0.1:" + https.Port + "/";
                    SessionManager session = new SessionManager(null, null, false);
                    Exception failure = null;
                    ManualResetEvent done = new ManualResetEvent(false);
                    session.LoginFailed += (sender, response, exception) => { failure = exception; done.Set(); };
                    // LoggedIn also sets done, so an unexpected success ends the wait and fails
                    // the assertions below instead of hanging.
                    session.LoggedIn += (sender, response) => done.Set();

                    session.Login(new LoginInfo { UserNameOrEmail = "coach", Password = "secret-password" });
                    Assert.True(done.WaitOne(20000), "no login outcome");
                    Assert.NotNull(failure);
                    Assert.False(session.IsUserLoggedIn);
                    Assert.Null(session.SecurityToken);
                    // The service must have received credentials, but neither the user name nor
                    // the password in clear text.
                    Assert.False(string.IsNullOrEmpty(service.LoginInfo));
                    Assert.DoesNotContain("secret-password", service.LoginInfo);
                    Assert.DoesNotContain("coach", service.LoginInfo);
                    // An RSA-2048 ciphertext is 2048 bits, which is 256 bytes, so the decoded
                    // session key must have exactly that length.
                    Assert.Equal(256, Convert.FromBase64String(service.LoginKey).Length);
                }
                finally
                {
                    WebServiceClient.ServerBaseUrl = previous;
                    host.Abort();
                }
            }
        }
    }
}
