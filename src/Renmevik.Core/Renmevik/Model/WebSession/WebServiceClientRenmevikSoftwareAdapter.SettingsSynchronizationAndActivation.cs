/*
 * Adapts a generated WCF service client held in m_client to the application's web-service
 * interfaces for synchronization, subscriptions, activation, product updates and related calls.
 * Each operation forwards to m_client, and most of them turn the caller's string security token
 * into a SessionSecurityToken through GetSecurityToken. Async calls use one of three patterns. The
 * simplest re-raises the client's completion event through this class's own event. A timed variant
 * adds a lock-guarded one-shot timer and a request counter that drops stale or timed-out replies.
 * The third wraps the client event in a Task through TaskCompletionSource. The timed calls share
 * m_mutex, m_counter, m_timeout and m_hasTimedOut, so only the most recently started timed request
 * is watched. CreateWCFClient builds the HTTPS binding and the endpoint from ServerBaseUrl.
 */
namespace Renmevik.Model.WebSession
{
    using System;
    using System.Threading.Tasks;
    using Renmevik;
    using Renmevik.DCPSecurity.Base;
    using Renmevik.Library.Base;
    using Renmevik.Library.Web;
    using Renmevik.LibraryCore.WebServices;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ComponentModel;
    using Renmevik.WebService.Client.Security;
    using Renmevik.Common;
    using Renmevik.Model.Session;
    using Renmevik.DCP.DCPSpecific;
    using KeywordListWithId = Renmevik.Library.Web.KeywordListWithId;

