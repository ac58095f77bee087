#pragma warning disable 1591

namespace Renmevik.SessionModel.WebSessionModel {
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://www.renmevik.com/2007/12/MobileDeviceService", ConfigurationName="IMobileDeviceService")]
public interface IMobileDeviceService {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Incremen" +
        "tViewCount", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Incremen" +
        "tViewCountResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Incremen" +
        "tViewCountMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void IncrementViewCount(long collectionId, long matchid, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Incremen" +
        "tViewCount", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Incremen" +
        "tViewCountResponse")]
    System.IAsyncResult BeginIncrementViewCount(long collectionId, long matchid, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    void EndIncrementViewCount(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Incremen" +
        "tSegmentViewCount", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Incremen" +
        "tSegmentViewCountResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Incremen" +
        "tSegmentViewCountMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void IncrementSegmentViewCount(long collectionId, long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Incremen" +
        "tSegmentViewCount", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Incremen" +
        "tSegmentViewCountResponse")]
    System.IAsyncResult BeginIncrementSegmentViewCount(long collectionId, long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    void EndIncrementSegmentViewCount(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToFavorite", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToFavoriteResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToFavoriteMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    bool AddDocumentToFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToFavorite", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToFavoriteResponse")]
    System.IAsyncResult BeginAddDocumentToFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    bool EndAddDocumentToFavorite(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Remove" +
        "DocumentFromFavorite", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Remove" +
        "DocumentFromFavoriteResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Remove" +
        "DocumentFromFavoriteMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void RemoveDocumentFromFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Remove" +
        "DocumentFromFavorite", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Remove" +
        "DocumentFromFavoriteResponse")]
    System.IAsyncResult BeginRemoveDocumentFromFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    void EndRemoveDocumentFromFavorite(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/IsDocu" +
        "mentAlreadyFavorite", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/IsDocu" +
        "mentAlreadyFavoriteResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/IsDocu" +
        "mentAlreadyFavoriteMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    bool IsDocumentAlreadyFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/IsDocu" +
        "mentAlreadyFavorite", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/IsDocu" +
        "mentAlreadyFavoriteResponse")]
    System.IAsyncResult BeginIsDocumentAlreadyFavorite(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    bool EndIsDocumentAlreadyFavorite(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "FavoriteDocument", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "FavoriteDocumentResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "FavoriteDocumentMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    int CountFavoriteDocument(Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "FavoriteDocument", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "FavoriteDocumentResponse")]
    System.IAsyncResult BeginCountFavoriteDocument(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    int EndCountFavoriteDocument(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetFavo" +
        "riteDocumentList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetFavo" +
        "riteDocumentListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetFavo" +
        "riteDocumentListMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.DCPReference[] GetFavoriteDocumentList(Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetFavo" +
        "riteDocumentList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetFavo" +
        "riteDocumentListResponse")]
    System.IAsyncResult BeginGetFavoriteDocumentList(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.DCPReference[] EndGetFavoriteDocumentList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "Account", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AccountResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AccountMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string CreateAccount(string createAccountRequest, string securityMagic);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "Account", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AccountResponse")]
    System.IAsyncResult BeginCreateAccount(string createAccountRequest, string securityMagic, System.AsyncCallback callback, object asyncState);
    
    string EndCreateAccount(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetServi" +
        "ceVersion", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetServi" +
        "ceVersionResponse")]
    string GetServiceVersion();
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetServi" +
        "ceVersion", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetServi" +
        "ceVersionResponse")]
    System.IAsyncResult BeginGetServiceVersion(System.AsyncCallback callback, object asyncState);
    
    string EndGetServiceVersion(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetAnony" +
        "mousToken", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetAnony" +
        "mousTokenResponse")]
    Renmevik.DCP.DCPSpecific.SessionSecurityToken GetAnonymousToken();
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetAnony" +
        "mousToken", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetAnony" +
        "mousTokenResponse")]
    System.IAsyncResult BeginGetAnonymousToken(System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCP.DCPSpecific.SessionSecurityToken EndGetAnonymousToken(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityToken", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityTokenResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityTokenMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCP.DCPSpecific.SessionSecurityToken CreateSecurityToken(string accountPassword, string securityMagic);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityToken", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityTokenResponse")]
    System.IAsyncResult BeginCreateSecurityToken(string accountPassword, string securityMagic, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCP.DCPSpecific.SessionSecurityToken EndCreateSecurityToken(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityToken2", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityToken2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityToken2MobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string CreateSecurityToken2(string accountPassword, string securityMagic);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityToken2", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityToken2Response")]
    System.IAsyncResult BeginCreateSecurityToken2(string accountPassword, string securityMagic, System.AsyncCallback callback, object asyncState);
    
    string EndCreateSecurityToken2(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "ExternalLoginSecurityToken", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "ExternalLoginSecurityTokenResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "ExternalLoginSecurityTokenMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string CreateExternalLoginSecurityToken(string credentials, string magicGlue);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "ExternalLoginSecurityToken", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "ExternalLoginSecurityTokenResponse")]
    System.IAsyncResult BeginCreateExternalLoginSecurityToken(string credentials, string magicGlue, System.AsyncCallback callback, object asyncState);
    
    string EndCreateExternalLoginSecurityToken(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AutomaticSecurityToken", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AutomaticSecurityTokenResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AutomaticSecurityTokenMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string CreateAutomaticSecurityToken(string data, string magicGlue);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AutomaticSecurityToken", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AutomaticSecurityTokenResponse")]
    System.IAsyncResult BeginCreateAutomaticSecurityToken(string data, string magicGlue, System.AsyncCallback callback, object asyncState);
    
    string EndCreateAutomaticSecurityToken(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Upgra" +
        "deSecurityTokenWithLimitedAccess", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Upgra" +
        "deSecurityTokenWithLimitedAccessResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Upgra" +
        "deSecurityTokenWithLimitedAccessMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void UpgradeSecurityTokenWithLimitedAccess(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, Renmevik.DCPSecurity.Base.LimitedAccessRequest limitedAccessRequest);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Upgra" +
        "deSecurityTokenWithLimitedAccess", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Upgra" +
        "deSecurityTokenWithLimitedAccessResponse")]
    System.IAsyncResult BeginUpgradeSecurityTokenWithLimitedAccess(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, Renmevik.DCPSecurity.Base.LimitedAccessRequest limitedAccessRequest, System.AsyncCallback callback, object asyncState);
    
    void EndUpgradeSecurityTokenWithLimitedAccess(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Revok" +
        "eSecurityToken", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Revok" +
        "eSecurityTokenResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Revok" +
        "eSecurityTokenMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void RevokeSecurityToken(string account, Renmevik.DCPSecurity.Base.ClientAppInfo appInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Revok" +
        "eSecurityToken", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Revok" +
        "eSecurityTokenResponse")]
    System.IAsyncResult BeginRevokeSecurityToken(string account, Renmevik.DCPSecurity.Base.ClientAppInfo appInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    void EndRevokeSecurityToken(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityTokenExt", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityTokenExtResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityTokenExtMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string CreateSecurityTokenExt(string allTheStuff, string securityMagic);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityTokenExt", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "SecurityTokenExtResponse")]
    System.IAsyncResult BeginCreateSecurityTokenExt(string allTheStuff, string securityMagic, System.AsyncCallback callback, object asyncState);
    
    string EndCreateSecurityTokenExt(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AutomaticSecurityTokenExt", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AutomaticSecurityTokenExtResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AutomaticSecurityTokenExtMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string CreateAutomaticSecurityTokenExt(string allTheStuff, string securityMagic);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AutomaticSecurityTokenExt", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "AutomaticSecurityTokenExtResponse")]
    System.IAsyncResult BeginCreateAutomaticSecurityTokenExt(string allTheStuff, string securityMagic, System.AsyncCallback callback, object asyncState);
    
    string EndCreateAutomaticSecurityTokenExt(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "Direct", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "DirectResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "DirectMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string SignInDirect(string allTheStuff, string securityMagic);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "Direct", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "DirectResponse")]
    System.IAsyncResult BeginSignInDirect(string allTheStuff, string securityMagic, System.AsyncCallback callback, object asyncState);
    
    string EndSignInDirect(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "Automatic", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "AutomaticResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "AutomaticMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string SignInAutomatic(string allTheStuff, string securityMagic);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "Automatic", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "AutomaticResponse")]
    System.IAsyncResult BeginSignInAutomatic(string allTheStuff, string securityMagic, System.AsyncCallback callback, object asyncState);
    
    string EndSignInAutomatic(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "External", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "ExternalResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "ExternalMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string SignInExternal(string allTheStuff, string securityMagic);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "External", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/SignIn" +
        "ExternalResponse")]
    System.IAsyncResult BeginSignInExternal(string allTheStuff, string securityMagic, System.AsyncCallback callback, object asyncState);
    
    string EndSignInExternal(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "Activation", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "ActivationResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "ActivationMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCPSecurity.Base.CreateActivationResult CreateActivation(Renmevik.DCPSecurity.Base.ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "Activation", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "ActivationResponse")]
    System.IAsyncResult BeginCreateActivation(Renmevik.DCPSecurity.Base.ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.CreateActivationResult EndCreateActivation(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Revok" +
        "eActivation", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Revok" +
        "eActivationResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Revok" +
        "eActivationMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCPSecurity.Base.RevokeActivationResult RevokeActivation(Renmevik.DCPSecurity.Base.ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Revok" +
        "eActivation", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Revok" +
        "eActivationResponse")]
    System.IAsyncResult BeginRevokeActivation(Renmevik.DCPSecurity.Base.ActivationRequest activationRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.RevokeActivationResult EndRevokeActivation(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetMySu" +
        "bscriptions", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetMySu" +
        "bscriptionsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetMySu" +
        "bscriptionsMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo[] GetMySubscriptions(int startIndex, int endIndex, Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo.SortEnum sort, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetMySu" +
        "bscriptions", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetMySu" +
        "bscriptionsResponse")]
    System.IAsyncResult BeginGetMySubscriptions(int startIndex, int endIndex, Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo.SortEnum sort, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.ChannelAndCollectionAccessInfo[] EndGetMySubscriptions(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elInfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.ChannelBasic GetChannelInfo(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elInfoResponse")]
    System.IAsyncResult BeginGetChannelInfo(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.ChannelBasic EndGetChannelInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/CanInAp" +
        "pPurchase", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/CanInAp" +
        "pPurchaseResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/CanInAp" +
        "pPurchaseMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    bool CanInAppPurchase(string inAppProductId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/CanInAp" +
        "pPurchase", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/CanInAp" +
        "pPurchaseResponse")]
    System.IAsyncResult BeginCanInAppPurchase(string inAppProductId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    bool EndCanInAppPurchase(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Valida" +
        "teReceipt", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Valida" +
        "teReceiptResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Valida" +
        "teReceiptMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCPSecurity.Base.ValidateReceiptResult ValidateReceipt(Renmevik.DCPSecurity.Base.ValidateReceiptRequest validateReceiptRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Valida" +
        "teReceipt", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Valida" +
        "teReceiptResponse")]
    System.IAsyncResult BeginValidateReceipt(Renmevik.DCPSecurity.Base.ValidateReceiptRequest validateReceiptRequest, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.ValidateReceiptResult EndValidateReceipt(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserI" +
        "nfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserI" +
        "nfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserI" +
        "nfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCPSecurity.Base.UserInfo GetUserInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserI" +
        "nfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserI" +
        "nfoResponse")]
    System.IAsyncResult BeginGetUserInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.UserInfo EndGetUserInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserP" +
        "ersonnalChannelRelatedInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserP" +
        "ersonnalChannelRelatedInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserP" +
        "ersonnalChannelRelatedInfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCPSecurity.Base.UserPersonalChannelRelatedInfo GetUserPersonnalChannelRelatedInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserP" +
        "ersonnalChannelRelatedInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserP" +
        "ersonnalChannelRelatedInfoResponse")]
    System.IAsyncResult BeginGetUserPersonnalChannelRelatedInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.UserPersonalChannelRelatedInfo EndGetUserPersonnalChannelRelatedInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elListForProduct", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elListForProductResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elListForProductMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.MDContentPoolInfo[] GetChannelListForProduct(Renmevik.DCPSecurity.Base.ProductInfo productInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elListForProduct", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elListForProductResponse")]
    System.IAsyncResult BeginGetChannelListForProduct(Renmevik.DCPSecurity.Base.ProductInfo productInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);

    Renmevik.LibraryCore.WebServices.MDContentPoolInfo[] EndGetChannelListForProduct(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elStatus", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elStatusResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elStatusMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCPSecurity.Base.ChannelStatus GetChannelStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elStatus", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elStatusResponse")]
    System.IAsyncResult BeginGetChannelStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.ChannelStatus EndGetChannelStatus(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserC" +
        "ollectionRights", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserC" +
        "ollectionRightsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserC" +
        "ollectionRightsMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCPSecurity.Base.UserCollectionRights GetUserCollectionRights(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserC" +
        "ollectionRights", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUserC" +
        "ollectionRightsResponse")]
    System.IAsyncResult BeginGetUserCollectionRights(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.UserCollectionRights EndGetUserCollectionRights(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "PersonalChannel", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "PersonalChannelResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "PersonalChannelMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCPSecurity.Base.CreateChannelResult CreatePersonalChannel(Renmevik.DCPSecurity.Base.CreateChannelRequest channelCreationInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "PersonalChannel", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "PersonalChannelResponse")]
    System.IAsyncResult BeginCreatePersonalChannel(Renmevik.DCPSecurity.Base.CreateChannelRequest channelCreationInfo, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.CreateChannelResult EndCreatePersonalChannel(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "Collection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "CollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "CollectionMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCPSecurity.Base.CreateCollectionResult CreateCollection(long channelId, string collectionName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "Collection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "CollectionResponse")]
    System.IAsyncResult BeginCreateCollection(long channelId, string collectionName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.CreateCollectionResult EndCreateCollection(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetShare" +
        "dUrl", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetShare" +
        "dUrlResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetShare" +
        "dUrlMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCPSecurity.Base.GetSharedUrlResult GetSharedUrl(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetShare" +
        "dUrl", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetShare" +
        "dUrlResponse")]
    System.IAsyncResult BeginGetSharedUrl(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.GetSharedUrlResult EndGetSharedUrl(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Looku" +
        "pShortURL", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Looku" +
        "pShortURLResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Looku" +
        "pShortURLMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string LookupShortURL(out string prefix, string shortName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Looku" +
        "pShortURL", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Looku" +
        "pShortURLResponse")]
    System.IAsyncResult BeginLookupShortURL(string shortName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    string EndLookupShortURL(out string prefix, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/LinkAc" +
        "countToBrandedApp", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/LinkAc" +
        "countToBrandedAppResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/LinkAc" +
        "countToBrandedAppMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void LinkAccountToBrandedApp(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/LinkAc" +
        "countToBrandedApp", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/LinkAc" +
        "countToBrandedAppResponse")]
    System.IAsyncResult BeginLinkAccountToBrandedApp(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    void EndLinkAccountToBrandedApp(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Check" +
        "ContentAccess", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Check" +
        "ContentAccessResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Check" +
        "ContentAccessMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    int CheckContentAccess(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Check" +
        "ContentAccess", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Check" +
        "ContentAccessResponse")]
    System.IAsyncResult BeginCheckContentAccess(Renmevik.Library.Base.DCPReference contentReference, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    int EndCheckContentAccess(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntExtendedInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntExtendedInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntExtendedInfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.MDSegmentExtended GetSegmentExtendedInfo(long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntExtendedInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntExtendedInfoResponse")]
    System.IAsyncResult BeginGetSegmentExtendedInfo(long segmentId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.MDSegmentExtended EndGetSegmentExtendedInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetMatch" +
        "ExtendedInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetMatch" +
        "ExtendedInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetMatch" +
        "ExtendedInfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.MatchExtended GetMatchExtendedInfo(long poolId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetMatch" +
        "ExtendedInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetMatch" +
        "ExtendedInfoResponse")]
    System.IAsyncResult BeginGetMatchExtendedInfo(long poolId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.MatchExtended EndGetMatchExtendedInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entInfoList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entInfoListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entInfoListMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.MatchBasic[] GetDocumentInfoList(long[] docIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entInfoList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entInfoListResponse")]
    System.IAsyncResult BeginGetDocumentInfoList(long[] docIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.MatchBasic[] EndGetDocumentInfoList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetColle" +
        "ctionInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetColle" +
        "ctionInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetColle" +
        "ctionInfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.CollectionBasic GetCollectionInfo(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetColle" +
        "ctionInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetColle" +
        "ctionInfoResponse")]
    System.IAsyncResult BeginGetCollectionInfo(long collectionId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.CollectionBasic EndGetCollectionInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntKeywordListWithIdList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntKeywordListWithIdListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntKeywordListWithIdListMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.KeywordListWithId[] GetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntKeywordListWithIdList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntKeywordListWithIdListResponse")]
    System.IAsyncResult BeginGetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.KeywordListWithId[] EndGetSegmentKeywordListWithIdList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntKeywordListWithIdListFromIdList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntKeywordListWithIdListFromIdListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntKeywordListWithIdListFromIdListMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.KeywordListWithId[] GetSegmentKeywordListWithIdListFromIdList(long[] segmentIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntKeywordListWithIdListFromIdList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntKeywordListWithIdListFromIdListResponse")]
    System.IAsyncResult BeginGetSegmentKeywordListWithIdListFromIdList(long[] segmentIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.KeywordListWithId[] EndGetSegmentKeywordListWithIdListFromIdList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "derSettings", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "derSettingsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "derSettingsMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.UploaderSettings GetUploaderSettings(long contentPoolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "derSettings", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "derSettingsResponse")]
    System.IAsyncResult BeginGetUploaderSettings(long contentPoolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.UploaderSettings EndGetUploaderSettings(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetKeyw" +
        "ordTemplateForPool", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetKeyw" +
        "ordTemplateForPoolResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetKeyw" +
        "ordTemplateForPoolMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo GetKeywordTemplateForPool(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetKeyw" +
        "ordTemplateForPool", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetKeyw" +
        "ordTemplateForPoolResponse")]
    System.IAsyncResult BeginGetKeywordTemplateForPool(long poolId, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo EndGetKeywordTemplateForPool(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elUploadStatus", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elUploadStatusResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elUploadStatusMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.DCPSecurity.Base.ChannelUploadStatus GetChannelUploadStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elUploadStatus", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetChann" +
        "elUploadStatusResponse")]
    System.IAsyncResult BeginGetChannelUploadStatus(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.DCPSecurity.Base.ChannelUploadStatus EndGetChannelUploadStatus(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "GetContentPoolInfoList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "GetContentPoolInfoListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "GetContentPoolInfoListMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    int CountGetContentPoolInfoList(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "GetContentPoolInfoList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "GetContentPoolInfoListResponse")]
    System.IAsyncResult BeginCountGetContentPoolInfoList(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    int EndCountGetContentPoolInfoList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetConte" +
        "ntPoolInfoListWithPaging", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetConte" +
        "ntPoolInfoListWithPagingResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetConte" +
        "ntPoolInfoListWithPagingMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] GetContentPoolInfoListWithPaging(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetConte" +
        "ntPoolInfoListWithPaging", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetConte" +
        "ntPoolInfoListWithPagingResponse")]
    System.IAsyncResult BeginGetContentPoolInfoListWithPaging(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] EndGetContentPoolInfoListWithPaging(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "GetPoolCollectionInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "GetPoolCollectionInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "GetPoolCollectionInfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    int CountGetPoolCollectionInfo(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "GetPoolCollectionInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "GetPoolCollectionInfoResponse")]
    System.IAsyncResult BeginCountGetPoolCollectionInfo(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    int EndCountGetPoolCollectionInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetPool" +
        "CollectionInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetPool" +
        "CollectionInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetPool" +
        "CollectionInfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.PoolCollectionInfo[] GetPoolCollectionInfo(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetPool" +
        "CollectionInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetPool" +
        "CollectionInfoResponse")]
    System.IAsyncResult BeginGetPoolCollectionInfo(www.renmevik.com._2007._12.MobileDeviceService.GetPoolCollectionServiceKindEnum serviceKind, long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.PoolCollectionInfo[] EndGetPoolCollectionInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "UploadableContentPoolInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "UploadableContentPoolInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "UploadableContentPoolInfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    int CountUploadableContentPoolInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "UploadableContentPoolInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "UploadableContentPoolInfoResponse")]
    System.IAsyncResult BeginCountUploadableContentPoolInfo(Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    int EndCountUploadableContentPoolInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "dableContentPoolInfoListWithPaging", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "dableContentPoolInfoListWithPagingResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "dableContentPoolInfoListWithPagingMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[] GetUploadableContentPoolInfoListWithPaging(int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "dableContentPoolInfoListWithPaging", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "dableContentPoolInfoListWithPagingResponse")]
    System.IAsyncResult BeginGetUploadableContentPoolInfoListWithPaging(int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[] EndGetUploadableContentPoolInfoListWithPaging(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "UploadableContentPoolInfo2", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "UploadableContentPoolInfo2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "UploadableContentPoolInfo2MobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    int CountUploadableContentPoolInfo2(int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "UploadableContentPoolInfo2", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "UploadableContentPoolInfo2Response")]
    System.IAsyncResult BeginCountUploadableContentPoolInfo2(int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    int EndCountUploadableContentPoolInfo2(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "dableContentPoolInfoListWithPaging2", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "dableContentPoolInfoListWithPaging2Response")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "dableContentPoolInfoListWithPaging2MobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[] GetUploadableContentPoolInfoListWithPaging2(int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "dableContentPoolInfoListWithPaging2", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetUploa" +
        "dableContentPoolInfoListWithPaging2Response")]
    System.IAsyncResult BeginGetUploadableContentPoolInfoListWithPaging2(int startIndex, int endIndex, int selector, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.MDContentPoolUploadInfo[] EndGetUploadableContentPoolInfoListWithPaging2(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "PoolCollectionUploadInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "PoolCollectionUploadInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "PoolCollectionUploadInfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    int CountPoolCollectionUploadInfo(long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "PoolCollectionUploadInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "PoolCollectionUploadInfoResponse")]
    System.IAsyncResult BeginCountPoolCollectionUploadInfo(long[] poolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    int EndCountPoolCollectionUploadInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetPool" +
        "CollectionUploadInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetPool" +
        "CollectionUploadInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetPool" +
        "CollectionUploadInfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.MDPoolCollectionUploadInfo[] GetPoolCollectionUploadInfo(long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken token);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetPool" +
        "CollectionUploadInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetPool" +
        "CollectionUploadInfoResponse")]
    System.IAsyncResult BeginGetPoolCollectionUploadInfo(long[] poolIdList, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken token, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.MDPoolCollectionUploadInfo[] EndGetPoolCollectionUploadInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "MediaUploadSessionContext", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "MediaUploadSessionContextResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "MediaUploadSessionContextMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Web.CBSUploadContextAck CreateMediaUploadSessionContext(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "MediaUploadSessionContext", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "MediaUploadSessionContextResponse")]
    System.IAsyncResult BeginCreateMediaUploadSessionContext(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Web.CBSUploadContextAck EndCreateMediaUploadSessionContext(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "MediaUploadSessionContextForContentPool", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "MediaUploadSessionContextForContentPoolResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "MediaUploadSessionContextForContentPoolMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Web.CBSUploadContextAck CreateMediaUploadSessionContextForContentPool(long poolId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "MediaUploadSessionContextForContentPool", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Create" +
        "MediaUploadSessionContextForContentPoolResponse")]
    System.IAsyncResult BeginCreateMediaUploadSessionContextForContentPool(long poolId, Renmevik.Library.Web.CBSUploadContextRequest request, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Web.CBSUploadContextAck EndCreateMediaUploadSessionContextForContentPool(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToCollection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToCollectionMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string AddDocumentToCollection(long collectionId, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directMediaUpload);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToCollection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToCollectionResponse")]
    System.IAsyncResult BeginAddDocumentToCollection(long collectionId, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directMediaUpload, System.AsyncCallback callback, object asyncState);
    
    string EndAddDocumentToCollection(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entFromCollection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entFromCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entFromCollectionMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string GetDocumentFromCollection(long collectionId, long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entFromCollection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entFromCollectionResponse")]
    System.IAsyncResult BeginGetDocumentFromCollection(long collectionId, long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    string EndGetDocumentFromCollection(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetAttac" +
        "hedFileList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetAttac" +
        "hedFileListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetAttac" +
        "hedFileListMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.DownloadFileInfo[] GetAttachedFileList(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetAttac" +
        "hedFileList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetAttac" +
        "hedFileListResponse")]
    System.IAsyncResult BeginGetAttachedFileList(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.DownloadFileInfo[] EndGetAttachedFileList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddTaggi" +
        "ngTemplateToChannel", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddTaggi" +
        "ngTemplateToChannelResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddTaggi" +
        "ngTemplateToChannelMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void AddTaggingTemplateToChannel(long channelId, string taggingTemplate, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddTaggi" +
        "ngTemplateToChannel", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddTaggi" +
        "ngTemplateToChannelResponse")]
    System.IAsyncResult BeginAddTaggingTemplateToChannel(long channelId, string taggingTemplate, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, System.AsyncCallback callback, object asyncState);
    
    void EndAddTaggingTemplateToChannel(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetTaggi" +
        "ngTemplateInfoList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetTaggi" +
        "ngTemplateInfoListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetTaggi" +
        "ngTemplateInfoListMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.TaggingTemplateBasic[] GetTaggingTemplateInfoList(long channelId, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetTaggi" +
        "ngTemplateInfoList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetTaggi" +
        "ngTemplateInfoListResponse")]
    System.IAsyncResult BeginGetTaggingTemplateInfoList(long channelId, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.TaggingTemplateBasic[] EndGetTaggingTemplateInfoList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetTaggi" +
        "ngTemplate", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetTaggi" +
        "ngTemplateResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetTaggi" +
        "ngTemplateMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string GetTaggingTemplate(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetTaggi" +
        "ngTemplate", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetTaggi" +
        "ngTemplateResponse")]
    System.IAsyncResult BeginGetTaggingTemplate(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    string EndGetTaggingTemplate(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "TaggingTemplate", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "TaggingTemplateResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "TaggingTemplateMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void DeleteTaggingTemplate(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "TaggingTemplate", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "TaggingTemplateResponse")]
    System.IAsyncResult BeginDeleteTaggingTemplate(string tagginTemplateRef, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    void EndDeleteTaggingTemplate(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Rename" +
        "TaggingTemplate", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Rename" +
        "TaggingTemplateResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Rename" +
        "TaggingTemplateMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void RenameTaggingTemplate(string tagginTemplateRef, string newName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Rename" +
        "TaggingTemplate", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Rename" +
        "TaggingTemplateResponse")]
    System.IAsyncResult BeginRenameTaggingTemplate(string tagginTemplateRef, string newName, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    void EndRenameTaggingTemplate(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetLibra" +
        "ryItemSynchInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetLibra" +
        "ryItemSynchInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetLibra" +
        "ryItemSynchInfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.SynchSnapshot GetLibraryItemSynchInfo(long poolId, int target, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetLibra" +
        "ryItemSynchInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetLibra" +
        "ryItemSynchInfoResponse")]
    System.IAsyncResult BeginGetLibraryItemSynchInfo(long poolId, int target, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.SynchSnapshot EndGetLibraryItemSynchInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entForSynchronization", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entForSynchronizationResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entForSynchronizationMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    string GetDocumentForSynchronization(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entForSynchronization", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetDocum" +
        "entForSynchronizationResponse")]
    System.IAsyncResult BeginGetDocumentForSynchronization(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    string EndGetDocumentForSynchronization(System.IAsyncResult result);

    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToCollectionsWithSynch", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToCollectionsWithSynchResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToCollectionsWithSynchMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData AddDocumentToCollectionsWithSynch(long[] coolIdList, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload);

    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToCollectionsWithSynch", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddDocu" +
        "mentToCollectionsWithSynchResponse")]
    System.IAsyncResult BeginAddDocumentToCollectionsWithSynch(long[] coolIdList, string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, System.AsyncCallback callback, object asyncState);

    Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData EndAddDocumentToCollectionsWithSynch(System.IAsyncResult result);

    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "DocumentInPool", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "DocumentInPoolResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "DocumentInPoolMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void DeleteDocumentInPool(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.Nullable<System.DateTime> optionalDeletionTS);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "DocumentInPool", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "DocumentInPoolResponse")]
    System.IAsyncResult BeginDeleteDocumentInPool(long docId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.Nullable<System.DateTime> optionalDeletionTS, System.AsyncCallback callback, object asyncState);
    
    void EndDeleteDocumentInPool(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeDocument", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeDocumentResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeDocumentMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData SynchronizeDocument(string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeDocument", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeDocumentResponse")]
    System.IAsyncResult BeginSynchronizeDocument(string document, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, bool directUpload, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.DocUploadUpdateSynchData EndSynchronizeDocument(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetColle" +
        "ctionForSynchronization", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetColle" +
        "ctionForSynchronizationResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetColle" +
        "ctionForSynchronizationMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.CollectionFullSynchData[] GetCollectionForSynchronization(long[] coolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetColle" +
        "ctionForSynchronization", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetColle" +
        "ctionForSynchronizationResponse")]
    System.IAsyncResult BeginGetCollectionForSynchronization(long[] coolIdList, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.CollectionFullSynchData[] EndGetCollectionForSynchronization(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddSynch" +
        "ronizedCollection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddSynch" +
        "ronizedCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddSynch" +
        "ronizedCollectionMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData AddSynchronizedCollection(long poolId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddSynch" +
        "ronizedCollection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/AddSynch" +
        "ronizedCollectionResponse")]
    System.IAsyncResult BeginAddSynchronizedCollection(long poolId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.LibraryCore.WebServices.CollUploadUpdateSynchData EndAddSynchronizedCollection(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "SynchronizedCollection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "SynchronizedCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "SynchronizedCollectionMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void DeleteSynchronizedCollection(long collId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.Nullable<System.DateTime> optionalDeletionTS);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "SynchronizedCollection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Delete" +
        "SynchronizedCollectionResponse")]
    System.IAsyncResult BeginDeleteSynchronizedCollection(long collId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.Nullable<System.DateTime> optionalDeletionTS, System.AsyncCallback callback, object asyncState);
    
    void EndDeleteSynchronizedCollection(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeCollection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeCollectionMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void SynchronizeCollection(long collId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeCollection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeCollectionResponse")]
    System.IAsyncResult BeginSynchronizeCollection(long collId, Renmevik.LibraryCore.WebServices.CollUploadSynchData data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    void EndSynchronizeCollection(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeDocumentCollectionLinks", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeDocumentCollectionLinksResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeDocumentCollectionLinksMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    void SynchronizeDocumentCollectionLinks(Renmevik.LibraryCore.WebServices.CollDocLinksUpdateSynchInfo data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeDocumentCollectionLinks", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Synchr" +
        "onizeDocumentCollectionLinksResponse")]
    System.IAsyncResult BeginSynchronizeDocumentCollectionLinks(Renmevik.LibraryCore.WebServices.CollDocLinksUpdateSynchInfo data, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    void EndSynchronizeDocumentCollectionLinks(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/IsSync" +
        "chroRequired", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/IsSync" +
        "chroRequiredResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/IsSync" +
        "chroRequiredMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    bool IsSynchroRequired(long pooldId, System.DateTime lastSynchUTCTimestamp, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/IsSync" +
        "chroRequired", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/IsSync" +
        "chroRequiredResponse")]
    System.IAsyncResult BeginIsSynchroRequired(long pooldId, System.DateTime lastSynchUTCTimestamp, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    bool EndIsSynchroRequired(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetNavig" +
        "ationTreeDefinitionList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetNavig" +
        "ationTreeDefinitionListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetNavig" +
        "ationTreeDefinitionListMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.NavigationTreeDefinition[] GetNavigationTreeDefinitionList(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetNavig" +
        "ationTreeDefinitionList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetNavig" +
        "ationTreeDefinitionListResponse")]
    System.IAsyncResult BeginGetNavigationTreeDefinitionList(long channelId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.NavigationTreeDefinition[] EndGetNavigationTreeDefinitionList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetNavig" +
        "ationGroupList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetNavig" +
        "ationGroupListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetNavig" +
        "ationGroupListMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.NavigationGroup[] GetNavigationGroupList(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, bool resultIsDocument, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetNavig" +
        "ationGroupList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetNavig" +
        "ationGroupListResponse")]
    System.IAsyncResult BeginGetNavigationGroupList(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, bool resultIsDocument, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.NavigationGroup[] EndGetNavigationGroupList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetFilte" +
        "rList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetFilte" +
        "rListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetFilte" +
        "rListMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.NavigationGroup[] GetFilterList(long channelId, Renmevik.Library.Base.NavigationPath navigationPath, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetFilte" +
        "rList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetFilte" +
        "rListResponse")]
    System.IAsyncResult BeginGetFilterList(long channelId, Renmevik.Library.Base.NavigationPath navigationPath, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.NavigationGroup[] EndGetFilterList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "MatchInChannelWithPaging", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "MatchInChannelWithPagingResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "MatchInChannelWithPagingMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.MatchBasic[] SearchMatchInChannelWithPaging(out int totalCount, long channelId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "MatchInChannelWithPaging", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "MatchInChannelWithPagingResponse")]
    System.IAsyncResult BeginSearchMatchInChannelWithPaging(long channelId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.MatchBasic[] EndSearchMatchInChannelWithPaging(out int totalCount, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "MatchInCollectionWithPaging", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "MatchInCollectionWithPagingResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "MatchInCollectionWithPagingMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.MatchBasic[] SearchMatchInCollectionWithPaging(out int totalCount, long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "MatchInCollectionWithPaging", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "MatchInCollectionWithPagingResponse")]
    System.IAsyncResult BeginSearchMatchInCollectionWithPaging(long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.MatchBasic[] EndSearchMatchInCollectionWithPaging(out int totalCount, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchMatchInChannel", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchMatchInChannelResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchMatchInChannelMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    int CountSearchMatchInChannel(long channelId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchMatchInChannel", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchMatchInChannelResponse")]
    System.IAsyncResult BeginCountSearchMatchInChannel(long channelId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    int EndCountSearchMatchInChannel(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchMatchInCollection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchMatchInCollectionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchMatchInCollectionMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    int CountSearchMatchInCollection(long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchMatchInCollection", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchMatchInCollectionResponse")]
    System.IAsyncResult BeginCountSearchMatchInCollection(long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    int EndCountSearchMatchInCollection(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchSegmentInChannel", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchSegmentInChannelResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchSegmentInChannelMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    int CountSearchSegmentInChannel(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchSegmentInChannel", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Count" +
        "SearchSegmentInChannelResponse")]
    System.IAsyncResult BeginCountSearchSegmentInChannel(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    int EndCountSearchSegmentInChannel(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "SegmentInChannelWithPaging", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "SegmentInChannelWithPagingResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "SegmentInChannelWithPagingMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.SegmentSearchInfo[] SearchSegmentInChannelWithPaging(out int totalCount, long channelId, long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "SegmentInChannelWithPaging", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "SegmentInChannelWithPagingResponse")]
    System.IAsyncResult BeginSearchSegmentInChannelWithPaging(long channelId, long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SegmentSearchInfo[] EndSearchSegmentInChannelWithPaging(out int totalCount, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "SegmentInCollectionWithPaging", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "SegmentInCollectionWithPagingResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "SegmentInCollectionWithPagingMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.SegmentSearchInfo[] SearchSegmentInCollectionWithPaging(out int totalCount, long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "SegmentInCollectionWithPaging", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/Search" +
        "SegmentInCollectionWithPagingResponse")]
    System.IAsyncResult BeginSearchSegmentInCollectionWithPaging(long collectionId, System.Nullable<byte> docKind, Renmevik.Library.Base.SearchContext searchcontext, int startIndex, int endIndex, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SegmentSearchInfo[] EndSearchSegmentInCollectionWithPaging(out int totalCount, System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "ListForDocument", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "ListForDocumentResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "ListForDocumentMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.MDSceneBasic[] GetSceneListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "ListForDocument", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "ListForDocumentResponse")]
    System.IAsyncResult BeginGetSceneListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.MDSceneBasic[] EndGetSceneListForDocument(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "sInfoList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "sInfoListResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "sInfoListMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.MDSceneBasic[] GetScenesInfoList(long[] sceneIdColl, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "sInfoList", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "sInfoListResponse")]
    System.IAsyncResult BeginGetScenesInfoList(long[] sceneIdColl, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.MDSceneBasic[] EndGetScenesInfoList(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "ExtendedInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "ExtendedInfoResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "ExtendedInfoMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.SceneExtended GetSceneExtendedInfo(long collectionId, long sceneId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "ExtendedInfo", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetScene" +
        "ExtendedInfoResponse")]
    System.IAsyncResult BeginGetSceneExtendedInfo(long collectionId, long sceneId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SceneExtended EndGetSceneExtendedInfo(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntListForDocument", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntListForDocumentResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(global::MobileDeviceService.MobileWebServiceFault), Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntListForDocumentMobileWebServiceFaultFault", Name="MobileWebServiceFault", Namespace="http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    Renmevik.Library.Base.SegmentBasic[] GetSegmentListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntListForDocument", ReplyAction="http://www.renmevik.com/2007/12/MobileDeviceService/IMobileDeviceService/GetSegme" +
        "ntListForDocumentResponse")]
    System.IAsyncResult BeginGetSegmentListForDocument(long collectionId, long matchId, Renmevik.DCP.DCPSpecific.SessionSecurityToken securityToken, System.AsyncCallback callback, object asyncState);
    
    Renmevik.Library.Base.SegmentBasic[] EndGetSegmentListForDocument(System.IAsyncResult result);
}
}
