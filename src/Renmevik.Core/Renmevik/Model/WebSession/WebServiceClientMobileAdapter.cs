/*
 * Adapts the MobileDeviceService WCF proxy to the adapter base's event-based async API. Most
 * methods attach a handler to the matching Completed event on m_client, guarded by TryMarkHooked,
 * then send the request; the reply is re-raised as this adapter's own event with this adapter as
 * sender. Login and sign-in calls encrypt their payload through m_cryptorBehavior, decode the
 * reply with it, and store any non-empty returned token back into it. Five data calls share one
 * timer, one request counter and one timed-out flag under m_mutex, so a newer one supersedes an
 * older one still in flight. A few operations throw NotImplementedException.
 */
using Renmevik.WebService.Client.Security;
using Renmevik.SessionModel.WebSessionModel;
using System;
using System.ComponentModel;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClientMobileAdapter : WebServiceClientAdapterBase, IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientUpload, IWebServiceClientAccount, IWebServiceClientActivation

    {
        /// <summary>
        /// Shared by every instance. CreateWCFClient reads it when building the endpoint, and the
        /// constructor calls CreateWCFClient, so a change reaches adapters constructed afterwards
        /// while an existing adapter keeps the address its proxy was built with.
        /// </summary>
        public static string ServerBaseUrl
        {
            get { return g_serverBaseUrl; }
            set { g_serverBaseUrl = value; }
        }

        /// <summary>
        /// Read-only to callers. It exposes g_interfaceVersion and has no setter.
        /// </summary>
        public static string InterfaceVersion
        {
            get { return g_interfaceVersion; }
        }

        /// <summary>
        /// The proxy this adapter owns. The constructor creates it once, and every request and
        /// every Completed handler in this class goes through this instance.
        /// </summary>
        MobileDeviceServiceClient m_client;
        /// <summary>
        /// Holds the login-session encryption state. The login and sign-in methods call
        /// InitializeLoginSession on it, encode the request with it and send its SymetricKey. Their
        /// handlers decode the reply with it and pass any non-empty token to SetSecurityToken.
        /// </summary>
        ClientMessageSecurityBehavior m_cryptorBehavior;

        /// <summary>
        /// Builds an HTTPS proxy for ServerBaseUrl + "/" + g_serviceName. For example, a base URL
        /// ending in "/api" and a service name "Svc" give ".../api/Svc". Nothing trims slashes, so
        /// a base URL that ends in "/" yields "//" before the service name.
        /// </summary>
        static MobileDeviceServiceClient CreateWCFClient()
        {
            EndpointAddress address = new EndpointAddress(ServerBaseUrl + @"/" + g_serviceName);

            // This assignment changes the process-wide ServicePointManager setting, not only this
            // client's. It runs again on every construction and replaces whatever value other code
            // had set.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

			// Transport security mode means WCF accepts only an https address for this binding and
			// rejects an http one. No HTTP-level client credential is sent; identity travels
			// inside the requests as SessionSecurityToken values built by GetSecurityToken.
			BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
			{
				Security =
				{
				Transport =
				{
					ClientCredentialType = HttpClientCredentialType.None
				}
				}
			};
			// Both limits are raised to Int32.MaxValue, which lifts the WCF default of 65,536
			// bytes so large replies are not rejected. In the default buffered mode, WCF requires
			// MaxBufferSize to equal MaxReceivedMessageSize, so the two must change together.
			int maxValue = Int32.MaxValue;
            binding.MaxBufferSize = maxValue;
            binding.MaxReceivedMessageSize = maxValue;
            // These transport timeouts are separate from the TIMEOUT timer that the tracked calls
            // below start on their own.
            binding.SendTimeout = new TimeSpan(0, 5, 0);// 5 minutes
            binding.ReceiveTimeout = new TimeSpan(0, 5, 0);// 5 minutes

            return new MobileDeviceServiceClient(binding, address);
        }

        /// <summary>
        /// Wraps a token string as the service's token type by parsing it as a Guid into Id.
        /// Guid.Parse throws FormatException for text that is not a Guid and ArgumentNullException
        /// for null. Callers run it while building the request, so a bad token throws from the
        /// public method itself and is not reported through a Completed event.
        /// </summary>
        public Renmevik.DCP.DCPSpecific.SessionSecurityToken GetSecurityToken(string token)
        {
            Renmevik.DCP.DCPSpecific.SessionSecurityToken result = new Renmevik.DCP.DCPSpecific.SessionSecurityToken();
            result.Id = Guid.Parse(token);
            return result;
        }

        /// <summary>
        /// The two enum types declare the same members at the same values, so the value is cast as
        /// is.
        /// </summary>
        static www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum ToServiceKind(Model.Session.ContentPoolInfoServiceKind kind)
        {
            // An enum-to-enum cast does no validation, so a value with no matching member reaches
            // the service as a bare number.
            return (www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum)kind;
        }

        /// <summary>
        /// Each adapter gets its own proxy, so hooked handlers and in-flight requests are not
        /// shared between instances. m_cryptorBehavior is taken from g_cryptorBehavior.
        /// </summary>
        public WebServiceClientMobileAdapter()
        {
            m_client = CreateWCFClient();
            m_cryptorBehavior = g_cryptorBehavior;
        }

        /// <summary>
        /// Guards m_counter, m_hasTimedOut and m_timeout. The timer callback and the reply handlers
        /// also take this lock, so an expiry and a reply cannot interleave. Subscribers of the
        /// tracked events run while the lock is held.
        /// </summary>
        private object m_mutex = new object();
        /// <summary>
        /// Sequence number of the latest tracked call, shared by all five tracked operations. Each
        /// call increments it and sends the new value as the WCF user state. For example,
        /// GetChannelInfoAsync sends 3 and then CheckContentAccessAsync sends 4; when the
        /// channel-info reply arrives carrying 3, it is less than 4 and is discarded.
        /// </summary>
        private int m_counter = 0;
        /// <summary>
        /// Set by the timer callback when the latest tracked call expires, so that call's late
        /// reply is ignored after its TimeoutException has been raised. It is cleared at the start
        /// of each tracked call.
        /// </summary>
        private bool m_hasTimedOut;

        /// <summary>
        /// The one pending timer for the latest tracked call, or null when none is running.
        /// </summary>
        private Common.OneTimeDispatcherTimer m_timeout = null;

        /// <summary>
        /// Cancels and forgets the current timer, and does nothing when none is pending. Its
        /// callers already hold m_mutex.
        /// </summary>
        private void StopTimeoutTimer()
        {
            if (m_timeout != null)
            {
                m_timeout.Cancel();
                m_timeout = null;
            }
        }

        // Public methods :

        public override void CheckContentAccessAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
        {
            // Starting a tracked call under the lock supersedes any tracked call in flight,
            // whichever of the five operations it was. Its timer is cancelled and its counter
            // value becomes stale, so its reply will be dropped.
            lock (m_mutex)
            {
                StopTimeoutTimer();
                // Cleared so that a timeout from an earlier call does not suppress this call's
                // reply.
                m_hasTimedOut = false;
                m_counter++;
                // If no reply arrives before this one-shot timer fires after TIMEOUT * 1000,
                // subscribers receive a TimeoutException with Cancelled false and a null user
                // state. m_hasTimedOut then makes the reply handler drop the late reply.
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (CheckContentAccessCompleted != null)
                        {
                            CheckContentAccessCompleted(this, new AsyncCompletedEventArgs<Library.Web.ContentAccessFlags>(new System.TimeoutException(), false, null));
                        }
                    }
                });

                // The proxy handler is attached only when TryMarkHooked returns true. It is
                // attached before the request is sent, so the reply cannot arrive with no handler
                // in place.
                if (TryMarkHooked())
                {
                    m_client.CheckContentAccessCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            // The user state is the m_counter value sent with this request. A
                            // lower value means a newer tracked call has started since then, so
                            // this reply is dropped.
                            if (m_hasTimedOut || ((int)e.UserState) < m_counter)
                            {
                                return;
                            }
                            if (CheckContentAccessCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // The service's value is cast to ContentAccessFlags without
                                    // mapping, so the cast relies on both types sharing the same
                                    // numeric flag values.
                                    Library.Web.ContentAccessFlags result = (Library.Web.ContentAccessFlags)e.Result;
                                    // The user state is replaced with null, so subscribers cannot
                                    // use it to match a reply to its request.
                                    CheckContentAccessCompleted(this, new AsyncCompletedEventArgs<Library.Web.ContentAccessFlags>(result, e.Cancelled, null));
                                }
                                else
                                {
                                    // Service and transport errors are passed on as the event's
                                    // error, with no result set.
                                    CheckContentAccessCompleted(this, new AsyncCompletedEventArgs<Library.Web.ContentAccessFlags>(e.Error, e.Cancelled, null));
                                }
                            }
                        }

                    };
                }
                // m_counter is read inside the lock, so the value sent is the one this call has
                // just incremented to.
                m_client.CheckContentAccessAsync(contentReference, GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event EventHandler<AsyncCompletedEventArgs<Library.Web.ContentAccessFlags>> CheckContentAccessCompleted;
        

        // Security Services
        public override void CreateSecurityTokenAsync(DCPSecurity.Base.LoginInfo loginInfo)
        {
            // Attaches a handler to the Ext proxy event. The reply is decoded with
            // m_cryptorBehavior, parsed into a CreateSecurityTokenResult and raised as
            // CreateSecurityTokenCompleted.
            if (TryMarkHooked())
            {
                m_client.CreateSecurityTokenExtCompleted += (sender, e) =>
                {
                    // All decoding sits inside this subscriber check. With no subscriber, the
                    // reply is not decoded and no token reaches m_cryptorBehavior.
                    if (CreateSecurityTokenCompleted != null)
                    {
                        if (e.Error == null)
                        {
                            // A Decode or parse failure is caught and raised as the event's error,
                            // so it does not escape from the proxy's Completed handler.
                            try
                            {
                                string decrypted = m_cryptorBehavior.Decode(e.Result, false);
                                DCPSecurity.Base.CreateSecurityTokenResult result = DCPSecurity.Base.CreateSecurityTokenResult.CreateFromSerializedString(decrypted);
                                // A result carrying Guid.Empty leaves the token held by
                                // m_cryptorBehavior unchanged. The result is still raised, so the
                                // subscriber can inspect it.
                                if (result.SecurityToken != Guid.Empty)
                                {
                                    m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
                                }
                                // Unlike the tracked calls, these handlers pass the proxy's user
                                // state through unchanged.
                                CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(result, e.Cancelled, e.UserState));
                            }
                            catch (Exception ex)
                            {
                                CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(ex, e.Cancelled, e.UserState));
                            }
                        }
                        else
                        {
                            CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            }

            // This call comes before Encode and before SymetricKey is read below, and both of
            // those use m_cryptorBehavior's state.
            m_cryptorBehavior.InitializeLoginSession();// Generates a local session key so we can communicate securly

            string sInfo = loginInfo.WriteToSerializedString();// We start by serializing the password and userName/PassWord

            // Encoded with the flag false, which is the same flag the reply's Decode uses.
            string Info = m_cryptorBehavior.Encode(sInfo, false);

            // The request carries the encoded payload and the current SymetricKey. The handler
            // above later decodes the reply with the same m_cryptorBehavior.
            m_client.CreateSecurityTokenExtAsync(Info, m_cryptorBehavior.SymetricKey);// Sends them encrypted as a byte array    
        }

        public override void CreateSecurityTokenAsync(string username, string password)
        {
            // Both CreateSecurityTokenAsync overloads raise CreateSecurityTokenCompleted, so one
            // subscriber receives replies from either. This overload attaches to
            // CreateSecurityToken2Completed instead and names that event for TryMarkHooked.
            if (TryMarkHooked(nameof(m_client.CreateSecurityToken2Completed)))
            {
                m_client.CreateSecurityToken2Completed += (sender, e) =>
                {
                    if (CreateSecurityTokenCompleted != null)
                    {
                        if (e.Error == null)
                        {
                            try
                            {
                                string decrypted = m_cryptorBehavior.Decode(e.Result, false);
                                DCPSecurity.Base.CreateSecurityTokenResult result = DCPSecurity.Base.CreateSecurityTokenResult.CreateFromSerializedString(decrypted);
                                if (result.SecurityToken != Guid.Empty)
                                {
                                    m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
                                }
                                CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(result, e.Cancelled, e.UserState));
                            }
                            catch (Exception ex)
                            {
                                CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(ex, e.Cancelled, e.UserState));
                            }
                        }
                        else
                        {
                            CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            }
            m_cryptorBehavior.InitializeLoginSession();// Generates a local session key so we can communicate securly

            // No LoginInfo is serialized here. The raw username and password go straight into
            // BuildCryptedCredentials, which returns the string that is sent.
            string encryptedCredentials = m_cryptorBehavior.BuildCryptedCredentials(username, password);// We start by encrypting the password and userName/PassWord, Note that the UserName / PassWord are encrypted as authentication, we just don't wish to send them in clear over the connection handler

            m_client.CreateSecurityToken2Async(encryptedCredentials, m_cryptorBehavior.SymetricKey);// Sends them encrypted as a byte array    
        }

        public override event EventHandler<AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>> CreateSecurityTokenCompleted;

        public override void CreateExternalLoginSecurityTokenAsync(DCPSecurity.Base.ExternalLoginInfo externalLoginInfo)
        {
            // Follows the same encode, send, decode and store-token flow as the LoginInfo overload
            // of CreateSecurityTokenAsync, but with an ExternalLoginInfo payload and its own proxy
            // event and adapter event.
            if (TryMarkHooked())
            {
                m_client.CreateExternalLoginSecurityTokenCompleted += (sender, e) =>
                {
                    if (CreateExternalLoginSecurityTokenCompleted != null)
                    {
                        if (e.Error == null)
                        {
                            try
                            {
                                string decrypted = m_cryptorBehavior.Decode(e.Result, false);
                                DCPSecurity.Base.CreateSecurityTokenResult result = DCPSecurity.Base.CreateSecurityTokenResult.CreateFromSerializedString(decrypted);

                                if (result.SecurityToken != Guid.Empty)
                                {
                                    m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
                                }

                                CreateExternalLoginSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(result, e.Cancelled, e.UserState));
                            }
                            catch (Exception ex)
                            {
                                CreateExternalLoginSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(ex, e.Cancelled, e.UserState));
                            }
                        }
                        else
                        {
                            CreateExternalLoginSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            }
            m_cryptorBehavior.InitializeLoginSession();// Generates a local session key so we can communicate securly

            string sInfo = externalLoginInfo.WriteToSerializedString();// We start by serializing the password and userName/PassWord

            string Info = m_cryptorBehavior.Encode(sInfo, false);

            m_client.CreateExternalLoginSecurityTokenAsync(Info, m_cryptorBehavior.SymetricKey);// Sends them encrypted as a byte array    
        }

        public override event EventHandler<AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>> CreateExternalLoginSecurityTokenCompleted;

        public override void CreateAutomaticSecurityTokenAsync(DCPSecurity.Base.AutomaticLoginInfo automaticLoginInfo)
        {
            // Shares CreateAutomaticSecurityTokenCompleted with the string overload below but
            // attaches to the Ext proxy event, so replies to both overloads reach the same
            // subscribers.
            if (TryMarkHooked())
            {
                m_client.CreateAutomaticSecurityTokenExtCompleted += (sender, e) =>
                {
                    if (CreateAutomaticSecurityTokenCompleted != null)
                    {
                        if (e.Error == null)
                        {
                            try
                            {
                                string decrypted = m_cryptorBehavior.Decode(e.Result, false);
                                DCPSecurity.Base.CreateSecurityTokenResult result = DCPSecurity.Base.CreateSecurityTokenResult.CreateFromSerializedString(decrypted);
                                if (result.SecurityToken != Guid.Empty)
                                {
                                    m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
                                }
                                CreateAutomaticSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(result, e.Cancelled, e.UserState));
                            }
                            catch (Exception ex)
                            {
                                CreateAutomaticSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(ex, e.Cancelled, e.UserState));
                            }
                        }
                        else
                        {
                            CreateAutomaticSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            }

            m_cryptorBehavior.InitializeLoginSession();// Generates a local session key so we can communicate securly

            string sInfo = automaticLoginInfo.WriteToSerializedString();// We start by serializing the password and userName/PassWord

            string Info = m_cryptorBehavior.Encode(sInfo, false);

            m_client.CreateAutomaticSecurityTokenExtAsync(Info, m_cryptorBehavior.SymetricKey);// Sends them encrypted as a byte array    
        }

        public override void CreateAutomaticSecurityTokenAsync(string automaticLoginId)
        {
            // Attaches to the non-Ext proxy event and passes that event's name to TryMarkHooked.
            if (TryMarkHooked(nameof(m_client.CreateAutomaticSecurityTokenCompleted)))
            {
                m_client.CreateAutomaticSecurityTokenCompleted += (sender, e) =>
                {
                    if (CreateAutomaticSecurityTokenCompleted != null)
                    {
                        if (e.Error == null)
                        {
                            try
                            {
                                string decrypted = m_cryptorBehavior.Decode(e.Result, false);
                                DCPSecurity.Base.CreateSecurityTokenResult result = DCPSecurity.Base.CreateSecurityTokenResult.CreateFromSerializedString(decrypted);
                                if (result.SecurityToken != Guid.Empty)
                                {
                                    m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
                                }
                                CreateAutomaticSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(result, e.Cancelled, e.UserState));
                            }
                            catch (Exception ex)
                            {
                                CreateAutomaticSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(ex, e.Cancelled, e.UserState));
                            }
                        }
                        else
                        {
                            CreateAutomaticSecurityTokenCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            }

            m_cryptorBehavior.InitializeLoginSession();// Generates a local session key so we can communicate securly

            // The id is encoded as it is, without the serialization step that the
            // AutomaticLoginInfo overload performs.
            string encrypted = m_cryptorBehavior.Encode(automaticLoginId, false);

            
            m_client.CreateAutomaticSecurityTokenAsync(encrypted, m_cryptorBehavior.SymetricKey);// Sends them encrypted as a byte array    
        }

        public override event EventHandler<AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>> CreateAutomaticSecurityTokenCompleted;

        
        /// <summary>
        /// This adapter does not support this operation. Calling it throws NotImplementedException
        /// synchronously instead of raising CreateSecurityTokenForDomainCompleted.
        /// </summary>
        public override void CreateSecurityTokenForDomainAsync(long channelId, string domain)
        {
            throw new NotImplementedException("WebServiceClientMobileAdapter::CreateSecurityTokenForDomainAsync");
        }

        public override event EventHandler<AsyncCompletedEventArgs<DCPSecurity.Base.CreateSecurityTokenResult>> CreateSecurityTokenForDomainCompleted;

        /// <summary>
        /// The three sign-in methods share SignInCompleted and parse a SignInResponse rather than a
        /// CreateSecurityTokenResult. Otherwise they follow the same flow as the token methods:
        /// start a login session, encode, send with SymetricKey, then decode and store a non-empty
        /// token.
        /// </summary>
        public override void SignInDirectAsync(DCPSecurity.Base.LoginInfo loginInfo)
        {
            if (TryMarkHooked())
            {
                m_client.SignInDirectCompleted += (sender, e) =>
                {
                    if (SignInCompleted != null)
                    {
                        if (e.Error == null)
                        {
                            try
                            {
                                string decrypted = m_cryptorBehavior.Decode(e.Result, false);
                                DCPSecurity.Base.SignInResponse result = DCPSecurity.Base.SignInResponse.CreateFromSerializedString(decrypted);
                                // As in the token methods, only a non-empty token replaces the one
                                // held by m_cryptorBehavior.
                                if (result.SecurityToken != Guid.Empty)
                                {
                                    m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
                                }
                                SignInCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.SignInResponse>(result, e.Cancelled, e.UserState));
                            }
                            catch (Exception ex)
                            {
                                SignInCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.SignInResponse>(ex, e.Cancelled, e.UserState));
                            }
                        }
                        else
                        {
                            SignInCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.SignInResponse>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            }
            m_cryptorBehavior.InitializeLoginSession();// Generates a local session key so we can communicate securly

            string sInfo = loginInfo.WriteToSerializedString();// We start by serializing the password and userName/PassWord

            string Info = m_cryptorBehavior.Encode(sInfo, false);

            m_client.SignInDirectAsync(Info, m_cryptorBehavior.SymetricKey);// Sends them encrypted as a byte array    
        }

        /// <summary>
        /// Serializes an AutomaticLoginInfo and attaches to SignInAutomaticCompleted. The reply
        /// lands on the same SignInCompleted event as the direct and external sign-ins.
        /// </summary>
        public override void SignInAutomaticAsync(DCPSecurity.Base.AutomaticLoginInfo automaticLoginInfo)
        {
            if (TryMarkHooked())
            {
                m_client.SignInAutomaticCompleted += (sender, e) =>
                {
                    if (SignInCompleted != null)
                    {
                        if (e.Error == null)
                        {
                            try
                            {
                                string decrypted = m_cryptorBehavior.Decode(e.Result, false);
                                DCPSecurity.Base.SignInResponse result = DCPSecurity.Base.SignInResponse.CreateFromSerializedString(decrypted);
                                if (result.SecurityToken != Guid.Empty)
                                {
                                    m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
                                }
                                SignInCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.SignInResponse>(result, e.Cancelled, e.UserState));
                            }
                            catch (Exception ex)
                            {
                                SignInCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.SignInResponse>(ex, e.Cancelled, e.UserState));
                            }
                        }
                        else
                        {
                            SignInCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.SignInResponse>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            }
            m_cryptorBehavior.InitializeLoginSession();// Generates a local session key so we can communicate securly

            string sInfo = automaticLoginInfo.WriteToSerializedString();// We start by serializing the password and userName/PassWord

            string Info = m_cryptorBehavior.Encode(sInfo, false);

            m_client.SignInAutomaticAsync(Info, m_cryptorBehavior.SymetricKey);// Sends them encrypted as a byte array    
        }

        /// <summary>
        /// External-login variant of sign-in, using its own proxy event but the shared
        /// SignInCompleted.
        /// </summary>
        public override void SignInExternalAsync(DCPSecurity.Base.ExternalLoginInfo externalLoginInfo)
        {
            if (TryMarkHooked())
            {
                m_client.SignInExternalCompleted += (sender, e) =>
                {
                    if (SignInCompleted != null)
                    {
                        if (e.Error == null)
                        {
                            try
                            {
                                string decrypted = m_cryptorBehavior.Decode(e.Result, false);
                                DCPSecurity.Base.SignInResponse result = DCPSecurity.Base.SignInResponse.CreateFromSerializedString(decrypted);
                                if (result.SecurityToken != Guid.Empty)
                                {
                                    m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
                                }
                                SignInCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.SignInResponse>(result, e.Cancelled, e.UserState));
                            }
                            catch (Exception ex)
                            {
                                SignInCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.SignInResponse>(ex, e.Cancelled, e.UserState));
                            }
                        }
                        else
                        {
                            SignInCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.SignInResponse>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            }
            m_cryptorBehavior.InitializeLoginSession();// Generates a local session key so we can communicate securly

            string sInfo = externalLoginInfo.WriteToSerializedString();// We start by serializing the password and userName/PassWord

            string Info = m_cryptorBehavior.Encode(sInfo, false);

            m_client.SignInExternalAsync(Info, m_cryptorBehavior.SymetricKey);// Sends them encrypted as a byte array    
        }

        public override event EventHandler<AsyncCompletedEventArgs<DCPSecurity.Base.SignInResponse>> SignInCompleted;

        /// <summary>
        /// Uses no login session and no encryption. The token string is parsed into a
        /// SessionSecurityToken, and the proxy's completion args are forwarded unchanged, with only
        /// the sender swapped to this adapter.
        /// </summary>
        public override void RevokeSecurityTokenAsync(string username, DCPSecurity.Base.ClientAppInfo clientAppInfo, string securityToken)
        {
            if (TryMarkHooked())
            {
                m_client.RevokeSecurityTokenCompleted += (sender, e) =>
                {
                    if (RevokeSecurityTokenCompleted != null)
                    {
                        RevokeSecurityTokenCompleted(this, e);
                    }
                };
            }
            // GetSecurityToken runs after the handler has been attached, so a malformed token
            // throws here while the attached handler stays in place.
            m_client.RevokeSecurityTokenAsync(username, clientAppInfo, GetSecurityToken(securityToken));
        }

        public override event EventHandler<AsyncCompletedEventArgs> RevokeSecurityTokenCompleted;

        /// <summary>
        /// Like revocation, this forwards the proxy's completion args unchanged and extracts no
        /// result value.
        /// </summary>
        public override void UpgradeSecurityTokenWithLimitedAccessAsync(string token, DCPSecurity.Base.LimitedAccessRequest limitedAccessRequest)
        {
            if (TryMarkHooked())
            {
                m_client.UpgradeSecurityTokenWithLimitedAccessCompleted += (sender, e) =>
                {
                    if (UpgradeSecurityTokenWithLimitedAccessCompleted != null)
                    {
                        UpgradeSecurityTokenWithLimitedAccessCompleted(this, e);
                    }
                };
            }
            m_client.UpgradeSecurityTokenWithLimitedAccessAsync(GetSecurityToken(token), limitedAccessRequest);
        }

        public override event EventHandler<AsyncCompletedEventArgs> UpgradeSecurityTokenWithLimitedAccessCompleted;

        /// <summary>
        /// Not supported by this adapter. Calling it throws synchronously, and
        /// GetAnnotationListCompleted is not raised by this method.
        /// </summary>
        public override void GetAnnotationListAsync(long matchId, long segmentId, string securityToken)
        {
            throw new NotImplementedException("WebServiceClientMobileAdapter::GetAnnotationListAsync");
        }

        public override event EventHandler<AsyncCompletedEventArgs<Library.Base.TextualAnnotation[]>> GetAnnotationListCompleted;

        /// <summary>
        /// Starts a fresh login session before attaching and sending, then returns the anonymous
        /// token as the string form of its Guid Id.
        /// </summary>
        public override void GetAnonymousTokenAsync()
        {
            // Generates a local session key so we can communicate securly
            m_cryptorBehavior.InitializeLoginSession();

            if (TryMarkHooked())
            {
                m_client.GetAnonymousTokenCompleted += (sender, e) =>
                {
                    if (GetAnonymousTokenCompleted != null)
                    {
                        if (e.Error == null)
                        {
                            // Guid.ToString gives the hyphenated 36-character form, which
                            // Guid.Parse in GetSecurityToken accepts, so the string can be passed
                            // back into the other calls. Unlike the login methods, the token is
                            // not stored in m_cryptorBehavior.
                            string token = e.Result.Id.ToString();
                            GetAnonymousTokenCompleted(this, new AsyncCompletedEventArgs<string>(token, e.Cancelled, e.UserState));
                        }
                        else
                        {
                            GetAnonymousTokenCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            }

            m_client.GetAnonymousTokenAsync();
            
        }

        public override event EventHandler<AsyncCompletedEventArgs<string>> GetAnonymousTokenCompleted;

        /// <summary>
        /// A tracked call that carries no result value. The timeout raises a plain
        /// AsyncCompletedEventArgs, and a live reply is forwarded unchanged. It therefore keeps the
        /// proxy's user state, which is the counter value sent with the request, where the other
        /// tracked calls pass null.
        /// </summary>
        public override void LinkAccountToBrandedAppAsync(long channelId, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        // Runs under m_mutex, as in CheckContentAccessAsync, so subscribers run
                        // while the lock is held.
                        LinkAccountToBrandedAppCompleted?.Invoke(this, new AsyncCompletedEventArgs(new System.TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.LinkAccountToBrandedAppCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            // Uses the same rule as CheckContentAccessAsync: a reply that has
                            // timed out or been superseded is dropped.
                            if (m_hasTimedOut || ((int)e.UserState) < m_counter)
                            {
                                return;
                            }
                            if (LinkAccountToBrandedAppCompleted != null)
                            {
                                LinkAccountToBrandedAppCompleted(this, e);
                            }
                        }
                    };
                }
                m_client.LinkAccountToBrandedAppAsync(channelId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event EventHandler<AsyncCompletedEventArgs> LinkAccountToBrandedAppCompleted;

        /// <summary>
        /// A tracked call that returns the downloadable file list. Starting it supersedes any other
        /// tracked call still in flight.
        /// </summary>
        public override void GetAttachedFileListAsync(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        GetAttachedFileListCompleted?.Invoke(this, new AsyncCompletedEventArgs<Library.Base.DownloadFileInfo[]>(new System.TimeoutException(), false, null));
                    }
                });

				if (TryMarkHooked())
                {
                    m_client.GetAttachedFileListCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || ((int)e.UserState) < m_counter)
                            {
                                return;
                            }
                            if (GetAttachedFileListCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // e.Result is passed through as it is, so a null array from
                                    // the service reaches subscribers as null.
                                    GetAttachedFileListCompleted(this, new AsyncCompletedEventArgs<Library.Base.DownloadFileInfo[]>(e.Result, e.Cancelled, null));
                                }
                                else
                                {
                                    GetAttachedFileListCompleted(this, new AsyncCompletedEventArgs<Library.Base.DownloadFileInfo[]>(e.Error, e.Cancelled, null));
                                }
                            }
                        }
                    };
                }

                m_client.GetAttachedFileListAsync(collectionId, matchId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event EventHandler<AsyncCompletedEventArgs<Library.Base.DownloadFileInfo[]>> GetAttachedFileListCompleted;

        /// <summary>
        /// Not supported by this adapter. Calling it throws NotImplementedException synchronously.
        /// </summary>
        public override void GetChannelExtendedInfoAsync(long channelId, string securityToken)
        {
            throw new NotImplementedException("WebServiceClientMobileAdapter::GetChannelExtendedInfoAsync");
        }

        public override event EventHandler<AsyncCompletedEventArgs<Library.Base.ChannelExtended>> GetChannelExtendedInfoCompleted;

        /// <summary>
        /// A tracked call for a channel's basic info. Starting it supersedes any other tracked call
        /// in flight, including a pending CheckContentAccessAsync or GetMySubscriptionsAsync.
        /// </summary>
        public void GetChannelInfoAsync(long channelId, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        GetChannelInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<Library.Base.ChannelBasic>(new System.TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetChannelInfoCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || ((int)e.UserState) < m_counter)
                            {
                                return;
                            }
                            if (GetChannelInfoCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // The ChannelBasic from the service is handed on with a null
                                    // user state.
                                    GetChannelInfoCompleted(this, new AsyncCompletedEventArgs<Library.Base.ChannelBasic>(e.Result, e.Cancelled, null));
                                }
                                else
                                {
                                    GetChannelInfoCompleted(this, new AsyncCompletedEventArgs<Library.Base.ChannelBasic>(e.Error, e.Cancelled, null));
                                }
                            }
                        }
                    };
                }

                m_client.GetChannelInfoAsync(channelId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event EventHandler<AsyncCompletedEventArgs<Library.Base.ChannelBasic>> GetChannelInfoCompleted;


        /// <summary>
        /// A tracked call for a page of subscriptions. startIndex, endIndex and sort are passed to
        /// the service without any check here.
        /// </summary>
        public void GetMySubscriptionsAsync(int startIndex, int endIndex, DCPSecurity.Base.ChannelAndCollectionAccessInfo.SortEnum sort, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        GetMySubscriptionsCompleted?.Invoke(this, new AsyncCompletedEventArgs<DCPSecurity.Base.ChannelAndCollectionAccessInfo[]>(new System.TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetMySubscriptionsCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || ((int)e.UserState) < m_counter)
                            {
                                return;
                            }
                            if (GetMySubscriptionsCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // The subscription array is passed through as it is, with a
                                    // null user state like the other tracked results.
                                    GetMySubscriptionsCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.ChannelAndCollectionAccessInfo[]>(e.Result, e.Cancelled, null));
                                }
                                else
                                {
                                    GetMySubscriptionsCompleted(this, new AsyncCompletedEventArgs<DCPSecurity.Base.ChannelAndCollectionAccessInfo[]>(e.Error, e.Cancelled, null));
                                }
                            }
                        }
                    };
                }

                m_client.GetMySubscriptionsAsync(startIndex, endIndex, sort, GetSecurityToken(securityToken), m_counter);
            }
        }


        public override event EventHandler<AsyncCompletedEventArgs<DCPSecurity.Base.ChannelAndCollectionAccessInfo[]>> GetMySubscriptionsCompleted;
    }

}
