/*
 * Wraps the platform's account, activation, tagging-template, synchronisation, upload and
 * match-editing operations, most of them in both a blocking and an asynchronous form. A blocking
 * method makes exactly one call on a fresh adapter from CreateAdapter and returns its answer. An
 * asynchronous method builds a QueryRetry from a lambda that starts the adapter's own asynchronous
 * call and from this facade's matching Completed event. It attaches retry.CompletedAsyncAction to
 * the adapter's completion event, names the retry and calls Try. In most token-bearing calls the
 * lambda reads the token through retry.GetSecurityToken(), so it sends whatever token the retry
 * holds when it runs. No adapter, retry or state is shared between two calls.
 */
using System;
using System.ComponentModel;
using Renmevik.DCPSecurity.Base;
using Renmevik.DCPSecurity.SecurityWebServices;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;
using KeywordListWithId = Renmevik.Library.Web.KeywordListWithId;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// The interface members the other parts of the facade lack, in their form: the blocking call
    /// goes once through a new adapter; the asynchronous one through QueryRetry.
    /// </summary>
    public partial class WebServiceClient
    {
        /// <summary>
        /// Each Completed event is read as a delegate value when its asynchronous method builds the
        /// QueryRetry; handlers must be attached before that method is called.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<CreateAccountResult>> CreateAccountCompleted;
        public event EventHandler<AsyncCompletedEventArgs<UserPersonalChannelRelatedInfo>> GetUserPersonnalChannelRelatedInfoCompleted;
        public event EventHandler<AsyncCompletedEventArgs<CreatePersonalAccessResult>> CreatePersonalAccessCompleted;
        public event EventHandler<AsyncCompletedEventArgs<CreateChannelResult>> CreatePersonalChannelCompleted;
        public event EventHandler<AsyncCompletedEventArgs<CreateCollectionResult>> CreateCollectionCompleted;
        public void CreateAccountAsync(string username, string email, string password, ClientAppInfo clientAppInfo, CreateAccountOptionalInfo accountInfo)
        {
            // A new adapter per call, so completion handlers attached below belong to this call
            // alone.
            var adapter = CreateAdapter();
            // Declared as null first because the lambda on the next line refers to retry, and C#
            // rejects reading a local inside its own initializer as unassigned.
            QueryRetry<CreateAccountResult> retry = null;
            // Built without a token: the lambda sends only the account data. Inside the class,
            // this.CreateAccountCompleted is the event's current delegate, so handlers added after
            // this call are not in it, and with none attached QueryRetry receives null.
            retry = new QueryRetry<CreateAccountResult>(() => { adapter.CreateAccountAsync(username, email, password, clientAppInfo, accountInfo); }, this.CreateAccountCompleted);
            // The reply is routed to the retry before Try starts the call, so it has a handler
            // whenever it arrives.
            adapter.CreateAccountCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreateAccountAsync";
            retry.Try();
        }
        public void GetUserPersonnalChannelRelatedInfoAsync(string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<UserPersonalChannelRelatedInfo> retry = null;
            // The constructor takes the caller's token, but the lambda asks
            // retry.GetSecurityToken() each time it runs, so a later attempt can send a different
            // token than the argument.
            retry = new QueryRetry<UserPersonalChannelRelatedInfo>(securityToken, () => { adapter.GetUserPersonnalChannelRelatedInfoAsync(retry.GetSecurityToken()); }, this.GetUserPersonnalChannelRelatedInfoCompleted);
            adapter.GetUserPersonnalChannelRelatedInfoCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetUserPersonnalChannelRelatedInfoAsync";
            retry.Try();
        }
        public void CreatePersonalAccessAsync(CreatePersonalAccessRequest personalAccessRequest, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<CreatePersonalAccessResult> retry = null;
            // The request object is captured by reference, so changes made to it before a later
            // attempt runs are what that attempt sends.
            retry = new QueryRetry<CreatePersonalAccessResult>(securityToken, () => { adapter.CreatePersonalAccessAsync(personalAccessRequest, retry.GetSecurityToken()); }, this.CreatePersonalAccessCompleted);
            adapter.CreatePersonalAccessCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreatePersonalAccessAsync";
            retry.Try();
        }
        public void CreatePersonalChannelAsync(CreateChannelRequest channelCreationInfo, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<CreateChannelResult> retry = null;
            retry = new QueryRetry<CreateChannelResult>(securityToken, () => { adapter.CreatePersonalChannelAsync(channelCreationInfo, retry.GetSecurityToken()); }, this.CreatePersonalChannelCompleted);
            adapter.CreatePersonalChannelCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreatePersonalChannelAsync";
            retry.Try();
        }
        public void CreateCollectionAsync(CreateCollectionRequest collectionInfo, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<CreateCollectionResult> retry = null;
            retry = new QueryRetry<CreateCollectionResult>(securityToken, () => { adapter.CreateCollectionAsync(collectionInfo, retry.GetSecurityToken()); }, this.CreateCollectionCompleted);
            adapter.CreateCollectionCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreateCollectionAsync";
            retry.Try();
        }
        /// <summary>
        /// Blocking: no QueryRetry is involved, so the token goes as given, nothing is retried and
        /// any exception the adapter throws reaches the caller.
        /// </summary>
        public CreateAccountResult CreateAccount(string username, string email, string password, ClientAppInfo clientAppInfo, CreateAccountOptionalInfo accountInfo)
        {
            return CreateAdapter().CreateAccount(username, email, password, clientAppInfo, accountInfo);
        }
        /// <summary>
        /// Same one-shot blocking pattern; the token is sent exactly as passed.
        /// </summary>
        public UserPersonalChannelRelatedInfo GetUserPersonnalChannelRelatedInfo(string securityToken)
        {
            return CreateAdapter().GetUserPersonnalChannelRelatedInfo(securityToken);
        }
        public CreatePersonalAccessResult CreatePersonalAccess(CreatePersonalAccessRequest personalAccessRequest, string securityToken)
        {
            return CreateAdapter().CreatePersonalAccess(personalAccessRequest, securityToken);
        }
        public CreateChannelResult CreatePersonalChannel(CreateChannelRequest channelCreationInfo, string securityToken)
        {
            return CreateAdapter().CreatePersonalChannel(channelCreationInfo, securityToken);
        }
        public CreateCollectionResult CreateCollection(CreateCollectionRequest collectionInfo, string securityToken)
        {
            return CreateAdapter().CreateCollection(collectionInfo, securityToken);
        }
        /// <summary>
        /// Raised through the QueryRetry built by CreateActivationAsync;
        /// SessionManager.CreateActivation listens to it.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<CreateActivationResult>> CreateActivationCompleted;
        public event EventHandler<AsyncCompletedEventArgs<RevokeActivationResult>> RevokeActivationCompleted;
        public event EventHandler<AsyncCompletedEventArgs<bool>> CanInAppPurchaseCompleted;
        /// <summary>
        /// The device and product values are captured once; only the token is re-read from the
        /// retry when the lambda runs.
        /// </summary>
        public void CreateActivationAsync(string deviceId, string deviceName, Guid productId, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<CreateActivationResult> retry = null;
            retry = new QueryRetry<CreateActivationResult>(securityToken, () => { adapter.CreateActivationAsync(deviceId, deviceName, productId, retry.GetSecurityToken()); }, this.CreateActivationCompleted);
            adapter.CreateActivationCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreateActivationAsync";
            retry.Try();
        }
        /// <summary>
        /// Has a completion event like the others, although SessionManager.RevokeActivation
        /// attaches no handler to it.
        /// </summary>
        public void RevokeActivationAsync(string deviceId, string deviceName, Guid productId, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<RevokeActivationResult> retry = null;
            retry = new QueryRetry<RevokeActivationResult>(securityToken, () => { adapter.RevokeActivationAsync(deviceId, deviceName, productId, retry.GetSecurityToken()); }, this.RevokeActivationCompleted);
            adapter.RevokeActivationCompleted += retry.CompletedAsyncAction;
            retry.Name = "RevokeActivationAsync";
            retry.Try();
        }
        /// <summary>
        /// The product id here is a string, unlike the Guid of the activation calls, and the result
        /// is a plain bool.
        /// </summary>
        public void CanInAppPurchaseAsync(string productId, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<bool> retry = null;
            retry = new QueryRetry<bool>(securityToken, () => { adapter.CanInAppPurchaseAsync(productId, retry.GetSecurityToken()); }, this.CanInAppPurchaseCompleted);
            adapter.CanInAppPurchaseCompleted += retry.CompletedAsyncAction;
            retry.Name = "CanInAppPurchaseAsync";
            retry.Try();
        }
        public CreateActivationResult CreateActivation(string deviceId, string deviceName, Guid productId, string securityToken)
        {
            return CreateAdapter().CreateActivation(deviceId, deviceName, productId, securityToken);
        }
        public RevokeActivationResult RevokeActivation(string deviceId, string deviceName, Guid productId, string securityToken)
        {
            return CreateAdapter().RevokeActivation(deviceId, deviceName, productId, securityToken);
        }
        public bool CanInAppPurchase(string productId, string securityToken)
        {
            return CreateAdapter().CanInAppPurchase(productId, securityToken);
        }
        /// <summary>
        /// Blocking only: no asynchronous form or Completed event exists for receipt validation in
        /// this part.
        /// </summary>
        public ValidateReceiptResult ValidateReceipt(ValidateReceiptRequest validateReceiptRequest, string securityToken)
        {
            return CreateAdapter().ValidateReceipt(validateReceiptRequest, securityToken);
        }
        /// <summary>
        /// The start and end indices go to the service as given; no range check happens here.
        /// </summary>
        public Renmevik.Library.Base.TaggingTemplateBasic[] GetTaggingTemplateInfoList(long channelId, int startIndex, int endIndex, Renmevik.Library.Base.TaggingTemplateKindEnum templateKind, string securityToken)
        {
            return CreateAdapter().GetTaggingTemplateInfoList(channelId, startIndex, endIndex, templateKind, securityToken);
        }
        /// <summary>
        /// Its Completed event is declared after both asynchronous overloads and is shared by them.
        /// </summary>
        public void GetTaggingTemplateInfoListAsync(long channelId, int startIndex, int endIndex, Renmevik.Library.Base.TaggingTemplateKindEnum templateKind, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<Renmevik.Library.Base.TaggingTemplateBasic[]> retry = null;
            retry = new QueryRetry<Renmevik.Library.Base.TaggingTemplateBasic[]>(securityToken, () => { adapter.GetTaggingTemplateInfoListAsync(channelId, startIndex, endIndex, templateKind, retry.GetSecurityToken()); }, this.GetTaggingTemplateInfoListCompleted);
            adapter.GetTaggingTemplateInfoListCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetTaggingTemplateInfoListAsync";
            retry.Try();
        }
        public void GetTaggingTemplateInfoListAsync(long channelId, int startIndex, int endIndex, Renmevik.Library.Base.TaggingTemplateKindEnum templateKind, string securityToken, object userState)
        {
            // The adapter call takes no user state, so its reply is passed on with the caller's.
            var adapter = CreateAdapter();
            QueryRetry<Renmevik.Library.Base.TaggingTemplateBasic[]> retry = null;
            retry = new QueryRetry<Renmevik.Library.Base.TaggingTemplateBasic[]>(securityToken, () => { adapter.GetTaggingTemplateInfoListAsync(channelId, startIndex, endIndex, templateKind, retry.GetSecurityToken()); }, this.GetTaggingTemplateInfoListCompleted);
            // Each reply is copied into new args carrying the caller's userState: the error
            // constructor when e.Error is set, otherwise the result one, with e.Cancelled carried
            // over. Both overloads raise the same event, so handlers tell them apart only by that
            // user state.
            adapter.GetTaggingTemplateInfoListCompleted += (sender, e) => retry.CompletedAsyncAction(sender, e.Error != null
                ? new AsyncCompletedEventArgs<Renmevik.Library.Base.TaggingTemplateBasic[]>(e.Error, e.Cancelled, userState)
                : new AsyncCompletedEventArgs<Renmevik.Library.Base.TaggingTemplateBasic[]>(e.Result, e.Cancelled, userState));
            retry.Name = "GetTaggingTemplateInfoListAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.TaggingTemplateBasic[]>> GetTaggingTemplateInfoListCompleted;
        public string GetTaggingTemplate(Renmevik.Library.Base.DCPReference templateReference, string securityToken)
        {
            return CreateAdapter().GetTaggingTemplate(templateReference, securityToken);
        }
        /// <summary>
        /// The template reference is captured by reference like other request objects, and the
        /// template comes back as a string.
        /// </summary>
        public void GetTaggingTemplateAsync(Renmevik.Library.Base.DCPReference templateReference, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<string> retry = null;
            retry = new QueryRetry<string>(securityToken, () => { adapter.GetTaggingTemplateAsync(templateReference, retry.GetSecurityToken()); }, this.GetTaggingTemplateCompleted);
            adapter.GetTaggingTemplateCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetTaggingTemplateAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<string>> GetTaggingTemplateCompleted;
        /// <summary>
        /// The target number is passed through without interpretation.
        /// </summary>
        public SynchSnapshot GetLibraryItemSynchInfo(long poolId, int target, string securityToken)
        {
            return CreateAdapter().GetLibraryItemSynchInfo(poolId, target, securityToken);
        }
        public void GetLibraryItemSynchInfoAsync(long poolId, int target, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<SynchSnapshot> retry = null;
            retry = new QueryRetry<SynchSnapshot>(securityToken, () => { adapter.GetLibraryItemSynchInfoAsync(poolId, target, retry.GetSecurityToken()); }, this.GetLibraryItemSynchInfoCompleted);
            adapter.GetLibraryItemSynchInfoCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetLibraryItemSynchInfoAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<SynchSnapshot>> GetLibraryItemSynchInfoCompleted;
        /// <summary>
        /// The id array is captured, not copied, so edits to its elements before a later attempt
        /// change what is requested.
        /// </summary>
        public CollectionFullSynchData[] GetCollectionForSynchronization(long[] colIdList, string securityToken)
        {
            return CreateAdapter().GetCollectionForSynchronization(colIdList, securityToken);
        }
        public void GetCollectionForSynchronizationAsync(long[] colIdList, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<CollectionFullSynchData[]> retry = null;
            retry = new QueryRetry<CollectionFullSynchData[]>(securityToken, () => { adapter.GetCollectionForSynchronizationAsync(colIdList, retry.GetSecurityToken()); }, this.GetCollectionForSynchronizationCompleted);
            adapter.GetCollectionForSynchronizationCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetCollectionForSynchronizationAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<CollectionFullSynchData[]>> GetCollectionForSynchronizationCompleted;
        public string GetDocumentForSynchronization(long docId, string securityToken)
        {
            return CreateAdapter().GetDocumentForSynchronization(docId, securityToken);
        }
        /// <summary>
        /// Here the user state goes to the adapter call itself, unlike the tagging-template
        /// overload that rewraps the reply.
        /// </summary>
        public void GetDocumentForSynchronizationAsync(long docId, string securityToken, object userstate)
        {
            var adapter = CreateAdapter();
            QueryRetry<string> retry = null;
            retry = new QueryRetry<string>(securityToken, () => { adapter.GetDocumentForSynchronizationAsync(docId, retry.GetSecurityToken(), userstate); }, this.GetDocumentForSynchronizationCompleted);
            adapter.GetDocumentForSynchronizationCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetDocumentForSynchronizationAsync";
            retry.Try();
        }
        /// <summary>
        /// Same call without user state; both overloads raise
        /// GetDocumentForSynchronizationCompleted.
        /// </summary>
        public void GetDocumentForSynchronizationAsync(long docId, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<string> retry = null;
            retry = new QueryRetry<string>(securityToken, () => { adapter.GetDocumentForSynchronizationAsync(docId, retry.GetSecurityToken()); }, this.GetDocumentForSynchronizationCompleted);
            adapter.GetDocumentForSynchronizationCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetDocumentForSynchronizationAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<string>> GetDocumentForSynchronizationCompleted;
        /// <summary>
        /// Returns the same UploaderSettings type the asynchronous form reports; only the spelling
        /// of the type name differs.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.UploaderSettings GetUploaderSettings(long contentPoolId, string securityToken)
        {
            return CreateAdapter().GetUploaderSettings(contentPoolId, securityToken);
        }
        public void GetUploaderSettingsAsync(long contentPoolId, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<UploaderSettings> retry = null;
            retry = new QueryRetry<UploaderSettings>(securityToken, () => { adapter.GetUploaderSettingsAsync(contentPoolId, retry.GetSecurityToken()); }, this.GetUploaderSettingsCompleted);
            adapter.GetUploaderSettingsCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetUploaderSettingsAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<UploaderSettings>> GetUploaderSettingsCompleted;
        public int CountPoolCollectionUploadInfo(long[] poolIdList, string securityToken)
        {
            return CreateAdapter().CountPoolCollectionUploadInfo(poolIdList, securityToken);
        }
        /// <summary>
        /// The pool id array is captured as is, as in the collection synchronisation call.
        /// </summary>
        public void CountPoolCollectionUploadInfoAsync(long[] poolIdList, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<int> retry = null;
            retry = new QueryRetry<int>(securityToken, () => { adapter.CountPoolCollectionUploadInfoAsync(poolIdList, retry.GetSecurityToken()); }, this.CountPoolCollectionUploadInfoCompleted);
            adapter.CountPoolCollectionUploadInfoCompleted += retry.CompletedAsyncAction;
            retry.Name = "CountPoolCollectionUploadInfoAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<int>> CountPoolCollectionUploadInfoCompleted;
        public bool IsMediaSizeQuotaExceeded(long poolId, string securitytoken)
        {
            return CreateAdapter().IsMediaSizeQuotaExceeded(poolId, securitytoken);
        }
        public void IsMediaSizeQuotaExceededAsync(long poolId, string securitytoken)
        {
            var adapter = CreateAdapter();
            QueryRetry<bool> retry = null;
            // Built without a token, and the lambda sends the captured securitytoken, so every
            // attempt sends the argument rather than a token held by the retry.
            retry = new QueryRetry<bool>(() => { adapter.IsMediaSizeQuotaExceededAsync(poolId, securitytoken); }, this.IsMediaSizeQuotaExceededCompleted);
            adapter.IsMediaSizeQuotaExceededCompleted += retry.CompletedAsyncAction;
            retry.Name = "IsMediaSizeQuotaExceededAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<bool>> IsMediaSizeQuotaExceededCompleted;
        /// <summary>
        /// Index range and pool list are forwarded unchanged to a single blocking call.
        /// </summary>
        public PoolCollectionUploadInfo[] GetPoolCollectionUploadInfo(long[] poolIdList, int startIndex, int endIndex, string securityToken)
        {
            return CreateAdapter().GetPoolCollectionUploadInfo(poolIdList, startIndex, endIndex, securityToken);
        }
        /// <summary>
        /// Index bounds and the pool list are captured once and reused by every attempt; only the
        /// token is re-read.
        /// </summary>
        public void GetPoolCollectionUploadInfoAsync(long[] poolIdList, int startIndex, int endIndex, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[]> retry = null;
            retry = new QueryRetry<Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[]>(securityToken, () => { adapter.GetPoolCollectionUploadInfoAsync(poolIdList, startIndex, endIndex, retry.GetSecurityToken()); }, this.GetPoolCollectionUploadInfoCompleted);
            adapter.GetPoolCollectionUploadInfoCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetPoolCollectionUploadInfoAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[]>> GetPoolCollectionUploadInfoCompleted;
        public KeywordTemplatesUploaderInfo GetKeywordTemplateForCollection(long collectionId, string securityToken)
        {
            return CreateAdapter().GetKeywordTemplateForCollection(collectionId, securityToken);
        }
        /// <summary>
        /// Follows the standard token-from-retry pattern with a single collection id.
        /// </summary>
        public void GetKeywordTemplateForCollectionAsync(long collectionId, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<KeywordTemplatesUploaderInfo> retry = null;
            retry = new QueryRetry<KeywordTemplatesUploaderInfo>(securityToken, () => { adapter.GetKeywordTemplateForCollectionAsync(collectionId, retry.GetSecurityToken()); }, this.GetKeywordTemplateForCollectionCompleted);
            adapter.GetKeywordTemplateForCollectionCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetKeywordTemplateForCollectionAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<KeywordTemplatesUploaderInfo>> GetKeywordTemplateForCollectionCompleted;
        public Renmevik.Library.Web.CBSUploadContextAck CreateMediaUploadSessionContext(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, string securityToken)
        {
            return CreateAdapter().CreateMediaUploadSessionContext(collectionId, request, securityToken);
        }
        /// <summary>
        /// The upload request object is captured, so its state when an attempt runs is what gets
        /// sent.
        /// </summary>
        public void CreateMediaUploadSessionContextAsync(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<CBSUploadContextAck> retry = null;
            retry = new QueryRetry<CBSUploadContextAck>(securityToken, () => { adapter.CreateMediaUploadSessionContextAsync(collectionId, request, retry.GetSecurityToken()); }, this.CreateMediaUploadSessionContextCompleted);
            adapter.CreateMediaUploadSessionContextCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreateMediaUploadSessionContextAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<CBSUploadContextAck>> CreateMediaUploadSessionContextCompleted;
        public Renmevik.Library.Web.CBSUploadContextAck CreateMediaUploadSessionContextForContentPool(long channelId, Renmevik.Library.Web.CBSUploadContextRequest request, string securityToken)
        {
            return CreateAdapter().CreateMediaUploadSessionContextForContentPool(channelId, request, securityToken);
        }
        /// <summary>
        /// Keyed by channel id rather than collection id, but otherwise the same pattern as the
        /// collection form.
        /// </summary>
        public void CreateMediaUploadSessionContextForContentPoolAsync(long channelId, Renmevik.Library.Web.CBSUploadContextRequest request, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<CBSUploadContextAck> retry = null;
            retry = new QueryRetry<CBSUploadContextAck>(securityToken, () => { adapter.CreateMediaUploadSessionContextForContentPoolAsync(channelId, request, retry.GetSecurityToken()); }, this.CreateMediaUploadSessionContextForContentPoolCompleted);
            adapter.CreateMediaUploadSessionContextForContentPoolCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreateMediaUploadSessionContextForContentPoolAsync";
            retry.Try();
        }
        /// <summary>
        /// The user state is handed to the adapter call and both overloads raise
        /// CreateMediaUploadSessionContextForContentPoolCompleted.
        /// </summary>
        public void CreateMediaUploadSessionContextForContentPoolAsync(long channelId, Renmevik.Library.Web.CBSUploadContextRequest request, string securityToken, object userState)
        {
            var adapter = CreateAdapter();
            QueryRetry<CBSUploadContextAck> retry = null;
            retry = new QueryRetry<CBSUploadContextAck>(securityToken, () => { adapter.CreateMediaUploadSessionContextForContentPoolAsync(channelId, request, retry.GetSecurityToken(), userState); }, this.CreateMediaUploadSessionContextForContentPoolCompleted);
            adapter.CreateMediaUploadSessionContextForContentPoolCompleted += retry.CompletedAsyncAction;
            retry.Name = "CreateMediaUploadSessionContextForContentPoolAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<CBSUploadContextAck>> CreateMediaUploadSessionContextForContentPoolCompleted;
        public string AddDocumentToCollection(long collectionId, string document, string securityToken, bool mediaDirectUpload)
        {
            return CreateAdapter().AddDocumentToCollection(collectionId, document, securityToken, mediaDirectUpload);
        }
        /// <summary>
        /// The direct-upload flag is forwarded unchanged; the document string is captured once.
        /// </summary>
        public void AddDocumentToCollectionAsync(long collectionId, string document, string securityToken, bool mediaDirectUpload)
        {
            var adapter = CreateAdapter();
            QueryRetry<string> retry = null;
            retry = new QueryRetry<string>(securityToken, () => { adapter.AddDocumentToCollectionAsync(collectionId, document, retry.GetSecurityToken(), mediaDirectUpload); }, this.AddDocumentToCollectionCompleted);
            adapter.AddDocumentToCollectionCompleted += retry.CompletedAsyncAction;
            retry.Name = "AddDocumentToCollectionAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<string>> AddDocumentToCollectionCompleted;
        public string AddNonPublicDocumentToCollection(long collectionId, string document, string securityToken)
        {
            return CreateAdapter().AddNonPublicDocumentToCollection(collectionId, document, securityToken);
        }
        /// <summary>
        /// Same as AddDocumentToCollectionAsync but with no direct-upload flag.
        /// </summary>
        public void AddNonPublicDocumentToCollectionAsync(long collectionId, string document, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<string> retry = null;
            retry = new QueryRetry<string>(securityToken, () => { adapter.AddNonPublicDocumentToCollectionAsync(collectionId, document, retry.GetSecurityToken()); }, this.AddNonPublicDocumentToCollectionCompleted);
            adapter.AddNonPublicDocumentToCollectionCompleted += retry.CompletedAsyncAction;
            retry.Name = "AddNonPublicDocumentToCollectionAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<string>> AddNonPublicDocumentToCollectionCompleted;
        /// <summary>
        /// Blocking form returns nothing, while the asynchronous form below reports a string result
        /// through its event.
        /// </summary>
        public void AddTaggingTemplateToChannel(long channelId, string taggingTemplate, string securityToken)
        {
            CreateAdapter().AddTaggingTemplateToChannel(channelId, taggingTemplate, securityToken);
        }
        public void AddTaggingTemplateToChannelAsync(long channelId, string taggingTemplate, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<string> retry = null;
            retry = new QueryRetry<string>(securityToken, () => { adapter.AddTaggingTemplateToChannelAsync(channelId, taggingTemplate, retry.GetSecurityToken()); }, this.AddTaggingTemplateToChannelCompleted);
            adapter.AddTaggingTemplateToChannelCompleted += retry.CompletedAsyncAction;
            retry.Name = "AddTaggingTemplateToChannelAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<string>> AddTaggingTemplateToChannelCompleted;
        public void NotifyPublishingProgress(long contentPoolId, string documentName, UploadStatus status, UploadNotificationContent content, string securityToken)
        {
            CreateAdapter().NotifyPublishingProgress(contentPoolId, documentName, status, content, securityToken);
        }
        /// <summary>
        /// Uses the non-generic QueryRetry, matching an event whose args carry no result.
        /// </summary>
        public void NotifyPublishingProgressAsync(long contentPoolId, string documentName, UploadStatus status, UploadNotificationContent content, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(securityToken, () => { adapter.NotifyPublishingProgressAsync(contentPoolId, documentName, status, content, retry.GetSecurityToken()); }, this.NotifyPublishingProgressCompleted);
            adapter.NotifyPublishingProgressCompleted += retry.CompletedAsyncAction;
            retry.Name = "NotifyPublishingProgressAsync";
            retry.Try();
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> NotifyPublishingProgressCompleted;
        /// <summary>
        /// Asynchronous only; there is no blocking form in this part.
        /// </summary>
        public void ModifyMatchInfoAsync(Renmevik.Library.Web.EditionContext editionContext, string newName, string newDescription)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            // The retry is given the edition context's token, but the adapter call receives the
            // context itself and takes the token from there rather than from
            // retry.GetSecurityToken(). Reading editionContext.SecurityToken here throws
            // NullReferenceException for a null context before any call starts.
            retry = new QueryRetry(editionContext.SecurityToken, () => { adapter.ModifyMatchInfoAsync(editionContext, newName, newDescription); }, this.ModifyMatchInfoCompleted);
            adapter.ModifyMatchInfoCompleted += retry.CompletedAsyncAction;
            retry.Name = "ModifyMatchInfoAsync";
            retry.Try();
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifyMatchInfoCompleted;
        public void ModifyMatchKeywords(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.KeywordList keywordList)
        {
            CreateAdapter().ModifyMatchKeywords(editionContext, keywordList);
        }
        /// <summary>
        /// Same edition-context pattern: the keyword list and context are captured and resent
        /// unchanged on each attempt.
        /// </summary>
        public void ModifyMatchKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.KeywordList keywordList)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { adapter.ModifyMatchKeywordsAsync(editionContext, keywordList); }, this.ModifyMatchKeywordsCompleted);
            adapter.ModifyMatchKeywordsCompleted += retry.CompletedAsyncAction;
            retry.Name = "ModifyMatchKeywordsAsync";
            retry.Try();
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifyMatchKeywordsCompleted;
        public string ModifyMatchThumbnail(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long videoPosition)
        {
            return CreateAdapter().ModifyMatchThumbnail(editionContext, sceneId, videoPosition);
        }
        /// <summary>
        /// Edition-context pattern with a string result, so the generic QueryRetry is used.
        /// </summary>
        public void ModifyMatchThumbnailAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long videoPosition)
        {
            var adapter = CreateAdapter();
            QueryRetry<string> retry = null;
            retry = new QueryRetry<string>(editionContext.SecurityToken, () => { adapter.ModifyMatchThumbnailAsync(editionContext, sceneId, videoPosition); }, this.ModifyMatchThumbnailCompleted);
            adapter.ModifyMatchThumbnailCompleted += retry.CompletedAsyncAction;
            retry.Name = "ModifyMatchThumbnailAsync";
            retry.Try();
        }
        public event System.EventHandler<AsyncCompletedEventArgs<string>> ModifyMatchThumbnailCompleted;
        public void ModifySceneInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, string newName, string newDescription)
        {
            CreateAdapter().ModifySceneInfo(editionContext, sceneId, newName, newDescription);
        }
        /// <summary>
        /// Scene id, name and description are captured once; the token again travels inside the
        /// context.
        /// </summary>
        public void ModifySceneInfoAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, string newName, string newDescription)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { adapter.ModifySceneInfoAsync(editionContext, sceneId, newName, newDescription); }, this.ModifySceneInfoCompleted);
            adapter.ModifySceneInfoCompleted += retry.CompletedAsyncAction;
            retry.Name = "ModifySceneInfoAsync";
            retry.Try();
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySceneInfoCompleted;
        public void ModifySceneKeywords(Renmevik.Library.Web.EditionContext editionContext, long sceneId, Renmevik.Library.Base.KeywordList keywordList)
        {
            CreateAdapter().ModifySceneKeywords(editionContext, sceneId, keywordList);
        }
        public void ModifySceneKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, Renmevik.Library.Base.KeywordList keywordList)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { adapter.ModifySceneKeywordsAsync(editionContext, sceneId, keywordList); }, this.ModifySceneKeywordsCompleted);
            adapter.ModifySceneKeywordsCompleted += retry.CompletedAsyncAction;
            retry.Name = "ModifySceneKeywordsAsync";
            retry.Try();
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySceneKeywordsCompleted;
        public void ModifySegmentAllInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, long newCueIn, long newCueOut)
        {
            CreateAdapter().ModifySegmentAllInfo(editionContext, sceneId, segmentId, newName, newDescription, newCueIn, newCueOut);
        }
        /// <summary>
        /// Cue-in and cue-out values are forwarded as given; no ordering between them is checked
        /// here.
        /// </summary>
        public void ModifySegmentAllInfoAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, long newCueIn, long newCueOut)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { adapter.ModifySegmentAllInfoAsync(editionContext, sceneId, segmentId, newName, newDescription, newCueIn, newCueOut); }, this.ModifySegmentAllInfoCompleted);
            adapter.ModifySegmentAllInfoCompleted += retry.CompletedAsyncAction;
            retry.Name = "ModifySegmentAllInfoAsync";
            retry.Try();
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySegmentAllInfoCompleted;
        public void ModifySegmentCueInCueOut(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long newCueIn, long newCueOut)
        {
            CreateAdapter().ModifySegmentCueInCueOut(editionContext, sceneId, segmentId, newCueIn, newCueOut);
        }
        /// <summary>
        /// Changes only the cue points; ModifySegmentAllInfoAsync also sends name and description.
        /// </summary>
        public void ModifySegmentCueInCueOutAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long newCueIn, long newCueOut)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { adapter.ModifySegmentCueInCueOutAsync(editionContext, sceneId, segmentId, newCueIn, newCueOut); }, this.ModifySegmentCueInCueOutCompleted);
            adapter.ModifySegmentCueInCueOutCompleted += retry.CompletedAsyncAction;
            retry.Name = "ModifySegmentCueInCueOutAsync";
            retry.Try();
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySegmentCueInCueOutCompleted;
        public void ModifySegmentInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription)
        {
            CreateAdapter().ModifySegmentInfo(editionContext, sceneId, segmentId, newName, newDescription);
        }
        public void ModifySegmentInfoAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { adapter.ModifySegmentInfoAsync(editionContext, sceneId, segmentId, newName, newDescription); }, this.ModifySegmentInfoCompleted);
            adapter.ModifySegmentInfoCompleted += retry.CompletedAsyncAction;
            retry.Name = "ModifySegmentInfoAsync";
            retry.Try();
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySegmentInfoCompleted;
        public void ModifySegmentColor(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newColorString)
        {
            CreateAdapter().ModifySegmentColor(editionContext, sceneId, segmentId, newColorString);
        }
        /// <summary>
        /// The colour string is forwarded unchanged without parsing.
        /// </summary>
        public void ModifySegmentColorAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newColorString)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { adapter.ModifySegmentColorAsync(editionContext, sceneId, segmentId, newColorString); }, this.ModifySegmentColorCompleted);
            adapter.ModifySegmentColorCompleted += retry.CompletedAsyncAction;
            retry.Name = "ModifySegmentColorAsync";
            retry.Try();
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySegmentColorCompleted;
        public void ModifySegmentKeywords(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.KeywordList keywordList)
        {
            CreateAdapter().ModifySegmentKeywords(editionContext, sceneId, segmentId, keywordList);
        }
        public void ModifySegmentKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.KeywordList keywordList)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { adapter.ModifySegmentKeywordsAsync(editionContext, sceneId, segmentId, keywordList); }, this.ModifySegmentKeywordsCompleted);
            adapter.ModifySegmentKeywordsCompleted += retry.CompletedAsyncAction;
            retry.Name = "ModifySegmentKeywordsAsync";
            retry.Try();
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySegmentKeywordsCompleted;
        public void PromoteMatch(Renmevik.Library.Web.EditionContext editionContext, long matchId, bool promote)
        {
            CreateAdapter().PromoteMatch(editionContext, matchId, promote);
        }
        /// <summary>
        /// The promote flag is forwarded as is; match id and context are captured once.
        /// </summary>
        public void PromoteMatchAsync(Renmevik.Library.Web.EditionContext editionContext, long matchId, bool promote)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(editionContext.SecurityToken, () => { adapter.PromoteMatchAsync(editionContext, matchId, promote); }, this.PromoteMatchCompleted);
            adapter.PromoteMatchCompleted += retry.CompletedAsyncAction;
            retry.Name = "PromoteMatchAsync";
            retry.Try();
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PromoteMatchCompleted;
        public void RemoveMatchFromFavorite(long channelId, long collectionId, long matchId, string securityToken)
        {
            CreateAdapter().RemoveMatchFromFavorite(channelId, collectionId, matchId, securityToken);
        }
        /// <summary>
        /// Uses the caller's token through retry.GetSecurityToken(), not an edition context.
        /// </summary>
        public void RemoveMatchFromFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(securityToken, () => { adapter.RemoveMatchFromFavoriteAsync(channelId, collectionId, matchId, retry.GetSecurityToken()); }, this.RemoveMatchFromFavoriteCompleted);
            adapter.RemoveMatchFromFavoriteCompleted += retry.CompletedAsyncAction;
            retry.Name = "RemoveMatchFromFavoriteAsync";
            retry.Try();
        }
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RemoveMatchFromFavoriteCompleted;
        /// <summary>
        /// Asynchronous only; the info kind, pool list and index range are captured once and reused
        /// by every attempt.
        /// </summary>
        public void GetPoolCollectionInfoAsync(ContentPoolInfoServiceKind kind, long[] poolIdList, int startIndex, int endIndex, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry<PoolCollectionInfo[]> retry = null;
            retry = new QueryRetry<PoolCollectionInfo[]>(securityToken, () => { adapter.GetPoolCollectionInfoAsync(kind, poolIdList, startIndex, endIndex, retry.GetSecurityToken()); }, this.GetPoolCollectionInfoCompleted);
            adapter.GetPoolCollectionInfoCompleted += retry.CompletedAsyncAction;
            retry.Name = "GetPoolCollectionInfoAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<PoolCollectionInfo[]>> GetPoolCollectionInfoCompleted;
        // The synchronisation operations 053 and 029 call on the facade.
        public void DeleteDocumentInPool(long docId, string securityToken)
        {
            // Passes null as the adapter's third argument; the asynchronous form below forwards a
            // snapshot time instead.
            CreateAdapter().DeleteDocumentInPool(docId, securityToken, null);
        }
        public void DeleteDocumentInPoolAsync(long docId, string securityToken, DateTime? snapshotTime)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            // snapshotTime is nullable and forwarded as given, and the adapter's trailing argument
            // is null.
            retry = new QueryRetry(securityToken, () => { adapter.DeleteDocumentInPoolAsync(docId, retry.GetSecurityToken(), snapshotTime, null); }, this.DeleteDocumentInPoolCompleted);
            adapter.DeleteDocumentInPoolCompleted += retry.CompletedAsyncAction;
            retry.Name = "DeleteDocumentInPoolAsync";
            retry.Try();
        }
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteDocumentInPoolCompleted;
        public DocUploadUpdateSynchData SynchronizeDocument(string document, string securityToken, bool mediaDirectUpload)
        {
            // The direct-upload flag and document string go to a single blocking call.
            return CreateAdapter().SynchronizeDocument(document, securityToken, mediaDirectUpload);
        }
        public void SynchronizeDocumentAsync(string document, string securityToken, bool mediaDirectUpload)
        {
            var adapter = CreateAdapter();
            QueryRetry<DocUploadUpdateSynchData> retry = null;
            // The adapter's trailing argument is null.
            retry = new QueryRetry<DocUploadUpdateSynchData>(securityToken, () => { adapter.SynchronizeDocumentAsync(document, retry.GetSecurityToken(), mediaDirectUpload, null); }, this.SynchronizeDocumentCompleted);
            adapter.SynchronizeDocumentCompleted += retry.CompletedAsyncAction;
            retry.Name = "SynchronizeDocumentAsync";
            retry.Try();
        }
        public event EventHandler<AsyncCompletedEventArgs<DocUploadUpdateSynchData>> SynchronizeDocumentCompleted;
        /// <summary>
        /// Asynchronous only; the link data object is captured and sent with the retry's token,
        /// with a null trailing argument.
        /// </summary>
        public void SynchronizeDocumentCollectionLinksAsync(CollDocLinksUpdateSynchInfo data, string securityToken)
        {
            var adapter = CreateAdapter();
            QueryRetry retry = null;
            retry = new QueryRetry(securityToken, () => { adapter.SynchronizeDocumentCollectionLinksAsync(data, retry.GetSecurityToken(), null); }, this.SynchronizeDocumentCollectionLinksCompleted);
            adapter.SynchronizeDocumentCollectionLinksCompleted += retry.CompletedAsyncAction;
            retry.Name = "SynchronizeDocumentCollectionLinksAsync";
            retry.Try();
        }
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SynchronizeDocumentCollectionLinksCompleted;
    }
}
