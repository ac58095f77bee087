namespace Renmevik.Model.WebSession
{
	using System;
	using System.ComponentModel;
	using System.CodeDom.Compiler;
	using System.Xml.Serialization;
	using System.ServiceModel;
	using Renmevik.Library.Web;
	using Renmevik.Library.Base;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "3.0.13.4")]
    internal interface IWebServiceClientWriteAccess {
        
        Renmevik.Library.Base.DownloadFileInfo AddAttachment(Renmevik.Library.Web.EditionContext editionContext, string filenameOnMediaServer, string originalFilename);
        
        void AddAttachmentAsync(Renmevik.Library.Web.EditionContext editionContext, string filenameOnMediaServer, string originalFilename);
        
        event System.EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.DownloadFileInfo>> AddAttachmentCompleted;
        
        void AddChannelHeadline(long channelId, string sharedUrl, string securityToken);
        
        void AddChannelHeadlineAsync(long channelId, string sharedUrl, string securityToken);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddChannelHeadlineCompleted;
        
        long AddDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation);
        
        void AddDocumentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation);
        
        void AddDocumentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation, object userState);
        
        event System.EventHandler<AsyncCompletedEventArgs<long>> AddDocumentAnnotationCompleted;
        
        int AddKeywordForMatches(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.Keyword newKeyword);
        
        void AddKeywordForMatchesAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.Keyword newKeyword);
        
        void AddKeywordForMatchesAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.Keyword newKeyword, object userState);
        
        event System.EventHandler<AsyncCompletedEventArgs<int>> AddKeywordForMatchesCompleted;
        
        void AddMatchToFavorite(long channelId, long collectionId, long matchId, string securityToken);
        
        void AddMatchToFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddMatchToFavoriteCompleted;
        
        long AddSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation);
        
        void AddSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation);
        
        void AddSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation, object userState);
        
        event System.EventHandler<AsyncCompletedEventArgs<long>> AddSegmentAnnotationCompleted;
        
        Renmevik.Library.Base.NewSegmentCreatedInfo AddSegment(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.NewSegmentCreationInfo newSegmentToCreate);
        
        void AddSegmentAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.NewSegmentCreationInfo newSegmentToCreate);
        
        void AddSegmentAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.NewSegmentCreationInfo newSegmentToCreate, object userState);
        
        event System.EventHandler<AsyncCompletedEventArgs<NewSegmentCreatedInfo>> AddSegmentCompleted;
        
        void DeleteAttachment(Renmevik.Library.Web.EditionContext editionContext, string downloadFileUrl, string originalFilename);
        
        void DeleteAttachmentAsync(Renmevik.Library.Web.EditionContext editionContext, string downloadFileUrl, string originalFilename);
        
        void DeleteAttachmentAsync(Renmevik.Library.Web.EditionContext editionContext, string downloadFileUrl, string originalFilename, object userState);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteAttachmentCompleted;
        
        void DeleteDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long annotationId);
        
        void DeleteDocumentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long annotationId);
        
        void DeleteDocumentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long annotationId, object userState);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteDocumentAnnotationCompleted;
        
        int UnassignKeywordForMatches(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.Keyword keywordToDelete);
        
        void UnassignKeywordForMatchesAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.Keyword keywordToDelete);
        
        void UnassignKeywordForMatchesAsync(Renmevik.Library.Web.EditionContext editionContext, long[] matchIdList, Renmevik.Library.Base.Keyword keywordToDelete, object userState);
        
        event System.EventHandler<AsyncCompletedEventArgs<int>> UnassignKeywordForMatchesCompleted;

        void DeleteSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long annotationId);
        
        void DeleteSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long annotationId);
        
        void DeleteSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long annotationId, object userState);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteSegmentAnnotationCompleted;
        
        void DeleteSegment(Renmevik.Library.Web.EditionContext editionContext, long segmentId, string segmentName);
        
        void DeleteSegmentAsync(Renmevik.Library.Web.EditionContext editionContext, long segmentId, string segmentName);
        
        void DeleteSegmentAsync(Renmevik.Library.Web.EditionContext editionContext, long segmentId, string segmentName, object userState);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteSegmentCompleted;
        
        void EditDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation);
        
        void EditDocumentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation);
        
        void EditDocumentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation, object userState);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EditDocumentAnnotationCompleted;
        
        void EditSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation);
        
        void EditSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation);
        
        void EditSegmentAnnotationAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation, object userState);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EditSegmentAnnotationCompleted;
        
        void ModifyMatchInfo(Renmevik.Library.Web.EditionContext editionContext, string newName, string newDescription);
        
        void ModifyMatchInfoAsync(Renmevik.Library.Web.EditionContext editionContext, string newName, string newDescription);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifyMatchInfoCompleted;
        
        void ModifyMatchKeywords(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.KeywordList keywordList);
        
        void ModifyMatchKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.KeywordList keywordList);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifyMatchKeywordsCompleted;
        
        string ModifyMatchThumbnail(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long videoPosition);
        
        void ModifyMatchThumbnailAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long videoPosition);
        
        event System.EventHandler<AsyncCompletedEventArgs<string>> ModifyMatchThumbnailCompleted;
        
        void ModifySceneInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, string newName, string newDescription);
        
        void ModifySceneInfoAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, string newName, string newDescription);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySceneInfoCompleted;
        
        void ModifySceneKeywords(Renmevik.Library.Web.EditionContext editionContext, long sceneId, Renmevik.Library.Base.KeywordList keywordList);
        
        void ModifySceneKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, Renmevik.Library.Base.KeywordList keywordList);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySceneKeywordsCompleted;
        
        void ModifySegmentAllInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, long newCueIn, long newCueOut);
        
        void ModifySegmentAllInfoAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, long newCueIn, long newCueOut);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySegmentAllInfoCompleted;
        
        void ModifySegmentCueInCueOut(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long newCueIn, long newCueOut);
        
        void ModifySegmentCueInCueOutAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long newCueIn, long newCueOut);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySegmentCueInCueOutCompleted;
        
        void ModifySegmentInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription);
        
        void ModifySegmentInfoAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySegmentInfoCompleted;
        
        void ModifySegmentColor(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newColorString);
        
        void ModifySegmentColorAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newColorString);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySegmentColorCompleted;
        
        void ModifySegmentKeywords(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.KeywordList keywordList);
        
        void ModifySegmentKeywordsAsync(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.KeywordList keywordList);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ModifySegmentKeywordsCompleted;
        
        void PromoteMatch(Renmevik.Library.Web.EditionContext editionContext, long matchId, bool promote);
        
        void PromoteMatchAsync(Renmevik.Library.Web.EditionContext editionContext, long matchId, bool promote);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PromoteMatchCompleted;
        
        void RemoveMatchFromFavorite(long channelId, long collectionId, long matchId, string securityToken);
        
        void RemoveMatchFromFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken);
        
        event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RemoveMatchFromFavoriteCompleted;
    }
}
