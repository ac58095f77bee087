namespace SL {
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Net.Security;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
        
        private BeginOperationDelegate onBeginGetAnonymousTokenDelegate;
        
        private EndOperationDelegate onEndGetAnonymousTokenDelegate;
        
        private System.Threading.SendOrPostCallback onGetAnonymousTokenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateSecurityTokenDelegate;
        
        private EndOperationDelegate onEndCreateSecurityTokenDelegate;
        
        private System.Threading.SendOrPostCallback onCreateSecurityTokenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateAutomaticSecurityTokenDelegate;
        
        private EndOperationDelegate onEndCreateAutomaticSecurityTokenDelegate;
        
        private System.Threading.SendOrPostCallback onCreateAutomaticSecurityTokenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateSecurityTokenForDomainDelegate;
        
        private EndOperationDelegate onEndCreateSecurityTokenForDomainDelegate;
        
        private System.Threading.SendOrPostCallback onCreateSecurityTokenForDomainCompletedDelegate;
        
        private BeginOperationDelegate onBeginSecurityTokenIsValidDelegate;
        
        private EndOperationDelegate onEndSecurityTokenIsValidDelegate;
        
        private System.Threading.SendOrPostCallback onSecurityTokenIsValidCompletedDelegate;
        
        private BeginOperationDelegate onBeginRevokeSecurityTokenDelegate;
        
        private EndOperationDelegate onEndRevokeSecurityTokenDelegate;
        
        private System.Threading.SendOrPostCallback onRevokeSecurityTokenCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetWebServiceVersionDelegate;
        
        private EndOperationDelegate onEndGetWebServiceVersionDelegate;
        
        private System.Threading.SendOrPostCallback onGetWebServiceVersionCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetUserInfoDelegate;
        
        private EndOperationDelegate onEndGetUserInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetUserChannelRightsDelegate;
        
        private EndOperationDelegate onEndGetUserChannelRightsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserChannelRightsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetUserCollectionRightsDelegate;
        
        private EndOperationDelegate onEndGetUserCollectionRightsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserCollectionRightsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetVideoPlayerSettingsDelegate;
        
        private EndOperationDelegate onEndGetVideoPlayerSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetVideoPlayerSettingsCompletedDelegate;
        
        private BeginOperationDelegate onBeginContentExistsInDatabaseDelegate;
        
        private EndOperationDelegate onEndContentExistsInDatabaseDelegate;
        
        private System.Threading.SendOrPostCallback onContentExistsInDatabaseCompletedDelegate;
        
        private BeginOperationDelegate onBeginHasReadAccessRightsDelegate;
        
        private EndOperationDelegate onEndHasReadAccessRightsDelegate;
        
        private System.Threading.SendOrPostCallback onHasReadAccessRightsCompletedDelegate;
        
        private BeginOperationDelegate onBeginCheckContentAccessDelegate;
        
        private EndOperationDelegate onEndCheckContentAccessDelegate;
        
        private System.Threading.SendOrPostCallback onCheckContentAccessCompletedDelegate;
        
        private BeginOperationDelegate onBeginHasPublicReadAccessRightsDelegate;
        
        private EndOperationDelegate onEndHasPublicReadAccessRightsDelegate;
        
        private System.Threading.SendOrPostCallback onHasPublicReadAccessRightsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetLimitedSharingUrlDelegate;
        
        private EndOperationDelegate onEndGetLimitedSharingUrlDelegate;
        
        private System.Threading.SendOrPostCallback onGetLimitedSharingUrlCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetChannelInfoDelegate;
        
        private EndOperationDelegate onEndGetChannelInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetChannelInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetChannelExtendedInfoDelegate;
        
        private EndOperationDelegate onEndGetChannelExtendedInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetChannelExtendedInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCollectionInfoDelegate;
        
        private EndOperationDelegate onEndGetCollectionInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetCollectionInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCollectionExtendedInfoDelegate;
        
        private EndOperationDelegate onEndGetCollectionExtendedInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetCollectionExtendedInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSourceCollectionIdListDelegate;
        
        private EndOperationDelegate onEndGetSourceCollectionIdListDelegate;
        
        private System.Threading.SendOrPostCallback onGetSourceCollectionIdListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSourceCollectionListDelegate;
        
        private EndOperationDelegate onEndGetSourceCollectionListDelegate;
        
        private System.Threading.SendOrPostCallback onGetSourceCollectionListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMatchInfoDelegate;
        
        private EndOperationDelegate onEndGetMatchInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetMatchInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMatchExtendedInfoDelegate;
        
        private EndOperationDelegate onEndGetMatchExtendedInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetMatchExtendedInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginIsMatchFavoriteDelegate;
        
        private EndOperationDelegate onEndIsMatchFavoriteDelegate;
        
        private System.Threading.SendOrPostCallback onIsMatchFavoriteCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMatchInfoListFromIdDelegate;
        
        private EndOperationDelegate onEndGetMatchInfoListFromIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetMatchInfoListFromIdCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMatchInfoListDelegate;
        
        private EndOperationDelegate onEndGetMatchInfoListDelegate;
        
        private System.Threading.SendOrPostCallback onGetMatchInfoListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMatchInfoCountDelegate;
        
        private EndOperationDelegate onEndGetMatchInfoCountDelegate;
        
        private System.Threading.SendOrPostCallback onGetMatchInfoCountCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMatchInfoListPageDelegate;
        
        private EndOperationDelegate onEndGetMatchInfoListPageDelegate;
        
        private System.Threading.SendOrPostCallback onGetMatchInfoListPageCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetNavigationGroupListDelegate;
        
        private EndOperationDelegate onEndGetNavigationGroupListDelegate;
        
        private System.Threading.SendOrPostCallback onGetNavigationGroupListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetFilterListDelegate;
        
        private EndOperationDelegate onEndGetFilterListDelegate;
        
        private System.Threading.SendOrPostCallback onGetFilterListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSceneInfoListDelegate;
        
        private EndOperationDelegate onEndGetSceneInfoListDelegate;
        
        private System.Threading.SendOrPostCallback onGetSceneInfoListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSceneExtendedInfoDelegate;
        
        private EndOperationDelegate onEndGetSceneExtendedInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetSceneExtendedInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSegmentInfoListDelegate;
        
        private EndOperationDelegate onEndGetSegmentInfoListDelegate;
        
        private System.Threading.SendOrPostCallback onGetSegmentInfoListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSegmentExtendedInfoDelegate;
        
        private EndOperationDelegate onEndGetSegmentExtendedInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetSegmentExtendedInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSegmentExtendedInfoListDelegate;
        
        private EndOperationDelegate onEndGetSegmentExtendedInfoListDelegate;
        
        private System.Threading.SendOrPostCallback onGetSegmentExtendedInfoListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSegmentKeywordListWithIdListDelegate;
        
        private EndOperationDelegate onEndGetSegmentKeywordListWithIdListDelegate;
        
        private System.Threading.SendOrPostCallback onGetSegmentKeywordListWithIdListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetChannelSegmentInfoListDelegate;
        
        private EndOperationDelegate onEndGetChannelSegmentInfoListDelegate;
        
        private System.Threading.SendOrPostCallback onGetChannelSegmentInfoListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetChannelSegmentInfoCountDelegate;
        
        private EndOperationDelegate onEndGetChannelSegmentInfoCountDelegate;
        
        private System.Threading.SendOrPostCallback onGetChannelSegmentInfoCountCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetChannelSegmentInfoListPageDelegate;
        
        private EndOperationDelegate onEndGetChannelSegmentInfoListPageDelegate;
        
        private System.Threading.SendOrPostCallback onGetChannelSegmentInfoListPageCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetHighQualityVideoFileCountDelegate;
        
        private EndOperationDelegate onEndGetHighQualityVideoFileCountDelegate;
        
        private System.Threading.SendOrPostCallback onGetHighQualityVideoFileCountCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetHighQualityVideoFileListDelegate;
        
        private EndOperationDelegate onEndGetHighQualityVideoFileListDelegate;
        
        private System.Threading.SendOrPostCallback onGetHighQualityVideoFileListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetAttachedFileListDelegate;
        
        private EndOperationDelegate onEndGetAttachedFileListDelegate;
        
        private System.Threading.SendOrPostCallback onGetAttachedFileListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetAnnotationListDelegate;
        
        private EndOperationDelegate onEndGetAnnotationListDelegate;
        
        private System.Threading.SendOrPostCallback onGetAnnotationListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCollectionSeatedMemberListDelegate;
        
        private EndOperationDelegate onEndGetCollectionSeatedMemberListDelegate;
        
        private System.Threading.SendOrPostCallback onGetCollectionSeatedMemberListCompletedDelegate;
        
        private BeginOperationDelegate onBeginIncrementMatchViewCountDelegate;
        
        private EndOperationDelegate onEndIncrementMatchViewCountDelegate;
        
        private System.Threading.SendOrPostCallback onIncrementMatchViewCountCompletedDelegate;
        
        private BeginOperationDelegate onBeginIncrementSegmentViewCountDelegate;
        
        private EndOperationDelegate onEndIncrementSegmentViewCountDelegate;
        
        private System.Threading.SendOrPostCallback onIncrementSegmentViewCountCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddMatchToFavoriteDelegate;
        
        private EndOperationDelegate onEndAddMatchToFavoriteDelegate;
        
        private System.Threading.SendOrPostCallback onAddMatchToFavoriteCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveMatchFromFavoriteDelegate;
        
        private EndOperationDelegate onEndRemoveMatchFromFavoriteDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveMatchFromFavoriteCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifyMatchInfoDelegate;
        
        private EndOperationDelegate onEndModifyMatchInfoDelegate;
        
        private System.Threading.SendOrPostCallback onModifyMatchInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifyMatchThumbnailDelegate;
        
        private EndOperationDelegate onEndModifyMatchThumbnailDelegate;
        
        private System.Threading.SendOrPostCallback onModifyMatchThumbnailCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifyMatchKeywordsDelegate;
        
        private EndOperationDelegate onEndModifyMatchKeywordsDelegate;
        
        private System.Threading.SendOrPostCallback onModifyMatchKeywordsCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifySceneInfoDelegate;
        
        private EndOperationDelegate onEndModifySceneInfoDelegate;
        
        private System.Threading.SendOrPostCallback onModifySceneInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifySceneKeywordsDelegate;
        
        private EndOperationDelegate onEndModifySceneKeywordsDelegate;
        
        private System.Threading.SendOrPostCallback onModifySceneKeywordsCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifySegmentAllInfoDelegate;
        
        private EndOperationDelegate onEndModifySegmentAllInfoDelegate;
        
        private System.Threading.SendOrPostCallback onModifySegmentAllInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifySegmentInfoDelegate;
        
        private EndOperationDelegate onEndModifySegmentInfoDelegate;
        
        private System.Threading.SendOrPostCallback onModifySegmentInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifySegmentCueInCueOutDelegate;
        
        private EndOperationDelegate onEndModifySegmentCueInCueOutDelegate;
        
        private System.Threading.SendOrPostCallback onModifySegmentCueInCueOutCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifySegmentKeywordsDelegate;
        
        private EndOperationDelegate onEndModifySegmentKeywordsDelegate;
        
        private System.Threading.SendOrPostCallback onModifySegmentKeywordsCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddSegmentDelegate;
        
        private EndOperationDelegate onEndAddSegmentDelegate;
        
        private System.Threading.SendOrPostCallback onAddSegmentCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteSegmentDelegate;
        
        private EndOperationDelegate onEndDeleteSegmentDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteSegmentCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddDocumentAnnotationDelegate;
        
        private EndOperationDelegate onEndAddDocumentAnnotationDelegate;
        
        private System.Threading.SendOrPostCallback onAddDocumentAnnotationCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddSegmentAnnotationDelegate;
        
        private EndOperationDelegate onEndAddSegmentAnnotationDelegate;
        
        private System.Threading.SendOrPostCallback onAddSegmentAnnotationCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteDocumentAnnotationDelegate;
        
        private EndOperationDelegate onEndDeleteDocumentAnnotationDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteDocumentAnnotationCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteSegmentAnnotationDelegate;
        
        private EndOperationDelegate onEndDeleteSegmentAnnotationDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteSegmentAnnotationCompletedDelegate;
        
        private BeginOperationDelegate onBeginEditDocumentAnnotationDelegate;
        
        private EndOperationDelegate onEndEditDocumentAnnotationDelegate;
        
        private System.Threading.SendOrPostCallback onEditDocumentAnnotationCompletedDelegate;
        
        private BeginOperationDelegate onBeginEditSegmentAnnotationDelegate;
        
        private EndOperationDelegate onEndEditSegmentAnnotationDelegate;
        
        private System.Threading.SendOrPostCallback onEditSegmentAnnotationCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetUploadParamsDelegate;
        
        private EndOperationDelegate onEndGetUploadParamsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUploadParamsCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddAttachmentDelegate;
        
        private EndOperationDelegate onEndAddAttachmentDelegate;
        
        private System.Threading.SendOrPostCallback onAddAttachmentCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteAttachmentDelegate;
        
        private EndOperationDelegate onEndDeleteAttachmentDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteAttachmentCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddChannelHeadlineDelegate;
        
        private EndOperationDelegate onEndAddChannelHeadlineDelegate;
        
        private System.Threading.SendOrPostCallback onAddChannelHeadlineCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteMatchesFromPoolDelegate;
        
        private EndOperationDelegate onEndDeleteMatchesFromPoolDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteMatchesFromPoolCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveMatchesFromCollectionDelegate;
        
        private EndOperationDelegate onEndRemoveMatchesFromCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveMatchesFromCollectionCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetManageableChannelListDelegate;
        
        private EndOperationDelegate onEndGetManageableChannelListDelegate;
        
        private System.Threading.SendOrPostCallback onGetManageableChannelListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetManageableCollectionListDelegate;
        
        private EndOperationDelegate onEndGetManageableCollectionListDelegate;
        
        private System.Threading.SendOrPostCallback onGetManageableCollectionListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetPromoMatchesListInCollectionDelegate;
        
        private EndOperationDelegate onEndGetPromoMatchesListInCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onGetPromoMatchesListInCollectionCompletedDelegate;
        
        private BeginOperationDelegate onBeginPromoteMatchDelegate;
        
        private EndOperationDelegate onEndPromoteMatchDelegate;
        
        private System.Threading.SendOrPostCallback onPromoteMatchCompletedDelegate;
        
        private BeginOperationDelegate onBeginPromoteMatchesInCollectionDelegate;
        
        private EndOperationDelegate onEndPromoteMatchesInCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onPromoteMatchesInCollectionCompletedDelegate;
        
        private BeginOperationDelegate onBeginMoveMatchesToCollectionDelegate;
        
        private EndOperationDelegate onEndMoveMatchesToCollectionDelegate;
        
        private System.Threading.SendOrPostCallback onMoveMatchesToCollectionCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetNavigationTreeDefinitionListDelegate;
        
        private EndOperationDelegate onEndGetNavigationTreeDefinitionListDelegate;
        
        private System.Threading.SendOrPostCallback onGetNavigationTreeDefinitionListCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetNavigationTreeDefinitionListDelegate;
        
        private EndOperationDelegate onEndSetNavigationTreeDefinitionListDelegate;
        
        private System.Threading.SendOrPostCallback onSetNavigationTreeDefinitionListCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetDocumentKeywordManagerDelegate;
        
        private EndOperationDelegate onEndGetDocumentKeywordManagerDelegate;
        
        private System.Threading.SendOrPostCallback onGetDocumentKeywordManagerCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSegmentKeywordManagerDelegate;
        
        private EndOperationDelegate onEndGetSegmentKeywordManagerDelegate;
        
        private System.Threading.SendOrPostCallback onGetSegmentKeywordManagerCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddKeywordForMatchesDelegate;
        
        private EndOperationDelegate onEndAddKeywordForMatchesDelegate;
        
        private System.Threading.SendOrPostCallback onAddKeywordForMatchesCompletedDelegate;
        
        private BeginOperationDelegate onBeginUnassignKeywordForMatchesDelegate;
        
        private EndOperationDelegate onEndUnassignKeywordForMatchesDelegate;
        
        private System.Threading.SendOrPostCallback onUnassignKeywordForMatchesCompletedDelegate;
        
        private BeginOperationDelegate onBeginDocumentKeywordManagerSetOptionsDelegate;
        
        private EndOperationDelegate onEndDocumentKeywordManagerSetOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onDocumentKeywordManagerSetOptionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginSegmentKeywordManagerSetOptionsDelegate;
        
        private EndOperationDelegate onEndSegmentKeywordManagerSetOptionsDelegate;
        
        private System.Threading.SendOrPostCallback onSegmentKeywordManagerSetOptionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginDocumentKeywordManagerAddKeywordDelegate;
        
        private EndOperationDelegate onEndDocumentKeywordManagerAddKeywordDelegate;
        
        private System.Threading.SendOrPostCallback onDocumentKeywordManagerAddKeywordCompletedDelegate;
        
        private BeginOperationDelegate onBeginSegmentKeywordManagerAddKeywordDelegate;
        
        private EndOperationDelegate onEndSegmentKeywordManagerAddKeywordDelegate;
        
        private System.Threading.SendOrPostCallback onSegmentKeywordManagerAddKeywordCompletedDelegate;
        
        private BeginOperationDelegate onBeginDocumentKeywordManagerDeleteKeywordTreeDelegate;
        
        private EndOperationDelegate onEndDocumentKeywordManagerDeleteKeywordTreeDelegate;
        
        private System.Threading.SendOrPostCallback onDocumentKeywordManagerDeleteKeywordTreeCompletedDelegate;
        
        private BeginOperationDelegate onBeginSegmentKeywordManagerDeleteKeywordTreeDelegate;
        
        private EndOperationDelegate onEndSegmentKeywordManagerDeleteKeywordTreeDelegate;
        
        private System.Threading.SendOrPostCallback onSegmentKeywordManagerDeleteKeywordTreeCompletedDelegate;
        
        private BeginOperationDelegate onBeginDocumentKeywordManagerModifyKeywordPrefixDelegate;
        
        private EndOperationDelegate onEndDocumentKeywordManagerModifyKeywordPrefixDelegate;
        
        private System.Threading.SendOrPostCallback onDocumentKeywordManagerModifyKeywordPrefixCompletedDelegate;
        
        private BeginOperationDelegate onBeginSegmentKeywordManagerModifyKeywordPrefixDelegate;
        
        private EndOperationDelegate onEndSegmentKeywordManagerModifyKeywordPrefixDelegate;
        
        private System.Threading.SendOrPostCallback onSegmentKeywordManagerModifyKeywordPrefixCompletedDelegate;
        
        private BeginOperationDelegate onBeginDocumentKeywordManagerDeleteUnassignedKeywordsDelegate;
        
        private EndOperationDelegate onEndDocumentKeywordManagerDeleteUnassignedKeywordsDelegate;
        
        private System.Threading.SendOrPostCallback onDocumentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate;
        
        private BeginOperationDelegate onBeginSegmentKeywordManagerDeleteUnassignedKeywordsDelegate;
        
        private EndOperationDelegate onEndSegmentKeywordManagerDeleteUnassignedKeywordsDelegate;
        
        private System.Threading.SendOrPostCallback onSegmentKeywordManagerDeleteUnassignedKeywordsCompletedDelegate;
        
        private BeginOperationDelegate onBeginSendMailDelegate;
        
        private EndOperationDelegate onEndSendMailDelegate;
        
        private System.Threading.SendOrPostCallback onSendMailCompletedDelegate;
        
        private BeginOperationDelegate onBeginReportErrorOnServerDelegate;
        
        private EndOperationDelegate onEndReportErrorOnServerDelegate;
        
        private System.Threading.SendOrPostCallback onReportErrorOnServerCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetEmailListTestDelegate;
        
        private EndOperationDelegate onEndGetEmailListTestDelegate;
        
        private System.Threading.SendOrPostCallback onGetEmailListTestCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTestStringDelegate;
        
        private EndOperationDelegate onEndGetTestStringDelegate;
        
        private System.Threading.SendOrPostCallback onGetTestStringCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTestSceneBasicDelegate;
        
        private EndOperationDelegate onEndGetTestSceneBasicDelegate;
        
        private System.Threading.SendOrPostCallback onGetTestSceneBasicCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTestSceneBasicArrayDelegate;
        
        private EndOperationDelegate onEndGetTestSceneBasicArrayDelegate;
        
        private System.Threading.SendOrPostCallback onGetTestSceneBasicArrayCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTestSegmentBasicDelegate;
        
        private EndOperationDelegate onEndGetTestSegmentBasicDelegate;
        
        private System.Threading.SendOrPostCallback onGetTestSegmentBasicCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTestSegmentExtendedDelegate;
        
        private EndOperationDelegate onEndGetTestSegmentExtendedDelegate;
        
        private System.Threading.SendOrPostCallback onGetTestSegmentExtendedCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTestKeywordDelegate;
        
        private EndOperationDelegate onEndGetTestKeywordDelegate;
        
        private System.Threading.SendOrPostCallback onGetTestKeywordCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTestKeywordListDelegate;
        
        private EndOperationDelegate onEndGetTestKeywordListDelegate;
        
        private System.Threading.SendOrPostCallback onGetTestKeywordListCompletedDelegate;
    }
}
