namespace Renmevik.Library.Web {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<WebPlayerDataServiceWCF>, WebPlayerDataServiceWCF {
        
        /// <summary>
        /// Occurs when the CreateSecurityTokenForDomain operation completes.
        /// </summary>
        public event System.EventHandler<CreateSecurityTokenForDomainCompletedEventArgs> CreateSecurityTokenForDomainCompleted;
        
        /// <summary>
        /// Occurs when the SecurityTokenIsValid operation completes.
        /// </summary>
        public event System.EventHandler<SecurityTokenIsValidCompletedEventArgs> SecurityTokenIsValidCompleted;
        
        /// <summary>
        /// Occurs when the RevokeSecurityToken operation completes.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RevokeSecurityTokenCompleted;
        
        /// <summary>
        /// Occurs when the GetWebServiceVersion operation completes.
        /// </summary>
        public event System.EventHandler<GetWebServiceVersionCompletedEventArgs> GetWebServiceVersionCompleted;
        
        /// <summary>
        /// Occurs when the GetUserInfo operation completes.
        /// </summary>
        public event System.EventHandler<GetUserInfoCompletedEventArgs> GetUserInfoCompleted;
        
        /// <summary>
        /// Occurs when the GetUserChannelRights operation completes.
        /// </summary>
        public event System.EventHandler<GetUserChannelRightsCompletedEventArgs> GetUserChannelRightsCompleted;
        
        /// <summary>
        /// Occurs when the GetUserCollectionRights operation completes.
        /// </summary>
        public event System.EventHandler<GetUserCollectionRightsCompletedEventArgs> GetUserCollectionRightsCompleted;
        
        /// <summary>
        /// Occurs when the GetVideoPlayerSettings operation completes.
        /// </summary>
        public event System.EventHandler<GetVideoPlayerSettingsCompletedEventArgs> GetVideoPlayerSettingsCompleted;
        
        /// <summary>
        /// Occurs when the ContentExistsInDatabase operation completes.
        /// </summary>
        public event System.EventHandler<ContentExistsInDatabaseCompletedEventArgs> ContentExistsInDatabaseCompleted;
        
        /// <summary>
        /// Occurs when the HasReadAccessRights operation completes.
        /// </summary>
        public event System.EventHandler<HasReadAccessRightsCompletedEventArgs> HasReadAccessRightsCompleted;
        
        /// <summary>
        /// Occurs when the CheckContentAccess operation completes.
        /// </summary>
        public event System.EventHandler<CheckContentAccessCompletedEventArgs> CheckContentAccessCompleted;
        
        /// <summary>
        /// Occurs when the HasPublicReadAccessRights operation completes.
        /// </summary>
        public event System.EventHandler<HasPublicReadAccessRightsCompletedEventArgs> HasPublicReadAccessRightsCompleted;
        
        /// <summary>
        /// Occurs when the GetLimitedSharingUrl operation completes.
        /// </summary>
        public event System.EventHandler<GetLimitedSharingUrlCompletedEventArgs> GetLimitedSharingUrlCompleted;
        
        /// <summary>
        /// Occurs when the GetChannelInfo operation completes.
        /// </summary>
        public event System.EventHandler<GetChannelInfoCompletedEventArgs> GetChannelInfoCompleted;
        
        /// <summary>
        /// Occurs when the GetChannelExtendedInfo operation completes.
        /// </summary>
        public event System.EventHandler<GetChannelExtendedInfoCompletedEventArgs> GetChannelExtendedInfoCompleted;
        
        /// <summary>
        /// Occurs when the GetCollectionInfo operation completes.
        /// </summary>
        public event System.EventHandler<GetCollectionInfoCompletedEventArgs> GetCollectionInfoCompleted;
        
        /// <summary>
        /// Occurs when the GetCollectionExtendedInfo operation completes.
        /// </summary>
        public event System.EventHandler<GetCollectionExtendedInfoCompletedEventArgs> GetCollectionExtendedInfoCompleted;
        
        /// <summary>
        /// Occurs when the GetSourceCollectionIdList operation completes.
        /// </summary>
        public event System.EventHandler<GetSourceCollectionIdListCompletedEventArgs> GetSourceCollectionIdListCompleted;
        
        /// <summary>
        /// Occurs when the GetSourceCollectionList operation completes.
        /// </summary>
        public event System.EventHandler<GetSourceCollectionListCompletedEventArgs> GetSourceCollectionListCompleted;
        
        /// <summary>
        /// Occurs when the GetMatchInfo operation completes.
        /// </summary>
        public event System.EventHandler<GetMatchInfoCompletedEventArgs> GetMatchInfoCompleted;
        
        /// <summary>
        /// Occurs when the GetMatchExtendedInfo operation completes.
        /// </summary>
        public event System.EventHandler<GetMatchExtendedInfoCompletedEventArgs> GetMatchExtendedInfoCompleted;
        
        /// <summary>
        /// Occurs when the IsMatchFavorite operation completes.
        /// </summary>
        public event System.EventHandler<IsMatchFavoriteCompletedEventArgs> IsMatchFavoriteCompleted;
    }
}