    public partial class WebServiceClientRenmevikSoftwareAdapter : IWebServiceClientReadAccess,
                                                            IWebServiceClientWriteAccess,
                                                            IWebServiceClientManageContent,
                                                            IWebServiceClientUpload,
                                                            IWebServiceClientAccess,
                                                            IWebServiceClientAccount,
                                                            IWebServiceClientActivation
    {
        #region Construction
        /// <summary>
        /// Static, so every adapter instance shares it. CreateWCFClient reads it through
        /// ServerBaseUrl each time it builds an endpoint, so a new value only affects proxies
        /// created after the change.
        /// </summary>
        private static string g_serverBaseUrl = "http://www.videoportal.example/";
        /// <summary>
        /// The end point URL.
        /// </summary>
        public static String ServerBaseUrl
        {
            get
            {
                return g_serverBaseUrl;
            }
            // No validation happens here; a value that is not a valid URI only fails later, when
            // UriBuilder parses it inside CreateWCFClient, and that failure is rethrown wrapped in
            // the general exception there.
            set
            {
                g_serverBaseUrl = value;
            }
        }

        private static String g_interfaceVersion = "2.0.0.0";
        public static String InterfaceVersion
        {
            get
            {
                return g_interfaceVersion;
            }
        }
        #endregion

        #region Private members

        private static ClientMessageSecurityBehavior g_cryptorBehavior = new ClientMessageSecurityBehavior();
        #endregion

        #region IWebServiceClientReadAccess interface Implementation

        #region SynchronizeDocumentCollectionLinks

        /// <summary>
        /// Untimed forwarding pattern. The request is tagged with the current m_counter, but the
        /// counter is not incremented, no timer is started and no stale check is made.
        /// </summary>
        public virtual void SynchronizeDocumentCollectionLinksAsync(CollDocLinksUpdateSynchInfo data, 
            string securityToken, object userState)
        {
            // A forwarding handler is attached to m_client only when TryMarkHooked returns true.
            // When it returns false, the request is still sent.
            if (TryMarkHooked())
            {
                m_client.SynchronizeDocumentCollectionLinksCompleted += (sender, e) =>
                {
                    if (this.SynchronizeDocumentCollectionLinksCompleted != null)
                    {
                        // Only the error and cancel flags are copied into the plain
                        // AsyncCompletedEventArgs, which has no result field, so subscribers learn
                        // whether the call succeeded but receive no data.
                        if (e.Error != null) { this.SynchronizeDocumentCollectionLinksCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, userState)); }
                        else { this.SynchronizeDocumentCollectionLinksCompleted(this, new AsyncCompletedEventArgs(null, e.Cancelled, userState)); }
                    }
                };
            }
            m_client.SynchronizeDocumentCollectionLinksAsync(data, GetSecurityToken(securityToken), m_counter);
        }

        public virtual event EventHandler<AsyncCompletedEventArgs> SynchronizeDocumentCollectionLinksCompleted;

        #endregion

		#region IsSynchroRequired
        /// <summary>
        /// Blocking call. A token that is not a GUID throws from GetSecurityToken before the
        /// request is made.
        /// </summary>
        public virtual bool IsSynchroRequired(long pooldId, DateTime lastSynchUTCTimestamp, String securityToken)
        {
            return m_client.IsSynchroRequired(pooldId, lastSynchUTCTimestamp, GetSecurityToken(securityToken));
        }

        public virtual void IsSynchroRequiredAsync(long pooldId, DateTime lastSynchUTCTimestamp, String securityToken)
        {
            // Passes a null user state. The four-argument overload raises its events with a null
            // UserState in every case, so the value passed there never reaches subscribers either.
            this.IsSynchroRequiredAsync(pooldId, lastSynchUTCTimestamp, securityToken, null);
        }

        public virtual void IsSynchroRequiredAsync(long pooldId, DateTime lastSynchUTCTimestamp, String securityToken, object userstate)
        {
            // m_mutex guards the shared timer, the timeout flag and the counter against the timer
            // callback and the reply handler, which can run on other threads.
            lock (m_mutex)
            {
                // Any timer left by an earlier timed call is cancelled first, so at most one
                // timeout is pending per adapter. Starting this call therefore also ends the
                // timeout watch of any other timed request still in flight.
                StopTimeoutTimer();
                m_hasTimedOut = false;
                // The incremented counter is this request's sequence number. It is sent as the
                // user state and compared when the reply arrives. Example: a first call sends 4
                // and a second call starts before that reply and sends 5. The reply tagged 4 then
                // fails the 4 < 5 check and is dropped.
                m_counter++;
                
                // TIMEOUT is multiplied by 1000 before it goes to the one-shot timer, so with
                // TIMEOUT at 30 the timer receives 30000. When the timer fires, it sets the flag
                // under the same lock and raises the completed event with a TimeoutException, so
                // callers get a failure instead of waiting with no end.
                m_timeout = new Renmevik.Common.OneTimeDispatcherTimer((long)TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        IsSynchroRequiredCompleted?.Invoke(this, new AsyncCompletedEventArgs<bool>(new System.TimeoutException(), false, null));
                    }
                });
                
                if (TryMarkHooked())
                {
                    m_client.IsSynchroRequiredCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            // The timer is stopped before any check, so a timeout cannot be raised
                            // after this reply has been handled.
                            StopTimeoutTimer();

                            // A reply is dropped in two cases. If the timer already reported a
                            // timeout, dropping it keeps subscribers to one outcome for that
                            // request. If its tag is below m_counter, a newer timed call has
                            // started since. The cast assumes UserState is the int counter sent
                            // with the request.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                            {
                                return;
                            }
                            if (IsSynchroRequiredCompleted != null)
                            {
                                // On success the event carries e.Result; on failure it carries
                                // e.Error. The user state is null either way.
                                if (e.Error == null) { this.IsSynchroRequiredCompleted(this, new AsyncCompletedEventArgs<bool>(e.Result, e.Cancelled, null)); }
                                else { this.IsSynchroRequiredCompleted(this, new AsyncCompletedEventArgs<bool>(e.Error, e.Cancelled, null)); }
                            }
                        }
                    };

                }
                // Sent while the lock is still held, so the counter value used as the tag is the
                // same m_counter that the reply handler compares against.
                m_client.IsSynchroRequiredAsync(pooldId, lastSynchUTCTimestamp, GetSecurityToken(securityToken), m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<bool>> IsSynchroRequiredCompleted;
		#endregion

        #endregion

        #region IWebServiceClientUpload interface implementation

        #region SynchronizeDocument

        public virtual DocUploadUpdateSynchData SynchronizeDocument(string document, String securityToken, bool mediaDirectUpload)
        {
            return this.m_client.SynchronizeDocument(document, GetSecurityToken(securityToken), mediaDirectUpload);
        }

        /// <summary>
        /// Same untimed forwarding as SynchronizeDocumentCollectionLinksAsync, but the generic
        /// event args also carry the DocUploadUpdateSynchData result when the call succeeds.
        /// </summary>
        public virtual void SynchronizeDocumentAsync(string document, String securityToken, bool mediaDirectUpload, object userState)
        {
            if (TryMarkHooked())
            {
                // The method is marked as hooked before subscribing; each other async method in
                // this class is marked under its own key.
                this.m_client.SynchronizeDocumentCompleted += (sender, e) =>
                {
                    if (this.SynchronizeDocumentCompleted != null)
                    {
                        if (e.Error != null)
                        {
                            this.SynchronizeDocumentCompleted(this, new AsyncCompletedEventArgs<DocUploadUpdateSynchData>(e.Error, e.Cancelled, userState));
                        }
                        else
                        {
                            this.SynchronizeDocumentCompleted(this, new AsyncCompletedEventArgs<DocUploadUpdateSynchData>(e.Result, e.Cancelled, userState));
                        }
                    }
                };
            }
            this.m_client.SynchronizeDocumentAsync(document, GetSecurityToken(securityToken), mediaDirectUpload, this.m_counter);

        }

        public virtual event EventHandler<AsyncCompletedEventArgs<DocUploadUpdateSynchData>> SynchronizeDocumentCompleted;

        #endregion

        #region DeleteSynchronizedCollection

        public virtual void DeleteSynchronizedCollection(Int64 collId, String securityToken, DateTime? snapshotTime)
        {
            this.m_client.DeleteSynchronizedCollection(collId, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Untimed forwarding. There is no counter increment or stale-reply check, so whatever
        /// m_client reports reaches DeleteSynchronizedCollectionCompleted.
        /// </summary>
        public virtual void DeleteSynchronizedCollectionAsync(Int64 collId, String securityToken, DateTime? snapshotTime, object userState)
        {
           if (TryMarkHooked())
           {
               m_client.DeleteSynchronizedCollectionCompleted += (sender, e) =>
               {
                   if (this.DeleteSynchronizedCollectionCompleted != null)
                   {
                       if (e.Error != null) { this.DeleteSynchronizedCollectionCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, userState)); }
                       else { this.DeleteSynchronizedCollectionCompleted(this, new AsyncCompletedEventArgs(null, e.Cancelled, userState)); }
                   }
               };
           }
           this.m_client.DeleteSynchronizedCollectionAsync(collId, GetSecurityToken(securityToken), m_counter);        
        }

        public virtual event EventHandler<AsyncCompletedEventArgs> DeleteSynchronizedCollectionCompleted;

        #endregion

        #region SynchronizeCollection

        /// <summary>
        /// Blocking call with no return value. Service failures surface as exceptions thrown from
        /// m_client.
        /// </summary>
        public virtual void SynchronizeCollection(Int64 collId, CollUploadSynchData data, String securityToken)
        {
            this.m_client.SynchronizeCollection(collId, data, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Untimed forwarding like the delete and link operations. On success the event has a null
        /// error and no result.
        /// </summary>
        public virtual void SynchronizeCollectionAsync(Int64 collId, CollUploadSynchData data, String securityToken, object userState)
        {
            if (TryMarkHooked())
            {
                m_client.SynchronizeCollectionCompleted += (sender, e) =>
                {
                    if (this.SynchronizeCollectionCompleted != null)
                    {
                        if (e.Error != null) { this.SynchronizeCollectionCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, userState)); }
                        else { this.SynchronizeCollectionCompleted(this, new AsyncCompletedEventArgs(null, e.Cancelled, userState)); }
                    }
                };
            }
            this.m_client.SynchronizeCollectionAsync(collId, data, GetSecurityToken(securityToken), m_counter);
        }

        public virtual event EventHandler<AsyncCompletedEventArgs> SynchronizeCollectionCompleted;

        #endregion

        #endregion

        #region IWebServiceClientAccess interface implementation

        #region GetMySubscriptions

        /// <summary>
        /// startIndex, endIndex and sort go to the service unchanged; this method does not check
        /// the range.
        /// </summary>
        public virtual ChannelAndCollectionAccessInfo[] GetMySubscriptions(int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort, String securityToken)
        {
            return this.m_client.GetMySubscriptions(startIndex, endIndex, sort, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Uses the same single-slot timeout and counter scheme as IsSynchroRequiredAsync. This
        /// overload takes no user state, and its events report a null UserState.
        /// </summary>
        public virtual void GetMySubscriptionsAsync(int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort, String securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;

                // A timeout surfaces as a TimeoutException with no subscription array, so
                // subscribers must check Error before reading the result.
                m_timeout = new Renmevik.Common.OneTimeDispatcherTimer((long)TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        GetMySubscriptionsCompleted?.Invoke(this, new AsyncCompletedEventArgs<ChannelAndCollectionAccessInfo[]>(new System.TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetMySubscriptionsCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                            {
                                return;
                            }
                            if (GetMySubscriptionsCompleted != null)
                            {
                                if (e.Error == null) { this.GetMySubscriptionsCompleted(this, new AsyncCompletedEventArgs<ChannelAndCollectionAccessInfo[]>(e.Result, e.Cancelled, null)); }
                                else { this.GetMySubscriptionsCompleted(this, new AsyncCompletedEventArgs<ChannelAndCollectionAccessInfo[]>(e.Error, e.Cancelled, null)); }
                            }
                        }
                    };
                }
                m_client.GetMySubscriptionsAsync(startIndex, endIndex, sort, GetSecurityToken(securityToken), m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<ChannelAndCollectionAccessInfo[]>> GetMySubscriptionsCompleted;

        #endregion

        #endregion

        #region IWebServiceClientActivation interface implementation

        #region CreateActivation

        /// <summary>
        /// The Guid overloads turn productId into a string, and the string overloads parse it back
        /// with Guid.Parse. So every synchronous path ends in the five-argument string overload,
        /// with a null version when none is given.
        /// </summary>
        public virtual CreateActivationResult CreateActivation(string deviceId, string deviceName, Guid productId, String securityToken)
        {
            String version = null;
            return this.CreateActivation(deviceId, deviceName, productId.ToString(), version, securityToken);
        }

        public virtual CreateActivationResult CreateActivation(string deviceId, string deviceName, Guid productId, string version, String securityToken)
        {
            return this.CreateActivation(deviceId, deviceName, productId.ToString(), version, securityToken);
        }

        /// <summary>
        /// Converts the Guid to a string and forwards to the timed string-based async overload,
        /// with a null version.
        /// </summary>
        public virtual void CreateActivationAsync(string deviceId, string deviceName, Guid productId, String securityToken)
        {
            String version = null;
            this.CreateActivationAsync(deviceId, deviceName, productId.ToString(), version, securityToken);
        }

        public virtual CreateActivationResult CreateActivation(string deviceId, string deviceName, String productId, String securityToken)
        {
            return this.CreateActivation(deviceId, deviceName, productId, null, securityToken);
        }

        /// <summary>
        /// Builds the request stamped with the current UTC time. Guid.Parse throws FormatException
        /// for a productId that is not a GUID, before the service is called.
        /// </summary>
        public virtual CreateActivationResult CreateActivation(string deviceId, string deviceName, String productId, string version, String securityToken)
        {
            ActivationRequest activationData = new ActivationRequest()
                                                {
                                                    DeviceId = deviceId,
                                                    DeviceName = deviceName,
                                                    DeviceTime = DateTime.UtcNow,
                                                    ProductId = Guid.Parse(productId),
                                                    Version = version
                                                };
            return this.m_client.CreateActivation(activationData, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Same timed, counter-tagged scheme as IsSynchroRequiredAsync. The request is built as in
        /// the synchronous overload, inside the lock, just before it is sent with the counter as
        /// user state.
        /// </summary>
        public virtual void CreateActivationAsync(string deviceId, string deviceName, String productId, string version, String securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;

                m_timeout = new Renmevik.Common.OneTimeDispatcherTimer((long)TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        CreateActivationCompleted?.Invoke(this, new AsyncCompletedEventArgs<CreateActivationResult>(new System.TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.CreateActivationCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                            {
                                return;
                            }
                            if (CreateActivationCompleted != null)
                            {
                                if (e.Error == null) { this.CreateActivationCompleted(this, new AsyncCompletedEventArgs<CreateActivationResult>(e.Result, e.Cancelled, null)); }
                                else { this.CreateActivationCompleted(this, new AsyncCompletedEventArgs<CreateActivationResult>(e.Error, e.Cancelled, null)); }
                            }
                        }
                    };
                }
                // DeviceTime is taken when the request is built, so it reflects the local UTC
                // clock at send time, not the time the method was entered.
                ActivationRequest activationData = new ActivationRequest()
                {
                    DeviceId = deviceId,
                    DeviceName = deviceName,
                    DeviceTime = DateTime.UtcNow,
                    ProductId = Guid.Parse(productId),
                    Version = version
                };
                m_client.CreateActivationAsync(activationData, GetSecurityToken(securityToken), m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<CreateActivationResult>> CreateActivationCompleted;

        #endregion

        #region RevokeActivation

        public virtual event EventHandler<AsyncCompletedEventArgs<RevokeActivationResult>> RevokeActivationCompleted;

        #endregion

        #endregion

        #region Private methods
        /// <summary>
        /// Maps an event-style completion onto a TaskCompletionSource in priority order: an error
        /// wins even if Cancelled is also set, then cancellation, and only otherwise is getResult
        /// invoked. The Try methods make any second completion of the same source a no-op instead
        /// of throwing.
        /// </summary>
        private static void TransferCompletion<T>(TaskCompletionSource<T> tcs, AsyncCompletedEventArgs e,
Func<T> getResult)
        {
            if (e.Error != null)
            {
                tcs.TrySetException(e.Error);
            }
            else if (e.Cancelled)
            {
                tcs.TrySetCanceled();
            }
            else
            {
                tcs.TrySetResult(getResult());
            }
        }

        #endregion

        #region GetRedirectUrl
        public string GetRedirectUrl(DFSWProductInfo productInfo, string redirectId)
        {
            return m_client.GetRedirectUrl(productInfo, redirectId);
        }
        /// <summary>
        /// Turns the event-based call into a Task. The handler is attached before the request goes
        /// out, so a fast completion is not missed, and it detaches itself in finally once it has
        /// run.
        /// </summary>
        public Task<string> GetRedirectUrlAsync(DFSWProductInfo productInfo, string redirectId)
        {
            var tcs = new TaskCompletionSource<string>();
            var service = this.m_client;
            // Declared as null first so the lambda can refer to its own delegate when
            // unsubscribing.
            EventHandler<GetRedirectUrlCompletedEventArgs> localHandler = null;
            localHandler = (sender, e) =>
            {
                try
                {
                    // An error is checked before cancellation, so a failed call always faults the
                    // task, even if the cancel flag is also set.
                    if (e.Error != null)
                    {
                        tcs.TrySetException(e.Error);
                    }
                    else if (e.Cancelled)
                    {
                        tcs.TrySetCanceled();
                    }
                    else
                    {
                        tcs.TrySetResult(e.Result);
                    }
                }
                finally
                {
                    service.GetRedirectUrlCompleted -= localHandler;
                }
            };
            service.GetRedirectUrlCompleted += localHandler;
            service.GetRedirectUrlAsync(productInfo, redirectId);
            // The task completes only when the handler runs. No timeout or counter applies on this
            // path.
            return tcs.Task;
        }
        #endregion

        #region RequestProductUpdate
        public ProductUpdateResult RequestProductUpdate(DFSWProductInfo productInfo, String securityToken)
        {
            return m_client.RequestProductUpdate(productInfo, GetSecurityToken(securityToken));
        }
        /// <summary>
        /// Takes a SessionSecurityToken directly, so no Guid parsing happens here. Otherwise it is
        /// the same self-detaching Task wrapper as GetRedirectUrlAsync.
        /// </summary>
        public Task<ProductUpdateResult> RequestProductUpdateAsync(DFSWProductInfo productInfo, SessionSecurityToken securityToken)
        {
            var tcs = new TaskCompletionSource<ProductUpdateResult>();
            var service = this.m_client;
            EventHandler<RequestProductUpdateCompletedEventArgs> localHandler = null;
            localHandler = (sender, e) =>
            {
                try
                {
                    if (e.Error != null)
                    {
                        tcs.TrySetException(e.Error);
                    }
                    else if (e.Cancelled)
                    {
                        tcs.TrySetCanceled();
                    }
                    else
                    {
                        tcs.TrySetResult(e.Result);
                    }
                }
                finally
                {
                    service.RequestProductUpdateCompleted -= localHandler;
                }
            };
            service.RequestProductUpdateCompleted += localHandler;
            service.RequestProductUpdateAsync(productInfo, securityToken);
            return tcs.Task;
        }
        #endregion 

        #region GetCrashlogReporterAccess
        /// <summary>
        /// Synchronous only. The token goes through GetSecurityToken like the other calls.
        /// </summary>
        public CBSAWSCredentials GetCrashLogReporterAccess(String securityToken)
        {
            return this.m_client.GetCrashLogReporterAccess(GetSecurityToken(securityToken));
        }

        #endregion

        #region private members
        /// <summary>
        /// Multiplied by 1000 wherever a timed call creates its OneTimeDispatcherTimer. It is
        /// static and not readonly, so a change applies to every instance and every later timed
        /// call.
        /// </summary>
        private static int TIMEOUT = 30;

        /// <summary>
        /// Does nothing when no timer is pending. Clearing the field after Cancel lets later calls
        /// see that no timer is active.
        /// </summary>
        private void StopTimeoutTimer()
        {
            if (m_timeout != null)
            {
                m_timeout.Cancel();
                m_timeout = null;
            }
        }

        /// <summary>
        /// Builds a new WCF proxy with HTTPS transport security against ServerBaseUrl, with the
        /// path replaced by LOGIN_SERVICE_PATH. Any failure while building is rethrown as a general
        /// Exception that keeps the original as its inner exception.
        /// </summary>
        private static JalveTraServiceClient CreateWCFClient()
        {
            try
            {
                // ServicePointManager.SecurityProtocol is process-wide, so this assignment affects
                // every later ServicePointManager-based connection in the process, not only this
                // proxy.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                var basicHttpsBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
                {
                    Name = BINDING_NAME,
                    Namespace = BINDING_NAMESPACE,
                    //No need to authenticate here, our authentication is in the body of the messages
                    Security = { Transport = { ClientCredentialType = HttpClientCredentialType.None } }
                };
                // int.MaxValue raises the buffer and message size limits to their maximum.
                // MaxBufferSize is an int while MaxBufferPoolSize and MaxReceivedMessageSize are
                // long, hence the casts on those two.
                int MAX = int.MaxValue;
                basicHttpsBinding.MaxBufferPoolSize = (long)MAX;
                basicHttpsBinding.MaxBufferSize = MAX;
                basicHttpsBinding.MaxReceivedMessageSize = (long)MAX;
                // Binding-level limits: sending may take up to 10 minutes, closing 5 and opening
                // 2. These are separate from the TIMEOUT-based timer used by the timed async
                // calls.
                basicHttpsBinding.SendTimeout = System.TimeSpan.FromMinutes(10);
                basicHttpsBinding.CloseTimeout = System.TimeSpan.FromMinutes(5);
                basicHttpsBinding.OpenTimeout = System.TimeSpan.FromMinutes(2);

                // UriBuilder keeps the scheme, host and port of ServerBaseUrl and replaces its
                // whole path, so any path already in the base URL is discarded.
                System.UriBuilder builder = new System.UriBuilder(ServerBaseUrl) { Path = LOGIN_SERVICE_PATH };
                EndpointAddress loginEndPoint = new EndpointAddress(builder.ToString());

                JalveTraServiceClient client = new JalveTraServiceClient(basicHttpsBinding, loginEndPoint);

                return client;
            }
            catch(Exception ex)
            {
                throw new Exception("The service client proxy can not be instantiated. Most probably it could not find its configuration settings", ex);
            }

        }

        /// <summary>
        /// Every string token goes through here. Guid.Parse throws ArgumentNullException for null
        /// and FormatException for text that is not a GUID, so a malformed token fails on the
        /// client before any request is sent.
        /// </summary>
        private static SessionSecurityToken GetSecurityToken(String token)
        {
            return new SessionSecurityToken() { Id = Guid.Parse(token) };
        }

        /// <summary>
        /// Delegates the enum mapping entirely to SILVERLIGHT_ENUM_TO_WCF_ENUM_CONVERTER.
        /// </summary>
        private static GetPoolCollectionServiceKindEnum ToServiceKind(ContentPoolInfoServiceKind kind)
        {
            return SILVERLIGHT_ENUM_TO_WCF_ENUM_CONVERTER.Convert(kind);
        }
        #endregion private members

        #region IWebServiceLogin Members
        /// <summary>
        /// Performed when the request to sign in succeeded or failed. Listen to this one to check if you
        /// are signed in to the web service.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<SignInResponse>> SignInCompleted;
        #endregion IWebServiceLogin Members

        #region GetScenesInfoList
        public event EventHandler<AsyncCompletedEventArgs<SceneBasic[]>> GetScenesInfoListCompleted;
        #endregion

        #region GetSegmentKeywordListWithIdListFromIdList
        public event EventHandler<AsyncCompletedEventArgs<KeywordListWithId[]>> GetSegmentKeywordListWithIdListFromIdListCompleted;
        #endregion


        #region CanInAppPurchaseAsync
        public event EventHandler<AsyncCompletedEventArgs<bool>> CanInAppPurchaseCompleted;
        #endregion
        #region IWebServiceClientAccount Members  
        #region ValidateReceipt
        public event EventHandler<AsyncCompletedEventArgs<ValidateReceiptResult>> ValidateReceiptCompleted;
        #endregion

        #region RevokeSecurityToken
        /// <summary>
        /// Forwards to the two-argument RevokeSecurityToken with only the user name and the token.
        /// </summary>
        public void RevokeSecurityToken(string username, ClientAppInfo clientAppInfo, String securityToken)
        {
            this.RevokeSecurityToken(username, securityToken);
        }

        /// <summary>
        /// Forwards to the two-argument async overload with only the user name and the token.
        /// </summary>
        public void RevokeSecurityTokenAsync(string username, ClientAppInfo clientAppInfo, String securityToken)
        {
            this.RevokeSecurityTokenAsync(username, securityToken);
        }
        #endregion
        #region CreateActivationFromActivationCodeAsync
        /// <summary>
        /// Authorises with the activation code instead of a session token, so GetSecurityToken is
        /// not called. The request is otherwise built exactly as in CreateActivation, and a
        /// productId that is not a GUID throws.
        /// </summary>
        public virtual CreateActivationResult CreateActivationFromActivationCode(string deviceId, string deviceName, String productId, string version, String activationCode)
        {
            ActivationRequest activationData = new ActivationRequest()
            {
                DeviceId = deviceId,
                DeviceName = deviceName,
                DeviceTime = DateTime.UtcNow,
                ProductId = Guid.Parse(productId),
                Version = version
            };
            return this.m_client.CreateActivationCodeFromActivationCode(activationData, activationCode);
        }

        /// <summary>
        /// Timed and counter-tagged like CreateActivationAsync. The activation code is sent as
        /// given, and the outcome, or a TimeoutException, is raised through
        /// CreateActivationFromActivationCodeCompleted with a null user state.
        /// </summary>
        public virtual void CreateActivationFromActivationCodeAsync(string deviceId, string deviceName, String productId, string version, String activationCode)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;

                m_timeout = new Renmevik.Common.OneTimeDispatcherTimer((long)TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        CreateActivationFromActivationCodeCompleted?.Invoke(this, new AsyncCompletedEventArgs<CreateActivationResult>(new System.TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.CreateActivationCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                            {
                                return;
                            }
                            if (CreateActivationFromActivationCodeCompleted != null)
                            {
                                if (e.Error == null) { CreateActivationFromActivationCodeCompleted(this, new AsyncCompletedEventArgs<CreateActivationResult>(e.Result, e.Cancelled, null)); }
                                else { CreateActivationFromActivationCodeCompleted(this, new AsyncCompletedEventArgs<CreateActivationResult>(e.Error, e.Cancelled, null)); }
                            }
                        }
                    };
                }
                ActivationRequest activationData = new ActivationRequest()
                {
                    DeviceId = deviceId,
                    DeviceName = deviceName,
                    DeviceTime = DateTime.UtcNow,
                    ProductId = Guid.Parse(productId),
                    Version = version
                };
                // Sent inside the lock with the incremented counter as user state, so only the
                // reply to the latest timed request passes the stale check.
                m_client.CreateActivationCodeFromActivationCodeAsync(activationData, activationCode, m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<CreateActivationResult>> CreateActivationFromActivationCodeCompleted;
        #endregion
        #endregion
        #region LookupShortURL
        public event EventHandler<AsyncCompletedEventArgs<string>> LookupShortURLCompleted;
        #endregion
    }
}
