namespace Renmevik.DCPSecurity.Base {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.renmevik.example/2013/PlatformServices2013", ConfigurationName="Renmevik.DCPSecurity.Base.IJalveTraService")]
    public interface IJalveTraService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetServiceVersion", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetServiceVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetServiceVersionRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        string GetServiceVersion();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetServiceVersion", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetServiceVersionResponse")]
        System.IAsyncResult BeginGetServiceVersion(System.AsyncCallback callback, object asyncState);
        
        string EndGetServiceVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateActivation", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateActivationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateActivationRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        CreateActivationResult CreateActivation(ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateActivation", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateActivationResponse")]
        System.IAsyncResult BeginCreateActivation(ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        CreateActivationResult EndCreateActivation(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateActivationCodeFromActivationCode", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateActivationCodeFromActivationCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateActivationCodeFromActivationCodeRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        CreateActivationResult CreateActivationCodeFromActivationCode(ActivationRequest activationRequest, string activationCode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateActivationCodeFromActivationCode", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateActivationCodeFromActivationCodeResponse")]
        System.IAsyncResult BeginCreateActivationCodeFromActivationCode(ActivationRequest activationRequest, string activationCode, System.AsyncCallback callback, object asyncState);
        
        CreateActivationResult EndCreateActivationCodeFromActivationCode(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RevokeActivation", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RevokeActivationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RevokeActivationRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        RevokeActivationResult RevokeActivation(ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RevokeActivation", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RevokeActivationResponse")]
        System.IAsyncResult BeginRevokeActivation(ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        RevokeActivationResult EndRevokeActivation(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RequestProductUpdate", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RequestProductUpdateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RequestProductUpdateRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        ProductUpdateResult RequestProductUpdate(DFSWProductInfo productInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RequestProductUpdate", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RequestProductUpdateResponse")]
        System.IAsyncResult BeginRequestProductUpdate(DFSWProductInfo productInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        ProductUpdateResult EndRequestProductUpdate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetRedirectUrl", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetRedirectUrlResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetRedirectUrlRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        string GetRedirectUrl(DFSWProductInfo productInfo, string redirectId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetRedirectUrl", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetRedirectUrlResponse")]
        System.IAsyncResult BeginGetRedirectUrl(DFSWProductInfo productInfo, string redirectId, System.AsyncCallback callback, object asyncState);
        
        string EndGetRedirectUrl(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateAccount", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateAccountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateAccountRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        string CreateAccount(string createAccountRequest, string securityMagic);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateAccount", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateAccountResponse")]
        System.IAsyncResult BeginCreateAccount(string createAccountRequest, string securityMagic, System.AsyncCallback callback, object asyncState);
        
        string EndCreateAccount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityToken", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityTokenRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        CreateSecurityTokenResult CreateSecurityToken(string accountPassword, string securityMagic);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityToken", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityTokenResponse")]
        System.IAsyncResult BeginCreateSecurityToken(string accountPassword, string securityMagic, System.AsyncCallback callback, object asyncState);
        
        CreateSecurityTokenResult EndCreateSecurityToken(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityToken2", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityToken2Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityToken2RenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        string CreateSecurityToken2(string accountPassword, string securityMagic);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityToken2", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityToken2Response")]
        System.IAsyncResult BeginCreateSecurityToken2(string accountPassword, string securityMagic, System.AsyncCallback callback, object asyncState);
        
        string EndCreateSecurityToken2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RevokeSecurityToken", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RevokeSecurityTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RevokeSecurityTokenRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        void RevokeSecurityToken(string account, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RevokeSecurityToken", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RevokeSecurityTokenResponse")]
        System.IAsyncResult BeginRevokeSecurityToken(string account, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        void EndRevokeSecurityToken(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityTokenExt", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityTokenExtResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityTokenExtRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        string CreateSecurityTokenExt(string allTheStuff, string securityMagic);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityTokenExt", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateSecurityTokenExtResponse")]
        System.IAsyncResult BeginCreateSecurityTokenExt(string allTheStuff, string securityMagic, System.AsyncCallback callback, object asyncState);
        
        string EndCreateSecurityTokenExt(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateAutomaticSecurityTokenExt", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateAutomaticSecurityTokenExtResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateAutomaticSecurityTokenExtRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        string CreateAutomaticSecurityTokenExt(string allTheStuff, string securityMagic);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateAutomaticSecurityTokenExt", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateAutomaticSecurityTokenExtResponse")]
        System.IAsyncResult BeginCreateAutomaticSecurityTokenExt(string allTheStuff, string securityMagic, System.AsyncCallback callback, object asyncState);
        
        string EndCreateAutomaticSecurityTokenExt(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserInfoRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        UserInfo GetUserInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserInfoResponse")]
        System.IAsyncResult BeginGetUserInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        UserInfo EndGetUserInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserPersonnalChannelRelatedInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserPersonnalChannelRelatedInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserPersonnalChannelRelatedInfoRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        UserPersonalChannelRelatedInfo GetUserPersonnalChannelRelatedInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserPersonnalChannelRelatedInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserPersonnalChannelRelatedInfoResponse")]
        System.IAsyncResult BeginGetUserPersonnalChannelRelatedInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        UserPersonalChannelRelatedInfo EndGetUserPersonnalChannelRelatedInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelStatus", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelStatusRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        ChannelStatus GetChannelStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelStatus", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelStatusResponse")]
        System.IAsyncResult BeginGetChannelStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        ChannelStatus EndGetChannelStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreatePersonalChannel", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreatePersonalChannelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreatePersonalChannelRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        CreateChannelResult CreatePersonalChannel(CreateChannelRequest channelCreationInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreatePersonalChannel", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreatePersonalChannelResponse")]
        System.IAsyncResult BeginCreatePersonalChannel(CreateChannelRequest channelCreationInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        CreateChannelResult EndCreatePersonalChannel(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateCollectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateCollectionRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        CreateCollectionResult CreateCollection(CreateCollectionRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateCollectionResponse")]
        System.IAsyncResult BeginCreateCollection(CreateCollectionRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        CreateCollectionResult EndCreateCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreatePersonalAccess", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreatePersonalAccessResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreatePersonalAccessRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        CreatePersonalAccessResult CreatePersonalAccess(CreatePersonalAccessRequest personalAccessRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreatePersonalAccess", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreatePersonalAccessResponse")]
        System.IAsyncResult BeginCreatePersonalAccess(CreatePersonalAccessRequest personalAccessRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        CreatePersonalAccessResult EndCreatePersonalAccess(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserCollectionRights", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserCollectionRightsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserCollectionRightsRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        UserCollectionRights GetUserCollectionRights(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserCollectionRights", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUserCollectionRightsResponse")]
        System.IAsyncResult BeginGetUserCollectionRights(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        UserCollectionRights EndGetUserCollectionRights(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetMySubscriptions", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetMySubscriptionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetMySubscriptionsRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        ChannelAndCollectionAccessInfo[] GetMySubscriptions(int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetMySubscriptions", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetMySubscriptionsResponse")]
        System.IAsyncResult BeginGetMySubscriptions(int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        ChannelAndCollectionAccessInfo[] EndGetMySubscriptions(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelInfoRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.ChannelBasic GetChannelInfo(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelInfoResponse")]
        System.IAsyncResult BeginGetChannelInfo(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.ChannelBasic EndGetChannelInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSceneListForDocument", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSceneListForDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSceneListForDocumentRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.MDSceneBasic[] GetSceneListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSceneListForDocument", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSceneListForDocumentResponse")]
        System.IAsyncResult BeginGetSceneListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.MDSceneBasic[] EndGetSceneListForDocument(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentListForDocument", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentListForDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentListForDocumentRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.SegmentBasic[] GetSegmentListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentListForDocument", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentListForDocumentResponse")]
        System.IAsyncResult BeginGetSegmentListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.SegmentBasic[] EndGetSegmentListForDocument(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetMatchExtendedInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetMatchExtendedInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetMatchExtendedInfoRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.MatchExtended GetMatchExtendedInfo(long poolId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetMatchExtendedInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetMatchExtendedInfoResponse")]
        System.IAsyncResult BeginGetMatchExtendedInfo(long poolId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.MatchExtended EndGetMatchExtendedInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSceneExtendedInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSceneExtendedInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSceneExtendedInfoRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.SceneExtended GetSceneExtendedInfo(long collectionId, long sceneId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSceneExtendedInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSceneExtendedInfoResponse")]
        System.IAsyncResult BeginGetSceneExtendedInfo(long collectionId, long sceneId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.SceneExtended EndGetSceneExtendedInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentExtendedInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentExtendedInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentExtendedInfoRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.MDSegmentExtended GetSegmentExtendedInfo(long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentExtendedInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentExtendedInfoResponse")]
        System.IAsyncResult BeginGetSegmentExtendedInfo(long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.MDSegmentExtended EndGetSegmentExtendedInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelUploadStatus", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelUploadStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelUploadStatusRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        ChannelUploadStatus GetChannelUploadStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelUploadStatus", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetChannelUploadStatusResponse")]
        System.IAsyncResult BeginGetChannelUploadStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        ChannelUploadStatus EndGetChannelUploadStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetContentPoolInfoListWithPaging", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetContentPoolInfoListWithPagingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetContentPoolInfoListWithPagingRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] GetContentPoolInfoListWithPaging(GetPoolCollectionServiceKindEnum serviceKind, int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetContentPoolInfoListWithPaging", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetContentPoolInfoListWithPagingResponse")]
        System.IAsyncResult BeginGetContentPoolInfoListWithPaging(GetPoolCollectionServiceKindEnum serviceKind, int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] EndGetContentPoolInfoListWithPaging(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountGetContentPoolInfoList", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountGetContentPoolInfoListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountGetContentPoolInfoListRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        int CountGetContentPoolInfoList(GetPoolCollectionServiceKindEnum serviceKind, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountGetContentPoolInfoList", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountGetContentPoolInfoListResponse")]
        System.IAsyncResult BeginCountGetContentPoolInfoList(GetPoolCollectionServiceKindEnum serviceKind, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        int EndCountGetContentPoolInfoList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetPoolCollectionInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetPoolCollectionInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetPoolCollectionInfoRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.PoolCollectionInfo[] GetPoolCollectionInfo(GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetPoolCollectionInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetPoolCollectionInfoResponse")]
        System.IAsyncResult BeginGetPoolCollectionInfo(GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.PoolCollectionInfo[] EndGetPoolCollectionInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountGetPoolCollectionInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountGetPoolCollectionInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountGetPoolCollectionInfoRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        int CountGetPoolCollectionInfo(GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountGetPoolCollectionInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountGetPoolCollectionInfoResponse")]
        System.IAsyncResult BeginCountGetPoolCollectionInfo(GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        int EndCountGetPoolCollectionInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsMediaSizeQuotaExceeded", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsMediaSizeQuotaExceededResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsMediaSizeQuotaExceededRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        bool IsMediaSizeQuotaExceeded(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsMediaSizeQuotaExceeded", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsMediaSizeQuotaExceededResponse")]
        System.IAsyncResult BeginIsMediaSizeQuotaExceeded(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        bool EndIsMediaSizeQuotaExceeded(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountUploadableContentPoolInfo2", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountUploadableContentPoolInfo2Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountUploadableContentPoolInfo2RenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        int CountUploadableContentPoolInfo2(int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountUploadableContentPoolInfo2", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountUploadableContentPoolInfo2Response")]
        System.IAsyncResult BeginCountUploadableContentPoolInfo2(int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        int EndCountUploadableContentPoolInfo2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUploadableContentPoolInfoListWithPaging2", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUploadableContentPoolInfoListWithPaging2Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUploadableContentPoolInfoListWithPaging2RenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.ContentPoolUploadInfo[] GetUploadableContentPoolInfoListWithPaging2(int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUploadableContentPoolInfoListWithPaging2", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUploadableContentPoolInfoListWithPaging2Response")]
        System.IAsyncResult BeginGetUploadableContentPoolInfoListWithPaging2(int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.ContentPoolUploadInfo[] EndGetUploadableContentPoolInfoListWithPaging2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountPoolCollectionUploadInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountPoolCollectionUploadInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountPoolCollectionUploadInfoRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        int CountPoolCollectionUploadInfo(long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountPoolCollectionUploadInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountPoolCollectionUploadInfoResponse")]
        System.IAsyncResult BeginCountPoolCollectionUploadInfo(long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        int EndCountPoolCollectionUploadInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetPoolCollectionUploadInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetPoolCollectionUploadInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetPoolCollectionUploadInfoRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[] GetPoolCollectionUploadInfo(long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetPoolCollectionUploadInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetPoolCollectionUploadInfoResponse")]
        System.IAsyncResult BeginGetPoolCollectionUploadInfo(long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[] EndGetPoolCollectionUploadInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordTemplateForPool", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordTemplateForPoolResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordTemplateForPoolRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo GetKeywordTemplateForPool(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordTemplateForPool", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordTemplateForPoolResponse")]
        System.IAsyncResult BeginGetKeywordTemplateForPool(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo EndGetKeywordTemplateForPool(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordTemplateForCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordTemplateForCollectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordTemplateForCollectionRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo GetKeywordTemplateForCollection(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordTemplateForCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordTemplateForCollectionResponse")]
        System.IAsyncResult BeginGetKeywordTemplateForCollection(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo EndGetKeywordTemplateForCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUploaderSettings", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUploaderSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUploaderSettingsRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.UploaderSettings GetUploaderSettings(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUploaderSettings", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetUploaderSettingsResponse")]
        System.IAsyncResult BeginGetUploaderSettings(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.UploaderSettings EndGetUploaderSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateMediaUploadSessionContext", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateMediaUploadSessionContextResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateMediaUploadSessionContextRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Web.CBSUploadContextAck CreateMediaUploadSessionContext(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateMediaUploadSessionContext", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateMediaUploadSessionContextResponse")]
        System.IAsyncResult BeginCreateMediaUploadSessionContext(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Web.CBSUploadContextAck EndCreateMediaUploadSessionContext(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateMediaUploadSessionContextForContentPool", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateMediaUploadSessionContextForContentPoolResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateMediaUploadSessionContextForContentPoolRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Web.CBSUploadContextAck CreateMediaUploadSessionContextForContentPool(long poolId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateMediaUploadSessionContextForContentPool", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CreateMediaUploadSessionContextForContentPoolResponse")]
        System.IAsyncResult BeginCreateMediaUploadSessionContextForContentPool(long poolId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Web.CBSUploadContextAck EndCreateMediaUploadSessionContextForContentPool(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/NotifyPublishingProgress", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/NotifyPublishingProgressResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/NotifyPublishingProgressRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        void NotifyPublishingProgress(long contentPoolId, string documentName, Renmevik.DCPSecurity.SecurityWebServices.UploadStatus status, Renmevik.DCPSecurity.SecurityWebServices.UploadNotificationContent content, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/NotifyPublishingProgress", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/NotifyPublishingProgressResponse")]
        System.IAsyncResult BeginNotifyPublishingProgress(long contentPoolId, string documentName, Renmevik.DCPSecurity.SecurityWebServices.UploadStatus status, Renmevik.DCPSecurity.SecurityWebServices.UploadNotificationContent content, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        void EndNotifyPublishingProgress(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollectionRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        string AddDocumentToCollection(long collectionId, string documentAsXmlString, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollectionResponse")]
        System.IAsyncResult BeginAddDocumentToCollection(long collectionId, string documentAsXmlString, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        string EndAddDocumentToCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddNonPublicDocumentToCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddNonPublicDocumentToCollectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddNonPublicDocumentToCollectionRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        string AddNonPublicDocumentToCollection(long collectionId, string documentAsXmlString, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddNonPublicDocumentToCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddNonPublicDocumentToCollectionResponse")]
        System.IAsyncResult BeginAddNonPublicDocumentToCollection(long collectionId, string documentAsXmlString, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        string EndAddNonPublicDocumentToCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SearchMatchInChannelWithPaging", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SearchMatchInChannelWithPagingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SearchMatchInChannelWithPagingRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.MatchBasic[] SearchMatchInChannelWithPaging(out int totalCount, long channelId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SearchMatchInChannelWithPaging", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SearchMatchInChannelWithPagingResponse")]
        System.IAsyncResult BeginSearchMatchInChannelWithPaging(long channelId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.MatchBasic[] EndSearchMatchInChannelWithPaging(out int totalCount, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountSearchMatchInChannel", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountSearchMatchInChannelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountSearchMatchInChannelRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        int CountSearchMatchInChannel(long channelId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountSearchMatchInChannel", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountSearchMatchInChannelResponse")]
        System.IAsyncResult BeginCountSearchMatchInChannel(long channelId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        int EndCountSearchMatchInChannel(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SearchMatchInCollectionWithPaging", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SearchMatchInCollectionWithPagingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SearchMatchInCollectionWithPagingRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.MatchBasic[] SearchMatchInCollectionWithPaging(out int totalCount, long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SearchMatchInCollectionWithPaging", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SearchMatchInCollectionWithPagingResponse")]
        System.IAsyncResult BeginSearchMatchInCollectionWithPaging(long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.MatchBasic[] EndSearchMatchInCollectionWithPaging(out int totalCount, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountSearchMatchInCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountSearchMatchInCollectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountSearchMatchInCollectionRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        int CountSearchMatchInCollection(long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountSearchMatchInCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountSearchMatchInCollectionResponse")]
        System.IAsyncResult BeginCountSearchMatchInCollection(long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        int EndCountSearchMatchInCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentInfoList", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentInfoListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentInfoListRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.MatchBasic[] GetDocumentInfoList(long[] docIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentInfoList", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentInfoListResponse")]
        System.IAsyncResult BeginGetDocumentInfoList(long[] docIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.MatchBasic[] EndGetDocumentInfoList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCollectionInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCollectionInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCollectionInfoRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.CollectionBasic GetCollectionInfo(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCollectionInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCollectionInfoResponse")]
        System.IAsyncResult BeginGetCollectionInfo(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.CollectionBasic EndGetCollectionInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentKeywordListWithIdList", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentKeywordListWithIdListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentKeywordListWithIdListRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.KeywordListWithId[] GetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentKeywordListWithIdList", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSegmentKeywordListWithIdListResponse")]
        System.IAsyncResult BeginGetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.KeywordListWithId[] EndGetSegmentKeywordListWithIdList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IncrementViewCount", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IncrementViewCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IncrementViewCountRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        void IncrementViewCount(long collectionId, long matchid, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IncrementViewCount", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IncrementViewCountResponse")]
        System.IAsyncResult BeginIncrementViewCount(long collectionId, long matchid, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        void EndIncrementViewCount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IncrementSegmentViewCount", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IncrementSegmentViewCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IncrementSegmentViewCountRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        void IncrementSegmentViewCount(long collectionId, long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IncrementSegmentViewCount", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IncrementSegmentViewCountResponse")]
        System.IAsyncResult BeginIncrementSegmentViewCount(long collectionId, long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        void EndIncrementSegmentViewCount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentFromCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentFromCollectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentFromCollectionRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        string GetDocumentFromCollection(long collectionId, long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentFromCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentFromCollectionResponse")]
        System.IAsyncResult BeginGetDocumentFromCollection(long collectionId, long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        string EndGetDocumentFromCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetTaggingTemplateInfoList", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetTaggingTemplateInfoListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetTaggingTemplateInfoListRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.TaggingTemplateBasic[] GetTaggingTemplateInfoList(out int totalCount, long channelId, int startIndex, int endIndex, System.Nullable<int> templateOptKind, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetTaggingTemplateInfoList", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetTaggingTemplateInfoListResponse")]
        System.IAsyncResult BeginGetTaggingTemplateInfoList(long channelId, int startIndex, int endIndex, System.Nullable<int> templateOptKind, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.TaggingTemplateBasic[] EndGetTaggingTemplateInfoList(out int totalCount, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetTaggingTemplate", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetTaggingTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetTaggingTemplateRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        string GetTaggingTemplate(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetTaggingTemplate", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetTaggingTemplateResponse")]
        System.IAsyncResult BeginGetTaggingTemplate(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        string EndGetTaggingTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddTaggingTemplateToChannel", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddTaggingTemplateToChannelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddTaggingTemplateToChannelRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        void AddTaggingTemplateToChannel(long channelId, string taggingTemplate, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddTaggingTemplateToChannel", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddTaggingTemplateToChannelResponse")]
        System.IAsyncResult BeginAddTaggingTemplateToChannel(long channelId, string taggingTemplate, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        void EndAddTaggingTemplateToChannel(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetLibraryItemSynchInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetLibraryItemSynchInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetLibraryItemSynchInfoRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.SynchSnapshot GetLibraryItemSynchInfo(long poolId, int target, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetLibraryItemSynchInfo", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetLibraryItemSynchInfoResponse")]
        System.IAsyncResult BeginGetLibraryItemSynchInfo(long poolId, int target, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.SynchSnapshot EndGetLibraryItemSynchInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentForSynchronization", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentForSynchronizationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentForSynchronizationRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        string GetDocumentForSynchronization(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentForSynchronization", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetDocumentForSynchronizationResponse")]
        System.IAsyncResult BeginGetDocumentForSynchronization(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        string EndGetDocumentForSynchronization(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollectionsWithSynch", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollectionsWithSynchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollectionsWithSynchRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData AddDocumentToCollectionsWithSynch(long[] coolIdList, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollectionsWithSynch", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToCollectionsWithSynchResponse")]
        System.IAsyncResult BeginAddDocumentToCollectionsWithSynch(long[] coolIdList, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData EndAddDocumentToCollectionsWithSynch(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/DeleteDocumentInPool", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/DeleteDocumentInPoolResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/DeleteDocumentInPoolRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        void DeleteDocumentInPool(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/DeleteDocumentInPool", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/DeleteDocumentInPoolResponse")]
        System.IAsyncResult BeginDeleteDocumentInPool(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteDocumentInPool(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocument", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocumentRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData SynchronizeDocument(string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocument", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocumentResponse")]
        System.IAsyncResult BeginSynchronizeDocument(string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData EndSynchronizeDocument(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCollectionForSynchronization", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCollectionForSynchronizationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCollectionForSynchronizationRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.CollectionFullSynchData[] GetCollectionForSynchronization(long[] coolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCollectionForSynchronization", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCollectionForSynchronizationResponse")]
        System.IAsyncResult BeginGetCollectionForSynchronization(long[] coolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.CollectionFullSynchData[] EndGetCollectionForSynchronization(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddSynchronizedCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddSynchronizedCollectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddSynchronizedCollectionRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData AddSynchronizedCollection(long poolId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddSynchronizedCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddSynchronizedCollectionResponse")]
        System.IAsyncResult BeginAddSynchronizedCollection(long poolId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData EndAddSynchronizedCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/DeleteSynchronizedCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/DeleteSynchronizedCollectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/DeleteSynchronizedCollectionRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        void DeleteSynchronizedCollection(long collId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/DeleteSynchronizedCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/DeleteSynchronizedCollectionResponse")]
        System.IAsyncResult BeginDeleteSynchronizedCollection(long collId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteSynchronizedCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeCollectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeCollectionRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        void SynchronizeCollection(long collId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeCollection", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeCollectionResponse")]
        System.IAsyncResult BeginSynchronizeCollection(long collId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        void EndSynchronizeCollection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocumentCollectionLinks", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocumentCollectionLinksResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocumentCollectionLinksRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        void SynchronizeDocumentCollectionLinks(Renmevik.LibraryCore.WebServices.CollDocLinksUpdateSynchInfo data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocumentCollectionLinks", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/SynchronizeDocumentCollectionLinksResponse")]
        System.IAsyncResult BeginSynchronizeDocumentCollectionLinks(Renmevik.LibraryCore.WebServices.CollDocLinksUpdateSynchInfo data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        void EndSynchronizeDocumentCollectionLinks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsSynchroRequired", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsSynchroRequiredResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsSynchroRequiredRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        bool IsSynchroRequired(long pooldId, System.DateTime lastSynchUTCTimestamp, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsSynchroRequired", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsSynchroRequiredResponse")]
        System.IAsyncResult BeginIsSynchroRequired(long pooldId, System.DateTime lastSynchUTCTimestamp, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        bool EndIsSynchroRequired(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToFavorite", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToFavoriteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToFavoriteRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        bool AddDocumentToFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToFavorite", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/AddDocumentToFavoriteResponse")]
        System.IAsyncResult BeginAddDocumentToFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        bool EndAddDocumentToFavorite(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RemoveDocumentFromFavorite", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RemoveDocumentFromFavoriteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RemoveDocumentFromFavoriteRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        void RemoveDocumentFromFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RemoveDocumentFromFavorite", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/RemoveDocumentFromFavoriteResponse")]
        System.IAsyncResult BeginRemoveDocumentFromFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        void EndRemoveDocumentFromFavorite(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsDocumentAlreadyFavorite", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsDocumentAlreadyFavoriteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsDocumentAlreadyFavoriteRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        bool IsDocumentAlreadyFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsDocumentAlreadyFavorite", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsDocumentAlreadyFavoriteResponse")]
        System.IAsyncResult BeginIsDocumentAlreadyFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        bool EndIsDocumentAlreadyFavorite(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountFavoriteDocument", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountFavoriteDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountFavoriteDocumentRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        int CountFavoriteDocument(Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountFavoriteDocument", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/CountFavoriteDocumentResponse")]
        System.IAsyncResult BeginCountFavoriteDocument(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        int EndCountFavoriteDocument(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetFavoriteDocumentList", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetFavoriteDocumentListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetFavoriteDocumentListRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.DCPReference[] GetFavoriteDocumentList(Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetFavoriteDocumentList", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetFavoriteDocumentListResponse")]
        System.IAsyncResult BeginGetFavoriteDocumentList(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.DCPReference[] EndGetFavoriteDocumentList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCrashLogReporterAccess", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCrashLogReporterAccessResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCrashLogReporterAccessRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Web.CBSAWSCredentials GetCrashLogReporterAccess(Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCrashLogReporterAccess", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetCrashLogReporterAccessResponse")]
        System.IAsyncResult BeginGetCrashLogReporterAccess(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Web.CBSAWSCredentials EndGetCrashLogReporterAccess(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSharedUrl", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSharedUrlResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSharedUrlRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        GetSharedUrlResult GetSharedUrl(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSharedUrl", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetSharedUrlResponse")]
        System.IAsyncResult BeginGetSharedUrl(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
        
        GetSharedUrlResult EndGetSharedUrl(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsTokenStillValid", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsTokenStillValidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsTokenStillValidRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        bool IsTokenStillValid(Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsTokenStillValid", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/IsTokenStillValidResponse")]
        System.IAsyncResult BeginIsTokenStillValid(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        bool EndIsTokenStillValid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordManager", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordManagerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(RenmevikLibraryServiceFault), Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordManagerRenmevikLibraryServiceFaultFault", Name="RenmevikLibraryServiceFault")]
        Renmevik.Library.Base.KeywordManagerRawItem[] GetKeywordManager(long poolId, bool forDocument, System.Nullable<byte> docKind, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordManager", ReplyAction="http://www.renmevik.example/2013/PlatformServices2013/IJalveTraService/GetKeywordManagerResponse")]
        System.IAsyncResult BeginGetKeywordManager(long poolId, bool forDocument, System.Nullable<byte> docKind, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.KeywordManagerRawItem[] EndGetKeywordManager(System.IAsyncResult result);
    }
}
