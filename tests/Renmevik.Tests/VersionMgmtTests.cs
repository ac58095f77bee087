/*
 * Hosts fake WCF services in-process over BasicHttpBinding on a free loopback port and calls them
 * through the generated event-based clients. Both fakes answer each Begin call with a Done result
 * that is already complete, so each End method only casts back the stored value. Each test clears
 * the synchronization context, starts one async call and waits up to twenty seconds on a
 * ManualResetEvent set by the Completed handler. It then checks the captured event args and aborts
 * the host in finally. The Collection attribute keeps these tests from running in parallel with
 * other test classes placed in the same collection.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Renmevik.Common.VersionMgmt;
using Renmevik.RemoteServices.SoftwareUpdateServices;
using Renmevik.VersionMgmt;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 005: the software-update and service-repository clients against services the tests host on
    /// 127.0.0.1 over the part's own contracts.
    /// </summary>
    [Collection("WCF services hosted on 127.0.0.1")]
    public class VersionMgmtTests
    {
        /// <summary>
        /// A finished asynchronous call, for the Begin/End pairs of the contracts.
        /// </summary>
        internal class Done : IAsyncResult
        {
            /// <summary>
            /// Value and AsyncState are set before the callback runs, because the callback reads
            /// them through End. Calling the callback in the constructor completes the call before
            /// Begin returns.
            /// </summary>
            public Done(object value, AsyncCallback callback, object state)
            {
                Value = value;
                AsyncState = state;
                if (callback != null)
                {
                    callback(this);
                }
            }

            public object Value { get; private set; }
            public object AsyncState { get; private set; }
            /// <summary>
            /// A new, already signalled event on each read, so waiting on it returns at once.
            /// </summary>
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }

        /// <summary>
        /// ServiceHost is given this object itself, which requires Single instance mode. Every call
        /// then reaches the same instance, so the test can read AskedFor afterwards.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
        private class UpdateService : ISoftwareUpdateService
        {
            /// <summary>
            /// Product code of the most recent GetLatestVersion request.
            /// </summary>
            public Guid AskedFor;

            public IAsyncResult BeginGetServiceVersion(AsyncCallback callback, object asyncState) { return new Done("1.0", callback, asyncState); }
            public string EndGetServiceVersion(IAsyncResult result) { return (string)((Done)result).Value; }

            public IAsyncResult BeginGetLatestVersion(ProductInfo productInfo, AsyncCallback callback, object asyncState)
            {
                AskedFor = productInfo.ProductCode;
                // An empty product code throws before any result is created, and the fault reaches
                // the client with a SoftwareUpdateFault as its detail.
                if (productInfo.ProductCode == Guid.Empty)
                {
                    throw new FaultException<SoftwareUpdateFault>(new SoftwareUpdateFault { ErrorCode = SoftwareUpdateErrorCode.InvalidProductCode }, "invalid product");
                }
                return new Done(new Version(9999, 99, 99, 99), callback, asyncState);
            }
            public Version EndGetLatestVersion(IAsyncResult result) { return (Version)((Done)result).Value; }

            public IAsyncResult BeginGetAvailableVersions(ProductInfo productInfo, AsyncCallback callback, object asyncState) { return new Done(new Version[0], callback, asyncState); }
            public Version[] EndGetAvailableVersions(IAsyncResult result) { return (Version[])((Done)result).Value; }

            public IAsyncResult BeginGetInstallerInfo(ProductInfo productInfo, AsyncCallback callback, object asyncState) { return new Done(null, callback, asyncState); }
            public InstallerInfo EndGetInstallerInfo(IAsyncResult result) { return (InstallerInfo)((Done)result).Value; }
        }

        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class RepositoryService : global::IServiceRepository
        {
            public IAsyncResult BeginGetServiceVersion(AsyncCallback callback, object asyncState) { return new Done("1.0", callback, asyncState); }
            public string EndGetServiceVersion(IAsyncResult result) { return (string)((Done)result).Value; }

            public IAsyncResult BeginGetServiceEndPointAddresses(string bindingName, ProductInfo productInfo, AsyncCallback callback, object asyncState)
            {
                // The binding name is built into the returned address, so the test can see that
                // the argument reached the service.
                return new Done(new[] { "https://update.test/" + bindingName }, callback, asyncState);
            }
            public string[] EndGetServiceEndPointAddresses(IAsyncResult result) { return (string[])((Done)result).Value; }
        }

        /// <summary>
        /// Port 0 lets the OS choose a port. The listener is stopped right away and only the number
        /// is kept.
        /// </summary>
        internal static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static ServiceHost Host(object service, Type contract, out string address)
        {
            address = "http://127.0.0.1:" + FreePort() + "/SoftwareUpdateServices";
            ServiceHost host = new ServiceHost(service, new Uri(address));
            // An empty relative address puts the endpoint at the base URI itself, the same address
            // the client is given.
            host.AddServiceEndpoint(contract, new BasicHttpBinding(), "");
            host.Open();
            return host;
        }

        [Fact]
        public void SoftwareUpdateClientGetsTheLatestVersionAndTheServiceFault()
        {
            // With no synchronization context, the generated client raises Completed on a pool
            // thread, so the test thread can block in WaitOne without deadlocking.
            SynchronizationContext.SetSynchronizationContext(null);
            UpdateService service = new UpdateService();
            string address;
            ServiceHost host = Host(service, typeof(ISoftwareUpdateService), out address);
            try
            {
                SoftwareUpdateServiceClient client = new SoftwareUpdateServiceClient(new BasicHttpBinding(), new EndpointAddress(address));
                GetLatestVersionCompletedEventArgs completed = null;
                ManualResetEvent done = new ManualResetEvent(false);
                client.GetLatestVersionCompleted += (sender, e) => { completed = e; done.Set(); };
                Guid product = Guid.NewGuid();

                client.GetLatestVersionAsync(new ProductInfo { ProductCode = product });
                Assert.True(done.WaitOne(20000));
                Assert.Null(completed.Error);
                Assert.Equal(new Version(9999, 99, 99, 99), completed.Result);
                Assert.Equal(product, service.AskedFor);

                // An unknown product: the service's fault detail reaches the caller, and Result throws.
                done.Reset();
                client.GetLatestVersionAsync(new ProductInfo { ProductCode = Guid.Empty });
                Assert.True(done.WaitOne(20000));
                FaultException<SoftwareUpdateFault> fault = Assert.IsType<FaultException<SoftwareUpdateFault>>(completed.Error);
                Assert.Equal(SoftwareUpdateErrorCode.InvalidProductCode, fault.Detail.ErrorCode);
                // Reading Result on failed completion args rethrows the error wrapped in
                // TargetInvocationException.
                Assert.Throws<System.Reflection.TargetInvocationException>(() => completed.Result);
            }
            finally
            {
                // Abort closes the host at once without waiting for open calls, and it runs even
                // when an assertion fails.
                host.Abort();
            }
        }

        [Fact]
        public void ServiceRepositoryClientGetsTheEndPointsOfAService()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            string address;
            ServiceHost host = Host(new RepositoryService(), typeof(global::IServiceRepository), out address);
            try
            {
                ServiceRepositoryClient client = new ServiceRepositoryClient(new BasicHttpBinding(), new EndpointAddress(address));
                GetServiceEndPointAddressesCompletedEventArgs completed = null;
                ManualResetEvent done = new ManualResetEvent(false);
                client.GetServiceEndPointAddressesCompleted += (sender, e) => { completed = e; done.Set(); };

                // The last argument is user state, which must come back unchanged as UserState.
                client.GetServiceEndPointAddressesAsync("DFMobileDeviceService", new ProductInfo { ProductCode = Guid.NewGuid() }, "mobile");
                Assert.True(done.WaitOne(20000));
                Assert.Null(completed.Error);
                Assert.Equal("mobile", completed.UserState);
                Assert.Equal(new[] { "https://update.test/DFMobileDeviceService" }, completed.Result);
            }
            finally
            {
                host.Abort();
            }
        }
    }
}
