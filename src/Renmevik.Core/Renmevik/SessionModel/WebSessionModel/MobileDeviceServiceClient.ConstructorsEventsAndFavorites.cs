#pragma warning disable 1591

namespace Renmevik.SessionModel.WebSessionModel {
    
    /// <summary>
    /// This class implements an asynchronous version of the 'IMobileDeviceService' WCF web service client interface.
    /// </summary>
    public partial class MobileDeviceServiceClient : System.ServiceModel.ClientBase<IMobileDeviceService>, IMobileDeviceService {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MobileDeviceServiceClient"/> class.
        /// </summary>
        public MobileDeviceServiceClient() {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MobileDeviceServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration name</param>
        public MobileDeviceServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MobileDeviceServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration name</param>
        /// <param name="remoteAddress">The remote address</param>
        public MobileDeviceServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MobileDeviceServiceClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">The endpoint configuration name</param>
        /// <param name="remoteAddress">The remote address</param>
        public MobileDeviceServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MobileDeviceServiceClient"/> class.
        /// </summary>
        /// <param name="binding">The binding</param>
        /// <param name="remoteAddress">The remote address</param>
        public MobileDeviceServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Occurs when the asynchronous operation 'IncrementViewCount(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementViewCountCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'IncrementSegmentViewCount(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementSegmentViewCountCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'AddDocumentToFavorite(...)' completes.
        /// </summary>
        public event System.EventHandler<AddDocumentToFavoriteCompletedEventArgs> AddDocumentToFavoriteCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'RemoveDocumentFromFavorite(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RemoveDocumentFromFavoriteCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'IsDocumentAlreadyFavorite(...)' completes.
        /// </summary>
        public event System.EventHandler<IsDocumentAlreadyFavoriteCompletedEventArgs> IsDocumentAlreadyFavoriteCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CountFavoriteDocument(...)' completes.
        /// </summary>
        public event System.EventHandler<CountFavoriteDocumentCompletedEventArgs> CountFavoriteDocumentCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetFavoriteDocumentList(...)' completes.
        /// </summary>
        public event System.EventHandler<GetFavoriteDocumentListCompletedEventArgs> GetFavoriteDocumentListCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CreateAccount(...)' completes.
        /// </summary>
        public event System.EventHandler<CreateAccountCompletedEventArgs> CreateAccountCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetServiceVersion(...)' completes.
        /// </summary>
        public event System.EventHandler<GetServiceVersionCompletedEventArgs> GetServiceVersionCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetAnonymousToken(...)' completes.
        /// </summary>
        public event System.EventHandler<GetAnonymousTokenCompletedEventArgs> GetAnonymousTokenCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CreateSecurityToken(...)' completes.
        /// </summary>
        public event System.EventHandler<CreateSecurityTokenCompletedEventArgs> CreateSecurityTokenCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CreateSecurityToken2(...)' completes.
        /// </summary>
        public event System.EventHandler<CreateSecurityToken2CompletedEventArgs> CreateSecurityToken2Completed;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CreateExternalLoginSecurityToken(...)' completes.
        /// </summary>
        public event System.EventHandler<CreateExternalLoginSecurityTokenCompletedEventArgs> CreateExternalLoginSecurityTokenCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CreateAutomaticSecurityToken(...)' completes.
        /// </summary>
        public event System.EventHandler<CreateAutomaticSecurityTokenCompletedEventArgs> CreateAutomaticSecurityTokenCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'UpgradeSecurityTokenWithLimitedAccess(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpgradeSecurityTokenWithLimitedAccessCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'RevokeSecurityToken(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RevokeSecurityTokenCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CreateSecurityTokenExt(...)' completes.
        /// </summary>
        public event System.EventHandler<CreateSecurityTokenExtCompletedEventArgs> CreateSecurityTokenExtCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CreateAutomaticSecurityTokenExt(...)' completes.
        /// </summary>
        public event System.EventHandler<CreateAutomaticSecurityTokenExtCompletedEventArgs> CreateAutomaticSecurityTokenExtCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'SignInDirect(...)' completes.
        /// </summary>
        public event System.EventHandler<SignInDirectCompletedEventArgs> SignInDirectCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'SignInAutomatic(...)' completes.
        /// </summary>
        public event System.EventHandler<SignInAutomaticCompletedEventArgs> SignInAutomaticCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'SignInExternal(...)' completes.
        /// </summary>
        public event System.EventHandler<SignInExternalCompletedEventArgs> SignInExternalCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CreateActivation(...)' completes.
        /// </summary>
        public event System.EventHandler<CreateActivationCompletedEventArgs> CreateActivationCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'RevokeActivation(...)' completes.
        /// </summary>
        public event System.EventHandler<RevokeActivationCompletedEventArgs> RevokeActivationCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetMySubscriptions(...)' completes.
        /// </summary>
        public event System.EventHandler<GetMySubscriptionsCompletedEventArgs> GetMySubscriptionsCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetChannelInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<GetChannelInfoCompletedEventArgs> GetChannelInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CanInAppPurchase(...)' completes.
        /// </summary>
        public event System.EventHandler<CanInAppPurchaseCompletedEventArgs> CanInAppPurchaseCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'ValidateReceipt(...)' completes.
        /// </summary>
        public event System.EventHandler<ValidateReceiptCompletedEventArgs> ValidateReceiptCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetUserInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<GetUserInfoCompletedEventArgs> GetUserInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetUserPersonnalChannelRelatedInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<GetUserPersonnalChannelRelatedInfoCompletedEventArgs> GetUserPersonnalChannelRelatedInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetChannelListForProduct(...)' completes.
        /// </summary>
        public event System.EventHandler<GetChannelListForProductCompletedEventArgs> GetChannelListForProductCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetChannelStatus(...)' completes.
        /// </summary>
        public event System.EventHandler<GetChannelStatusCompletedEventArgs> GetChannelStatusCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetUserCollectionRights(...)' completes.
        /// </summary>
        public event System.EventHandler<GetUserCollectionRightsCompletedEventArgs> GetUserCollectionRightsCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CreatePersonalChannel(...)' completes.
        /// </summary>
        public event System.EventHandler<CreatePersonalChannelCompletedEventArgs> CreatePersonalChannelCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CreateCollection(...)' completes.
        /// </summary>
        public event System.EventHandler<CreateCollectionCompletedEventArgs> CreateCollectionCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetSharedUrl(...)' completes.
        /// </summary>
        public event System.EventHandler<GetSharedUrlCompletedEventArgs> GetSharedUrlCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'LookupShortURL(...)' completes.
        /// </summary>
        public event System.EventHandler<LookupShortURLCompletedEventArgs> LookupShortURLCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'LinkAccountToBrandedApp(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LinkAccountToBrandedAppCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CheckContentAccess(...)' completes.
        /// </summary>
        public event System.EventHandler<CheckContentAccessCompletedEventArgs> CheckContentAccessCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetSegmentExtendedInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<GetSegmentExtendedInfoCompletedEventArgs> GetSegmentExtendedInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetMatchExtendedInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<GetMatchExtendedInfoCompletedEventArgs> GetMatchExtendedInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetDocumentInfoList(...)' completes.
        /// </summary>
        public event System.EventHandler<GetDocumentInfoListCompletedEventArgs> GetDocumentInfoListCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetCollectionInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<GetCollectionInfoCompletedEventArgs> GetCollectionInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetSegmentKeywordListWithIdList(...)' completes.
        /// </summary>
        public event System.EventHandler<GetSegmentKeywordListWithIdListCompletedEventArgs> GetSegmentKeywordListWithIdListCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetSegmentKeywordListWithIdListFromIdList(...)' completes.
        /// </summary>
        public event System.EventHandler<GetSegmentKeywordListWithIdListFromIdListCompletedEventArgs> GetSegmentKeywordListWithIdListFromIdListCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetUploaderSettings(...)' completes.
        /// </summary>
        public event System.EventHandler<GetUploaderSettingsCompletedEventArgs> GetUploaderSettingsCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetKeywordTemplateForPool(...)' completes.
        /// </summary>
        public event System.EventHandler<GetKeywordTemplateForPoolCompletedEventArgs> GetKeywordTemplateForPoolCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetChannelUploadStatus(...)' completes.
        /// </summary>
        public event System.EventHandler<GetChannelUploadStatusCompletedEventArgs> GetChannelUploadStatusCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CountGetContentPoolInfoList(...)' completes.
        /// </summary>
        public event System.EventHandler<CountGetContentPoolInfoListCompletedEventArgs> CountGetContentPoolInfoListCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetContentPoolInfoListWithPaging(...)' completes.
        /// </summary>
        public event System.EventHandler<GetContentPoolInfoListWithPagingCompletedEventArgs> GetContentPoolInfoListWithPagingCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CountGetPoolCollectionInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<CountGetPoolCollectionInfoCompletedEventArgs> CountGetPoolCollectionInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetPoolCollectionInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<GetPoolCollectionInfoCompletedEventArgs> GetPoolCollectionInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CountUploadableContentPoolInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<CountUploadableContentPoolInfoCompletedEventArgs> CountUploadableContentPoolInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetUploadableContentPoolInfoListWithPaging(...)' completes.
        /// </summary>
        public event System.EventHandler<GetUploadableContentPoolInfoListWithPagingCompletedEventArgs> GetUploadableContentPoolInfoListWithPagingCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CountUploadableContentPoolInfo2(...)' completes.
        /// </summary>
        public event System.EventHandler<CountUploadableContentPoolInfo2CompletedEventArgs> CountUploadableContentPoolInfo2Completed;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetUploadableContentPoolInfoListWithPaging2(...)' completes.
        /// </summary>
        public event System.EventHandler<GetUploadableContentPoolInfoListWithPaging2CompletedEventArgs> GetUploadableContentPoolInfoListWithPaging2Completed;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CountPoolCollectionUploadInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<CountPoolCollectionUploadInfoCompletedEventArgs> CountPoolCollectionUploadInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetPoolCollectionUploadInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<GetPoolCollectionUploadInfoCompletedEventArgs> GetPoolCollectionUploadInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CreateMediaUploadSessionContext(...)' completes.
        /// </summary>
        public event System.EventHandler<CreateMediaUploadSessionContextCompletedEventArgs> CreateMediaUploadSessionContextCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CreateMediaUploadSessionContextForContentPool(...)' completes.
        /// </summary>
        public event System.EventHandler<CreateMediaUploadSessionContextForContentPoolCompletedEventArgs> CreateMediaUploadSessionContextForContentPoolCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'AddDocumentToCollection(...)' completes.
        /// </summary>
        public event System.EventHandler<AddDocumentToCollectionCompletedEventArgs> AddDocumentToCollectionCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetDocumentFromCollection(...)' completes.
        /// </summary>
        public event System.EventHandler<GetDocumentFromCollectionCompletedEventArgs> GetDocumentFromCollectionCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetAttachedFileList(...)' completes.
        /// </summary>
        public event System.EventHandler<GetAttachedFileListCompletedEventArgs> GetAttachedFileListCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'AddTaggingTemplateToChannel(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddTaggingTemplateToChannelCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetTaggingTemplateInfoList(...)' completes.
        /// </summary>
        public event System.EventHandler<GetTaggingTemplateInfoListCompletedEventArgs> GetTaggingTemplateInfoListCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetTaggingTemplate(...)' completes.
        /// </summary>
        public event System.EventHandler<GetTaggingTemplateCompletedEventArgs> GetTaggingTemplateCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'DeleteTaggingTemplate(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteTaggingTemplateCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'RenameTaggingTemplate(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RenameTaggingTemplateCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetLibraryItemSynchInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<GetLibraryItemSynchInfoCompletedEventArgs> GetLibraryItemSynchInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetDocumentForSynchronization(...)' completes.
        /// </summary>
        public event System.EventHandler<GetDocumentForSynchronizationCompletedEventArgs> GetDocumentForSynchronizationCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'AddDocumentToCollectionsWithSynch(...)' completes.
        /// </summary>
        public event System.EventHandler<AddDocumentToCollectionsWithSynchCompletedEventArgs> AddDocumentToCollectionsWithSynchCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'DeleteDocumentInPool(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteDocumentInPoolCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'SynchronizeDocument(...)' completes.
        /// </summary>
        public event System.EventHandler<SynchronizeDocumentCompletedEventArgs> SynchronizeDocumentCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetCollectionForSynchronization(...)' completes.
        /// </summary>
        public event System.EventHandler<GetCollectionForSynchronizationCompletedEventArgs> GetCollectionForSynchronizationCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'AddSynchronizedCollection(...)' completes.
        /// </summary>
        public event System.EventHandler<AddSynchronizedCollectionCompletedEventArgs> AddSynchronizedCollectionCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'DeleteSynchronizedCollection(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteSynchronizedCollectionCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'SynchronizeCollection(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SynchronizeCollectionCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'SynchronizeDocumentCollectionLinks(...)' completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SynchronizeDocumentCollectionLinksCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'IsSynchroRequired(...)' completes.
        /// </summary>
        public event System.EventHandler<IsSynchroRequiredCompletedEventArgs> IsSynchroRequiredCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetNavigationTreeDefinitionList(...)' completes.
        /// </summary>
        public event System.EventHandler<GetNavigationTreeDefinitionListCompletedEventArgs> GetNavigationTreeDefinitionListCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetNavigationGroupList(...)' completes.
        /// </summary>
        public event System.EventHandler<GetNavigationGroupListCompletedEventArgs> GetNavigationGroupListCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetFilterList(...)' completes.
        /// </summary>
        public event System.EventHandler<GetFilterListCompletedEventArgs> GetFilterListCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'SearchMatchInChannelWithPaging(...)' completes.
        /// </summary>
        public event System.EventHandler<SearchMatchInChannelWithPagingCompletedEventArgs> SearchMatchInChannelWithPagingCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'SearchMatchInCollectionWithPaging(...)' completes.
        /// </summary>
        public event System.EventHandler<SearchMatchInCollectionWithPagingCompletedEventArgs> SearchMatchInCollectionWithPagingCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CountSearchMatchInChannel(...)' completes.
        /// </summary>
        public event System.EventHandler<CountSearchMatchInChannelCompletedEventArgs> CountSearchMatchInChannelCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CountSearchMatchInCollection(...)' completes.
        /// </summary>
        public event System.EventHandler<CountSearchMatchInCollectionCompletedEventArgs> CountSearchMatchInCollectionCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'CountSearchSegmentInChannel(...)' completes.
        /// </summary>
        public event System.EventHandler<CountSearchSegmentInChannelCompletedEventArgs> CountSearchSegmentInChannelCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'SearchSegmentInChannelWithPaging(...)' completes.
        /// </summary>
        public event System.EventHandler<SearchSegmentInChannelWithPagingCompletedEventArgs> SearchSegmentInChannelWithPagingCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'SearchSegmentInCollectionWithPaging(...)' completes.
        /// </summary>
        public event System.EventHandler<SearchSegmentInCollectionWithPagingCompletedEventArgs> SearchSegmentInCollectionWithPagingCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetSceneListForDocument(...)' completes.
        /// </summary>
        public event System.EventHandler<GetSceneListForDocumentCompletedEventArgs> GetSceneListForDocumentCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetScenesInfoList(...)' completes.
        /// </summary>
        public event System.EventHandler<GetScenesInfoListCompletedEventArgs> GetScenesInfoListCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetSceneExtendedInfo(...)' completes.
        /// </summary>
        public event System.EventHandler<GetSceneExtendedInfoCompletedEventArgs> GetSceneExtendedInfoCompleted;
        
        /// <summary>
        /// Occurs when the asynchronous operation 'GetSegmentListForDocument(...)' completes.
        /// </summary>
        public event System.EventHandler<GetSegmentListForDocumentCompletedEventArgs> GetSegmentListForDocumentCompleted;
        
        /// <summary>
        /// Incrementes the view count associated with the given document.
        /// </summary>
        /// <param name="collectionId">Collection identifier.</param>
        /// <param name="matchid">Document identifier.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        public void IncrementViewCount(long collectionId, long matchid, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // This is a blocking call that waits on the calling thread for the service to reply.
            // If the channel is not yet open, ClientBase opens it on this first use. A fault or
            // timeout is thrown to the caller as a FaultException or CommunicationException. After
            // such a failure the client can be left in the Faulted state, and no further calls can
            // be made on it.
            base.Channel.IncrementViewCount(collectionId, matchid, token);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to incremente the view count associated with the given document.
        /// </summary>
        /// <param name="collectionId">Collection identifier.</param>
        /// <param name="matchid">Document identifier.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <param name="callback">
        /// The <see cref="System.AsyncCallback"/> delegate.
        /// </param>
        /// <param name="asyncState">
        /// The state of the asynchronous method.
        /// </param>
        /// <returns>
        /// The <see cref="System.IAsyncResult">IAsyncResult</see> that references the asynchronous operation.
        /// </returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIncrementViewCount(long collectionId, long matchid, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            // BeginIncrementViewCount must be paired with exactly one EndIncrementViewCount,
            // passing the IAsyncResult returned here. The callback runs on a thread-pool or I/O
            // thread, not on the caller's synchronization context.
            return base.Channel.BeginIncrementViewCount(collectionId, matchid, token, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous operation to incremente the view count associated with the given document.
        /// </summary>
        /// <param name="result">
        /// The <see cref="System.IAsyncResult">IAsyncResult</see> returned by the call to <see cref="BeginIncrementViewCount"/>.
        /// </param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndIncrementViewCount(System.IAsyncResult result) {
            // Any error raised during the call is thrown here, not from BeginIncrementViewCount.
            // Passing an IAsyncResult that did not come from BeginIncrementViewCount on this
            // client is not supported.
            base.Channel.EndIncrementViewCount(result);
        }
        
        private System.IAsyncResult OnBeginIncrementViewCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 must hold a boxed long. Unboxing requires the exact type, so an int placed
            // here would throw InvalidCastException instead of being widened.
            // IncrementViewCountAsync always boxes its long parameters, which keeps this cast
            // valid.
            long collectionId = ((long)(inValues[0]));
            long matchid = ((long)(inValues[1]));
            // The token sits at index 2, after both identifiers. A null token passes through this
            // cast unchanged, and the service is left to reject it.
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginIncrementViewCount(collectionId, matchid, token, callback, asyncState);
        }
        
        /// <summary>
        /// IncrementViewCount has no return value, so there are no results to hand back. Null here
        /// means the completion event is raised with a plain AsyncCompletedEventArgs that carries
        /// no Results.
        /// </summary>
        private object[] OnEndIncrementViewCount(System.IAsyncResult result) {
            // EndIncrementViewCount rethrows any fault or communication error raised during the
            // call. InvokeAsync catches that exception and passes it to the completion handler as
            // e.Error.
            this.EndIncrementViewCount(result);
            return null;
        }
        
        /// <summary>
        /// This runs on the context captured by InvokeAsync, and state is always the
        /// InvokeAsyncCompletedEventArgs built by ClientBase. When nothing is subscribed, the
        /// outcome is dropped silently, including any error.
        /// </summary>
        private void OnIncrementViewCountCompleted(object state) {
            if ((this.IncrementViewCountCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // The arguments are copied into a new AsyncCompletedEventArgs so that subscribers
                // see the same public type as the other void operations. The original UserState is
                // passed through unchanged, which lets a caller match this event to the call that
                // started it.
                this.IncrementViewCountCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Begins an asynchronous operation to incremente the view count associated with the given document.
        /// </summary>
        /// <param name="collectionId">Collection identifier.</param>
        /// <param name="matchid">Document identifier.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        public void IncrementViewCountAsync(long collectionId, long matchid, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // Passing null as the user state means handlers cannot tell overlapping calls apart.
            // Use the overload that takes a userState when several increments may be in flight at
            // once.
            this.IncrementViewCountAsync(collectionId, matchid, token, null);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to incremente the view count associated with the given document.
        /// </summary>
        /// <param name="collectionId">Collection identifier.</param>
        /// <param name="matchid">Document identifier.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <param name="userState">User-supplied state to be passed to the asynchronous operation.</param>
        public void IncrementViewCountAsync(long collectionId, long matchid, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            // Each of the three delegates is created once, on the first call, and then cached in a
            // field so later calls reuse it. Two threads racing through these checks can each
            // build a delegate. Both would wrap the same method, so the one that ends up in the
            // field behaves the same either way.
            if ((this.onBeginIncrementViewCountDelegate == null)) {
                this.onBeginIncrementViewCountDelegate = new BeginOperationDelegate(this.OnBeginIncrementViewCount);
            }
            if ((this.onEndIncrementViewCountDelegate == null)) {
                this.onEndIncrementViewCountDelegate = new EndOperationDelegate(this.OnEndIncrementViewCount);
            }
            if ((this.onIncrementViewCountCompletedDelegate == null)) {
                this.onIncrementViewCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIncrementViewCountCompleted);
            }
            // The argument array is boxed here and unpacked by OnBeginIncrementViewCount by
            // position, so the order collectionId, matchid, token must match the indexes read
            // there. InvokeAsync captures the caller's synchronization context when this call is
            // made. It then calls the begin delegate, the end delegate when the call finishes, and
            // finally posts the completion delegate back to that context. A call made on a UI
            // thread therefore raises IncrementViewCountCompleted on that same thread. Errors from
            // the service do not throw out of this method. They arrive later in the Error property
            // of the event arguments.
            base.InvokeAsync(this.onBeginIncrementViewCountDelegate, new object[] {
                        collectionId,
                        matchid,
                        token}, this.onEndIncrementViewCountDelegate, this.onIncrementViewCountCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Incremente the view count associated with the given segment of a document.
        /// </summary>
        /// <param name="collectionId"></param>
        /// <param name="segmentId"></param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        public void IncrementSegmentViewCount(long collectionId, long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // This blocks until the service replies. Faults and timeouts are thrown to the caller
            // and can leave the client Faulted.
            base.Channel.IncrementSegmentViewCount(collectionId, segmentId, token);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to incremente the view count associated with the given segment of a document.
        /// </summary>
        /// <param name="collectionId"></param>
        /// <param name="segmentId"></param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <param name="callback">
        /// The <see cref="System.AsyncCallback"/> delegate.
        /// </param>
        /// <param name="asyncState">
        /// The state of the asynchronous method.
        /// </param>
        /// <returns>
        /// The <see cref="System.IAsyncResult">IAsyncResult</see> that references the asynchronous operation.
        /// </returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIncrementSegmentViewCount(long collectionId, long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            // This must be paired with EndIncrementSegmentViewCount using the IAsyncResult
            // returned here. The callback does not run on the caller's context.
            return base.Channel.BeginIncrementSegmentViewCount(collectionId, segmentId, token, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous operation to incremente the view count associated with the given segment of a document.
        /// </summary>
        /// <param name="result">
        /// The <see cref="System.IAsyncResult">IAsyncResult</see> returned by the call to <see cref="BeginIncrementSegmentViewCount"/>.
        /// </param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndIncrementSegmentViewCount(System.IAsyncResult result) {
            // Errors raised during the call are thrown here.
            base.Channel.EndIncrementSegmentViewCount(result);
        }
        
        private System.IAsyncResult OnBeginIncrementSegmentViewCount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Both identifiers must be boxed as long, because unboxing to long fails on any other
            // numeric type.
            long collectionId = ((long)(inValues[0]));
            long segmentId = ((long)(inValues[1]));
            // The token is read from index 2, following the same layout as the view-count
            // operation.
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[2]));
            return this.BeginIncrementSegmentViewCount(collectionId, segmentId, token, callback, asyncState);
        }
        
        /// <summary>
        /// This operation has no result, so null is returned and subscribers receive a plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        private object[] OnEndIncrementSegmentViewCount(System.IAsyncResult result) {
            this.EndIncrementSegmentViewCount(result);
            return null;
        }
        
        /// <summary>
        /// This runs on the captured context. When nothing is subscribed, the outcome, including
        /// any error, is discarded.
        /// </summary>
        private void OnIncrementSegmentViewCountCompleted(object state) {
            if ((this.IncrementSegmentViewCountCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // UserState is forwarded unchanged, so callers can match this event to the request
                // that started it.
                this.IncrementSegmentViewCountCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Begins an asynchronous operation to incremente the view count associated with the given segment of a document.
        /// </summary>
        /// <param name="collectionId"></param>
        /// <param name="segmentId"></param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        public void IncrementSegmentViewCountAsync(long collectionId, long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // The null user state leaves overlapping segment increments indistinguishable to
            // handlers.
            this.IncrementSegmentViewCountAsync(collectionId, segmentId, token, null);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to incremente the view count associated with the given segment of a document.
        /// </summary>
        /// <param name="collectionId"></param>
        /// <param name="segmentId"></param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <param name="userState">User-supplied state to be passed to the asynchronous operation.</param>
        public void IncrementSegmentViewCountAsync(long collectionId, long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            // The delegates are created once and cached. A race between threads only creates an
            // equivalent delegate, so it changes nothing.
            if ((this.onBeginIncrementSegmentViewCountDelegate == null)) {
                this.onBeginIncrementSegmentViewCountDelegate = new BeginOperationDelegate(this.OnBeginIncrementSegmentViewCount);
            }
            if ((this.onEndIncrementSegmentViewCountDelegate == null)) {
                this.onEndIncrementSegmentViewCountDelegate = new EndOperationDelegate(this.OnEndIncrementSegmentViewCount);
            }
            if ((this.onIncrementSegmentViewCountCompletedDelegate == null)) {
                this.onIncrementSegmentViewCountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIncrementSegmentViewCountCompleted);
            }
            // The array order collectionId, segmentId, token must match the indexes that
            // OnBeginIncrementSegmentViewCount reads. The completion is posted to the
            // synchronization context captured when this call is made. Failures arrive in e.Error
            // and do not throw here.
            base.InvokeAsync(this.onBeginIncrementSegmentViewCountDelegate, new object[] {
                        collectionId,
                        segmentId,
                        token}, this.onEndIncrementSegmentViewCountDelegate, this.onIncrementSegmentViewCountCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Add a document to the favorites of the currently logged-in user.
        /// </summary>
        /// <param name="contentReference">The document's dcp reference to add.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <returns>
        /// True if the document can be added successfully to the user's favorite, otherwise false.
        /// </returns>
        public bool AddDocumentToFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // This blocks until the service replies. False means the service did not add the
            // document; communication failures are thrown instead of returned as false.
            return base.Channel.AddDocumentToFavorite(contentReference, token);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to add a document to the favorites of the currently logged-in user.
        /// </summary>
        /// <param name="contentReference">The document's dcp reference to add.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <param name="callback">
        /// The <see cref="System.AsyncCallback"/> delegate.
        /// </param>
        /// <param name="asyncState">
        /// The state of the asynchronous method.
        /// </param>
        /// <returns>
        /// The <see cref="System.IAsyncResult">IAsyncResult</see> that references the asynchronous operation.
        /// </returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddDocumentToFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            // This must be paired with EndAddDocumentToFavorite. The callback runs off the
            // caller's context.
            return base.Channel.BeginAddDocumentToFavorite(contentReference, token, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous operation to add a document to the favorites of the currently logged-in user.
        /// </summary>
        /// <param name="result">
        /// The <see cref="System.IAsyncResult">IAsyncResult</see> returned by the call to <see cref="BeginAddDocumentToFavorite"/>.
        /// </param>
        /// <returns>
        /// True if the document can be added successfully to the user's favorite, otherwise false.
        /// </returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddDocumentToFavorite(System.IAsyncResult result) {
            // This returns the service's boolean, or throws the error raised during the call.
            return base.Channel.EndAddDocumentToFavorite(result);
        }
        
        private System.IAsyncResult OnBeginAddDocumentToFavorite(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // A null reference survives this cast and is sent to the service as it is.
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginAddDocumentToFavorite(contentReference, token, callback, asyncState);
        }
        
        private object[] OnEndAddDocumentToFavorite(System.IAsyncResult result) {
            // The boolean is wrapped in a one-element array because InvokeAsync carries results
            // only as object[]. AddDocumentToFavoriteCompletedEventArgs reads its value back from
            // that array, so its position must not change.
            bool retVal = this.EndAddDocumentToFavorite(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// This runs on the context captured by InvokeAsync. Without subscribers, both the result
        /// and any error are lost.
        /// </summary>
        private void OnAddDocumentToFavoriteCompleted(object state) {
            if ((this.AddDocumentToFavoriteCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // e.Results is null when the call failed, so a handler should check Error before
                // reading the result.
                this.AddDocumentToFavoriteCompleted(this, new AddDocumentToFavoriteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Begins an asynchronous operation to add a document to the favorites of the currently logged-in user.
        /// </summary>
        /// <param name="contentReference">The document's dcp reference to add.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        public void AddDocumentToFavoriteAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // The null user state means handlers cannot tell which reference a given completion
            // belongs to.
            this.AddDocumentToFavoriteAsync(contentReference, token, null);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to add a document to the favorites of the currently logged-in user.
        /// </summary>
        /// <param name="contentReference">The document's dcp reference to add.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <param name="userState">User-supplied state to be passed to the asynchronous operation.</param>
        public void AddDocumentToFavoriteAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            // The delegates are created once and cached. A concurrent first call at worst builds
            // an equivalent delegate.
            if ((this.onBeginAddDocumentToFavoriteDelegate == null)) {
                this.onBeginAddDocumentToFavoriteDelegate = new BeginOperationDelegate(this.OnBeginAddDocumentToFavorite);
            }
            if ((this.onEndAddDocumentToFavoriteDelegate == null)) {
                this.onEndAddDocumentToFavoriteDelegate = new EndOperationDelegate(this.OnEndAddDocumentToFavorite);
            }
            if ((this.onAddDocumentToFavoriteCompletedDelegate == null)) {
                this.onAddDocumentToFavoriteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddDocumentToFavoriteCompleted);
            }
            // Index 0 holds the DCPReference and index 1 holds the token.
            // OnBeginAddDocumentToFavorite reads them back in that order, so the two arrays must
            // stay in step. The boolean result reaches subscribers through
            // AddDocumentToFavoriteCompletedEventArgs, built from e.Results on the captured
            // context.
            base.InvokeAsync(this.onBeginAddDocumentToFavoriteDelegate, new object[] {
                        contentReference,
                        token}, this.onEndAddDocumentToFavoriteDelegate, this.onAddDocumentToFavoriteCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Remove a document to the favorites of the currently logged-in user.
        /// </summary>
        /// <param name="contentReference">The document's dcp reference to remove.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        public void RemoveDocumentFromFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // This blocks until the service replies, and errors are thrown to the caller.
            base.Channel.RemoveDocumentFromFavorite(contentReference, token);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to remove a document to the favorites of the currently logged-in user.
        /// </summary>
        /// <param name="contentReference">The document's dcp reference to remove.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <param name="callback">
        /// The <see cref="System.AsyncCallback"/> delegate.
        /// </param>
        /// <param name="asyncState">
        /// The state of the asynchronous method.
        /// </param>
        /// <returns>
        /// The <see cref="System.IAsyncResult">IAsyncResult</see> that references the asynchronous operation.
        /// </returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveDocumentFromFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            // This must be paired with EndRemoveDocumentFromFavorite.
            return base.Channel.BeginRemoveDocumentFromFavorite(contentReference, token, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous operation to remove a document to the favorites of the currently logged-in user.
        /// </summary>
        /// <param name="result">
        /// The <see cref="System.IAsyncResult">IAsyncResult</see> returned by the call to <see cref="BeginRemoveDocumentFromFavorite"/>.
        /// </param>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRemoveDocumentFromFavorite(System.IAsyncResult result) {
            // Errors raised during the call are thrown here.
            base.Channel.EndRemoveDocumentFromFavorite(result);
        }
        
        private System.IAsyncResult OnBeginRemoveDocumentFromFavorite(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The reference is at index 0 and the token at index 1, matching
            // RemoveDocumentFromFavoriteAsync.
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginRemoveDocumentFromFavorite(contentReference, token, callback, asyncState);
        }
        
        /// <summary>
        /// Removal returns nothing, so there are no results and subscribers get a plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        private object[] OnEndRemoveDocumentFromFavorite(System.IAsyncResult result) {
            this.EndRemoveDocumentFromFavorite(result);
            return null;
        }
        
        /// <summary>
        /// Without subscribers, failures of the removal go unnoticed.
        /// </summary>
        private void OnRemoveDocumentFromFavoriteCompleted(object state) {
            if ((this.RemoveDocumentFromFavoriteCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // UserState is passed through so the caller can identify which removal finished.
                this.RemoveDocumentFromFavoriteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Begins an asynchronous operation to remove a document to the favorites of the currently logged-in user.
        /// </summary>
        /// <param name="contentReference">The document's dcp reference to remove.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        public void RemoveDocumentFromFavoriteAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // With a null user state, overlapping removals cannot be told apart in the handler.
            this.RemoveDocumentFromFavoriteAsync(contentReference, token, null);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to remove a document to the favorites of the currently logged-in user.
        /// </summary>
        /// <param name="contentReference">The document's dcp reference to remove.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <param name="userState">User-supplied state to be passed to the asynchronous operation.</param>
        public void RemoveDocumentFromFavoriteAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            // The delegates are created lazily and cached, the same as for the other operations.
            if ((this.onBeginRemoveDocumentFromFavoriteDelegate == null)) {
                this.onBeginRemoveDocumentFromFavoriteDelegate = new BeginOperationDelegate(this.OnBeginRemoveDocumentFromFavorite);
            }
            if ((this.onEndRemoveDocumentFromFavoriteDelegate == null)) {
                this.onEndRemoveDocumentFromFavoriteDelegate = new EndOperationDelegate(this.OnEndRemoveDocumentFromFavorite);
            }
            if ((this.onRemoveDocumentFromFavoriteCompletedDelegate == null)) {
                this.onRemoveDocumentFromFavoriteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveDocumentFromFavoriteCompleted);
            }
            // The array order contentReference, token must match the indexes that
            // OnBeginRemoveDocumentFromFavorite reads. Errors are reported through e.Error on the
            // captured context.
            base.InvokeAsync(this.onBeginRemoveDocumentFromFavoriteDelegate, new object[] {
                        contentReference,
                        token}, this.onEndRemoveDocumentFromFavoriteDelegate, this.onRemoveDocumentFromFavoriteCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns true if the document is already part of the user's favorite.
        /// </summary>
        /// <param name="contentReference">The document's dcp reference to check.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <returns>
        /// True if already part of the user's favorite, otherwise false.
        /// </returns>
        public bool IsDocumentAlreadyFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // This blocks until the service replies. A failure throws rather than returning false,
            // so false always means the service answered no.
            return base.Channel.IsDocumentAlreadyFavorite(contentReference, token);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to check if a document is already part of the favorite of the currently logged-in user.
        /// </summary>
        /// <param name="contentReference">The document's dcp reference to check.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <param name="callback">
        /// The <see cref="System.AsyncCallback"/> delegate.
        /// </param>
        /// <param name="asyncState">
        /// The state of the asynchronous method.
        /// </param>
        /// <returns>
        /// The <see cref="System.IAsyncResult">IAsyncResult</see> that references the asynchronous operation.
        /// </returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsDocumentAlreadyFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            // This must be paired with EndIsDocumentAlreadyFavorite.
            return base.Channel.BeginIsDocumentAlreadyFavorite(contentReference, token, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous operation to check if a document is already part of the favorite of the currently logged-in user.
        /// </summary>
        /// <param name="result">
        /// The <see cref="System.IAsyncResult">IAsyncResult</see> returned by the call to <see cref="BeginIsDocumentAlreadyFavorite"/>.
        /// </param>
        /// <returns>
        /// True if already part of the user's favorite, otherwise false.
        /// </returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsDocumentAlreadyFavorite(System.IAsyncResult result) {
            // This throws any error raised during the call.
            return base.Channel.EndIsDocumentAlreadyFavorite(result);
        }
        
        private System.IAsyncResult OnBeginIsDocumentAlreadyFavorite(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The reference is at index 0 and the token at index 1.
            Renmevik.Library.Base.DCPReference contentReference = ((Renmevik.Library.Base.DCPReference)(inValues[0]));
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[1]));
            return this.BeginIsDocumentAlreadyFavorite(contentReference, token, callback, asyncState);
        }
        
        private object[] OnEndIsDocumentAlreadyFavorite(System.IAsyncResult result) {
            // The answer is boxed into a one-element array, which
            // IsDocumentAlreadyFavoriteCompletedEventArgs unpacks.
            bool retVal = this.EndIsDocumentAlreadyFavorite(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Without subscribers, the answer is discarded.
        /// </summary>
        private void OnIsDocumentAlreadyFavoriteCompleted(object state) {
            if ((this.IsDocumentAlreadyFavoriteCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // Results is null on failure, so Error must be checked before the answer is read.
                this.IsDocumentAlreadyFavoriteCompleted(this, new IsDocumentAlreadyFavoriteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Begins an asynchronous operation to check if a document is already part of the favorite of the currently logged-in user.
        /// </summary>
        /// <param name="contentReference">The document's dcp reference to check.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        public void IsDocumentAlreadyFavoriteAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // The null user state means concurrent checks cannot be matched to their references.
            this.IsDocumentAlreadyFavoriteAsync(contentReference, token, null);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to check if a document is already part of the favorite of the currently logged-in user.
        /// </summary>
        /// <param name="contentReference">The document's dcp reference to check.</param>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <param name="userState">User-supplied state to be passed to the asynchronous operation.</param>
        public void IsDocumentAlreadyFavoriteAsync(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, object userState) {
            // The delegates are cached after first use.
            if ((this.onBeginIsDocumentAlreadyFavoriteDelegate == null)) {
                this.onBeginIsDocumentAlreadyFavoriteDelegate = new BeginOperationDelegate(this.OnBeginIsDocumentAlreadyFavorite);
            }
            if ((this.onEndIsDocumentAlreadyFavoriteDelegate == null)) {
                this.onEndIsDocumentAlreadyFavoriteDelegate = new EndOperationDelegate(this.OnEndIsDocumentAlreadyFavorite);
            }
            if ((this.onIsDocumentAlreadyFavoriteCompletedDelegate == null)) {
                this.onIsDocumentAlreadyFavoriteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsDocumentAlreadyFavoriteCompleted);
            }
            // The array order contentReference, token must match OnBeginIsDocumentAlreadyFavorite.
            // The boolean answer reaches subscribers through
            // IsDocumentAlreadyFavoriteCompletedEventArgs on the captured context.
            base.InvokeAsync(this.onBeginIsDocumentAlreadyFavoriteDelegate, new object[] {
                        contentReference,
                        token}, this.onEndIsDocumentAlreadyFavoriteDelegate, this.onIsDocumentAlreadyFavoriteCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the count of favorite document for the currently logged-in user.
        /// </summary>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <returns>
        /// The count of favorite document.
        /// </returns>
        public int CountFavoriteDocument(Renmevik.DCP.DCPSpecific.SessionSecurityToken token) {
            // This blocks until the service replies. A zero means the user has no favourites;
            // failures throw instead of returning zero.
            return base.Channel.CountFavoriteDocument(token);
        }
        
        /// <summary>
        /// Begins an asynchronous operation to return the count of favorite document for the currently logged-in user.
        /// </summary>
        /// <param name="token">Identifier for the session used to access the library.</param>
        /// <param name="callback">
        /// The <see cref="System.AsyncCallback"/> delegate.
        /// </param>
        /// <param name="asyncState">
        /// The state of the asynchronous method.
        /// </param>
        /// <returns>
        /// The <see cref="System.IAsyncResult">IAsyncResult</see> that references the asynchronous operation.
        /// </returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCountFavoriteDocument(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState) {
            // This must be paired with EndCountFavoriteDocument.
            return base.Channel.BeginCountFavoriteDocument(token, callback, asyncState);
        }
        
        /// <summary>
        /// Completes an asynchronous operation to return the count of favorite document for the currently logged-in user.
        /// </summary>
        /// <param name="result">
        /// The <see cref="System.IAsyncResult">IAsyncResult</see> returned by the call to <see cref="BeginCountFavoriteDocument"/>.
        /// </param>
        /// <returns>
        /// The count of favorite document.
        /// </returns>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndCountFavoriteDocument(System.IAsyncResult result) {
            // This returns the count, or throws the error raised during the call.
            return base.Channel.EndCountFavoriteDocument(result);
        }
        
        private System.IAsyncResult OnBeginCountFavoriteDocument(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The token is the only argument, so it sits at index 0.
            Renmevik.DCP.DCPSpecific.SessionSecurityToken token = ((Renmevik.DCP.DCPSpecific.SessionSecurityToken)(inValues[0]));
            return this.BeginCountFavoriteDocument(token, callback, asyncState);
        }
        
        /// <summary>
        /// The int count is boxed into a one-element array, the shape InvokeAsync uses to pass
        /// results.
        /// </summary>
        private object[] OnEndCountFavoriteDocument(System.IAsyncResult result) {
            // Errors raised during the call are rethrown here and captured by InvokeAsync.
            int retVal = this.EndCountFavoriteDocument(result);
            return new object[] {
                    retVal};
        }
    }
}

#pragma warning restore 1591
