namespace Renmevik.Model.WebSession
{
	using System;
	using System.ComponentModel;
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System.ServiceModel;
	using Renmevik.Library.Web;
	using Renmevik.DCPSecurity.SecurityWebServices;
	using Renmevik.LibraryCore.WebServices;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "3.0.13.4")]
    public interface IWebServiceClientUpload {
        
        Renmevik.LibraryCore.WebServices.UploaderSettings GetUploaderSettings(long contentPoolId, string securityToken);
        
        void GetUploaderSettingsAsync(long contentPoolId, string securityToken);
        
        event System.EventHandler<AsyncCompletedEventArgs<UploaderSettings>> GetUploaderSettingsCompleted;
        
        int CountPoolCollectionUploadInfo(long[] poolIdList, string securityToken);
        
        void CountPoolCollectionUploadInfoAsync(long[] poolIdList, string securityToken);
        
        event System.EventHandler<AsyncCompletedEventArgs<int>> CountPoolCollectionUploadInfoCompleted;
        
        bool IsMediaSizeQuotaExceeded(long poolId, string securitytoken);
        
        void IsMediaSizeQuotaExceededAsync(long poolId, string securitytoken);
        
        event System.EventHandler<AsyncCompletedEventArgs<bool>> IsMediaSizeQuotaExceededCompleted;
        
        PoolCollectionUploadInfo[] GetPoolCollectionUploadInfo(long[] poolIdList, int startIndex, int endIndex, string securityToken);
        
        void GetPoolCollectionUploadInfoAsync(long[] poolIdList, int startIndex, int endIndex, string securityToken);
        
        event System.EventHandler<AsyncCompletedEventArgs<Renmevik.LibraryCore.WebServices.PoolCollectionUploadInfo[]>> GetPoolCollectionUploadInfoCompleted;
        
        KeywordTemplatesUploaderInfo GetKeywordTemplateForPool(long poolId, string securityToken);
        
        void GetKeywordTemplateForPoolAsync(long poolId, string securityToken);
        
        event System.EventHandler<AsyncCompletedEventArgs<KeywordTemplatesUploaderInfo>> GetKeywordTemplateForPoolCompleted;
        
        KeywordTemplatesUploaderInfo GetKeywordTemplateForCollection(long collectionId, string securityToken);
        
        void GetKeywordTemplateForCollectionAsync(long collectionId, string securityToken);
        
        event System.EventHandler<AsyncCompletedEventArgs<KeywordTemplatesUploaderInfo>> GetKeywordTemplateForCollectionCompleted;
        
        Renmevik.Library.Web.CBSUploadContextAck CreateMediaUploadSessionContext(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, string securityToken);
        
        void CreateMediaUploadSessionContextAsync(long collectionId, Renmevik.Library.Web.CBSUploadContextRequest request, string securityToken);
        
        event System.EventHandler<AsyncCompletedEventArgs<CBSUploadContextAck>> CreateMediaUploadSessionContextCompleted;
        
        Renmevik.Library.Web.CBSUploadContextAck CreateMediaUploadSessionContextForContentPool(long channelId, Renmevik.Library.Web.CBSUploadContextRequest request, string securityToken);
        
        void CreateMediaUploadSessionContextForContentPoolAsync(long channelId, Renmevik.Library.Web.CBSUploadContextRequest request, string securityToken);
        
        void CreateMediaUploadSessionContextForContentPoolAsync(long channelId, Renmevik.Library.Web.CBSUploadContextRequest request, string securityToken, object userState);
        
        event System.EventHandler<AsyncCompletedEventArgs<CBSUploadContextAck>> CreateMediaUploadSessionContextForContentPoolCompleted;
        
        string AddDocumentToCollection(long collectionId, string document, string securityToken, bool mediaDirectUpload);
        
        void AddDocumentToCollectionAsync(long collectionId, string document, string securityToken, bool mediaDirectUpload);
        
        event System.EventHandler<AsyncCompletedEventArgs<string>> AddDocumentToCollectionCompleted;
        
        string AddNonPublicDocumentToCollection(long collectionId, string document, string securityToken);
        
        void AddNonPublicDocumentToCollectionAsync(long collectionId, string document, string securityToken);
        
        event System.EventHandler<AsyncCompletedEventArgs<string>> AddNonPublicDocumentToCollectionCompleted;
        
        void AddTaggingTemplateToChannel(long channelId, string taggingTemplate, string securityToken);
        
        void AddTaggingTemplateToChannelAsync(long channelId, string taggingTemplate, string securityToken);
        
        event System.EventHandler<AsyncCompletedEventArgs<string>> AddTaggingTemplateToChannelCompleted;

        void NotifyPublishingProgress(long contentPoolId, string documentName, UploadStatus status, UploadNotificationContent content, string securityToken);
        
        void NotifyPublishingProgressAsync(long contentPoolId, string documentName, UploadStatus status, UploadNotificationContent content, string securityToken);

        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> NotifyPublishingProgressCompleted;
    }
}
