using System;
using System.Collections.ObjectModel;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.Threading;
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.WebService.Client.Security;
using SL = Renmevik.Library.Web;

// Alias mapping
using LibraryJalveTraServiceClient = Renmevik.DCPSecurity.Base.JalveTraServiceClient;


namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// Renmevik software specific implementation of the web service client interfaces
    /// </summary>
    public partial class WebServiceClientRenmevikSoftwareAdapter : WebServiceClientAdapterBase, IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientManageContent, IWebServiceClientUpload, IWebServiceClientAccess, IWebServiceClientAccount, IWebServiceClientActivation
    {
        #region Fields

        /// <summary>
        /// WCF client
        /// </summary>
        LibraryJalveTraServiceClient m_client;

        /// <summary>
        /// WCF client
        /// </summary>
        SL.WebPlayerDataServiceWCFClient m_dataServiceClient;

        /// <summary>
        /// The Client Cryptographic Behaviour to use
        /// </summary>
        ClientMessageSecurityBehavior m_cryptorBehavior;

        /// <summary>
        /// Boolean indicating if a timeout occurred
        /// </summary>
        bool m_hasTimedOut;

        /// <summary>
        /// The counter of asynchronous operation calls
        /// </summary>
        int m_counter;
        // Counter is used to reset the timer for each call for each operation.
        //So that, even if an async operation takes more than x seconds to complete (meaning the completed event is raised after the 
        //timeout), this completed event is not processed since the count got increased ans is not matching anymore.
        //And the timeout will be for the next call only.

        /// <summary>
        /// The one time timer for timeout
        /// </summary>
        OneTimeDispatcherTimer m_timeout;

        /// <summary>
        /// Lock protecting the state of the asynchronous calls
        /// </summary>
        object m_mutex = new object();

        #endregion

        #region Constants

        /// <summary>
        /// New binding to be used by the client
        /// </summary>
        const string BINDING_NAME = "IJalveTraService";

        /// <summary>
        /// New service namespace to be used by the client
        /// </summary>
        const string BINDING_NAMESPACE = "http://www.platform-services.example/2013/PlatformServices2013";

        /// <summary>
        /// The Login web service path
        /// </summary>
        const string LOGIN_SERVICE_PATH = "RenmevikLibraryServiceFull/Platform";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public WebServiceClientRenmevikSoftwareAdapter()
        {
            // The WCF client is created once per adapter and reused for every call.
            m_client = CreateWCFClient();
            // All adapters share the same cryptographic behaviour, so a login through one adapter
            // sets the session and token used by the others.
            m_cryptorBehavior = g_cryptorBehavior;
        }

        /// <summary>
        /// GetAnonymousTokenCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<string>> GetAnonymousTokenCompleted;

        /// <summary>
        /// Creates a security token from the specified login information
        /// </summary>
        /// <param name="loginInfo">The login information</param>
        /// <returns>The result of the login</returns>
        public CreateSecurityTokenResult CreateSecurityToken(LoginInfo loginInfo)
        {
            // A new login session must be set up before encoding, because the credentials are
            // encrypted with it. Its symmetric key is sent along with the request.
            m_cryptorBehavior.InitializeLoginSession();
            string serializedLoginInfo = loginInfo.WriteToSerializedString();
            string encodedLoginInfo = m_cryptorBehavior.Encode(serializedLoginInfo, false);
            string encodedResult = m_client.CreateSecurityTokenExt(encodedLoginInfo, m_cryptorBehavior.SymetricKey);
            // The reply comes back encoded and must be decoded with the same session before it can
            // be parsed.
            CreateSecurityTokenResult result = CreateSecurityTokenResult.CreateFromSerializedString(m_cryptorBehavior.Decode(encodedResult, false));
            // An empty Guid means the login failed. The stored session token is then left as it
            // was and the result is still returned to the caller.
            if (result.SecurityToken != Guid.Empty)
            {
                m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
            }
            return result;
        }

        /// <summary>
        /// Creates a security token from the specified credentials
        /// </summary>
        /// <param name="username">The user name</param>
        /// <param name="password">The password</param>
        /// <returns>The result of the login</returns>
        public CreateSecurityTokenResult CreateSecurityToken(string username, string password)
        {
            m_cryptorBehavior.InitializeLoginSession();
            // Username and password are encrypted with the session set up just before. The
            // session's symmetric key goes with them.
            string cryptedCredentials = m_cryptorBehavior.BuildCryptedCredentials(username, password);
            CreateSecurityTokenResult result = m_client.CreateSecurityToken(cryptedCredentials, m_cryptorBehavior.SymetricKey);
            if (result.SecurityToken != Guid.Empty)
            {
                m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
            }
            return result;
        }

        /// <summary>
        /// Asynchronous call to create a security token from the specified login information
        /// </summary>
        /// <param name="loginInfo">The login information</param>
        /// <remarks>Must be associated to the CreateSecurityTokenCompleted event</remarks>
        public virtual void CreateSecurityTokenAsync(LoginInfo loginInfo)
        {
            // The completion handler is attached by the first call of this method. Later calls
            // reuse it.
            if (TryMarkHooked())
            {
                m_client.CreateSecurityTokenExtCompleted += (sender, e) =>
                {
                    if (CreateSecurityTokenCompleted != null)
                    {
                        if (e.Error == null)
                        {
                            try
                            {
                                // Decoding or parsing can throw. The catch turns that into an
                                // error result, so subscribers are always notified.
                                CreateSecurityTokenResult result = CreateSecurityTokenResult.CreateFromSerializedString(m_cryptorBehavior.Decode(e.Result, false));
                                if (result.SecurityToken != Guid.Empty)
                                {
                                    m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
                                }
                                CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(result, e.Cancelled, e.UserState));
                            }
                            catch (Exception ex)
                            {
                                CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(ex, e.Cancelled, e.UserState));
                            }
                        }
                        else
                        {
                            CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            }
            // The session is set up again on every call, after the handler is attached and before
            // the request is sent.
            m_cryptorBehavior.InitializeLoginSession();
            string serializedLoginInfo = loginInfo.WriteToSerializedString();
            string encodedLoginInfo = m_cryptorBehavior.Encode(serializedLoginInfo, false);
            m_client.CreateSecurityTokenExtAsync(encodedLoginInfo, m_cryptorBehavior.SymetricKey);
        }

        /// <summary>
        /// Asynchronous call to create a security token from the specified credentials
        /// </summary>
        /// <param name="username">The user name</param>
        /// <param name="password">The password</param>
        /// <remarks>Must be associated to the CreateSecurityTokenCompleted event</remarks>
        public virtual void CreateSecurityTokenAsync(string username, string password)
        {
            if (TryMarkHooked(nameof(m_client.CreateSecurityTokenCompleted)))
            {
                m_client.CreateSecurityTokenCompleted += (sender, e) =>
                {
                    if (CreateSecurityTokenCompleted != null)
                    {
                        if (e.Error == null)
                        {
                            // On success the token is stored without the empty-Guid check that the
                            // other login paths make.
                            m_cryptorBehavior.SetSecurityToken(e.Result.SecurityToken);
                            CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(e.Result, e.Cancelled, e.UserState));
                            return;
                        }

                        // The default status is 99. Fault code 4106 also gives 99, 4107 gives 3,
                        // 4109 gives 2 and 4110 gives 1. Any other fault code keeps 99.
                        CreateSecurityTokenResult failedResult = new CreateSecurityTokenResult() { OperationStatusAsInt = 99 };
                        int errorCode = -1;
                        FaultException<RenmevikLibraryServiceFault> fault = e.Error as FaultException<RenmevikLibraryServiceFault>;
                        if (fault != null)
                        {
                            errorCode = fault.Detail.ErrorCode;
                        }

                        if (errorCode == 4106)
                        {
                            failedResult.OperationStatusAsInt = 99;
                        }
                        else if (errorCode == 4107)
                        {
                            failedResult.OperationStatusAsInt = 3;
                        }
                        else if (errorCode == 4109)
                        {
                            failedResult.OperationStatusAsInt = 2;
                        }
                        else if (errorCode == 4110)
                        {
                            failedResult.OperationStatusAsInt = 1;
                        }

                        // An error code other than -1 means a service fault carrying a code was
                        // received, and it is reported as a failed result rather than an error.
                        // Errors that are not service faults are passed on unchanged as the error.
                        if (errorCode != -1)
                        {
                            CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(failedResult, e.Cancelled, e.UserState));
                            return;
                        }
                        CreateSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(e.Error, e.Cancelled, e.UserState));
                    }
                };
            }
            // The session is renewed for each attempt, so the key sent matches the one used to
            // encrypt these credentials.
            m_cryptorBehavior.InitializeLoginSession();
            string cryptedCredentials = m_cryptorBehavior.BuildCryptedCredentials(username, password);
            m_client.CreateSecurityTokenAsync(cryptedCredentials, m_cryptorBehavior.SymetricKey);
        }

        /// <summary>
        /// CreateSecurityTokenCompleted event
        /// </summary>
        public virtual event EventHandler<AsyncCompletedEventArgs<CreateSecurityTokenResult>> CreateSecurityTokenCompleted;

        /// <summary>
        /// CreateExternalLoginSecurityTokenCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<CreateSecurityTokenResult>> CreateExternalLoginSecurityTokenCompleted;

        /// <summary>
        /// Creates a security token from the specified automatic login information
        /// </summary>
        /// <param name="automaticLoginInfo">The automatic login information</param>
        /// <returns>The result of the login</returns>
        public CreateSecurityTokenResult CreateAutomaticSecurityToken(AutomaticLoginInfo automaticLoginInfo)
        {
            // This uses the same session set-up, encode and decode sequence as the login with
            // login information, applied to automatic login data.
            m_cryptorBehavior.InitializeLoginSession();
            string serializedLoginInfo = automaticLoginInfo.WriteToSerializedString();
            string encodedLoginInfo = m_cryptorBehavior.Encode(serializedLoginInfo, false);
            string encodedResult = m_client.CreateAutomaticSecurityTokenExt(encodedLoginInfo, m_cryptorBehavior.SymetricKey);
            CreateSecurityTokenResult result = CreateSecurityTokenResult.CreateFromSerializedString(m_cryptorBehavior.Decode(encodedResult, false));
            if (result.SecurityToken != Guid.Empty)
            {
                m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
            }
            return result;
        }

        /// <summary>
        /// Asynchronous call to create a security token from the specified automatic login information
        /// </summary>
        /// <param name="automaticLoginInfo">The automatic login information</param>
        /// <remarks>Must be associated to the CreateAutomaticSecurityTokenCompleted event</remarks>
        public virtual void CreateAutomaticSecurityTokenAsync(AutomaticLoginInfo automaticLoginInfo)
        {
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
                                // A failure to decode or parse is reported through the event as an
                                // error instead of being thrown on the service callback.
                                CreateSecurityTokenResult result = CreateSecurityTokenResult.CreateFromSerializedString(m_cryptorBehavior.Decode(e.Result, false));
                                if (result.SecurityToken != Guid.Empty)
                                {
                                    m_cryptorBehavior.SetSecurityToken(result.SecurityToken);
                                }
                                CreateAutomaticSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(result, e.Cancelled, e.UserState));
                            }
                            catch (Exception ex)
                            {
                                CreateAutomaticSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(ex, e.Cancelled, e.UserState));
                            }
                        }
                        else
                        {
                            CreateAutomaticSecurityTokenCompleted(this, new AsyncCompletedEventArgs<CreateSecurityTokenResult>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            }
            // The session is initialized immediately before encoding, so the key sent matches the
            // encrypted payload.
            m_cryptorBehavior.InitializeLoginSession();
            string serializedLoginInfo = automaticLoginInfo.WriteToSerializedString();
            string encodedLoginInfo = m_cryptorBehavior.Encode(serializedLoginInfo, false);
            m_client.CreateAutomaticSecurityTokenExtAsync(encodedLoginInfo, m_cryptorBehavior.SymetricKey);
        }

        /// <summary>
        /// CreateAutomaticSecurityTokenCompleted event
        /// </summary>
        public virtual event EventHandler<AsyncCompletedEventArgs<CreateSecurityTokenResult>> CreateAutomaticSecurityTokenCompleted;

        /// <summary>
        /// SecurityTokenIsValidCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<bool>> SecurityTokenIsValidCompleted;

        /// <summary>
        /// Checks whether the specified security token is still valid
        /// </summary>
        /// <param name="securityToken">The security token to check</param>
        /// <returns>True if the token is still valid</returns>
        public virtual bool IsTokenStillValid(string securityToken)
        {
            // The string token is converted by GetSecurityToken before being passed to the
            // service.
            return m_client.IsTokenStillValid(GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Asynchronous call to check whether the specified security token is still valid
        /// </summary>
        /// <param name="securityToken">The security token to check</param>
        /// <remarks>Must be associated to the IsTokenStillValidCompleted event</remarks>
        public virtual void IsTokenStillValidAsync(string securityToken)
        {
            lock (m_mutex)
            {
                // Any timer from an earlier call is stopped first. Otherwise it could fire during
                // this call and report a timeout for it.
                StopTimeoutTimer();
                m_hasTimedOut = false;
                // Raising the counter before the request is sent marks every earlier call still in
                // flight as stale. The new value travels as the user state and comes back in the
                // completion.
                m_counter += 1;
                // TIMEOUT is in seconds and the timer takes milliseconds, hence the factor 1000.
                // When the timer fires it sets the timed-out flag under the same lock, so a
                // completion that arrives later is ignored and the event is raised once.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (IsTokenStillValidCompleted != null)
                        {
                            IsTokenStillValidCompleted(this, new AsyncCompletedEventArgs<bool>(new TimeoutException(), false, null));
                        }
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.IsTokenStillValidCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            // The timer is stopped before the stale check, so even an ignored late
                            // answer cancels the pending timeout.
                            StopTimeoutTimer();

                            // A completion is dropped when the timer already reported a timeout or
                            // when it belongs to an older call: the counter passed as user state
                            // is compared with the current one. For example, a call sent with 3
                            // that answers after a newer call raised the counter to 4 is ignored,
                            // so only the latest call raises the event.
                            if ((m_hasTimedOut) || ((int)e.UserState < m_counter))
                            {
                                return;
                            }

                            if (IsTokenStillValidCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    IsTokenStillValidCompleted(this, new AsyncCompletedEventArgs<bool>(e.Result, e.Cancelled, null));
                                }
                                else
                                {
                                    IsTokenStillValidCompleted(this, new AsyncCompletedEventArgs<bool>(e.Error, e.Cancelled, null));
                                }
                            }
                        }
                    };
                }
                // This is sent while the lock is held, so the counter value sent with the request
                // and the one a completion compares against cannot change in between.
                m_client.IsTokenStillValidAsync(GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// IsTokenStillValidCompleted event
        /// </summary>
        public virtual event EventHandler<AsyncCompletedEventArgs<bool>> IsTokenStillValidCompleted;

        /// <summary>
        /// Revokes the specified security token
        /// </summary>
        /// <param name="username">The user name</param>
        /// <param name="securityToken">The security token to revoke</param>
        public virtual void RevokeSecurityToken(string username, string securityToken)
        {
            m_client.RevokeSecurityToken(username, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Asynchronous call to revoke the specified security token
        /// </summary>
        /// <param name="username">The user name</param>
        /// <param name="securityToken">The security token to revoke</param>
        /// <remarks>Must be associated to the RevokeSecurityTokenCompleted event</remarks>
        public virtual void RevokeSecurityTokenAsync(string username, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter += 1;
                // The timer reports a TimeoutException through the event with no user state.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (RevokeSecurityTokenCompleted != null)
                        {
                            RevokeSecurityTokenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(new TimeoutException(), false, null));
                        }
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.RevokeSecurityTokenCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            // A stale or timed-out completion is dropped, so a revoke that answers
                            // late does not raise a second event.
                            if ((m_hasTimedOut) || ((int)e.UserState < m_counter))
                            {
                                return;
                            }

                            if (RevokeSecurityTokenCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // Success carries no result value, only a null error.
                                    RevokeSecurityTokenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(null, e.Cancelled, null));
                                }
                                else
                                {
                                    RevokeSecurityTokenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, null));
                                }
                            }
                        }
                    };
                }
                m_client.RevokeSecurityTokenAsync(username, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// RevokeSecurityTokenCompleted event
        /// </summary>
        public virtual event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RevokeSecurityTokenCompleted;

        /// <summary>
        /// CreateSecurityTokenForDomainCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<CreateSecurityTokenResult>> CreateSecurityTokenForDomainCompleted;

        /// <summary>
        /// UpgradeSecurityTokenWithLimitedAccessCompleted event
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpgradeSecurityTokenWithLimitedAccessCompleted;

        /// <summary>
        /// LinkAccountToBrandedAppCompleted event
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LinkAccountToBrandedAppCompleted;

        /// <summary>
        /// Retrieves the version of the web service
        /// </summary>
        /// <returns>The web service version</returns>
        public virtual string GetWebServiceVersion()
        {
            return m_client.GetServiceVersion();
        }

        /// <summary>
        /// Asynchronous call to retrieve the version of the web service
        /// </summary>
        /// <remarks>Must be associated to the GetWebServiceVersionCompleted event</remarks>
        public virtual void GetWebServiceVersionAsync()
        {
            // The handler is attached on the first call only and reused by later calls.
            if (TryMarkHooked())
            {
                m_client.GetServiceVersionCompleted += (sender, e) =>
                {
                    if (GetWebServiceVersionCompleted != null)
                    {
                        if (e.Error == null)
                        {
                            GetWebServiceVersionCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, e.UserState));
                        }
                        else
                        {
                            GetWebServiceVersionCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            }
            m_client.GetServiceVersionAsync();
        }

        /// <summary>
        /// GetWebServiceVersionCompleted event
        /// </summary>
        public virtual event EventHandler<AsyncCompletedEventArgs<string>> GetWebServiceVersionCompleted;

        /// <summary>
        /// Asynchronous call to check the access to the specified content. Access is granted without querying the service.
        /// </summary>
        /// <param name="contentReference">The reference of the content</param>
        /// <param name="securityToken">A valid security token</param>
        /// <remarks>Must be associated to the CheckContentAccessCompleted event</remarks>
        public virtual void CheckContentAccessAsync(DCPReference contentReference, string securityToken)
        {
            // No request is made. Read and Write access is reported straight away, and only when a
            // subscriber exists.
            if (CheckContentAccessCompleted != null)
            {
                ContentAccessFlags accessFlags = ContentAccessFlags.CONTENT_EXISTS | ContentAccessFlags.HAS_READ_ACCESS_RIGHT;
                CheckContentAccessCompleted(this, new AsyncCompletedEventArgs<ContentAccessFlags>(accessFlags, false, null));
            }
        }

        /// <summary>
        /// CheckContentAccessCompleted event
        /// </summary>
        public virtual event EventHandler<AsyncCompletedEventArgs<ContentAccessFlags>> CheckContentAccessCompleted;

        /// <summary>
        /// ContentExistsInDatabaseCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<bool>> ContentExistsInDatabaseCompleted;

        #region IWebServiceClientManageContent

        /// <summary>
        /// GetAnnotationListCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<TextualAnnotation[]>> GetAnnotationListCompleted;

        /// <summary>
        /// GetAttachedFileListCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<DownloadFileInfo[]>> GetAttachedFileListCompleted;

        /// <summary>
        /// GetChannelExtendedInfoCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<ChannelExtended>> GetChannelExtendedInfoCompleted;

        /// <summary>
        /// Retrieves the basic information on a Channel
        /// </summary>
        /// <param name="channelId">Identifier of the channel</param>
        /// <param name="securityToken">A valid security token</param>
        /// <returns>Non-null basic information</returns>
        /// <exception cref="Exception">Any error that occurred</exception>
        public ChannelBasic GetChannelInfo(long channelId, string securityToken)
        {
            return m_client.GetChannelInfo(channelId, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Asynchronous call to retrieve the basic information on a Channel
        /// </summary>
        /// <param name="channelId">Identifier of the channel</param>
        /// <param name="securityToken">A valid security token</param>
        /// <remarks>Must be associated to the GetChannelInfoCompleted event</remarks>
        public void GetChannelInfoAsync(long channelId, string securityToken)
        {
            lock (m_mutex)
            {
                // This follows the same timeout and counter sequence as the other guarded calls:
                // stop the old timer, clear the flag, raise the counter, then start a new timer.
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter += 1;
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (GetChannelInfoCompleted != null)
                        {
                            GetChannelInfoCompleted(this, new AsyncCompletedEventArgs<ChannelBasic>(new TimeoutException(), false, null));
                        }
                        return;
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetChannelInfoCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            // A completion is ignored when its counter is below the current one or
                            // after a timeout.
                            if ((m_hasTimedOut) || ((int)e.UserState < m_counter))
                            {
                                return;
                            }

                            if (GetChannelInfoCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    GetChannelInfoCompleted(this, new AsyncCompletedEventArgs<ChannelBasic>(e.Result, e.Cancelled, null));
                                }
                                else
                                {
                                    GetChannelInfoCompleted(this, new AsyncCompletedEventArgs<ChannelBasic>(e.Error, e.Cancelled, null));
                                }
                            }
                        }
                    };
                }
                // The counter passed as user state is what the completion compares against.
                m_client.GetChannelInfoAsync(channelId, GetSecurityToken(securityToken), m_counter);
            }
        }
        /// <summary>
        /// GetChannelInfoCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<ChannelBasic>> GetChannelInfoCompleted;

        /// <summary>
        /// Asynchronous call to get the number of media files (video, images, and audio) described by the dynamic segments
        /// referenced by a Channel
        /// </summary>
        /// <param name="channelId">Identifier of the channel</param>
        /// <param name="collectionId">Identifier of the collection</param>
        /// <param name="searchContext">Context of the search to refine the search (associated filtering keywords, search text...)</param>
        /// <param name="securityToken">A valid security token</param>
        /// <remarks>Must be associated to the GetChannelSegmentInfoCountCompleted event</remarks>
        public void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, SearchContext searchContext, string securityToken)
        {
            // This overload passes null for the final argument of the extended overload.
            this.GetChannelSegmentInfoCountAsync(channelId, collectionId, searchContext, securityToken, null);
        }

        /// <summary>
        /// GetChannelSegmentInfoCountCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<long>> GetChannelSegmentInfoCountCompleted;

        /// <summary>
        /// Asynchronous call to get the list of Segment Information 
        /// </summary>
        /// <param name="channelId">Identifier of the channel</param>
        /// <param name="collectionId">Identifier of the collection</param>
        /// <param name="searchContext">Context of the search to refine the search (associated filtering keywords, search text...)</param>
        /// <param name="startIndex">1-based index to start the search</param>
        /// <param name="endIndex">Last item of the search</param>
        /// <param name="securityToken">A valid security token</param>
        /// <remarks>Must be associated to the GetChannelSegmentInfoListCompleted event</remarks>
        public void GetChannelSegmentInfoListAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken)
        {
            this.GetChannelSegmentInfoListAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
        }

        /// <summary>
        /// GetChannelSegmentInfoListCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<SegmentSearchInfo[]>> GetChannelSegmentInfoListCompleted;

        /// <summary>
        /// Asynchronous call to get the list of Segment Information 
        /// </summary>
        /// <param name="channelId">Identifier of the channel</param>
        /// <param name="collectionId">Identifier of the collection</param>
        /// <param name="searchContext">Context of the search to refine the search (associated filtering keywords, search text...)</param>
        /// <param name="startIndex">1-based index to start the search</param>
        /// <param name="endIndex">Last item of the search</param>
        /// <param name="securityToken">A valid security token</param>
        /// <remarks>Must be associated to the GetChannelSegmentInfoListPageCompleted event</remarks>
        public void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken)
        {
            this.GetChannelSegmentInfoListPageAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
        }

        /// <summary>
        /// GetChannelSegmentInfoListPageCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<SegmentSearchInfoListPage>> GetChannelSegmentInfoListPageCompleted;

        /// <summary>
        /// GetCollectionExtendedInfoCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<CollectionExtended>> GetCollectionExtendedInfoCompleted;

        /// <summary>
        /// Retrieves the basic information on a Collection
        /// </summary>
        /// <param name="channelId">Identifier of the channel</param>
        /// <param name="collectionId">Identifier of the collection</param>
        /// <param name="securityToken">A valid security token</param>
        /// <returns>Non-null basic information</returns>
        /// <exception cref="Exception">Any error that occurred</exception>
        public CollectionBasic GetCollectionInfo(long channelId, long collectionId, string securityToken)
        {
            // Only the collection identifier is sent; channelId is not used.
            return m_client.GetCollectionInfo(collectionId, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Asynchronous call to retrieve the basic information on a Collection
        /// </summary>
        /// <param name="channelId">Identifier of the channel</param>
        /// <param name="collectionId">Identifier of the collection</param>
        /// <param name="securityToken">A valid security token</param>
        /// <remarks>Must be associated to the GetCollectionInfoCompleted event</remarks>
        public void GetCollectionInfoAsync(long channelId, long collectionId, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter += 1;
                // The timer fires once after TIMEOUT seconds and raises a TimeoutException unless
                // a completion stops it first.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (GetCollectionInfoCompleted != null)
                        {
                            GetCollectionInfoCompleted(this, new AsyncCompletedEventArgs<CollectionBasic>(new TimeoutException(), false, null));
                        }
                        return;
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetCollectionInfoCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            // A late or superseded answer is ignored, so the event fires only once
                            // per current call.
                            if ((m_hasTimedOut) || ((int)e.UserState < m_counter))
                            {
                                return;
                            }

                            if (GetCollectionInfoCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    GetCollectionInfoCompleted(this, new AsyncCompletedEventArgs<CollectionBasic>(e.Result, e.Cancelled, null));
                                }
                                else
                                {
                                    GetCollectionInfoCompleted(this, new AsyncCompletedEventArgs<CollectionBasic>(e.Error, e.Cancelled, null));
                                }
                            }
                        }
                    };
                }
                // The request is sent inside the lock, together with the counter value just
                // assigned.
                m_client.GetCollectionInfoAsync(collectionId, GetSecurityToken(securityToken), m_counter);
            }
        }
        /// <summary>
        /// GetCollectionInfoCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<CollectionBasic>> GetCollectionInfoCompleted;

        /// <summary>
        /// GetCollectionSeatedMemberListCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<UserInfo[]>> GetCollectionSeatedMemberListCompleted;

        /// <summary>
        /// GetFilterListCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<FilteringKeywordLists>> GetFilterListCompleted;

        /// <summary>
        /// GetHighQualityVideoFileCountCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<int>> GetHighQualityVideoFileCountCompleted;

        /// <summary>
        /// GetHighQualityVideoFileListCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<DownloadFileInfo[]>> GetHighQualityVideoFileListCompleted;

        /// <summary>
        /// Asynchronous call to retrieve a list of channels the user has the manage right. It returns an empty list if the user doesn't have this right on any channel.
        /// </summary>
        /// <param name="securityToken">Session security token</param>
        /// <remarks>Must be associated to the .GetManageableChannelListCompleted event</remarks>
        public void GetManageableChannelListAsync(string securityToken)
        {
            GetManageableChannelListAsync(securityToken, null);
        }

        /// <summary>
        /// GetManageableChannelListCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<ChannelBasic[]>> GetManageableChannelListCompleted;

        /// <summary>
        /// Asynchronous call to retrieve a list of collections in the specified channel the user has the manage right on channel or on the specified
        /// collection. It returns an empty list if the user doesn't have this right on any collection in the specified channel.
        /// </summary>
        /// <param name="channelId">Identifier of the channel</param>
        /// <param name="securityToken">Session security token</param>
        /// <remarks>Must be associated to the GetManageableCollectionListCompleted event</remarks>
        public void GetManageableCollectionListAsync(long channelId, string securityToken)
        {
            GetManageableCollectionListAsync(channelId, securityToken, null);
        }

        /// <summary>
        /// GetManageableCollectionListCompleted event
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<CollectionBasic[]>> GetManageableCollectionListCompleted;

        /// <summary>
        /// Retrieves the extended information on a Match
        /// </summary>
        /// <param name="channelId">Identifier of the channel</param>
        /// <param name="collectionId">Identifier of the collection</param>
        /// <param name="matchId">Identifier of the Match</param>
        /// <param name="securityToken">A valid security token</param>
        /// <returns>Non-null extended information</returns>
        /// <exception cref="Exception">Any error that occurred</exception>
        public MatchExtended GetMatchExtendedInfo(long channelId, long collectionId, long matchId, string securityToken)
        {
            // The collection identifier is not sent; only the channel and match identifiers are.
            return m_client.GetMatchExtendedInfo(channelId, matchId, GetSecurityToken(securityToken));
        }
        #endregion
    }
}
