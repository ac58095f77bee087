namespace Renmevik.Model.WebSession
{
    using System;
    using System.ServiceModel;

    public partial class WebServiceClient
    {
        /// <summary>
        /// Adds asynchronous processing into GetSegmentKeywordListWithIdList.
        /// </summary>
        /// <param name="matchId">matchId</param>
        /// <param name="excludeCommentSegmentType">excludeCommentSegmentType</param>
        /// <param name="securityToken">securityToken</param>
        public void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            // The same capture pattern is used by every retrying Async method below. Only the
            // result type, the service call and the forwarded event change.
            QueryRetry<Renmevik.Library.Web.KeywordListWithId[]> queryRetry = null;
            // The value of GetSegmentKeywordListWithIdListCompleted is read here, when QueryRetry
            // is built. Delegates are immutable, so a handler added after this call starts is not
            // told about this result.
            queryRetry = new QueryRetry<Renmevik.Library.Web.KeywordListWithId[]>(securityToken, () =>
            {
                // The lambda reads queryRetry when it runs, not when it is created, so each
                // attempt asks for the current token instead of reusing the one passed in.
                // Declaring queryRetry as null on the line before is what lets the lambda capture
                // it; C# rejects a local used inside its own initializer.
                renmevikClient.GetSegmentKeywordListWithIdListAsync(matchId, excludeCommentSegmentType, queryRetry.GetSecurityToken());
            }, this.GetSegmentKeywordListWithIdListCompleted);
            // Subscribe before Try so that a completion raised during Try is not missed. Every
            // completion from this adapter goes to this queryRetry, which decides whether to retry
            // or report to the caller.
            renmevikClient.GetSegmentKeywordListWithIdListCompleted += (object sender, AsyncCompletedEventArgs<Renmevik.Library.Web.KeywordListWithId[]> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetSegmentKeywordListWithIdListAsync";
            // Try starts the first attempt and must come last, after the handler and Name are set.
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetSegmentKeywordListWithIdListAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.KeywordListWithId[]>> GetSegmentKeywordListWithIdListCompleted;



        /// <summary>
        /// Calls GetSegmentKeywordListWithIdListFromIdList on the web service.
        /// </summary>
        /// <param name="segmentIdList">segmentIdList</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The keyword lists with their ids.</returns>
        public Renmevik.Library.Web.KeywordListWithId[] GetSegmentKeywordListWithIdListFromIdList(long[] segmentIdList, string securityToken)
        {
            // The synchronous calls use no QueryRetry. The token is sent as given, and an expired
            // token or service fault surfaces as an exception to the caller.
            return this.CreateAdapter().GetSegmentKeywordListWithIdListFromIdList(segmentIdList, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into GetSegmentKeywordListWithIdListFromIdList.
        /// </summary>
        /// <param name="segmentIdList">segmentIdList</param>
        /// <param name="securityToken">securityToken</param>
        public void GetSegmentKeywordListWithIdListFromIdListAsync(long[] segmentIdList, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<Renmevik.Library.Web.KeywordListWithId[]> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Web.KeywordListWithId[]>(securityToken, () =>
            {
                renmevikClient.GetSegmentKeywordListWithIdListFromIdListAsync(segmentIdList, queryRetry.GetSecurityToken());
            }, this.GetSegmentKeywordListWithIdListFromIdListCompleted);
            renmevikClient.GetSegmentKeywordListWithIdListFromIdListCompleted += (object sender, AsyncCompletedEventArgs<Renmevik.Library.Web.KeywordListWithId[]> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetSegmentKeywordListWithIdListFromIdListAsync";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetSegmentKeywordListWithIdListFromIdListAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.KeywordListWithId[]>> GetSegmentKeywordListWithIdListFromIdListCompleted;



        /// <summary>
        /// Calls GetSegmentInfoList on the web service.
        /// </summary>
        /// <param name="collectionId">collectionId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="excludeCommentSegmentType">excludeCommentSegmentType</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The segments.</returns>
        public Renmevik.Library.Base.SegmentBasic[] GetSegmentInfoList(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken)
        {
            // Same rule as the other synchronous calls: the token is used once, with no refresh
            // and no retry.
            return this.CreateAdapter().GetSegmentInfoList(collectionId, matchId, excludeCommentSegmentType, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into GetSegmentInfoList.
        /// </summary>
        /// <param name="collectionId">collectionId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="excludeCommentSegmentType">excludeCommentSegmentType</param>
        /// <param name="securityToken">securityToken</param>
        public void GetSegmentInfoListAsync(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<Renmevik.Library.Base.SegmentBasic[]> queryRetry = null;
            // As above, the completed event is captured when QueryRetry is constructed, and the
            // token is re-read on each attempt.
            queryRetry = new QueryRetry<Renmevik.Library.Base.SegmentBasic[]>(securityToken, () =>
            {
                renmevikClient.GetSegmentInfoListAsync(collectionId, matchId, excludeCommentSegmentType, queryRetry.GetSecurityToken());
            }, this.GetSegmentInfoListCompleted);
            renmevikClient.GetSegmentInfoListCompleted += (object sender, AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentBasic[]> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetSegmentInfoListAsync";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetSegmentInfoListAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentBasic[]>> GetSegmentInfoListCompleted;



        /// <summary>
        /// Calls GetSourceCollectionIdList on the web service.
        /// </summary>
        /// <param name="channelId">channelId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The source collection ids.</returns>
        public long[] GetSourceCollectionIdList(long channelId, long matchId, string securityToken)
        {
            return this.CreateAdapter().GetSourceCollectionIdList(channelId, matchId, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into GetSourceCollectionIdList.
        /// </summary>
        /// <param name="channelId">channelId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="securityToken">securityToken</param>
        public void GetSourceCollectionIdListAsync(long channelId, long matchId, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<long[]> queryRetry = null;
            // The Name given to QueryRetry is a plain label and need not match the method name.
            queryRetry = new QueryRetry<long[]>(securityToken, () =>
            {
                renmevikClient.GetSourceCollectionIdListAsync(channelId, matchId, queryRetry.GetSecurityToken());
            }, this.GetSourceCollectionIdListCompleted);
            renmevikClient.GetSourceCollectionIdListCompleted += (object sender, AsyncCompletedEventArgs<long[]> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetSourceCollectionIdList";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetSourceCollectionIdListAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<long[]>> GetSourceCollectionIdListCompleted;



        /// <summary>
        /// Calls GetSourceCollectionList on the web service.
        /// </summary>
        /// <param name="channelId">channelId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The source collections.</returns>
        public Renmevik.Library.Base.CollectionBasic[] GetSourceCollectionList(long channelId, long matchId, string securityToken)
        {
            return this.CreateAdapter().GetSourceCollectionList(channelId, matchId, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into GetSourceCollectionList.
        /// </summary>
        /// <param name="channelId">channelId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="securityToken">securityToken</param>
        public void GetSourceCollectionListAsync(long channelId, long matchId, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<Renmevik.Library.Base.CollectionBasic[]> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Base.CollectionBasic[]>(securityToken, () =>
            {
                renmevikClient.GetSourceCollectionListAsync(channelId, matchId, queryRetry.GetSecurityToken());
            }, this.GetSourceCollectionListCompleted);
            renmevikClient.GetSourceCollectionListCompleted += (object sender, AsyncCompletedEventArgs<Renmevik.Library.Base.CollectionBasic[]> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetSourceCollectionList";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetSourceCollectionListAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.CollectionBasic[]>> GetSourceCollectionListCompleted;



        /// <summary>
        /// Calls GetUploadParams on the web service.
        /// </summary>
        /// <param name="collectionId">collectionId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The upload parameters.</returns>
        public Renmevik.Library.Web.UploadParams GetUploadParams(long collectionId, long matchId, string securityToken)
        {
            return this.CreateAdapter().GetUploadParams(collectionId, matchId, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into GetUploadParams.
        /// </summary>
        /// <param name="collectionId">collectionId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="securityToken">securityToken</param>
        public void GetUploadParamsAsync(long collectionId, long matchId, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<Renmevik.Library.Web.UploadParams> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Web.UploadParams>(securityToken, () =>
            {
                renmevikClient.GetUploadParamsAsync(collectionId, matchId, queryRetry.GetSecurityToken());
            }, this.GetUploadParamsCompleted);
            renmevikClient.GetUploadParamsCompleted += (object sender, AsyncCompletedEventArgs<Renmevik.Library.Web.UploadParams> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetUploadParams";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetUploadParamsAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.UploadParams>> GetUploadParamsCompleted;



        /// <summary>
        /// Calls GetUserChannelBond on the web service.
        /// </summary>
        /// <param name="channelId">channelId</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The user's rights on the channel.</returns>
        public Renmevik.DCPSecurity.Base.UserChannelRights GetUserChannelBond(long channelId, string securityToken)
        {
            return this.CreateAdapter().GetUserChannelBond(channelId, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into GetUserChannelBond.
        /// </summary>
        /// <param name="channelId">channelId</param>
        /// <param name="securityToken">securityToken</param>
        public void GetUserChannelBondAsync(long channelId, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<Renmevik.DCPSecurity.Base.UserChannelRights> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.DCPSecurity.Base.UserChannelRights>(securityToken, () =>
            {
                renmevikClient.GetUserChannelBondAsync(channelId, queryRetry.GetSecurityToken());
            }, this.GetUserChannelBondCompleted);
            renmevikClient.GetUserChannelBondCompleted += (object sender, AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserChannelRights> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetUserChannelBond";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetUserChannelBondAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserChannelRights>> GetUserChannelBondCompleted;



        /// <summary>
        /// Calls GetUserCollectionBond on the web service.
        /// </summary>
        /// <param name="channelId">channelId</param>
        /// <param name="collectionId">collectionId</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The user's rights on the collection.</returns>
        public Renmevik.DCPSecurity.Base.UserCollectionRights GetUserCollectionBond(long channelId, long collectionId, string securityToken)
        {
            return this.CreateAdapter().GetUserCollectionBond(channelId, collectionId, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into GetUserCollectionBond.
        /// </summary>
        /// <param name="channelId">channelId</param>
        /// <param name="collectionId">collectionId</param>
        /// <param name="securityToken">securityToken</param>
        public void GetUserCollectionBondAsync(long channelId, long collectionId, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<Renmevik.DCPSecurity.Base.UserCollectionRights> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.DCPSecurity.Base.UserCollectionRights>(securityToken, () =>
            {
                renmevikClient.GetUserCollectionBondAsync(channelId, collectionId, queryRetry.GetSecurityToken());
            }, this.GetUserCollectionBondCompleted);
            renmevikClient.GetUserCollectionBondCompleted += (object sender, AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserCollectionRights> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetUserCollectionBond";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetUserCollectionBondAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserCollectionRights>> GetUserCollectionBondCompleted;



        /// <summary>
        /// Calls GetUserInfo on the web service.
        /// </summary>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The user info.</returns>
        public Renmevik.DCPSecurity.Base.UserInfo GetUserInfo(string securityToken)
        {
            return this.CreateAdapter().GetUserInfo(securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into GetUserInfo.
        /// </summary>
        /// <param name="securityToken">securityToken</param>
        public void GetUserInfoAsync(string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<Renmevik.DCPSecurity.Base.UserInfo> queryRetry = null;
            // The token being checked is also the one QueryRetry may refresh, so a retried attempt
            // sends the refreshed token rather than the original.
            queryRetry = new QueryRetry<Renmevik.DCPSecurity.Base.UserInfo>(securityToken, () =>
            {
                renmevikClient.GetUserInfoAsync(queryRetry.GetSecurityToken());
            }, this.GetUserInfoCompleted);
            renmevikClient.GetUserInfoCompleted += (object sender, AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserInfo> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetUserInfoAsync";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetUserInfoAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserInfo>> GetUserInfoCompleted;



        /// <summary>
        /// Calls GetVideoPlayerSettings on the web service.
        /// </summary>
        /// <param name="channelId">channelId</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The video player settings.</returns>
        public Renmevik.Library.Web.VideoPlayerSettings GetVideoPlayerSettings(long channelId, string securityToken)
        {
            return this.CreateAdapter().GetVideoPlayerSettings(channelId, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into GetVideoPlayerSettings.
        /// </summary>
        /// <param name="channelId">channelId</param>
        /// <param name="securityToken">securityToken</param>
        public void GetVideoPlayerSettingsAsync(long channelId, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<Renmevik.Library.Web.VideoPlayerSettings> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Web.VideoPlayerSettings>(securityToken, () =>
            {
                renmevikClient.GetVideoPlayerSettingsAsync(channelId, queryRetry.GetSecurityToken());
            }, this.GetVideoPlayerSettingsCompleted);
            renmevikClient.GetVideoPlayerSettingsCompleted += (object sender, AsyncCompletedEventArgs<Renmevik.Library.Web.VideoPlayerSettings> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetVideoPlayerSettings";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetVideoPlayerSettingsAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.VideoPlayerSettings>> GetVideoPlayerSettingsCompleted;



        /// <summary>
        /// Calls GetWebServiceVersion on the web service.
        /// </summary>
        /// <returns>The web service version.</returns>
        public string GetWebServiceVersion()
        {
            // No token is sent, so this call works without a signed-in user.
            return this.CreateAdapter().GetWebServiceVersion();
        }

        /// <summary>
        /// Adds asynchronous processing into GetWebServiceVersion.
        /// </summary>
        public void GetWebServiceVersionAsync()
        {
            // This method sends no security token, so it uses no QueryRetry. A failure goes
            // straight to GetWebServiceVersionCompleted with no retry.
            WebServiceClientRenmevikSoftwareAdapter s = this.CreateAdapter();
            s.GetWebServiceVersionCompleted += (object sender, AsyncCompletedEventArgs<string> e) =>
            {
                // Unlike the retrying methods, the event is read when the call completes, so
                // handlers added while the call runs still receive it. The null check is needed
                // because raising an event that has no subscribers throws NullReferenceException.
                if (this.GetWebServiceVersionCompleted != null)
                {
                    // The sender passed on is this client, not the adapter that made the call.
                    this.GetWebServiceVersionCompleted(this, e);
                }
            };
            s.GetWebServiceVersionAsync();
        }

        /// <summary>
        /// Event raised when Async method GetWebServiceVersionAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<string>> GetWebServiceVersionCompleted;



        /// <summary>
        /// Calls HasPublicReadAccessRights on the web service.
        /// </summary>
        /// <param name="contentReference">contentReference</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>Whether the content is publicly readable.</returns>
        public bool HasPublicReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
        {
            return this.CreateAdapter().HasPublicReadAccessRights(contentReference, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into HasPublicReadAccessRights.
        /// </summary>
        /// <param name="contentReference">contentReference</param>
        /// <param name="securityToken">securityToken</param>
        public void HasPublicReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<bool> queryRetry = null;
            queryRetry = new QueryRetry<bool>(securityToken, () =>
            {
                renmevikClient.HasPublicReadAccessRightsAsync(contentReference, queryRetry.GetSecurityToken());
            }, this.HasPublicReadAccessRightsCompleted);
            renmevikClient.HasPublicReadAccessRightsCompleted += (object sender, AsyncCompletedEventArgs<bool> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "HasPublicReadAccessRights";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method HasPublicReadAccessRightsAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<bool>> HasPublicReadAccessRightsCompleted;



        /// <summary>
        /// Calls HasReadAccessRights on the web service.
        /// </summary>
        /// <param name="contentReference">contentReference</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>Whether the user may read the content.</returns>
        public bool HasReadAccessRights(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
        {
            return this.CreateAdapter().HasReadAccessRights(contentReference, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into HasReadAccessRights.
        /// </summary>
        /// <param name="contentReference">contentReference</param>
        /// <param name="securityToken">securityToken</param>
        public void HasReadAccessRightsAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<bool> queryRetry = null;
            queryRetry = new QueryRetry<bool>(securityToken, () =>
            {
                renmevikClient.HasReadAccessRightsAsync(contentReference, queryRetry.GetSecurityToken());
            }, this.HasReadAccessRightsCompleted);
            renmevikClient.HasReadAccessRightsCompleted += (object sender, AsyncCompletedEventArgs<bool> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "HasReadAccessRights";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method HasReadAccessRightsAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<bool>> HasReadAccessRightsCompleted;



        /// <summary>
        /// Calls GetLimitedSharingUrl on the web service.
        /// </summary>
        /// <param name="contentReference">contentReference</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The limited sharing url.</returns>
        public string GetLimitedSharingUrl(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
        {
            return this.CreateAdapter().GetLimitedSharingUrl(contentReference, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into GetLimitedSharingUrl.
        /// </summary>
        /// <param name="contentReference">contentReference</param>
        /// <param name="securityToken">securityToken</param>
        public void GetLimitedSharingUrlAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<string> queryRetry = null;
            queryRetry = new QueryRetry<string>(securityToken, () =>
            {
                renmevikClient.GetLimitedSharingUrlAsync(contentReference, queryRetry.GetSecurityToken());
            }, this.GetLimitedSharingUrlCompleted);
            renmevikClient.GetLimitedSharingUrlCompleted += (object sender, AsyncCompletedEventArgs<string> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetLimitedSharingUrl";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetLimitedSharingUrlAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<string>> GetLimitedSharingUrlCompleted;



        /// <summary>
        /// Calls LookupShortURL on the web service.
        /// </summary>
        /// <param name="shortname">shortname</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The url behind the short name.</returns>
        public string LookupShortURL(string shortname, string securityToken)
        {
            return this.CreateAdapter().LookupShortURL(shortname, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into LookupShortURL.
        /// </summary>
        /// <param name="shortname">shortname</param>
        /// <param name="securityToken">securityToken</param>
        public void LookupShortURLAsync(string shortname, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<string> queryRetry = null;
            queryRetry = new QueryRetry<string>(securityToken, () =>
            {
                renmevikClient.LookupShortURLAsync(shortname, queryRetry.GetSecurityToken());
            }, this.LookupShortURLCompleted);
            renmevikClient.LookupShortURLCompleted += (object sender, AsyncCompletedEventArgs<string> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "LookupShortURL";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method LookupShortURLAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<string>> LookupShortURLCompleted;



        /// <summary>
        /// Calls IncrementMatchViewCount on the web service.
        /// </summary>
        /// <param name="poolId">poolId</param>
        /// <param name="collectionId">collectionId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="securityToken">securityToken</param>
        public void IncrementMatchViewCount(long poolId, long collectionId, long matchId, string securityToken)
        {
            // There is no retry on this path, so the view count is requested exactly once.
            // Exceptions propagate to the caller.
            this.CreateAdapter().IncrementMatchViewCount(poolId, collectionId, matchId, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into IncrementMatchViewCount.
        /// </summary>
        /// <param name="poolId">poolId</param>
        /// <param name="collectionId">collectionId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="securityToken">securityToken</param>
        public void IncrementMatchViewCountAsync(long poolId, long collectionId, long matchId, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            // The non-generic QueryRetry is used because IncrementMatchViewCount returns nothing.
            // The completion carries only the plain AsyncCompletedEventArgs.
            QueryRetry queryRetry = null;
            // This method, like IncrementSegmentViewCountAsync, calls the service again on each
            // retry. If a failed attempt still counted on the server, a retry counts again.
            queryRetry = new QueryRetry(securityToken, () =>
            {
                renmevikClient.IncrementMatchViewCountAsync(poolId, collectionId, matchId, queryRetry.GetSecurityToken());
            }, this.IncrementMatchViewCountCompleted);
            renmevikClient.IncrementMatchViewCountCompleted += (object sender, System.ComponentModel.AsyncCompletedEventArgs e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "IncrementMatchViewCountAsync";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method IncrementMatchViewCountAsync is completed.
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementMatchViewCountCompleted;



        /// <summary>
        /// Calls IncrementSegmentViewCount on the web service.
        /// </summary>
        /// <param name="collectionId">collectionId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="segmentId">segmentId</param>
        /// <param name="securityToken">securityToken</param>
        public void IncrementSegmentViewCount(long collectionId, long matchId, long segmentId, string securityToken)
        {
            this.CreateAdapter().IncrementSegmentViewCount(collectionId, matchId, segmentId, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into IncrementSegmentViewCount.
        /// </summary>
        /// <param name="collectionId">collectionId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="segmentId">segmentId</param>
        /// <param name="securityToken">securityToken</param>
        public void IncrementSegmentViewCountAsync(long collectionId, long matchId, long segmentId, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry queryRetry = null;
            queryRetry = new QueryRetry(securityToken, () =>
            {
                renmevikClient.IncrementSegmentViewCountAsync(collectionId, matchId, segmentId, queryRetry.GetSecurityToken());
            }, this.IncrementSegmentViewCountCompleted);
            renmevikClient.IncrementSegmentViewCountCompleted += (object sender, System.ComponentModel.AsyncCompletedEventArgs e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "IncrementSegmentViewCountAsync";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method IncrementSegmentViewCountAsync is completed.
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementSegmentViewCountCompleted;



        /// <summary>
        /// Calls IsMatchFavorite on the web service.
        /// </summary>
        /// <param name="channelId">channelId</param>
        /// <param name="collectionId">collectionId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>Whether the match is a favorite.</returns>
        public bool IsMatchFavorite(long channelId, long collectionId, long matchId, string securityToken)
        {
            return this.CreateAdapter().IsMatchFavorite(channelId, collectionId, matchId, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into IsMatchFavorite.
        /// </summary>
        /// <param name="channelId">channelId</param>
        /// <param name="collectionId">collectionId</param>
        /// <param name="matchId">matchId</param>
        /// <param name="securityToken">securityToken</param>
        public void IsMatchFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<bool> queryRetry = null;
            queryRetry = new QueryRetry<bool>(securityToken, () =>
            {
                renmevikClient.IsMatchFavoriteAsync(channelId, collectionId, matchId, queryRetry.GetSecurityToken());
            }, this.IsMatchFavoriteCompleted);
            renmevikClient.IsMatchFavoriteCompleted += (object sender, AsyncCompletedEventArgs<bool> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "IsMatchFavoriteAsync";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method IsMatchFavoriteAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<bool>> IsMatchFavoriteCompleted;



        /// <summary>
        /// Calls ReportErrorOnServer on the web service.
        /// </summary>
        /// <param name="exception">exception</param>
        /// <param name="logContext">logContext</param>
        /// <returns>The result of the report.</returns>
        public bool ReportErrorOnServer(Renmevik.Library.Web.WPException exception, string logContext)
        {
            // The call is synchronous with no token. Its bool result is returned unchanged.
            return this.CreateAdapter().ReportErrorOnServer(exception, logContext);
        }

        /// <summary>
        /// Adds asynchronous processing into ReportErrorOnServer.
        /// </summary>
        /// <param name="exception">exception</param>
        /// <param name="logContext">logContext</param>
        public void ReportErrorOnServerAsync(Renmevik.Library.Web.WPException exception, string logContext)
        {
            // The report takes no security token, so there is no token refresh and no retry. Each
            // report is sent once.
            WebServiceClientRenmevikSoftwareAdapter s = this.CreateAdapter();
            s.ReportErrorOnServerCompleted += (object sender, AsyncCompletedEventArgs<bool> e) =>
            {
                // The handler list is read only at completion time, and the call is skipped when
                // nobody is subscribed.
                if (this.ReportErrorOnServerCompleted != null)
                {
                    this.ReportErrorOnServerCompleted(this, e);
                }
            };
            s.ReportErrorOnServerAsync(exception, logContext);
        }

        /// <summary>
        /// Event raised when Async method ReportErrorOnServerAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<bool>> ReportErrorOnServerCompleted;



        /// <summary>
        /// Calls SecurityTokenIsValid on the web service.
        /// </summary>
        /// <param name="securityToken">securityToken</param>
        /// <returns>Whether the security token is valid.</returns>
        public bool SecurityTokenIsValid(string securityToken)
        {
            return this.CreateAdapter().SecurityTokenIsValid(securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into SecurityTokenIsValid.
        /// </summary>
        /// <param name="securityToken">securityToken</param>
        public void SecurityTokenIsValidAsync(string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<bool> queryRetry = null;
            // Because QueryRetry may swap the token before retrying, a true result can describe
            // the refreshed token, not the one passed in.
            queryRetry = new QueryRetry<bool>(securityToken, () =>
            {
                renmevikClient.SecurityTokenIsValidAsync(queryRetry.GetSecurityToken());
            }, this.SecurityTokenIsValidCompleted);
            renmevikClient.SecurityTokenIsValidCompleted += (object sender, AsyncCompletedEventArgs<bool> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "SecurityTokenIsValid";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method SecurityTokenIsValidAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<bool>> SecurityTokenIsValidCompleted;



        /// <summary>
        /// Calls SendMail on the web service.
        /// </summary>
        /// <param name="from">from</param>
        /// <param name="to">to</param>
        /// <param name="subject">subject</param>
        /// <param name="body">body</param>
        /// <param name="bcc">bcc</param>
        /// <param name="sendCopyToAuthor">sendCopyToAuthor</param>
        public void SendMail(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor)
        {
            // There is no token and no retry. Service exceptions propagate to the caller.
            this.CreateAdapter().SendMail(from, to, subject, body, bcc, sendCopyToAuthor);
        }

        /// <summary>
        /// Adds asynchronous processing into SendMail.
        /// </summary>
        /// <param name="from">from</param>
        /// <param name="to">to</param>
        /// <param name="subject">subject</param>
        /// <param name="body">body</param>
        /// <param name="bcc">bcc</param>
        /// <param name="sendCopyToAuthor">sendCopyToAuthor</param>
        public void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor)
        {
            // Passes a null userState, so the completion args of this overload always carry null
            // UserState.
            this.SendMailAsync(from, to, subject, body, bcc, sendCopyToAuthor, null);
        }

        /// <summary>
        /// Adds asynchronous processing into SendMail.
        /// </summary>
        /// <param name="from">from</param>
        /// <param name="to">to</param>
        /// <param name="subject">subject</param>
        /// <param name="body">body</param>
        /// <param name="bcc">bcc</param>
        /// <param name="sendCopyToAuthor">sendCopyToAuthor</param>
        /// <param name="userState">userState</param>
        public void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor, object userState)
        {
            // Mail takes no security token, so there is no QueryRetry and no retry. A failed send
            // reaches SendMailCompleted once.
            WebServiceClientRenmevikSoftwareAdapter s = this.CreateAdapter();
            s.SendMailCompleted += (object sender, System.ComponentModel.AsyncCompletedEventArgs e) =>
            {
                if (this.SendMailCompleted != null)
                {
                    this.SendMailCompleted(this, e);
                }
            };
            // userState is handed to the adapter unchanged, so callers can match concurrent sends
            // to their completions.
            s.SendMailAsync(from, to, subject, body, bcc, sendCopyToAuthor, userState);
        }

        /// <summary>
        /// Event raised when Async method SendMailAsync is completed.
        /// </summary>
        public event EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendMailCompleted;



        /// <summary>
        /// Calls ContentExistsInDatabase on the web service.
        /// </summary>
        /// <param name="contentReference">contentReference</param>
        /// <returns>Whether the content exists in the database.</returns>
        public bool ContentExistsInDatabase(Renmevik.Library.Base.DCPReference contentReference)
        {
            // Only the content reference is sent, with no security token.
            return this.CreateAdapter().ContentExistsInDatabase(contentReference);
        }

        /// <summary>
        /// Adds asynchronous processing into ContentExistsInDatabase.
        /// </summary>
        /// <param name="contentReference">contentReference</param>
        public void ContentExistsInDatabaseAsync(Renmevik.Library.Base.DCPReference contentReference)
        {
            // There is no token and no retry here. The existence check runs exactly once per call.
            WebServiceClientRenmevikSoftwareAdapter s = this.CreateAdapter();
            s.ContentExistsInDatabaseCompleted += (object sender, AsyncCompletedEventArgs<bool> e) =>
            {
                if (this.ContentExistsInDatabaseCompleted != null)
                {
                    this.ContentExistsInDatabaseCompleted(this, e);
                }
            };
            s.ContentExistsInDatabaseAsync(contentReference);
        }

        /// <summary>
        /// Event raised when Async method ContentExistsInDatabaseAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<bool>> ContentExistsInDatabaseCompleted;



        /// <summary>
        /// Calls GetSharedUrl on the web service.
        /// </summary>
        /// <param name="contentReference">contentReference</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The shared url.</returns>
        public string GetSharedUrl(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
        {
            return this.CreateAdapter().GetSharedUrl(contentReference, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into GetSharedUrl.
        /// </summary>
        /// <param name="contentReference">contentReference</param>
        /// <param name="securityToken">securityToken</param>
        public void GetSharedUrlAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken)
        {
            // Passes a null userstate to the overload below.
            this.GetSharedUrlAsync(contentReference, securityToken, null);
        }

        /// <summary>
        /// Adds asynchronous processing into GetSharedUrl.
        /// </summary>
        /// <param name="contentReference">contentReference</param>
        /// <param name="securityToken">securityToken</param>
        /// <param name="userstate">userstate</param>
        public void GetSharedUrlAsync(Renmevik.Library.Base.DCPReference contentReference, string securityToken, object userstate)
        {
            var renmevikClient = this.CreateAdapter();
            // The result type here is GetSharedUrlResult, not the string returned by the
            // synchronous GetSharedUrl. Handlers of GetSharedUrlCompleted receive that result
            // object.
            QueryRetry<Renmevik.DCPSecurity.Base.GetSharedUrlResult> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.DCPSecurity.Base.GetSharedUrlResult>(securityToken, () =>
            {
                // userstate is passed again on every attempt, so a retried call completes with the
                // same state the caller supplied.
                renmevikClient.GetSharedUrlAsync(contentReference, queryRetry.GetSecurityToken(), userstate);
            }, this.GetSharedUrlCompleted);
            renmevikClient.GetSharedUrlCompleted += (object sender, AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.GetSharedUrlResult> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetSharedUrlAsync";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetSharedUrlAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.GetSharedUrlResult>> GetSharedUrlCompleted;



        /// <summary>
        /// Calls GetContentPoolInfoListWithPaging on the web service.
        /// </summary>
        /// <param name="kind">kind</param>
        /// <param name="startIndex">startIndex</param>
        /// <param name="endIndex">endIndex</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The content pools of the requested page.</returns>
        public Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[] GetContentPoolInfoListWithPaging(Renmevik.Model.Session.ContentPoolInfoServiceKind kind, int startIndex, int endIndex, string securityToken)
        {
            return this.CreateAdapter().GetContentPoolInfoListWithPaging(kind, startIndex, endIndex, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into GetContentPoolInfoListWithPaging.
        /// </summary>
        /// <param name="kind">kind</param>
        /// <param name="startIndex">startIndex</param>
        /// <param name="endIndex">endIndex</param>
        /// <param name="securityToken">securityToken</param>
        public void GetContentPoolInfoListWithPagingAsync(Renmevik.Model.Session.ContentPoolInfoServiceKind kind, int startIndex, int endIndex, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[]> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[]>(securityToken, () =>
            {
                // startIndex and endIndex are sent unchanged on each retry. No range check is made
                // on this side, so an empty or reversed range is left to the service.
                renmevikClient.GetContentPoolInfoListWithPagingAsync(kind, startIndex, endIndex, queryRetry.GetSecurityToken());
            }, this.GetContentPoolInfoListWithPagingCompleted);
            renmevikClient.GetContentPoolInfoListWithPagingCompleted += (object sender, AsyncCompletedEventArgs<Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[]> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "GetContentPoolInfoListWithPagingAsync";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method GetContentPoolInfoListWithPagingAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.LibraryCore.WebServices.ContentPoolShortInfo[]>> GetContentPoolInfoListWithPagingCompleted;



        /// <summary>
        /// Calls CountGetContentPoolInfoList on the web service.
        /// </summary>
        /// <param name="kind">kind</param>
        /// <param name="securityToken">securityToken</param>
        /// <returns>The number of content pools.</returns>
        public int CountGetContentPoolInfoList(Renmevik.Model.Session.ContentPoolInfoServiceKind kind, string securityToken)
        {
            return this.CreateAdapter().CountGetContentPoolInfoList(kind, securityToken);
        }

        /// <summary>
        /// Adds asynchronous processing into CountGetContentPoolInfoList.
        /// </summary>
        /// <param name="kind">kind</param>
        /// <param name="securityToken">securityToken</param>
        public void CountGetContentPoolInfoListAsync(Renmevik.Model.Session.ContentPoolInfoServiceKind kind, string securityToken)
        {
            var renmevikClient = this.CreateAdapter();
            QueryRetry<int> queryRetry = null;
            // The count and the paged list are fetched by separate calls, so they can disagree if
            // pools change between the two.
            queryRetry = new QueryRetry<int>(securityToken, () =>
            {
                renmevikClient.CountGetContentPoolInfoListAsync(kind, queryRetry.GetSecurityToken());
            }, this.CountGetContentPoolInfoListCompleted);
            renmevikClient.CountGetContentPoolInfoListCompleted += (object sender, AsyncCompletedEventArgs<int> e) => queryRetry.CompletedAsyncAction(sender, e);
            queryRetry.Name = "CountGetContentPoolInfoListAsync";
            queryRetry.Try();
        }

        /// <summary>
        /// Event raised when Async method CountGetContentPoolInfoListAsync is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<int>> CountGetContentPoolInfoListCompleted;

        /// <summary>
        /// Gets the keyword templates for the given pool.
        /// </summary>
        /// <param name="poolId">The pool id.</param>
        /// <param name="securityToken">The security token.</param>
        /// <returns>The keyword templates.</returns>
        public Renmevik.LibraryCore.WebServices.KeywordTemplatesUploaderInfo GetKeywordTemplateForPool(long poolId, string securityToken)
        {
            // This method has no Async form here, so callers needing it off the calling thread
            // must arrange that themselves. It has no token retry either.
            return this.CreateAdapter().GetKeywordTemplateForPool(poolId, securityToken);
        }
    }
}
