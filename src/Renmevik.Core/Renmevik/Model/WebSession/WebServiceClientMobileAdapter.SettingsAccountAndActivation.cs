/*
 * Wraps an asynchronous service client, m_client, so that each remote call here raises one
 * completion event of its own, carrying the result, the server's error or a TimeoutException. Most
 * async methods follow one pattern under m_mutex: stop the previous timer, clear m_hasTimedOut,
 * bump m_counter, start a 30-second one-shot timer, attach a forwarding handler to m_client when
 * TryMarkHooked returns true, then send the request tagged with the new m_counter. All operations
 * share the counter and the timeout flag, so starting any call makes responses to earlier calls be
 * dropped, and a reply arriving after its timer fired is discarded. Account creation also opens a
 * login session on the static cryptor behavior, encodes the request, decodes the reply and stores
 * the returned security token. Every other request passes its token through GetSecurityToken.
 */
using System;
using System.ServiceModel;
using System.ComponentModel;

using Renmevik.Common;
using Renmevik.WebService.Client;
using Renmevik.WebService.Client.Security;
using Renmevik.LibraryCore.WebServices;
using Renmevik.DCPSecurity.Base;
using System.Security.Cryptography;

namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClientMobileAdapter : WebServiceClientAdapterBase, IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientUpload, IWebServiceClientAccount, IWebServiceClientActivation
    {
        /// <summary>
        /// Static strings shared by all adapter instances; the methods shown here do not read them.
        /// </summary>
        static string g_serverBaseUrl = "https://www.mobileservice.example/DFMobileDeviceService";
        static string g_serviceName = "DFMDService";
        static string g_interfaceVersion = "1.0.0.7";

        /// <summary>
        /// Static, so one behavior object and the session state it holds are shared by every
        /// adapter instance. CreateAccountAsync initializes its login session, uses it to encode
        /// and decode, and stores the returned security token in it.
        /// </summary>
        static private ClientMessageSecurityBehavior g_cryptorBehavior = new ClientMessageSecurityBehavior();

        /// <summary>
        /// In seconds; each timer gets TIMEOUT * 1000, which is 30000 ms.
        /// </summary>
        static private int TIMEOUT = 30;

        /// <summary>
        /// Holds the userState of the latest GetUserPersonnalChannelRelatedInfoAsync call. Its
        /// completion handler reads this field when the reply arrives, so the event carries the
        /// state of the newest request rather than one captured by a lambda.
        /// </summary>
        private object m_channelInfoUserState;

        #region IWebServiceClientReadAccess Members

        /// <summary>
        /// Uses the shared timeout and staleness pattern; the completion event always carries a
        /// null user state.
        /// </summary>
        public override void GetLibraryItemSynchInfoAsync(long poolId, int target, string securityToken)
        {
            lock (m_mutex)
            {
                // Stops the previous call's timer so it cannot raise a timeout for a request that
                // this call supersedes.
                this.StopTimeoutTimer();
                m_hasTimedOut = false;
                // Each request is tagged with this value. Example: a call sends 5, then a second
                // call sends 6; when the reply tagged 5 arrives, 5 < 6 and it is ignored.
                m_counter++;
                // The timer callback takes the same lock, so it cannot run while a request is
                // being set up or a reply is being forwarded.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        // Setting the flag first makes the handler drop any reply that arrives
                        // after the timeout has already been reported.
                        m_hasTimedOut = true;
                        this.GetLibraryItemSynchInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<SynchSnapshot>(new TimeoutException(), false, null));
                    }
                });

                // The handler is attached only when TryMarkHooked returns true; otherwise an
                // earlier attached handler is relied on to forward the reply.
                if (TryMarkHooked())
                {
                    m_client.GetLibraryItemSynchInfoCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            // Stops the timer even for stale replies, so no timeout is raised once
                            // any reply has arrived.
                            this.StopTimeoutTimer();
                            // Drops the reply if the timeout already fired or if a newer call has
                            // raised m_counter since this request was sent.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.GetLibraryItemSynchInfoCompleted != null)
                            {
                                // A server or transport error is forwarded in place of a result;
                                // e.Cancelled is passed through either way.
                                if (e.Error != null)
                                {
                                    this.GetLibraryItemSynchInfoCompleted(this, new AsyncCompletedEventArgs<SynchSnapshot>(e.Error, e.Cancelled, null));
                                }
                                else
                                {
                                    this.GetLibraryItemSynchInfoCompleted(this, new AsyncCompletedEventArgs<SynchSnapshot>(e.Result, e.Cancelled, null));
                                }
                            }
                        }
                    };
                }
                // Sends the counter value as the client's user state; the handler reads it back as
                // e.UserState and compares it with m_counter.
                m_client.GetLibraryItemSynchInfoAsync(poolId, target, GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event EventHandler<AsyncCompletedEventArgs<SynchSnapshot>> GetLibraryItemSynchInfoCompleted;

        #endregion

        #region IWebServiceClientUpload Members

        /// <summary>
        /// Synchronous pass-through: blocks on m_client and returns its array unchanged, with no
        /// timer and no lock.
        /// </summary>
        public override CollectionFullSynchData[] GetCollectionForSynchronization(long[] colIdList, string securityToken)
        {
            return m_client.GetCollectionForSynchronization(colIdList, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Unlike the other async calls here, it starts no timer, does not bump m_counter and takes
        /// no lock. Its handler forwards every completion, with no staleness check, and a null user
        /// state.
        /// </summary>
        public override void GetCollectionForSynchronizationAsync(long[] colIdList, string securityToken)
        {
            if (TryMarkHooked())
            {
                m_client.GetCollectionForSynchronizationCompleted += (sender, e) =>
                {
                    if (this.GetCollectionForSynchronizationCompleted != null)
                    {
                        if (e.Error == null)
                            this.GetCollectionForSynchronizationCompleted(this, new AsyncCompletedEventArgs<CollectionFullSynchData[]>(e.Result, e.Cancelled, null));
                        else
                            this.GetCollectionForSynchronizationCompleted(this, new AsyncCompletedEventArgs<CollectionFullSynchData[]>(e.Error, e.Cancelled, null));
                    }
                };
            }
            // Tags the request with the current counter value, which is not incremented for this
            // call.
            m_client.GetCollectionForSynchronizationAsync(colIdList, GetSecurityToken(securityToken), m_counter);
        }

        public override event System.EventHandler<AsyncCompletedEventArgs<CollectionFullSynchData[]>> GetCollectionForSynchronizationCompleted;

        #endregion

        #region IWebServiceClientAccount members

        /// <summary>
        /// Convenience overload that passes a null user state.
        /// </summary>
        public override void CreateAccountAsync(string username, string email, string password, ClientAppInfo clientAppInfo, CreateAccountOptionalInfo accountInfo)
        {
            this.CreateAccountAsync(username, email, password, clientAppInfo, accountInfo, null);
        }

        /// <summary>
        /// Unlike the others, this call has no token to pass; the request is serialized, encoded
        /// and sent together with the symmetric key of a freshly initialized login session.
        /// </summary>
        public override void CreateAccountAsync(string username, string email, string password, ClientAppInfo clientAppInfo, CreateAccountOptionalInfo accountInfo, object userState)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        // The caller's userState comes back on timeout as well, so the caller can
                        // match the failure to its request.
                        this.CreateAccountCompleted?.Invoke(this, new AsyncCompletedEventArgs<CreateAccountResult>(new TimeoutException(), false, userState));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.CreateAccountCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.CreateAccountCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // The reply is a string that is decoded with the same behavior
                                    // that encoded the request, then parsed into a
                                    // CreateAccountResult.
                                    CreateAccountResult result = CreateAccountResult.CreateFromSerializedString(g_cryptorBehavior.Decode(e.Result, true));
                                    // Stores the new account's token in the shared behavior before
                                    // the event is raised, so handlers of the event already see it
                                    // in place.
                                    g_cryptorBehavior.SetSecurityToken(result.SecurityToken);
                                    this.CreateAccountCompleted(this, new AsyncCompletedEventArgs<CreateAccountResult>(result, e.Cancelled, userState));
                                }
                                else
                                {
                                    this.CreateAccountCompleted(this, new AsyncCompletedEventArgs<CreateAccountResult>(e.Error, e.Cancelled, userState));
                                }
                            }
                        }
                    };
                }

                // Must run before Encode and before SymetricKey is read below, since both use the
                // session it sets up.
                g_cryptorBehavior.InitializeLoginSession();

                // Copies the arguments into one request object; it is sent only in serialized and
                // encoded form.
                CreateAccountRequest request = new CreateAccountRequest();
                request.ClientAppInfo = clientAppInfo;
                request.EmailAddress = email;
                request.Password = password;
                request.UserName = username;
                request.OptionalAccountInfo = accountInfo;

                // The request travels as the encoded serialized string, with the session's
                // symmetric key and the counter as user state.
                m_client.CreateAccountAsync(g_cryptorBehavior.Encode(request.WriteToSerializedString(), true), g_cryptorBehavior.SymetricKey, m_counter);
            }
        }

        public override event System.EventHandler<AsyncCompletedEventArgs<CreateAccountResult>> CreateAccountCompleted;

        /// <summary>
        /// Convenience overload that passes a null user state.
        /// </summary>
        public override void GetUserPersonnalChannelRelatedInfoAsync(string securityToken)
        {
            this.GetUserPersonnalChannelRelatedInfoAsync(securityToken, null);
        }

        public override void GetUserPersonnalChannelRelatedInfoAsync(string securityToken, object userState)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.GetUserPersonnalChannelRelatedInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<UserPersonalChannelRelatedInfo>(new TimeoutException(), false, userState));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetUserPersonnalChannelRelatedInfoCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.GetUserPersonnalChannelRelatedInfoCompleted != null)
                            {
                                // Reports m_channelInfoUserState, which holds the userState of the
                                // call whose counter passed the check, because newer calls
                                // overwrite both together under the lock.
                                if (e.Error == null)
                                    this.GetUserPersonnalChannelRelatedInfoCompleted(this, new AsyncCompletedEventArgs<UserPersonalChannelRelatedInfo>(e.Result, e.Cancelled, m_channelInfoUserState));
                                else
                                    this.GetUserPersonnalChannelRelatedInfoCompleted(this, new AsyncCompletedEventArgs<UserPersonalChannelRelatedInfo>(e.Error, e.Cancelled, m_channelInfoUserState));
                            }
                        }
                    };
                }

                // Set under the lock, after the handler is attached and just before sending, so it
                // always pairs with the counter value sent on the next line.
                m_channelInfoUserState = userState;
                m_client.GetUserPersonnalChannelRelatedInfoAsync(GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event System.EventHandler<AsyncCompletedEventArgs<UserPersonalChannelRelatedInfo>> GetUserPersonnalChannelRelatedInfoCompleted;

        /// <summary>
        /// Convenience overload that passes a null user state.
        /// </summary>
        public override void CreatePersonalChannelAsync(CreateChannelRequest channelCreationInfo, string securityToken)
        {
            this.CreatePersonalChannelAsync(channelCreationInfo, securityToken, null);
        }

        /// <summary>
        /// Sends the request object unchanged with the resolved token and reports the
        /// CreateChannelResult, the server's error or a timeout.
        /// </summary>
        public override void CreatePersonalChannelAsync(CreateChannelRequest channelCreationInfo, string securityToken, object userState)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.CreatePersonalChannelCompleted?.Invoke(this, new AsyncCompletedEventArgs<CreateChannelResult>(new TimeoutException(), false, userState));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.CreatePersonalChannelCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.CreatePersonalChannelCompleted != null)
                            {
                                // Passes the userState captured by this lambda, which belongs to
                                // the call that attached the handler.
                                if (e.Error == null)
                                    this.CreatePersonalChannelCompleted(this, new AsyncCompletedEventArgs<CreateChannelResult>(e.Result, e.Cancelled, userState));
                                else
                                    this.CreatePersonalChannelCompleted(this, new AsyncCompletedEventArgs<CreateChannelResult>(e.Error, e.Cancelled, userState));
                            }
                        }
                    };
                }

                m_client.CreatePersonalChannelAsync(channelCreationInfo, GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event System.EventHandler<AsyncCompletedEventArgs<CreateChannelResult>> CreatePersonalChannelCompleted;

        /// <summary>
        /// Convenience overload that passes a null user state.
        /// </summary>
        public override void CreateCollectionAsync(CreateCollectionRequest collectionInfo, string securityToken)
        {
            this.CreateCollectionAsync(collectionInfo, securityToken, null);
        }

        /// <summary>
        /// Only ChannelId and CollectionName are taken from the request object; its other members
        /// are not sent.
        /// </summary>
        public override void CreateCollectionAsync(CreateCollectionRequest collectionInfo, string securityToken, object userState)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.CreateCollectionCompleted?.Invoke(this, new AsyncCompletedEventArgs<CreateCollectionResult>(new TimeoutException(), false, userState));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.CreateCollectionCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.CreateCollectionCompleted != null)
                            {
                                if (e.Error == null)
                                    this.CreateCollectionCompleted(this, new AsyncCompletedEventArgs<CreateCollectionResult>(e.Result, e.Cancelled, userState));
                                else
                                    this.CreateCollectionCompleted(this, new AsyncCompletedEventArgs<CreateCollectionResult>(e.Error, e.Cancelled, userState));
                            }
                        }
                    };
                }
                // Unpacks the two request fields into separate arguments for m_client.
                m_client.CreateCollectionAsync(collectionInfo.ChannelId, collectionInfo.CollectionName, GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event System.EventHandler<AsyncCompletedEventArgs<CreateCollectionResult>> CreateCollectionCompleted;

        /// <summary>
        /// Builds an ActivationRequest from the device details and product id; completion events
        /// carry a null user state.
        /// </summary>
        public override void CreateActivationAsync(string deviceId, string deviceName, Guid productId, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.CreateActivationCompleted?.Invoke(this, new AsyncCompletedEventArgs<CreateActivationResult>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.CreateActivationCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.CreateActivationCompleted != null)
                            {
                                if (e.Error == null)
                                    this.CreateActivationCompleted(this, new AsyncCompletedEventArgs<CreateActivationResult>(e.Result, e.Cancelled, null));
                                else
                                    this.CreateActivationCompleted(this, new AsyncCompletedEventArgs<CreateActivationResult>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // DeviceTime is stamped in UTC when the request is built, inside the lock, not
                // when the server receives it.
                ActivationRequest request = new ActivationRequest() { DeviceId = deviceId, DeviceName = deviceName, DeviceTime = DateTime.UtcNow, ProductId = productId };
                m_client.CreateActivationAsync(request, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Raised once per call, whether on the newest server reply or on timeout, provided no
        /// newer call has started first.
        /// </summary>
        public override event System.EventHandler<AsyncCompletedEventArgs<CreateActivationResult>> CreateActivationCompleted;

        #endregion

        #region IWebServiceClientActivation members

        /// <summary>
        /// Asks the server whether the product can be bought in-app; the event carries a bool
        /// result, a server error or a timeout.
        /// </summary>
        public override void CanInAppPurchaseAsync(string productId, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        // On timeout the bool result is left at its default, so handlers should
                        // check the error before reading it.
                        this.CanInAppPurchaseCompleted?.Invoke(this, new AsyncCompletedEventArgs<bool>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.CanInAppPurchaseCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.CanInAppPurchaseCompleted != null)
                            {
                                if (e.Error == null)
                                    this.CanInAppPurchaseCompleted(this, new AsyncCompletedEventArgs<bool>(e.Result, e.Cancelled, null));
                                else
                                    this.CanInAppPurchaseCompleted(this, new AsyncCompletedEventArgs<bool>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // The product id is sent as a string, unlike CreateActivationAsync, which takes a
                // Guid.
                m_client.CanInAppPurchaseAsync(productId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event System.EventHandler<AsyncCompletedEventArgs<bool>> CanInAppPurchaseCompleted;


        /// <summary>
        /// Forwards the receipt request unchanged and reports a ValidateReceiptResult with a null
        /// user state.
        /// </summary>
        public override void ValidateReceiptAsync(ValidateReceiptRequest validateReceiptRequest, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.ValidateReceiptCompleted?.Invoke(this, new AsyncCompletedEventArgs<ValidateReceiptResult>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.ValidateReceiptCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            // Same rule as the other handlers: a reply that loses the race with
                            // the timer or with a newer call is never reported.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.ValidateReceiptCompleted != null)
                            {
                                if (e.Error == null)
                                    this.ValidateReceiptCompleted(this, new AsyncCompletedEventArgs<ValidateReceiptResult>(e.Result, e.Cancelled, null));
                                else
                                    this.ValidateReceiptCompleted(this, new AsyncCompletedEventArgs<ValidateReceiptResult>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // Tags the request with the just-incremented counter so the handler above can tell
                // whether this reply is the newest.
                m_client.ValidateReceiptAsync(validateReceiptRequest, GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event System.EventHandler<AsyncCompletedEventArgs<ValidateReceiptResult>> ValidateReceiptCompleted;

        /// <summary>
        /// Resolves a short name on the server and reports the resulting string, a server error or
        /// a timeout.
        /// </summary>
        public override void LookupShortURLAsync(string shortname, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;
                // Also replaces any timer started by a different operation, so a pending call of
                // another kind gets neither a reply event nor a timeout after this point.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.LookupShortURLCompleted?.Invoke(this, new AsyncCompletedEventArgs<string>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.LookupShortURLCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            // An unparsed e.Result is never read here when the reply is dropped,
                            // so stale lookups have no visible effect.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.LookupShortURLCompleted != null)
                            {
                                if (e.Error == null)
                                    this.LookupShortURLCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, null));
                                else
                                    this.LookupShortURLCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // Sends the short name with the resolved token and the counter as user state.
                m_client.LookupShortURLAsync(shortname, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Handlers receive the looked-up string as the result, or an error in its place, with a
        /// null user state.
        /// </summary>
        public override event System.EventHandler<AsyncCompletedEventArgs<string>> LookupShortURLCompleted;
        #endregion
    }
}
