namespace Renmevik.SessionModel.WebSessionModel
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MobileDeviceServiceClient : System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>, Renmevik.SessionModel.WebSessionModel.IMobileDeviceService {
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginIncrementViewCountDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndIncrementViewCountDelegate;
        
        private System.Threading.SendOrPostCallback onIncrementViewCountCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginIncrementSegmentViewCountDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndIncrementSegmentViewCountDelegate;
        
        private System.Threading.SendOrPostCallback onIncrementSegmentViewCountCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginAddDocumentToFavoriteDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndAddDocumentToFavoriteDelegate;
        
        private System.Threading.SendOrPostCallback onAddDocumentToFavoriteCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginRemoveDocumentFromFavoriteDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndRemoveDocumentFromFavoriteDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveDocumentFromFavoriteCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginIsDocumentAlreadyFavoriteDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndIsDocumentAlreadyFavoriteDelegate;
        
        private System.Threading.SendOrPostCallback onIsDocumentAlreadyFavoriteCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCountFavoriteDocumentDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCountFavoriteDocumentDelegate;
        
        private System.Threading.SendOrPostCallback onCountFavoriteDocumentCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetFavoriteDocumentListDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetFavoriteDocumentListDelegate;
        
        private System.Threading.SendOrPostCallback onGetFavoriteDocumentListCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCreateAccountDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCreateAccountDelegate;
        
        private System.Threading.SendOrPostCallback onCreateAccountCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetServiceVersionDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetServiceVersionDelegate;
        
        private System.Threading.SendOrPostCallback onGetServiceVersionCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetAnonymousTokenDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetAnonymousTokenDelegate;
        
        private System.Threading.SendOrPostCallback onGetAnonymousTokenCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCreateSecurityTokenDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCreateSecurityTokenDelegate;
        
        private System.Threading.SendOrPostCallback onCreateSecurityTokenCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCreateSecurityToken2Delegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCreateSecurityToken2Delegate;
        
        private System.Threading.SendOrPostCallback onCreateSecurityToken2CompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCreateExternalLoginSecurityTokenDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCreateExternalLoginSecurityTokenDelegate;
        
        private System.Threading.SendOrPostCallback onCreateExternalLoginSecurityTokenCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCreateAutomaticSecurityTokenDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCreateAutomaticSecurityTokenDelegate;
        
        private System.Threading.SendOrPostCallback onCreateAutomaticSecurityTokenCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginUpgradeSecurityTokenWithLimitedAccessDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndUpgradeSecurityTokenWithLimitedAccessDelegate;
        
        private System.Threading.SendOrPostCallback onUpgradeSecurityTokenWithLimitedAccessCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginRevokeSecurityTokenDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndRevokeSecurityTokenDelegate;
        
        private System.Threading.SendOrPostCallback onRevokeSecurityTokenCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCreateSecurityTokenExtDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCreateSecurityTokenExtDelegate;
        
        private System.Threading.SendOrPostCallback onCreateSecurityTokenExtCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCreateAutomaticSecurityTokenExtDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCreateAutomaticSecurityTokenExtDelegate;
        
        private System.Threading.SendOrPostCallback onCreateAutomaticSecurityTokenExtCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginSignInDirectDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndSignInDirectDelegate;
        
        private System.Threading.SendOrPostCallback onSignInDirectCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginSignInAutomaticDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndSignInAutomaticDelegate;
        
        private System.Threading.SendOrPostCallback onSignInAutomaticCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginSignInExternalDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndSignInExternalDelegate;
        
        private System.Threading.SendOrPostCallback onSignInExternalCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCreateActivationDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCreateActivationDelegate;
        
        private System.Threading.SendOrPostCallback onCreateActivationCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginRevokeActivationDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndRevokeActivationDelegate;
        
        private System.Threading.SendOrPostCallback onRevokeActivationCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetMySubscriptionsDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetMySubscriptionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMySubscriptionsCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetChannelInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetChannelInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetChannelInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCanInAppPurchaseDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCanInAppPurchaseDelegate;
        
        private System.Threading.SendOrPostCallback onCanInAppPurchaseCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginValidateReceiptDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndValidateReceiptDelegate;
        
        private System.Threading.SendOrPostCallback onValidateReceiptCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetUserInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetUserInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetUserPersonnalChannelRelatedInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetUserPersonnalChannelRelatedInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserPersonnalChannelRelatedInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetChannelListForProductDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetChannelListForProductDelegate;
        
        private System.Threading.SendOrPostCallback onGetChannelListForProductCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetChannelStatusDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetChannelStatusDelegate;
        
        private System.Threading.SendOrPostCallback onGetChannelStatusCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetUserCollectionRightsDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetUserCollectionRightsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserCollectionRightsCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCreatePersonalChannelDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCreatePersonalChannelDelegate;
        
        private System.Threading.SendOrPostCallback onCreatePersonalChannelCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCreateCollectionDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCreateCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onCreateCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetSharedUrlDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetSharedUrlDelegate;
        
        private System.Threading.SendOrPostCallback onGetSharedUrlCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginLookupShortURLDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndLookupShortURLDelegate;
        
        private System.Threading.SendOrPostCallback onLookupShortURLCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginLinkAccountToBrandedAppDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndLinkAccountToBrandedAppDelegate;
        
        private System.Threading.SendOrPostCallback onLinkAccountToBrandedAppCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCheckContentAccessDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCheckContentAccessDelegate;
        
        private System.Threading.SendOrPostCallback onCheckContentAccessCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetSegmentExtendedInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetSegmentExtendedInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetSegmentExtendedInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetMatchExtendedInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetMatchExtendedInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetMatchExtendedInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetDocumentInfoListDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetDocumentInfoListDelegate;
        
        private System.Threading.SendOrPostCallback onGetDocumentInfoListCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetCollectionInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetCollectionInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetCollectionInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetSegmentKeywordListWithIdListDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetSegmentKeywordListWithIdListDelegate;
        
        private System.Threading.SendOrPostCallback onGetSegmentKeywordListWithIdListCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetSegmentKeywordListWithIdListFromIdListDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetSegmentKeywordListWithIdListFromIdListDelegate;
        
        private System.Threading.SendOrPostCallback onGetSegmentKeywordListWithIdListFromIdListCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetUploaderSettingsDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetUploaderSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUploaderSettingsCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetKeywordTemplateForPoolDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetKeywordTemplateForPoolDelegate;
        
        private System.Threading.SendOrPostCallback onGetKeywordTemplateForPoolCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetChannelUploadStatusDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetChannelUploadStatusDelegate;
        
        private System.Threading.SendOrPostCallback onGetChannelUploadStatusCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCountGetContentPoolInfoListDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCountGetContentPoolInfoListDelegate;
        
        private System.Threading.SendOrPostCallback onCountGetContentPoolInfoListCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetContentPoolInfoListWithPagingDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetContentPoolInfoListWithPagingDelegate;
        
        private System.Threading.SendOrPostCallback onGetContentPoolInfoListWithPagingCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCountGetPoolCollectionInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCountGetPoolCollectionInfoDelegate;
        
        private System.Threading.SendOrPostCallback onCountGetPoolCollectionInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetPoolCollectionInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetPoolCollectionInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetPoolCollectionInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCountUploadableContentPoolInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCountUploadableContentPoolInfoDelegate;
        
        private System.Threading.SendOrPostCallback onCountUploadableContentPoolInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetUploadableContentPoolInfoListWithPagingDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetUploadableContentPoolInfoListWithPagingDelegate;
        
        private System.Threading.SendOrPostCallback onGetUploadableContentPoolInfoListWithPagingCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCountUploadableContentPoolInfo2Delegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCountUploadableContentPoolInfo2Delegate;
        
        private System.Threading.SendOrPostCallback onCountUploadableContentPoolInfo2CompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetUploadableContentPoolInfoListWithPaging2Delegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetUploadableContentPoolInfoListWithPaging2Delegate;
        
        private System.Threading.SendOrPostCallback onGetUploadableContentPoolInfoListWithPaging2CompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCountPoolCollectionUploadInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCountPoolCollectionUploadInfoDelegate;
        
        private System.Threading.SendOrPostCallback onCountPoolCollectionUploadInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetPoolCollectionUploadInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetPoolCollectionUploadInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetPoolCollectionUploadInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCreateMediaUploadSessionContextDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCreateMediaUploadSessionContextDelegate;
        
        private System.Threading.SendOrPostCallback onCreateMediaUploadSessionContextCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCreateMediaUploadSessionContextForContentPoolDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCreateMediaUploadSessionContextForContentPoolDelegate;
        
        private System.Threading.SendOrPostCallback onCreateMediaUploadSessionContextForContentPoolCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginAddDocumentToCollectionDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndAddDocumentToCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onAddDocumentToCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetDocumentFromCollectionDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetDocumentFromCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onGetDocumentFromCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetAttachedFileListDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetAttachedFileListDelegate;
        
        private System.Threading.SendOrPostCallback onGetAttachedFileListCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginAddTaggingTemplateToChannelDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndAddTaggingTemplateToChannelDelegate;
        
        private System.Threading.SendOrPostCallback onAddTaggingTemplateToChannelCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetTaggingTemplateInfoListDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetTaggingTemplateInfoListDelegate;
        
        private System.Threading.SendOrPostCallback onGetTaggingTemplateInfoListCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetTaggingTemplateDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetTaggingTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onGetTaggingTemplateCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginDeleteTaggingTemplateDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndDeleteTaggingTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteTaggingTemplateCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginRenameTaggingTemplateDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndRenameTaggingTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onRenameTaggingTemplateCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetLibraryItemSynchInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetLibraryItemSynchInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetLibraryItemSynchInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetDocumentForSynchronizationDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetDocumentForSynchronizationDelegate;
        
        private System.Threading.SendOrPostCallback onGetDocumentForSynchronizationCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginAddDocumentToCollectionsWithSynchDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndAddDocumentToCollectionsWithSynchDelegate;
        
        private System.Threading.SendOrPostCallback onAddDocumentToCollectionsWithSynchCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginDeleteDocumentInPoolDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndDeleteDocumentInPoolDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteDocumentInPoolCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginSynchronizeDocumentDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndSynchronizeDocumentDelegate;
        
        private System.Threading.SendOrPostCallback onSynchronizeDocumentCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetCollectionForSynchronizationDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetCollectionForSynchronizationDelegate;
        
        private System.Threading.SendOrPostCallback onGetCollectionForSynchronizationCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginAddSynchronizedCollectionDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndAddSynchronizedCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onAddSynchronizedCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginDeleteSynchronizedCollectionDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndDeleteSynchronizedCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteSynchronizedCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginSynchronizeCollectionDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndSynchronizeCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onSynchronizeCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginSynchronizeDocumentCollectionLinksDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndSynchronizeDocumentCollectionLinksDelegate;
        
        private System.Threading.SendOrPostCallback onSynchronizeDocumentCollectionLinksCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginIsSynchroRequiredDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndIsSynchroRequiredDelegate;
        
        private System.Threading.SendOrPostCallback onIsSynchroRequiredCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetNavigationTreeDefinitionListDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetNavigationTreeDefinitionListDelegate;
        
        private System.Threading.SendOrPostCallback onGetNavigationTreeDefinitionListCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetNavigationGroupListDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetNavigationGroupListDelegate;
        
        private System.Threading.SendOrPostCallback onGetNavigationGroupListCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetFilterListDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetFilterListDelegate;
        
        private System.Threading.SendOrPostCallback onGetFilterListCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginSearchMatchInChannelWithPagingDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndSearchMatchInChannelWithPagingDelegate;
        
        private System.Threading.SendOrPostCallback onSearchMatchInChannelWithPagingCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginSearchMatchInCollectionWithPagingDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndSearchMatchInCollectionWithPagingDelegate;
        
        private System.Threading.SendOrPostCallback onSearchMatchInCollectionWithPagingCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCountSearchMatchInChannelDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCountSearchMatchInChannelDelegate;
        
        private System.Threading.SendOrPostCallback onCountSearchMatchInChannelCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCountSearchMatchInCollectionDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCountSearchMatchInCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onCountSearchMatchInCollectionCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginCountSearchSegmentInChannelDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndCountSearchSegmentInChannelDelegate;
        
        private System.Threading.SendOrPostCallback onCountSearchSegmentInChannelCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginSearchSegmentInChannelWithPagingDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndSearchSegmentInChannelWithPagingDelegate;
        
        private System.Threading.SendOrPostCallback onSearchSegmentInChannelWithPagingCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginSearchSegmentInCollectionWithPagingDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndSearchSegmentInCollectionWithPagingDelegate;
        
        private System.Threading.SendOrPostCallback onSearchSegmentInCollectionWithPagingCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetSceneListForDocumentDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetSceneListForDocumentDelegate;
        
        private System.Threading.SendOrPostCallback onGetSceneListForDocumentCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetScenesInfoListDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetScenesInfoListDelegate;
        
        private System.Threading.SendOrPostCallback onGetScenesInfoListCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetSceneExtendedInfoDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetSceneExtendedInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetSceneExtendedInfoCompletedDelegate;

        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.BeginOperationDelegate onBeginGetSegmentListForDocumentDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.SessionModel.WebSessionModel.IMobileDeviceService>.EndOperationDelegate onEndGetSegmentListForDocumentDelegate;
        
        private System.Threading.SendOrPostCallback onGetSegmentListForDocumentCompletedDelegate;
    }
}
