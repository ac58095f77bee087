namespace Renmevik.DCPSecurity.Base
{
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class JalveTraServiceClient : System.ServiceModel.ClientBase<IJalveTraService>, IJalveTraService
    {

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetServiceVersionDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetServiceVersionDelegate;

        private System.Threading.SendOrPostCallback onGetServiceVersionCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCreateActivationDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCreateActivationDelegate;

        private System.Threading.SendOrPostCallback onCreateActivationCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCreateActivationCodeFromActivationCodeDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCreateActivationCodeFromActivationCodeDelegate;

        private System.Threading.SendOrPostCallback onCreateActivationCodeFromActivationCodeCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginRevokeActivationDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndRevokeActivationDelegate;

        private System.Threading.SendOrPostCallback onRevokeActivationCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginRequestProductUpdateDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndRequestProductUpdateDelegate;

        private System.Threading.SendOrPostCallback onRequestProductUpdateCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetRedirectUrlDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetRedirectUrlDelegate;

        private System.Threading.SendOrPostCallback onGetRedirectUrlCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCreateAccountDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCreateAccountDelegate;

        private System.Threading.SendOrPostCallback onCreateAccountCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCreateSecurityTokenDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCreateSecurityTokenDelegate;

        private System.Threading.SendOrPostCallback onCreateSecurityTokenCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCreateSecurityToken2Delegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCreateSecurityToken2Delegate;

        private System.Threading.SendOrPostCallback onCreateSecurityToken2CompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginRevokeSecurityTokenDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndRevokeSecurityTokenDelegate;

        private System.Threading.SendOrPostCallback onRevokeSecurityTokenCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCreateSecurityTokenExtDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCreateSecurityTokenExtDelegate;

        private System.Threading.SendOrPostCallback onCreateSecurityTokenExtCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCreateAutomaticSecurityTokenExtDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCreateAutomaticSecurityTokenExtDelegate;

        private System.Threading.SendOrPostCallback onCreateAutomaticSecurityTokenExtCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetUserInfoDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetUserInfoDelegate;

        private System.Threading.SendOrPostCallback onGetUserInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetUserPersonnalChannelRelatedInfoDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetUserPersonnalChannelRelatedInfoDelegate;

        private System.Threading.SendOrPostCallback onGetUserPersonnalChannelRelatedInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetChannelStatusDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetChannelStatusDelegate;

        private System.Threading.SendOrPostCallback onGetChannelStatusCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCreatePersonalChannelDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCreatePersonalChannelDelegate;

        private System.Threading.SendOrPostCallback onCreatePersonalChannelCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCreateCollectionDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCreateCollectionDelegate;

        private System.Threading.SendOrPostCallback onCreateCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCreatePersonalAccessDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCreatePersonalAccessDelegate;

        private System.Threading.SendOrPostCallback onCreatePersonalAccessCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetUserCollectionRightsDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetUserCollectionRightsDelegate;

        private System.Threading.SendOrPostCallback onGetUserCollectionRightsCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetMySubscriptionsDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetMySubscriptionsDelegate;

        private System.Threading.SendOrPostCallback onGetMySubscriptionsCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetChannelInfoDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetChannelInfoDelegate;

        private System.Threading.SendOrPostCallback onGetChannelInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetSceneListForDocumentDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetSceneListForDocumentDelegate;

        private System.Threading.SendOrPostCallback onGetSceneListForDocumentCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetSegmentListForDocumentDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetSegmentListForDocumentDelegate;

        private System.Threading.SendOrPostCallback onGetSegmentListForDocumentCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetMatchExtendedInfoDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetMatchExtendedInfoDelegate;

        private System.Threading.SendOrPostCallback onGetMatchExtendedInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetSceneExtendedInfoDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetSceneExtendedInfoDelegate;

        private System.Threading.SendOrPostCallback onGetSceneExtendedInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetSegmentExtendedInfoDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetSegmentExtendedInfoDelegate;

        private System.Threading.SendOrPostCallback onGetSegmentExtendedInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetChannelUploadStatusDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetChannelUploadStatusDelegate;

        private System.Threading.SendOrPostCallback onGetChannelUploadStatusCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetContentPoolInfoListWithPagingDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetContentPoolInfoListWithPagingDelegate;

        private System.Threading.SendOrPostCallback onGetContentPoolInfoListWithPagingCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCountGetContentPoolInfoListDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCountGetContentPoolInfoListDelegate;

        private System.Threading.SendOrPostCallback onCountGetContentPoolInfoListCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetPoolCollectionInfoDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetPoolCollectionInfoDelegate;

        private System.Threading.SendOrPostCallback onGetPoolCollectionInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCountGetPoolCollectionInfoDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCountGetPoolCollectionInfoDelegate;

        private System.Threading.SendOrPostCallback onCountGetPoolCollectionInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginIsMediaSizeQuotaExceededDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndIsMediaSizeQuotaExceededDelegate;

        private System.Threading.SendOrPostCallback onIsMediaSizeQuotaExceededCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCountUploadableContentPoolInfo2Delegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCountUploadableContentPoolInfo2Delegate;

        private System.Threading.SendOrPostCallback onCountUploadableContentPoolInfo2CompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetUploadableContentPoolInfoListWithPaging2Delegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetUploadableContentPoolInfoListWithPaging2Delegate;

        private System.Threading.SendOrPostCallback onGetUploadableContentPoolInfoListWithPaging2CompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCountPoolCollectionUploadInfoDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCountPoolCollectionUploadInfoDelegate;

        private System.Threading.SendOrPostCallback onCountPoolCollectionUploadInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetPoolCollectionUploadInfoDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetPoolCollectionUploadInfoDelegate;

        private System.Threading.SendOrPostCallback onGetPoolCollectionUploadInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetKeywordTemplateForPoolDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetKeywordTemplateForPoolDelegate;

        private System.Threading.SendOrPostCallback onGetKeywordTemplateForPoolCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetKeywordTemplateForCollectionDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetKeywordTemplateForCollectionDelegate;

        private System.Threading.SendOrPostCallback onGetKeywordTemplateForCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetUploaderSettingsDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetUploaderSettingsDelegate;

        private System.Threading.SendOrPostCallback onGetUploaderSettingsCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCreateMediaUploadSessionContextDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCreateMediaUploadSessionContextDelegate;

        private System.Threading.SendOrPostCallback onCreateMediaUploadSessionContextCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCreateMediaUploadSessionContextForContentPoolDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCreateMediaUploadSessionContextForContentPoolDelegate;

        private System.Threading.SendOrPostCallback onCreateMediaUploadSessionContextForContentPoolCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginNotifyPublishingProgressDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndNotifyPublishingProgressDelegate;

        private System.Threading.SendOrPostCallback onNotifyPublishingProgressCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginAddDocumentToCollectionDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndAddDocumentToCollectionDelegate;

        private System.Threading.SendOrPostCallback onAddDocumentToCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginAddNonPublicDocumentToCollectionDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndAddNonPublicDocumentToCollectionDelegate;

        private System.Threading.SendOrPostCallback onAddNonPublicDocumentToCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginSearchMatchInChannelWithPagingDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndSearchMatchInChannelWithPagingDelegate;

        private System.Threading.SendOrPostCallback onSearchMatchInChannelWithPagingCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCountSearchMatchInChannelDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCountSearchMatchInChannelDelegate;

        private System.Threading.SendOrPostCallback onCountSearchMatchInChannelCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginSearchMatchInCollectionWithPagingDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndSearchMatchInCollectionWithPagingDelegate;

        private System.Threading.SendOrPostCallback onSearchMatchInCollectionWithPagingCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCountSearchMatchInCollectionDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCountSearchMatchInCollectionDelegate;

        private System.Threading.SendOrPostCallback onCountSearchMatchInCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetDocumentInfoListDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetDocumentInfoListDelegate;

        private System.Threading.SendOrPostCallback onGetDocumentInfoListCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetCollectionInfoDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetCollectionInfoDelegate;

        private System.Threading.SendOrPostCallback onGetCollectionInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetSegmentKeywordListWithIdListDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetSegmentKeywordListWithIdListDelegate;

        private System.Threading.SendOrPostCallback onGetSegmentKeywordListWithIdListCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginIncrementViewCountDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndIncrementViewCountDelegate;

        private System.Threading.SendOrPostCallback onIncrementViewCountCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginIncrementSegmentViewCountDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndIncrementSegmentViewCountDelegate;

        private System.Threading.SendOrPostCallback onIncrementSegmentViewCountCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetDocumentFromCollectionDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetDocumentFromCollectionDelegate;

        private System.Threading.SendOrPostCallback onGetDocumentFromCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetTaggingTemplateInfoListDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetTaggingTemplateInfoListDelegate;

        private System.Threading.SendOrPostCallback onGetTaggingTemplateInfoListCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetTaggingTemplateDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetTaggingTemplateDelegate;

        private System.Threading.SendOrPostCallback onGetTaggingTemplateCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginAddTaggingTemplateToChannelDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndAddTaggingTemplateToChannelDelegate;

        private System.Threading.SendOrPostCallback onAddTaggingTemplateToChannelCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetLibraryItemSynchInfoDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetLibraryItemSynchInfoDelegate;

        private System.Threading.SendOrPostCallback onGetLibraryItemSynchInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetDocumentForSynchronizationDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetDocumentForSynchronizationDelegate;

        private System.Threading.SendOrPostCallback onGetDocumentForSynchronizationCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginAddDocumentToCollectionsWithSynchDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndAddDocumentToCollectionsWithSynchDelegate;

        private System.Threading.SendOrPostCallback onAddDocumentToCollectionsWithSynchCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginDeleteDocumentInPoolDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndDeleteDocumentInPoolDelegate;

        private System.Threading.SendOrPostCallback onDeleteDocumentInPoolCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginSynchronizeDocumentDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndSynchronizeDocumentDelegate;

        private System.Threading.SendOrPostCallback onSynchronizeDocumentCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetCollectionForSynchronizationDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetCollectionForSynchronizationDelegate;

        private System.Threading.SendOrPostCallback onGetCollectionForSynchronizationCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginAddSynchronizedCollectionDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndAddSynchronizedCollectionDelegate;

        private System.Threading.SendOrPostCallback onAddSynchronizedCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginDeleteSynchronizedCollectionDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndDeleteSynchronizedCollectionDelegate;

        private System.Threading.SendOrPostCallback onDeleteSynchronizedCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginSynchronizeCollectionDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndSynchronizeCollectionDelegate;

        private System.Threading.SendOrPostCallback onSynchronizeCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginSynchronizeDocumentCollectionLinksDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndSynchronizeDocumentCollectionLinksDelegate;

        private System.Threading.SendOrPostCallback onSynchronizeDocumentCollectionLinksCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginIsSynchroRequiredDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndIsSynchroRequiredDelegate;

        private System.Threading.SendOrPostCallback onIsSynchroRequiredCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginAddDocumentToFavoriteDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndAddDocumentToFavoriteDelegate;

        private System.Threading.SendOrPostCallback onAddDocumentToFavoriteCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginRemoveDocumentFromFavoriteDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndRemoveDocumentFromFavoriteDelegate;

        private System.Threading.SendOrPostCallback onRemoveDocumentFromFavoriteCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginIsDocumentAlreadyFavoriteDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndIsDocumentAlreadyFavoriteDelegate;

        private System.Threading.SendOrPostCallback onIsDocumentAlreadyFavoriteCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginCountFavoriteDocumentDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndCountFavoriteDocumentDelegate;

        private System.Threading.SendOrPostCallback onCountFavoriteDocumentCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetFavoriteDocumentListDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetFavoriteDocumentListDelegate;

        private System.Threading.SendOrPostCallback onGetFavoriteDocumentListCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetCrashLogReporterAccessDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetCrashLogReporterAccessDelegate;

        private System.Threading.SendOrPostCallback onGetCrashLogReporterAccessCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetSharedUrlDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetSharedUrlDelegate;

        private System.Threading.SendOrPostCallback onGetSharedUrlCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginIsTokenStillValidDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndIsTokenStillValidDelegate;

        private System.Threading.SendOrPostCallback onIsTokenStillValidCompletedDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.BeginOperationDelegate onBeginGetKeywordManagerDelegate;

        private System.ServiceModel.ClientBase<IJalveTraService>.EndOperationDelegate onEndGetKeywordManagerDelegate;

        private System.Threading.SendOrPostCallback onGetKeywordManagerCompletedDelegate;


        public JalveTraServiceClient()
        {
        }

        public JalveTraServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public JalveTraServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public JalveTraServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public JalveTraServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public event System.EventHandler<GetServiceVersionCompletedEventArgs> GetServiceVersionCompleted;

        public event System.EventHandler<CreateActivationCompletedEventArgs> CreateActivationCompleted;

        public event System.EventHandler<CreateActivationCodeFromActivationCodeCompletedEventArgs> CreateActivationCodeFromActivationCodeCompleted;

        public event System.EventHandler<RevokeActivationCompletedEventArgs> RevokeActivationCompleted;

        public event System.EventHandler<RequestProductUpdateCompletedEventArgs> RequestProductUpdateCompleted;

        public event System.EventHandler<GetRedirectUrlCompletedEventArgs> GetRedirectUrlCompleted;

        public event System.EventHandler<CreateAccountCompletedEventArgs> CreateAccountCompleted;

        public event System.EventHandler<CreateSecurityTokenCompletedEventArgs> CreateSecurityTokenCompleted;

        public event System.EventHandler<CreateSecurityToken2CompletedEventArgs> CreateSecurityToken2Completed;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RevokeSecurityTokenCompleted;

        public event System.EventHandler<CreateSecurityTokenExtCompletedEventArgs> CreateSecurityTokenExtCompleted;

        public event System.EventHandler<CreateAutomaticSecurityTokenExtCompletedEventArgs> CreateAutomaticSecurityTokenExtCompleted;

        public event System.EventHandler<GetUserInfoCompletedEventArgs> GetUserInfoCompleted;

        public event System.EventHandler<GetUserPersonnalChannelRelatedInfoCompletedEventArgs> GetUserPersonnalChannelRelatedInfoCompleted;

        public event System.EventHandler<GetChannelStatusCompletedEventArgs> GetChannelStatusCompleted;

        public event System.EventHandler<CreatePersonalChannelCompletedEventArgs> CreatePersonalChannelCompleted;

        public event System.EventHandler<CreateCollectionCompletedEventArgs> CreateCollectionCompleted;
    }
}
