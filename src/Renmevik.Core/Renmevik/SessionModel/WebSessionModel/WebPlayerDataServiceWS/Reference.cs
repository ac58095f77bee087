namespace Renmevik.SessionModel.WebSessionModel.WebPlayerDataServiceWS {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WebPlayerDataServiceWS.WebPlayerDataServiceWCF")]
    public interface WebPlayerDataServiceWCF {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/WebPlayerDataServiceWCF/ChangeCollectionCategory", ReplyAction="http://tempuri.org/WebPlayerDataServiceWCF/ChangeCollectionCategoryResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.SessionModel.WebSessionModel.WebPlayerDataServiceWS.UnauthorizedAccess), Action="http://tempuri.org/WebPlayerDataServiceWCF/ChangeCollectionCategoryUnauthoriz" +
            "edAccessFault", Name="UnauthorizedAccess")]
        System.IAsyncResult BeginChangeCollectionCategory(long channelId, long collectionId, string categoryName, string securityToken, System.AsyncCallback callback, object asyncState);
        
        void EndChangeCollectionCategory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/WebPlayerDataServiceWCF/GetChannelInfo", ReplyAction="http://tempuri.org/WebPlayerDataServiceWCF/GetChannelInfoResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginGetChannelInfo(long channelId, string securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.ChannelBasic EndGetChannelInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/WebPlayerDataServiceWCF/GetChannelExtendedInfo", ReplyAction="http://tempuri.org/WebPlayerDataServiceWCF/GetChannelExtendedInfoResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginGetChannelExtendedInfo(long channelId, string securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.ChannelExtended EndGetChannelExtendedInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/WebPlayerDataServiceWCF/GetCollectionInfo", ReplyAction="http://tempuri.org/WebPlayerDataServiceWCF/GetCollectionInfoResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginGetCollectionInfo(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.CollectionBasic EndGetCollectionInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/WebPlayerDataServiceWCF/GetCollectionExtendedInfo", ReplyAction="http://tempuri.org/WebPlayerDataServiceWCF/GetCollectionExtendedInfoResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginGetCollectionExtendedInfo(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.CollectionExtended EndGetCollectionExtendedInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/WebPlayerDataServiceWCF/GetSourceCollectionIdList", ReplyAction="http://tempuri.org/WebPlayerDataServiceWCF/GetSourceCollectionIdListResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginGetSourceCollectionIdList(long channelId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
        
        long[] EndGetSourceCollectionIdList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/WebPlayerDataServiceWCF/GetSourceCollectionList", ReplyAction="http://tempuri.org/WebPlayerDataServiceWCF/GetSourceCollectionListResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginGetSourceCollectionList(long channelId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.CollectionBasic[] EndGetSourceCollectionList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/WebPlayerDataServiceWCF/GetMatchInfo", ReplyAction="http://tempuri.org/WebPlayerDataServiceWCF/GetMatchInfoResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginGetMatchInfo(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.MatchBasic EndGetMatchInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/WebPlayerDataServiceWCF/GetMatchExtendedInfo", ReplyAction="http://tempuri.org/WebPlayerDataServiceWCF/GetMatchExtendedInfoResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginGetMatchExtendedInfo(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.MatchExtended EndGetMatchExtendedInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/WebPlayerDataServiceWCF/IsMatchFavorite", ReplyAction="http://tempuri.org/WebPlayerDataServiceWCF/IsMatchFavoriteResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginIsMatchFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState);
        
        bool EndIsMatchFavorite(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/WebPlayerDataServiceWCF/GetMatchInfoListFromId", ReplyAction="http://tempuri.org/WebPlayerDataServiceWCF/GetMatchInfoListFromIdResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        System.IAsyncResult BeginGetMatchInfoListFromId(long[] matchIdList, string securityToken, System.AsyncCallback callback, object asyncState);
        
        Renmevik.Library.Base.MatchBasic[] EndGetMatchInfoListFromId(System.IAsyncResult result);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfint", Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", ItemName="int")]
    public class ArrayOfint : System.Collections.Generic.List<int> {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface WebPlayerDataServiceWCFChannel : Renmevik.SessionModel.WebSessionModel.WebPlayerDataServiceWS.WebPlayerDataServiceWCF, System.ServiceModel.IClientChannel {
    }
}
