/*
 * Forwards each web-service operation to a WebServiceClientRenmevikSoftwareAdapter, creating a new
 * adapter for every call, so calls share no state except the static server base URL. Synchronous
 * methods return whatever the adapter returns. Most asynchronous methods wrap the adapter call in
 * a QueryRetry, subscribe the retry's CompletedAsyncAction to the adapter's matching completion
 * event, give the retry a name and then call Try. Calls that take a security token pass it to
 * QueryRetry and read it back through GetSecurityToken each time the request is sent.
 * CreateSecurityTokenForDomainAsync and RevokeSecurityTokenAsync skip QueryRetry and relay the
 * adapter's completion event directly.
 */
using System;

namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClient : IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientUpload, IWebServiceClientAccount, IWebServiceClientActivation
    {
        /// <summary>
        /// Static and stored on the adapter type, so setting it changes the target for every client
        /// instance and every adapter created afterwards, including adapters for requests started
        /// later from existing clients.
        /// </summary>
        public static string ServerBaseUrl
        {
            get
            {
                return WebServiceClientRenmevikSoftwareAdapter.ServerBaseUrl;
            }
            set
            {
                WebServiceClientRenmevikSoftwareAdapter.ServerBaseUrl = value;
            }
        }

        /// <summary>
        /// The only way to get an instance outside this class or a subclass, because the
        /// constructor is protected.
        /// </summary>
        public static WebServiceClient Create()
        {
            return new WebServiceClient();
        }

        /// <summary>
        /// Read-only pass-through of the adapter's static value; this class adds no version logic
        /// of its own.
        /// </summary>
        public static string InterfaceVersion
        {
            get
            {
                return WebServiceClientRenmevikSoftwareAdapter.InterfaceVersion;
            }
        }

        protected WebServiceClient()
        {
        }

        /// <summary>
        /// Each operation calls this once, so no adapter or its event subscriptions outlive a
        /// single request and handlers never pile up across calls.
        /// </summary>
        private WebServiceClientRenmevikSoftwareAdapter CreateAdapter()
        {
            return new WebServiceClientRenmevikSoftwareAdapter();
        }

        #region CheckContentAccess
        /// <summary>
        /// Blocking call on a fresh adapter with no retry; exceptions from the adapter reach the
        /// caller unchanged.
        /// </summary>
        public global::Renmevik.Library.Web.ContentAccessFlags CheckContentAccess(global::Renmevik.Library.Base.DCPReference contentReference, string securityToken)
        {
            return CreateAdapter().CheckContentAccess(contentReference, securityToken);
        }
        /// <summary>
        /// The result is delivered only through CheckContentAccessCompleted; the method returns
        /// before the request completes.
        /// </summary>
        public void CheckContentAccessAsync(global::Renmevik.Library.Base.DCPReference contentReference, string securityToken)
        {
            var adapter = CreateAdapter();
            // Declared as null first so the lambda on the next line can capture the variable and
            // read the finished retry object; the lambda runs only from Try, after the assignment
            // has completed.
            QueryRetry<global::Renmevik.Library.Web.ContentAccessFlags> retry = null;
            // Passing this.CheckContentAccessCompleted from inside the class hands over the
            // event's current delegate value, so handlers must be attached before this call;
            // handlers added later are not part of that value, and if none are attached the value
            // passed is null. The token is read through retry.GetSecurityToken() on each send
            // instead of reusing the captured argument.
            retry = new QueryRetry<global::Renmevik.Library.Web.ContentAccessFlags>(securityToken, () => { adapter.CheckContentAccessAsync(contentReference, retry.GetSecurityToken()); }, this.CheckContentAccessCompleted);
            // Subscribed before Try so the retry's handler is in place before the first request is
            // started.
            adapter.CheckContentAccessCompleted += retry.CompletedAsyncAction;
            retry.Name = "CheckContentAccessAsync";
            // Starts the first attempt by running the lambda given to the constructor.
            retry.Try();
        }
        /// <summary>
        /// Raised with the result or error once the retry has finished handling the adapter's
        /// completion.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.Library.Web.ContentAccessFlags>> CheckContentAccessCompleted;
        #endregion

        #region CreateSecurityToken
        /// <summary>
        /// Blocking call with no retry; the overload below takes a user name and password instead
        /// of a LoginInfo.
        /// </summary>
        public global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult CreateSecurityToken(global::Renmevik.DCPSecurity.Base.LoginInfo loginInfo)
        {
            return CreateAdapter().CreateSecurityToken(loginInfo);
        }
        public global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult CreateSecurityToken(string username, string password)
        {
            return CreateAdapter().CreateSecurityToken(username, password);
        }
        /// <summary>
        /// Uses the QueryRetry constructor without a token, because this call is what produces a
        /// token.
        /// </summary>
        public void CreateSecurityTokenAsync(global::Renmevik.DCPSecurity.Base.LoginInfo loginInfo)
        {
            var adapter = CreateAdapter();
            var retry = new QueryRetry<global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>(() => { adapter.CreateSecurityTokenAsync(loginInfo); }, this.CreateSecurityTokenCompleted);
            adapter.CreateSecurityTokenCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreateSecurityTokenAsync";
            retry.Try();
        }
        /// <summary>
        /// Same flow as the LoginInfo overload; both overloads report through the shared
        /// CreateSecurityTokenCompleted event, so a handler cannot tell from the event alone which
        /// overload started the request.
        /// </summary>
        public void CreateSecurityTokenAsync(string username, string password)
        {
            var adapter = CreateAdapter();
            var retry = new QueryRetry<global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>(() => { adapter.CreateSecurityTokenAsync(username, password); }, this.CreateSecurityTokenCompleted);
            adapter.CreateSecurityTokenCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreateSecurityTokenAsync";
            retry.Try();
        }
        /// <summary>
        /// Shared by both CreateSecurityTokenAsync overloads.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>> CreateSecurityTokenCompleted;
        #endregion

        #region CreateExternalLoginSecurityToken
        /// <summary>
        /// Blocking call with no retry that returns a token result for an external login.
        /// </summary>
        public global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult CreateExternalLoginSecurityToken(global::Renmevik.DCPSecurity.Base.ExternalLoginInfo externalLoginInfo)
        {
            return CreateAdapter().CreateExternalLoginSecurityToken(externalLoginInfo);
        }
        /// <summary>
        /// Same QueryRetry flow without a token, reporting through
        /// CreateExternalLoginSecurityTokenCompleted.
        /// </summary>
        public void CreateExternalLoginSecurityTokenAsync(global::Renmevik.DCPSecurity.Base.ExternalLoginInfo externalLoginInfo)
        {
            var adapter = CreateAdapter();
            var retry = new QueryRetry<global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>(() => { adapter.CreateExternalLoginSecurityTokenAsync(externalLoginInfo); }, this.CreateExternalLoginSecurityTokenCompleted);
            adapter.CreateExternalLoginSecurityTokenCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreateExternalLoginSecurityTokenAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>> CreateExternalLoginSecurityTokenCompleted;
        #endregion

        #region CreateAutomaticSecurityToken
        /// <summary>
        /// Two blocking overloads, one taking an AutomaticLoginInfo and one taking only the id
        /// string.
        /// </summary>
        public global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult CreateAutomaticSecurityToken(global::Renmevik.DCPSecurity.Base.AutomaticLoginInfo automaticLoginInfo)
        {
            return CreateAdapter().CreateAutomaticSecurityToken(automaticLoginInfo);
        }
        public global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult CreateAutomaticSecurityToken(string automaticLoginId)
        {
            return CreateAdapter().CreateAutomaticSecurityToken(automaticLoginId);
        }
        /// <summary>
        /// Unlike every other async method here, this one sets AskUserBeforeRetry to false before
        /// starting.
        /// </summary>
        public void CreateAutomaticSecurityTokenAsync(global::Renmevik.DCPSecurity.Base.AutomaticLoginInfo automaticLoginInfo)
        {
            var adapter = CreateAdapter();
            var retry = new QueryRetry<global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>(() => { adapter.CreateAutomaticSecurityTokenAsync(automaticLoginInfo); }, this.CreateAutomaticSecurityTokenCompleted);
            // Set before Try so the first attempt already runs with this setting.
            retry.AskUserBeforeRetry = false;
            adapter.CreateAutomaticSecurityTokenCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreateAutomaticSecurityTokenAsync";
            retry.Try();
        }
        /// <summary>
        /// Leaves AskUserBeforeRetry at the value QueryRetry starts with, unlike the
        /// AutomaticLoginInfo overload, yet reports through the same completion event.
        /// </summary>
        public void CreateAutomaticSecurityTokenAsync(string automaticLoginId)
        {
            var adapter = CreateAdapter();
            var retry = new QueryRetry<global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>(() => { adapter.CreateAutomaticSecurityTokenAsync(automaticLoginId); }, this.CreateAutomaticSecurityTokenCompleted);
            adapter.CreateAutomaticSecurityTokenCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreateAutomaticSecurityTokenAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>> CreateAutomaticSecurityTokenCompleted;
        #endregion
                
        #region SignIn
        /// <summary>
        /// Each of the three SignIn methods starts a request with a different kind of login info.
        /// </summary>
        public void SignInDirectAsync(global::Renmevik.DCPSecurity.Base.LoginInfo loginInfo)
        {
            var adapter = CreateAdapter();
            var retry = new QueryRetry<global::Renmevik.DCPSecurity.Base.SignInResponse>(() => { adapter.SignInDirectAsync(loginInfo); }, this.SignInCompleted);
            adapter.SignInCompleted += retry.CompletedAsyncAction;
            retry.Name = "SignInDirectAsync";
            retry.Try();
        }
        /// <summary>
        /// Same flow as SignInDirectAsync but sends an AutomaticLoginInfo; AskUserBeforeRetry is
        /// left as QueryRetry sets it.
        /// </summary>
        public void SignInAutomaticAsync(global::Renmevik.DCPSecurity.Base.AutomaticLoginInfo automaticLoginInfo)
        {
            var adapter = CreateAdapter();
            var retry = new QueryRetry<global::Renmevik.DCPSecurity.Base.SignInResponse>(() => { adapter.SignInAutomaticAsync(automaticLoginInfo); }, this.SignInCompleted);
            adapter.SignInCompleted += retry.CompletedAsyncAction;
            retry.Name = "SignInAutomaticAsync";
            retry.Try();
        }
        /// <summary>
        /// Same flow with an ExternalLoginInfo.
        /// </summary>
        public void SignInExternalAsync(global::Renmevik.DCPSecurity.Base.ExternalLoginInfo externalLoginInfo)
        {
            var adapter = CreateAdapter();
            var retry = new QueryRetry<global::Renmevik.DCPSecurity.Base.SignInResponse>(() => { adapter.SignInExternalAsync(externalLoginInfo); }, this.SignInCompleted);
            adapter.SignInCompleted += retry.CompletedAsyncAction;
            retry.Name = "SignInExternalAsync";
            retry.Try();
        }
        /// <summary>
        /// Shared by all three SignIn variants, so handlers must track for themselves which variant
        /// they started.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.DCPSecurity.Base.SignInResponse>> SignInCompleted;
        #endregion

        #region IsTokenStillValid
        /// <summary>
        /// Blocking validity check on a fresh adapter; it does not go through QueryRetry.
        /// </summary>
        public bool IsTokenStillValid(string token)
        {
            return CreateAdapter().IsTokenStillValid(token);
        }
        /// <summary>
        /// Uses the QueryRetry constructor without a token, so the token being checked is sent
        /// exactly as passed on every attempt.
        /// </summary>
        public void IsTokenStillValidAsync(string token)
        {
            var adapter = CreateAdapter();
            var retry = new QueryRetry<bool>(() => { adapter.IsTokenStillValidAsync(token); }, this.IsTokenStillValidCompleted);
            adapter.IsTokenStillValidCompleted += retry.CompletedAsyncAction;
            retry.Name = "IsTokenStillValidAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<bool>> IsTokenStillValidCompleted;
        #endregion

        #region CreateSecurityTokenForDomain
        /// <summary>
        /// Blocking call with no retry.
        /// </summary>
        public global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult CreateSecurityTokenForDomain(long channelId, string domain)
        {
            return CreateAdapter().CreateSecurityTokenForDomain(channelId, domain);
        }
        /// <summary>
        /// Completion is relayed directly without retry, so a failed request is reported once
        /// through the event with no further attempt.
        /// </summary>
        public void CreateSecurityTokenForDomainAsync(long channelId, string domain)
        {
            WebServiceClientRenmevikSoftwareAdapter s = this.CreateAdapter();
            // The lambda re-raises the adapter's event with this client as the sender, so
            // subscribers never see the adapter instance.
            s.CreateSecurityTokenForDomainCompleted += (sender, e) =>
            {
                // The event is read when the request completes, not when it starts, so handlers
                // attached after the call still receive the result; if none are attached the
                // result is dropped.
                if (this.CreateSecurityTokenForDomainCompleted != null)
                    this.CreateSecurityTokenForDomainCompleted(this, e);
            };
            // Started after the handler is attached so the completion cannot arrive before the
            // handler is in place.
            s.CreateSecurityTokenForDomainAsync(channelId, domain);
        }
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.DCPSecurity.Base.CreateSecurityTokenResult>> CreateSecurityTokenForDomainCompleted;
        #endregion

        #region RevokeSecurityToken
        /// <summary>
        /// Blocking call; nothing is returned, and errors reach the caller as exceptions from the
        /// adapter.
        /// </summary>
        public void RevokeSecurityToken(string username, global::Renmevik.DCPSecurity.Base.ClientAppInfo clientAppInfo, string securityToken)
        {
            CreateAdapter().RevokeSecurityToken(username, clientAppInfo, securityToken);
        }
        /// <summary>
        /// Relays completion the same way as CreateSecurityTokenForDomainAsync, with no retry and
        /// the event read at completion time.
        /// </summary>
        public void RevokeSecurityTokenAsync(string username, global::Renmevik.DCPSecurity.Base.ClientAppInfo clientAppInfo, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter s = this.CreateAdapter();
            s.RevokeSecurityTokenCompleted += (sender, e) =>
            {
                if (this.RevokeSecurityTokenCompleted != null)
                    this.RevokeSecurityTokenCompleted(this, e);
            };
            s.RevokeSecurityTokenAsync(username, clientAppInfo, securityToken);
        }
        /// <summary>
        /// Uses the non-generic System.ComponentModel.AsyncCompletedEventArgs because the operation
        /// returns no value.
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RevokeSecurityTokenCompleted;
        #endregion

        #region UpgradeSecurityTokenWithLimitedAccess
        /// <summary>
        /// Blocking call that returns nothing.
        /// </summary>
        public void UpgradeSecurityTokenWithLimitedAccess(string token, global::Renmevik.DCPSecurity.Base.LimitedAccessRequest limitedAccessRequest)
        {
            CreateAdapter().UpgradeSecurityTokenWithLimitedAccess(token, limitedAccessRequest);
        }
        /// <summary>
        /// Uses the non-generic QueryRetry because the operation has no result value.
        /// </summary>
        public void UpgradeSecurityTokenWithLimitedAccessAsync(string token, global::Renmevik.DCPSecurity.Base.LimitedAccessRequest limitedAccessRequest)
        {
            var adapter = CreateAdapter();
            // The token is passed straight into the lambda rather than through a token-aware
            // QueryRetry, so every attempt sends the same token given here.
            var retry = new QueryRetry(() => { adapter.UpgradeSecurityTokenWithLimitedAccessAsync(token, limitedAccessRequest); }, this.UpgradeSecurityTokenWithLimitedAccessCompleted);
            adapter.UpgradeSecurityTokenWithLimitedAccessCompleted += retry.CompletedAsyncAction;
            retry.Name = "UpgradeSecurityTokenWithLimitedAccessAsync";
            retry.Try();
        }
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpgradeSecurityTokenWithLimitedAccessCompleted;
        #endregion

        #region GetAnnotationList
        /// <summary>
        /// Blocking call returning the array from the adapter unchanged.
        /// </summary>
        public global::Renmevik.Library.Base.TextualAnnotation[] GetAnnotationList(long matchId, long segmentId, string securityToken)
        {
            return CreateAdapter().GetAnnotationList(matchId, segmentId, securityToken);
        }
        /// <summary>
        /// Follows the token-aware retry pattern; matchId and segmentId are captured and sent
        /// unchanged on every attempt.
        /// </summary>
        public void GetAnnotationListAsync(long matchId, long segmentId, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<global::Renmevik.Library.Base.TextualAnnotation[]> retry = null;
            retry = new QueryRetry<global::Renmevik.Library.Base.TextualAnnotation[]>(securityToken, () => { adapter.GetAnnotationListAsync(matchId, segmentId, retry.GetSecurityToken()); }, this.GetAnnotationListCompleted);
            adapter.GetAnnotationListCompleted += retry.CompletedAsyncAction;
            // This label has no Async suffix, unlike the method name; anything that matches
            // retries by name must use the string as written.
            retry.Name = "GetAnnotationList";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.Library.Base.TextualAnnotation[]>> GetAnnotationListCompleted;
        #endregion

        #region GetAnonymousToken
        /// <summary>
        /// Blocking call; no token is needed to request one.
        /// </summary>
        public string GetAnonymousToken()
        {
            return CreateAdapter().GetAnonymousToken();
        }
        /// <summary>
        /// Tokenless QueryRetry, reporting the token string through GetAnonymousTokenCompleted.
        /// </summary>
        public void GetAnonymousTokenAsync()
        {
            var adapter = CreateAdapter();
            var retry = new QueryRetry<string>(() => { adapter.GetAnonymousTokenAsync(); }, this.GetAnonymousTokenCompleted);
            adapter.GetAnonymousTokenCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetAnonymousTokenAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<string>> GetAnonymousTokenCompleted;
        #endregion

        #region LinkAccountToBrandedApp
        /// <summary>
        /// Blocking call that returns nothing.
        /// </summary>
        public void LinkAccountToBrandedApp(long channelId, string securityToken)
        {
            CreateAdapter().LinkAccountToBrandedApp(channelId, securityToken);
        }
        /// <summary>
        /// Non-generic QueryRetry built with the token constructor, so the token can be read again
        /// on each attempt even though no value comes back.
        /// </summary>
        public void LinkAccountToBrandedAppAsync(long channelId, string securityToken)
        {
            var adapter = CreateAdapter();
            // Declared as null before assignment so the lambda can read the finished retry's
            // GetSecurityToken.
            QueryRetry retry = null;
            retry = new QueryRetry(securityToken, () => { adapter.LinkAccountToBrandedAppAsync(channelId, retry.GetSecurityToken()); }, this.LinkAccountToBrandedAppCompleted);
            adapter.LinkAccountToBrandedAppCompleted += retry.CompletedAsyncAction;
            retry.Name = "LinkAccountToBrandedAppAsync";
            retry.Try();
        }
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LinkAccountToBrandedAppCompleted;
        #endregion

        #region GetAttachedFileList
        /// <summary>
        /// canDownloadHQVideo is passed through unchanged; this class does not interpret it.
        /// </summary>
        public global::Renmevik.Library.Base.DownloadFileInfo[] GetAttachedFileList(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo)
        {
            return CreateAdapter().GetAttachedFileList(channelId, collectionId, matchId, securityToken, canDownloadHQVideo);
        }
        /// <summary>
        /// All id arguments and the flag are captured once; only the token is read again on each
        /// attempt.
        /// </summary>
        public void GetAttachedFileListAsync(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo)
        {
            var adapter = CreateAdapter();
            QueryRetry<global::Renmevik.Library.Base.DownloadFileInfo[]> retry = null;
            retry = new QueryRetry<global::Renmevik.Library.Base.DownloadFileInfo[]>(securityToken, () => { adapter.GetAttachedFileListAsync(channelId, collectionId, matchId, retry.GetSecurityToken(), canDownloadHQVideo); }, this.GetAttachedFileListCompleted);
            adapter.GetAttachedFileListCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetAttachedFileListAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.Library.Base.DownloadFileInfo[]>> GetAttachedFileListCompleted;
        #endregion

        #region GetChannelExtendedInfo
        /// <summary>
        /// Blocking call returning the extended channel data from the adapter.
        /// </summary>
        public global::Renmevik.Library.Base.ChannelExtended GetChannelExtendedInfo(long channelId, string securityToken)
        {
            return CreateAdapter().GetChannelExtendedInfo(channelId, securityToken);
        }
        public void GetChannelExtendedInfoAsync(long channelId, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<global::Renmevik.Library.Base.ChannelExtended> retry = null;
            retry = new QueryRetry<global::Renmevik.Library.Base.ChannelExtended>(securityToken, () => { adapter.GetChannelExtendedInfoAsync(channelId, retry.GetSecurityToken()); }, this.GetChannelExtendedInfoCompleted);
            adapter.GetChannelExtendedInfoCompleted += retry.CompletedAsyncAction;
            // As with the other Info labels, the name omits the Async suffix that the method name
            // carries.
            retry.Name = "GetChannelExtendedInfo";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.Library.Base.ChannelExtended>> GetChannelExtendedInfoCompleted;
        #endregion

        #region GetChannelInfo
        /// <summary>
        /// Blocking call returning the basic channel data.
        /// </summary>
        public global::Renmevik.Library.Base.ChannelBasic GetChannelInfo(long channelId, string securityToken)
        {
            return CreateAdapter().GetChannelInfo(channelId, securityToken);
        }
        public void GetChannelInfoAsync(long channelId, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<global::Renmevik.Library.Base.ChannelBasic> retry = null;
            retry = new QueryRetry<global::Renmevik.Library.Base.ChannelBasic>(securityToken, () => { adapter.GetChannelInfoAsync(channelId, retry.GetSecurityToken()); }, this.GetChannelInfoCompleted);
            adapter.GetChannelInfoCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetChannelInfo";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.Library.Base.ChannelBasic>> GetChannelInfoCompleted;
        #endregion

        #region GetChannelSegmentInfoCount
        /// <summary>
        /// Blocking call; searchContext is passed by reference to the adapter, not copied here.
        /// </summary>
        public long GetChannelSegmentInfoCount(long channelId, long collectionId, global::Renmevik.Library.Base.SearchContext searchContext, string securityToken)
        {
            return CreateAdapter().GetChannelSegmentInfoCount(channelId, collectionId, searchContext, securityToken);
        }
        /// <summary>
        /// Delegates to the userState overload with null, so both overloads share one code path.
        /// </summary>
        public void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, global::Renmevik.Library.Base.SearchContext searchContext, string securityToken)
        {
            GetChannelSegmentInfoCountAsync(channelId, collectionId, searchContext, securityToken, null);
        }
        /// <summary>
        /// userState is forwarded to the adapter on every attempt; the completion event carries no
        /// other tag, so callers running several counts at once can use it to tell requests apart.
        /// </summary>
        public void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, global::Renmevik.Library.Base.SearchContext searchContext, string securityToken, object userState)
        {
            var adapter = CreateAdapter();
            QueryRetry<long> retry = null;
            // Only the token is read again on each attempt; the other arguments, including
            // userState, stay as captured.
            retry = new QueryRetry<long>(securityToken, () => { adapter.GetChannelSegmentInfoCountAsync(channelId, collectionId, searchContext, retry.GetSecurityToken(), userState); }, this.GetChannelSegmentInfoCountCompleted);
            adapter.GetChannelSegmentInfoCountCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetChannelSegmentInfoCountAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<long>> GetChannelSegmentInfoCountCompleted;
        #endregion

        #region GetChannelSegmentInfoList
        /// <summary>
        /// Blocking call; startIndex and endIndex go to the adapter unchecked, so range rules are
        /// whatever the service applies.
        /// </summary>
        public global::Renmevik.Library.Base.SegmentSearchInfo[] GetChannelSegmentInfoList(long channelId, long collectionId, global::Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken)
        {
            return CreateAdapter().GetChannelSegmentInfoList(channelId, collectionId, searchContext, startIndex, endIndex, securityToken);
        }
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void GetChannelSegmentInfoListAsync(long channelId, long collectionId, global::Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken)
        {
            GetChannelSegmentInfoListAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
        }
        public void GetChannelSegmentInfoListAsync(long channelId, long collectionId, global::Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState)
        {
            var adapter = CreateAdapter();
            QueryRetry<global::Renmevik.Library.Base.SegmentSearchInfo[]> retry = null;
            retry = new QueryRetry<global::Renmevik.Library.Base.SegmentSearchInfo[]>(securityToken, () => { adapter.GetChannelSegmentInfoListAsync(channelId, collectionId, searchContext, startIndex, endIndex, retry.GetSecurityToken(), userState); }, this.GetChannelSegmentInfoListCompleted);
            adapter.GetChannelSegmentInfoListCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetChannelSegmentInfoListAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.Library.Base.SegmentSearchInfo[]>> GetChannelSegmentInfoListCompleted;
        #endregion

        #region GetChannelSegmentInfoListPage
        /// <summary>
        /// Blocking call returning a page object rather than a bare array.
        /// </summary>
        public global::Renmevik.Library.Web.SegmentSearchInfoListPage GetChannelSegmentInfoListPage(long channelId, long collectionId, global::Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken)
        {
            return CreateAdapter().GetChannelSegmentInfoListPage(channelId, collectionId, searchContext, startIndex, endIndex, securityToken);
        }
        public void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, global::Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken)
        {
            GetChannelSegmentInfoListPageAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
        }
        /// <summary>
        /// Same retry pattern as GetChannelSegmentInfoListAsync, but completion carries a
        /// SegmentSearchInfoListPage.
        /// </summary>
        public void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, global::Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState)
        {
            var adapter = CreateAdapter();
            QueryRetry<global::Renmevik.Library.Web.SegmentSearchInfoListPage> retry = null;
            retry = new QueryRetry<global::Renmevik.Library.Web.SegmentSearchInfoListPage>(securityToken, () => { adapter.GetChannelSegmentInfoListPageAsync(channelId, collectionId, searchContext, startIndex, endIndex, retry.GetSecurityToken(), userState); }, this.GetChannelSegmentInfoListPageCompleted);
            adapter.GetChannelSegmentInfoListPageCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetChannelSegmentInfoListPageAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.Library.Web.SegmentSearchInfoListPage>> GetChannelSegmentInfoListPageCompleted;
        #endregion

        #region GetCollectionExtendedInfo
        /// <summary>
        /// Blocking call returning the extended collection data.
        /// </summary>
        public global::Renmevik.Library.Base.CollectionExtended GetCollectionExtendedInfo(long channelId, long collectionId, string securityToken)
        {
            return CreateAdapter().GetCollectionExtendedInfo(channelId, collectionId, securityToken);
        }
        public void GetCollectionExtendedInfoAsync(long channelId, long collectionId, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<global::Renmevik.Library.Base.CollectionExtended> retry = null;
            retry = new QueryRetry<global::Renmevik.Library.Base.CollectionExtended>(securityToken, () => { adapter.GetCollectionExtendedInfoAsync(channelId, collectionId, retry.GetSecurityToken()); }, this.GetCollectionExtendedInfoCompleted);
            adapter.GetCollectionExtendedInfoCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetCollectionExtendedInfo";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<global::Renmevik.Library.Base.CollectionExtended>> GetCollectionExtendedInfoCompleted;
        #endregion

        #region GetCollectionInfo
        /// <summary>
        /// Only a blocking form is defined here, so a caller on a UI thread waits for the full
        /// round trip.
        /// </summary>
        public global::Renmevik.Library.Base.CollectionBasic GetCollectionInfo(long channelId, long collectionId, string securityToken)
        {
            return CreateAdapter().GetCollectionInfo(channelId, collectionId, securityToken);
        }
        #endregion

    }
}
