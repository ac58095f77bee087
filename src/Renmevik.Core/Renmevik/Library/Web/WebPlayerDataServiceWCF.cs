namespace Renmevik.Library.Web {
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="ws.renmevik.com", ConfigurationName="WebPlayerDataServiceWCF")]
public interface WebPlayerDataServiceWCF {

    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/EditDocumentAnnotation", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/EditDocumentAnnotationResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/EditDocumentAnnotationWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginEditDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation, System.AsyncCallback callback, object asyncState);
    
    void EndEditDocumentAnnotation(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/EditSegmentAnnotation", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/EditSegmentAnnotationResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/EditSegmentAnnotationWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginEditSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation, System.AsyncCallback callback, object asyncState);
    
    void EndEditSegmentAnnotation(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetUploadParams", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetUploadParamsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetUploadParamsWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetUploadParams(long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Web.UploadParams EndGetUploadParams(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddAttachment", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/AddAttachmentResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddAttachmentWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginAddAttachment(Renmevik.Library.Web.EditionContext editionContext, string filenameOnMediaServer, string originalFilename, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.DownloadFileInfo EndAddAttachment(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteAttachment", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteAttachmentResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteAttachmentWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginDeleteAttachment(Renmevik.Library.Web.EditionContext editionContext, string downloadFileUrl, string originalFilename, System.AsyncCallback callback, object asyncState);
    
    void EndDeleteAttachment(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddChannelHeadline", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/AddChannelHeadlineResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddChannelHeadlineWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginAddChannelHeadline(long channelId, string sharedUrl, string securityToken, System.AsyncCallback callback, object asyncState);
    
    void EndAddChannelHeadline(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteMatchesFromPool", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteMatchesFromPoolResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteMatchesFromPoolWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginDeleteMatchesFromPool(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, System.AsyncCallback callback, object asyncState);
    
    long[] EndDeleteMatchesFromPool(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/RemoveMatchesFromCollection", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/RemoveMatchesFromCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/RemoveMatchesFromCollectionWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginRemoveMatchesFromCollection(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, System.AsyncCallback callback, object asyncState);
    
    long[] EndRemoveMatchesFromCollection(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetManageableChannelList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetManageableChannelListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetManageableChannelListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetManageableChannelList(string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.ChannelBasic[] EndGetManageableChannelList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetManageableCollectionList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetManageableCollectionListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetManageableCollectionListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetManageableCollectionList(long channelId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.CollectionBasic[] EndGetManageableCollectionList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetPromoMatchesListInCollection", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetPromoMatchesListInCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetPromoMatchesListInCollectionWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetPromoMatchesListInCollection(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    long[] EndGetPromoMatchesListInCollection(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/PromoteMatch", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/PromoteMatchResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/PromoteMatchWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginPromoteMatch(Renmevik.Library.Web.EditionContext editionContext, long matchId, bool promote, System.AsyncCallback callback, object asyncState);
    
    void EndPromoteMatch(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/PromoteMatchesInCollection", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/PromoteMatchesInCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/PromoteMatchesInCollectionWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginPromoteMatchesInCollection(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, bool promote, System.AsyncCallback callback, object asyncState);
    
    void EndPromoteMatchesInCollection(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/MoveMatchesToCollection", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/MoveMatchesToCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/MoveMatchesToCollectionWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginMoveMatchesToCollection(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, long targetCollectionId, bool moveDontCopy, System.AsyncCallback callback, object asyncState);
    
    void EndMoveMatchesToCollection(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetNavigationTreeDefinitionList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetNavigationTreeDefinitionListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetNavigationTreeDefinitionListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetNavigationTreeDefinitionList(long channelId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    byte[] EndGetNavigationTreeDefinitionList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/SetNavigationTreeDefinitionList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/SetNavigationTreeDefinitionListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/SetNavigationTreeDefinitionListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginSetNavigationTreeDefinitionList(Renmevik.Library.Web.EditionContext editionContext, byte[] newNavigationTree, System.AsyncCallback callback, object asyncState);
    
    void EndSetNavigationTreeDefinitionList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetDocumentKeywordManager", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetDocumentKeywordManagerResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetDocumentKeywordManagerWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetDocumentKeywordManager(Renmevik.Library.Web.EditionContext editionContext, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.KeywordManagerRawItem[] EndGetDocumentKeywordManager(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentKeywordManager", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentKeywordManagerResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentKeywordManagerWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetSegmentKeywordManager(Renmevik.Library.Web.EditionContext editionContext, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.KeywordManagerRawItem[] EndGetSegmentKeywordManager(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddKeywordForMatches", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/AddKeywordForMatchesResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddKeywordForMatchesWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginAddKeywordForMatches(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper newKeyword, System.AsyncCallback callback, object asyncState);
    
    int EndAddKeywordForMatches(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/UnassignKeywordForMatches", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/UnassignKeywordForMatchesResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/UnassignKeywordForMatchesWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginUnassignKeywordForMatches(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.KeywordWrapper keywordToDelete, System.AsyncCallback callback, object asyncState);
    
    int EndUnassignKeywordForMatches(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerSetOptions", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerSetOptionsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerSetOptionsWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginDocumentKeywordManagerSetOptions(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keyword, Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption, System.AsyncCallback callback, object asyncState);
    
    void EndDocumentKeywordManagerSetOptions(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerSetOptions", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerSetOptionsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerSetOptionsWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginSegmentKeywordManagerSetOptions(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keyword, Renmevik.Library.Base.KMKeyword.RequiredEnum requiredOption, System.AsyncCallback callback, object asyncState);
    
    void EndSegmentKeywordManagerSetOptions(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerAddKeyword", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerAddKeywordResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerAddKeywordWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginDocumentKeywordManagerAddKeyword(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword newKeyword, System.AsyncCallback callback, object asyncState);
    
    void EndDocumentKeywordManagerAddKeyword(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerAddKeyword", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerAddKeywordResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerAddKeywordWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginSegmentKeywordManagerAddKeyword(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword newKeyword, System.AsyncCallback callback, object asyncState);
    
    void EndSegmentKeywordManagerAddKeyword(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerDeleteKeywordTree", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerDeleteKeywordTreeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerDeleteKeywordTreeWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginDocumentKeywordManagerDeleteKeywordTree(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keywordPrefixToDelete, System.AsyncCallback callback, object asyncState);
    
    void EndDocumentKeywordManagerDeleteKeywordTree(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerDeleteKeywordTree", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerDeleteKeywordTreeResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerDeleteKeywordTreeWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginSegmentKeywordManagerDeleteKeywordTree(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword keywordPrefixToDelete, System.AsyncCallback callback, object asyncState);
    
    void EndSegmentKeywordManagerDeleteKeywordTree(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerModifyKeywordPrefix", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerModifyKeywordPrefixResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerModifyKeywordPrefixWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginDocumentKeywordManagerModifyKeywordPrefix(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.KeywordManagerRawItem[] EndDocumentKeywordManagerModifyKeywordPrefix(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerModifyKeywordPrefix", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerModifyKeywordPrefixResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerModifyKeywordPrefixWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginSegmentKeywordManagerModifyKeywordPrefix(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.Keyword oldKeywordPrefix, Renmevik.Library.Base.Keyword newKeywordPrefix, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.KeywordManagerRawItem[] EndSegmentKeywordManagerModifyKeywordPrefix(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerDeleteUnassignedKeywords", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerDeleteUnassignedKeywordsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/DocumentKeywordManagerDeleteUnassignedKeywordsWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginDocumentKeywordManagerDeleteUnassignedKeywords(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired, System.AsyncCallback callback, object asyncState);
    
    void EndDocumentKeywordManagerDeleteUnassignedKeywords(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerDeleteUnassignedKeywords", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerDeleteUnassignedKeywordsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/SegmentKeywordManagerDeleteUnassignedKeywordsWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginSegmentKeywordManagerDeleteUnassignedKeywords(Renmevik.Library.Web.EditionContext editionContext, bool alsoRequired, System.AsyncCallback callback, object asyncState);
    
    void EndSegmentKeywordManagerDeleteUnassignedKeywords(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/SendMail", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/SendMailResponse")]
    System.IAsyncResult BeginSendMail(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor, System.AsyncCallback callback, object asyncState);
    
    void EndSendMail(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/ReportErrorOnServer", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/ReportErrorOnServerResponse")]
    System.IAsyncResult BeginReportErrorOnServer(Renmevik.Library.Web.WPException exception, string logContext, System.AsyncCallback callback, object asyncState);
    
    bool EndReportErrorOnServer(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetEmailListTest", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetEmailListTestResponse")]
    System.IAsyncResult BeginGetEmailListTest(long userId, long channelId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.UserInfo[] EndGetEmailListTest(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestString", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestStringResponse")]
    System.IAsyncResult BeginGetTestString(System.AsyncCallback callback, object asyncState);
    
    string EndGetTestString(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestSceneBasic", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestSceneBasicResponse")]
    System.IAsyncResult BeginGetTestSceneBasic(System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SceneBasic EndGetTestSceneBasic(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestSceneBasicArray", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestSceneBasicArrayResponse")]
    System.IAsyncResult BeginGetTestSceneBasicArray(System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SceneBasic[] EndGetTestSceneBasicArray(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestSegmentBasic", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestSegmentBasicResponse")]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Renmevik.Library.Base.SegmentSearchInfo))]
    System.IAsyncResult BeginGetTestSegmentBasic(System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SegmentBasic EndGetTestSegmentBasic(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestSegmentExtended", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestSegmentExtendedResponse")]
    System.IAsyncResult BeginGetTestSegmentExtended(System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SegmentExtended EndGetTestSegmentExtended(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestKeyword", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestKeywordResponse")]
    System.IAsyncResult BeginGetTestKeyword(System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.KeywordWrapper EndGetTestKeyword(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestKeywordList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetTestKeywordListResponse")]
    System.IAsyncResult BeginGetTestKeywordList(System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.KeywordListWrapper EndGetTestKeywordList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetAnonymousToken", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetAnonymousTokenResponse")]
    System.IAsyncResult BeginGetAnonymousToken(System.AsyncCallback callback, object asyncState);
    
    string EndGetAnonymousToken(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/CreateSecurityToken", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/CreateSecurityTokenResponse")]
    System.IAsyncResult BeginCreateSecurityToken(string username, string password, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.CreateSecurityTokenResult EndCreateSecurityToken(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/CreateAutomaticSecurityToken", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/CreateAutomaticSecurityTokenResponse")]
    System.IAsyncResult BeginCreateAutomaticSecurityToken(string automaticLoginId, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.CreateSecurityTokenResult EndCreateAutomaticSecurityToken(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/CreateSecurityTokenForDomain", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/CreateSecurityTokenForDomainResponse")]
    System.IAsyncResult BeginCreateSecurityTokenForDomain(long channelId, string domain, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.CreateSecurityTokenResult EndCreateSecurityTokenForDomain(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/SecurityTokenIsValid", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/SecurityTokenIsValidResponse")]
    System.IAsyncResult BeginSecurityTokenIsValid(string securityToken, System.AsyncCallback callback, object asyncState);
    
    bool EndSecurityTokenIsValid(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/RevokeSecurityToken", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/RevokeSecurityTokenResponse")]
    System.IAsyncResult BeginRevokeSecurityToken(string securityToken, System.AsyncCallback callback, object asyncState);
    
    void EndRevokeSecurityToken(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetWebServiceVersion", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetWebServiceVersionResponse")]
    System.IAsyncResult BeginGetWebServiceVersion(System.AsyncCallback callback, object asyncState);
    
    string EndGetWebServiceVersion(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetUserInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetUserInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetUserInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetUserInfo(string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.UserInfo EndGetUserInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetUserChannelRights", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetUserChannelRightsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetUserChannelRightsWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetUserChannelRights(long channelId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.UserChannelRights EndGetUserChannelRights(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetUserCollectionRights", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetUserCollectionRightsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetUserCollectionRightsWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetUserCollectionRights(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.UserCollectionRights EndGetUserCollectionRights(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetVideoPlayerSettings", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetVideoPlayerSettingsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetVideoPlayerSettingsWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetVideoPlayerSettings(long channelId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Web.VideoPlayerSettings EndGetVideoPlayerSettings(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/ContentExistsInDatabase", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/ContentExistsInDatabaseResponse")]
    System.IAsyncResult BeginContentExistsInDatabase(Renmevik.Library.Base.DCPReference contentReference, System.AsyncCallback callback, object asyncState);
    
    bool EndContentExistsInDatabase(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/HasReadAccessRights", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/HasReadAccessRightsResponse")]
    System.IAsyncResult BeginHasReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState);
    
    bool EndHasReadAccessRights(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/CheckContentAccess", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/CheckContentAccessResponse")]
    System.IAsyncResult BeginCheckContentAccess(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Web.ContentAccessFlags EndCheckContentAccess(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/HasPublicReadAccessRights", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/HasPublicReadAccessRightsResponse")]
    System.IAsyncResult BeginHasPublicReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState);
    
    bool EndHasPublicReadAccessRights(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetLimitedSharingUrl", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetLimitedSharingUrlResponse")]
    System.IAsyncResult BeginGetLimitedSharingUrl(Renmevik.Library.Base.DCPReference contentReference, string securityToken, System.AsyncCallback callback, object asyncState);
    
    string EndGetLimitedSharingUrl(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetChannelInfo(long channelId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.ChannelBasic EndGetChannelInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelExtendedInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelExtendedInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelExtendedInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetChannelExtendedInfo(long channelId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.ChannelExtended EndGetChannelExtendedInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetCollectionInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetCollectionInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetCollectionInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetCollectionInfo(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.CollectionBasic EndGetCollectionInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetCollectionExtendedInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetCollectionExtendedInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetCollectionExtendedInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetCollectionExtendedInfo(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.CollectionExtended EndGetCollectionExtendedInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSourceCollectionIdList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetSourceCollectionIdListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSourceCollectionIdListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetSourceCollectionIdList(long channelId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    long[] EndGetSourceCollectionIdList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSourceCollectionList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetSourceCollectionListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSourceCollectionListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetSourceCollectionList(long channelId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.CollectionBasic[] EndGetSourceCollectionList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetMatchInfo(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.MatchBasic EndGetMatchInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchExtendedInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchExtendedInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchExtendedInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetMatchExtendedInfo(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.MatchExtended EndGetMatchExtendedInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/IsMatchFavorite", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/IsMatchFavoriteResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/IsMatchFavoriteWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginIsMatchFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    bool EndIsMatchFavorite(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoListFromId", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoListFromIdResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoListFromIdWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetMatchInfoListFromId(long[] matchIdList, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.MatchBasic[] EndGetMatchInfoListFromId(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetMatchInfoList(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.MatchBasic[] EndGetMatchInfoList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoCount", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoCountResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoCountWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetMatchInfoCount(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, string securityToken, System.AsyncCallback callback, object asyncState);
    
    long EndGetMatchInfoCount(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoListPage", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoListPageResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetMatchInfoListPageWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetMatchInfoListPage(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Web.MatchBasicListPage EndGetMatchInfoListPage(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetNavigationGroupList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetNavigationGroupListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetNavigationGroupListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetNavigationGroupList(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, string securityToken, bool documentIsTarget, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.NavigationGroup[] EndGetNavigationGroupList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetFilterList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetFilterListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetFilterListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetFilterList(long channelId, long collectionId, Renmevik.Library.Base.NavigationPath navigationPath, string securityToken, bool documentIsTarget, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Web.FilteringKeywordLists EndGetFilterList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSceneInfoList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetSceneInfoListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSceneInfoListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetSceneInfoList(long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SceneBasic[] EndGetSceneInfoList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSceneExtendedInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetSceneExtendedInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSceneExtendedInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetSceneExtendedInfo(long sceneId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SceneExtended EndGetSceneExtendedInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentInfoList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentInfoListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentInfoListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetSegmentInfoList(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SegmentBasic[] EndGetSegmentInfoList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentExtendedInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentExtendedInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentExtendedInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetSegmentExtendedInfo(long segmentId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SegmentExtended EndGetSegmentExtendedInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentExtendedInfoList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentExtendedInfoListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentExtendedInfoListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetSegmentExtendedInfoList(long matchId, bool excludeCommentSegmentType, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SegmentExtended[] EndGetSegmentExtendedInfoList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentKeywordListWithIdList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentKeywordListWithIdListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetSegmentKeywordListWithIdListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Web.KeywordListWithId[] EndGetSegmentKeywordListWithIdList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelSegmentInfoList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelSegmentInfoListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelSegmentInfoListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetChannelSegmentInfoList(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SegmentSearchInfo[] EndGetChannelSegmentInfoList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelSegmentInfoCount", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelSegmentInfoCountResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelSegmentInfoCountWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetChannelSegmentInfoCount(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, string securityToken, System.AsyncCallback callback, object asyncState);
    
    long EndGetChannelSegmentInfoCount(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelSegmentInfoListPage", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelSegmentInfoListPageResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetChannelSegmentInfoListPageWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetChannelSegmentInfoListPage(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Web.SegmentSearchInfoListPage EndGetChannelSegmentInfoListPage(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetHighQualityVideoFileCount", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetHighQualityVideoFileCountResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetHighQualityVideoFileCountWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetHighQualityVideoFileCount(long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    int EndGetHighQualityVideoFileCount(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetHighQualityVideoFileList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetHighQualityVideoFileListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetHighQualityVideoFileListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetHighQualityVideoFileList(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.DownloadFileInfo[] EndGetHighQualityVideoFileList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetAttachedFileList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetAttachedFileListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetAttachedFileListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetAttachedFileList(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.DownloadFileInfo[] EndGetAttachedFileList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetAnnotationList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetAnnotationListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetAnnotationListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetAnnotationList(long matchId, long segmentId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.TextualAnnotation[] EndGetAnnotationList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetCollectionSeatedMemberList", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/GetCollectionSeatedMemberListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/GetCollectionSeatedMemberListWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginGetCollectionSeatedMemberList(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.UserInfo[] EndGetCollectionSeatedMemberList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/IncrementMatchViewCount", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/IncrementMatchViewCountResponse")]
    System.IAsyncResult BeginIncrementMatchViewCount(long poolId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    void EndIncrementMatchViewCount(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/IncrementSegmentViewCount", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/IncrementSegmentViewCountResponse")]
    System.IAsyncResult BeginIncrementSegmentViewCount(long collectionId, long matchId, long segmentId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    void EndIncrementSegmentViewCount(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddMatchToFavorite", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/AddMatchToFavoriteResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddMatchToFavoriteWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginAddMatchToFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    void EndAddMatchToFavorite(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/RemoveMatchFromFavorite", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/RemoveMatchFromFavoriteResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/RemoveMatchFromFavoriteWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginRemoveMatchFromFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
    
    void EndRemoveMatchFromFavorite(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifyMatchInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/ModifyMatchInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifyMatchInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginModifyMatchInfo(Renmevik.Library.Web.EditionContext editionContext, string newName, string newDescription, System.AsyncCallback callback, object asyncState);
    
    void EndModifyMatchInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifyMatchThumbnail", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/ModifyMatchThumbnailResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifyMatchThumbnailWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginModifyMatchThumbnail(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long videoPosition, System.AsyncCallback callback, object asyncState);
    
    string EndModifyMatchThumbnail(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifyMatchKeywords", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/ModifyMatchKeywordsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifyMatchKeywordsWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginModifyMatchKeywords(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, System.AsyncCallback callback, object asyncState);
    
    void EndModifyMatchKeywords(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySceneInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySceneInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySceneInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginModifySceneInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, string newName, string newDescription, System.AsyncCallback callback, object asyncState);
    
    void EndModifySceneInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySceneKeywords", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySceneKeywordsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySceneKeywordsWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginModifySceneKeywords(Renmevik.Library.Web.EditionContext editionContext, long sceneId, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, System.AsyncCallback callback, object asyncState);
    
    void EndModifySceneKeywords(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySegmentAllInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySegmentAllInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySegmentAllInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginModifySegmentAllInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, long newCueIn, long newCueOut, System.AsyncCallback callback, object asyncState);
    
    void EndModifySegmentAllInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySegmentInfo", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySegmentInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySegmentInfoWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginModifySegmentInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, System.AsyncCallback callback, object asyncState);
    
    void EndModifySegmentInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySegmentCueInCueOut", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySegmentCueInCueOutResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySegmentCueInCueOutWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginModifySegmentCueInCueOut(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long newCueIn, long newCueOut, System.AsyncCallback callback, object asyncState);
    
    void EndModifySegmentCueInCueOut(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySegmentKeywords", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySegmentKeywordsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/ModifySegmentKeywordsWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginModifySegmentKeywords(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, System.AsyncCallback callback, object asyncState);
    
    void EndModifySegmentKeywords(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddSegment", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/AddSegmentResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddSegmentWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginAddSegment(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.NewSegmentCreationInfo newSegmentToCreate, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.NewSegmentCreatedInfo EndAddSegment(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteSegment", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteSegmentResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteSegmentWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginDeleteSegment(Renmevik.Library.Web.EditionContext editionContext, long segmentId, string segmentName, System.AsyncCallback callback, object asyncState);
    
    void EndDeleteSegment(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddDocumentAnnotation", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/AddDocumentAnnotationResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddDocumentAnnotationWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginAddDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation, System.AsyncCallback callback, object asyncState);
    
    long EndAddDocumentAnnotation(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddSegmentAnnotation", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/AddSegmentAnnotationResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/AddSegmentAnnotationWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginAddSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation, System.AsyncCallback callback, object asyncState);
    
    long EndAddSegmentAnnotation(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteDocumentAnnotation", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteDocumentAnnotationResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteDocumentAnnotationWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginDeleteDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long annotationId, System.AsyncCallback callback, object asyncState);
    
    void EndDeleteDocumentAnnotation(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteSegmentAnnotation", ReplyAction="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteSegmentAnnotationResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Library.Web.WPException), Action="ws.renmevik.com/WebPlayerDataServiceWCF/DeleteSegmentAnnotationWPExceptionFault", Name="WPException", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.Library.Web")]
    System.IAsyncResult BeginDeleteSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long annotationId, System.AsyncCallback callback, object asyncState);
    
    void EndDeleteSegmentAnnotation(System.IAsyncResult result);
}
}
