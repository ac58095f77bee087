/*
 * Exposes the read side of a remote service for collections, matches, scenes, segments, navigation
 * data and channel lists, mostly as a blocking call paired with an async one. The blocking form
 * asks CreateAdapter for an adapter and returns its answer directly, so adapter exceptions reach
 * the caller unchanged. The async form builds a QueryRetry around a lambda that starts the
 * adapter's async request with the token QueryRetry holds, routes the adapter's completed event
 * into QueryRetry.CompletedAsyncAction, and then calls Try(). Results reach callers only through
 * this class's matching public Completed event, and the shorter async overloads just supply a null
 * userState.
 */
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using System;
using System.ComponentModel;
using System.ServiceModel;

namespace Renmevik.Model.WebSession
{
    #region WebServiceClient

    public partial class WebServiceClient : IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientUpload, IWebServiceClientAccount, IWebServiceClientActivation
    {
        #region IWebServiceClientReadAccess members

        /// <summary>
        /// Inside the class this event name reads its backing delegate, and the async method passes
        /// that value to QueryRetry. Handlers attached after GetCollectionInfoAsync has started are
        /// therefore not part of that call's notification list.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.CollectionBasic>> GetCollectionInfoCompleted;

        /// <summary>
        /// The method returns nothing; the collection info is delivered only through
        /// GetCollectionInfoCompleted.
        /// </summary>
        public void GetCollectionInfoAsync(
            long channelId
            , long collectionId
            , string securityToken)
        {
            // The request lambda and the completion subscription below both use this one local, so
            // the completed event being listened to belongs to the adapter that issues the
            // request.
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            // This is declared as null first because C# does not let a lambda read a local inside
            // that local's own initializer. The two-step assignment is what allows the lambda
            // below to call queryRetry.GetSecurityToken().
            QueryRetry<Renmevik.Library.Base.CollectionBasic> queryRetry = null;
            // QueryRetry is given the caller's token as a starting value, the lambda as the
            // request it can start, and the public event as the place it reports to.
            queryRetry = new QueryRetry<Renmevik.Library.Base.CollectionBasic>(securityToken, () =>
            {
                // The token is read from queryRetry each time the lambda runs instead of from the
                // securityToken parameter, so the request carries whatever token QueryRetry holds
                // at that moment.
                adapter.GetCollectionInfoAsync(channelId, collectionId, queryRetry.GetSecurityToken());
            }, GetCollectionInfoCompleted);

            // This is wired before Try() so the handler is attached before any request the lambda
            // starts. The adapter's sender and event args are handed on unchanged for QueryRetry
            // to process.
            adapter.GetCollectionInfoCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            // The label is stored on the retry object before Try(), so it is already set while the
            // request is in flight.
            queryRetry.Name = "GetCollectionInfoAsync";
            // Try() is the last step, after the lambda, the event target and the adapter
            // subscription are all in place.
            queryRetry.Try();
        }

        /// <summary>
        /// Carries the seated members as a UserInfo[] for the async form below.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<Renmevik.DCPSecurity.Base.UserInfo[]>> GetCollectionSeatedMemberListCompleted;

        /// <summary>
        /// This blocking call uses no QueryRetry. securityToken goes straight to the adapter, and
        /// any exception the adapter throws propagates to the caller.
        /// </summary>
        public Renmevik.DCPSecurity.Base.UserInfo[] GetCollectionSeatedMemberList(
            long channelId
            , long collectionId
            , string securityToken)
        {
            // The adapter is requested per call, and this method stores nothing on the client
            // object.
            return this.CreateAdapter().GetCollectionSeatedMemberList(channelId, collectionId, securityToken);
        }

        public void GetCollectionSeatedMemberListAsync(
            long channelId
            , long collectionId
            , string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            // This follows the same null-then-assign pattern as the other async reads, so that the
            // lambda can capture queryRetry.
            QueryRetry <Renmevik.DCPSecurity.Base.UserInfo[]> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.DCPSecurity.Base.UserInfo[]>(securityToken, () =>
            {
                // channelId and collectionId are captured by the lambda and reused unchanged
                // whenever it runs; only the token is fetched anew from queryRetry.
                adapter.GetCollectionSeatedMemberListAsync(channelId, collectionId, queryRetry.GetSecurityToken());
            }, GetCollectionSeatedMemberListCompleted);

            // Forwards this adapter's completion to QueryRetry, which reports to
            // GetCollectionSeatedMemberListCompleted.
            adapter.GetCollectionSeatedMemberListCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetCollectionSeatedMemberList";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.FilteringKeywordLists>> GetFilterListCompleted;

        /// <summary>
        /// The filter lookup depends on a navigation path and the documentIsTarget flag as well as
        /// the channel and collection.
        /// </summary>
        public Renmevik.Library.Web.FilteringKeywordLists GetFilterList(
            long channelId
            , long collectionId
            , Renmevik.Library.Base.NavigationPath navigationPath
            , string securityToken
            , bool documentIsTarget)
        {
            // navigationPath and documentIsTarget are forwarded without any check here, so a null
            // path reaches the adapter as null.
            return this.CreateAdapter().GetFilterList(channelId, collectionId, navigationPath, securityToken, documentIsTarget);
        }

        public void GetFilterListAsync(
            long channelId
            , long collectionId
            , Renmevik.Library.Base.NavigationPath navigationPath
            , string securityToken
            , bool documentIsTarget)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Web.FilteringKeywordLists> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Web.FilteringKeywordLists>(securityToken, () =>
            {
                // The argument order matches the blocking call, with documentIsTarget after the
                // token; only the token source differs.
                adapter.GetFilterListAsync(channelId, collectionId, navigationPath, queryRetry.GetSecurityToken(), documentIsTarget);
            }, GetFilterListCompleted);

            adapter.GetFilterListCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetFilterList";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<int>> GetHighQualityVideoFileCountCompleted;

        /// <summary>
        /// The count is keyed by collection and match only, with no channelId, unlike the file list
        /// call below.
        /// </summary>
        public int GetHighQualityVideoFileCount(
            long collectionId
            , long matchId
            , string securityToken)
        {
            // The adapter's int result is returned as is, and zero is passed back like any other
            // count.
            return this.CreateAdapter().GetHighQualityVideoFileCount(collectionId, matchId, securityToken);
        }

        public void GetHighQualityVideoFileCountAsync(
            long collectionId
            , long matchId
            , string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<int> queryRetry = null;
            // The value-type result int is carried through QueryRetry<int> to
            // GetHighQualityVideoFileCountCompleted.
            queryRetry = new QueryRetry<int>(securityToken, () =>
            {
                adapter.GetHighQualityVideoFileCountAsync(collectionId, matchId, queryRetry.GetSecurityToken());
            }, GetHighQualityVideoFileCountCompleted);

            adapter.GetHighQualityVideoFileCountCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetHighQualityVideoFileCount";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.DownloadFileInfo[]>> GetHighQualityVideoFileListCompleted;

        /// <summary>
        /// Unlike the count, the file list also needs channelId.
        /// </summary>
        public Renmevik.Library.Base.DownloadFileInfo[] GetHighQualityVideoFileList(
            long channelId
            , long collectionId
            , long matchId
            , string securityToken)
        {
            return this.CreateAdapter().GetHighQualityVideoFileList(channelId, collectionId, matchId, securityToken);
        }

        public void GetHighQualityVideoFileListAsync(
            long channelId
            , long collectionId
            , long matchId
            , string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.DownloadFileInfo[]> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Base.DownloadFileInfo[]>(securityToken, () =>
            {
                // All three ids are captured by value, since they are longs; only the token is
                // looked up on each run.
                adapter.GetHighQualityVideoFileListAsync(channelId, collectionId, matchId, queryRetry.GetSecurityToken());
            }, GetHighQualityVideoFileListCompleted);

            adapter.GetHighQualityVideoFileListCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetHighQualityVideoFileList";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.ChannelBasic[]>> GetManageableChannelListCompleted;

        /// <summary>
        /// The channel list is scoped only by the token and takes no id argument.
        /// </summary>
        public Renmevik.Library.Base.ChannelBasic[] GetManageableChannelList(string securityToken)
        {
            return this.CreateAdapter().GetManageableChannelList(securityToken);
        }

        public void GetManageableChannelListAsync(string securityToken)
        {
            // This convenience overload supplies null as userState to the full overload.
            GetManageableChannelListAsync(securityToken, null);
        }

        /// <summary>
        /// userState is handed to the adapter's async call untouched; this method never reads or
        /// stores it.
        /// </summary>
        public void GetManageableChannelListAsync(string securityToken, object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.ChannelBasic[]> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Base.ChannelBasic[]>(securityToken, () =>
            {
                // Here userState comes after the token, matching the adapter's parameter order.
                adapter.GetManageableChannelListAsync(queryRetry.GetSecurityToken(), userState);
            }, GetManageableChannelListCompleted);

            adapter.GetManageableChannelListCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetManageableChannelList";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.CollectionBasic[]>> GetManageableCollectionListCompleted;

        /// <summary>
        /// Lists collections within one channel for the given token.
        /// </summary>
        public Renmevik.Library.Base.CollectionBasic[] GetManageableCollectionList(
            long channelId, string securityToken)
        {
            return this.CreateAdapter().GetManageableCollectionList(channelId, securityToken);
        }

        public void GetManageableCollectionListAsync(long channelId, string securityToken)
        {
            // Supplies null as userState to the full overload.
            GetManageableCollectionListAsync(channelId, securityToken, null);
        }

        public void GetManageableCollectionListAsync(long channelId, string securityToken, object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.CollectionBasic[]> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Base.CollectionBasic[]>(securityToken, () =>
            {
                // channelId and userState are captured once, while the token comes from queryRetry
                // at call time.
                adapter.GetManageableCollectionListAsync(channelId, queryRetry.GetSecurityToken(), userState);
            }, GetManageableCollectionListCompleted);

            adapter.GetManageableCollectionListCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetManageableCollectionList";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.MatchExtended>> GetMatchExtendedInfoCompleted;

        /// <summary>
        /// This blocking form returns the extended match record; GetMatchInfo returns the basic one
        /// for the same three ids.
        /// </summary>
        public Renmevik.Library.Base.MatchExtended GetMatchExtendedInfo(
            long channelId
            , long collectionId
            , long matchId
            , string securityToken)
        {
            return this.CreateAdapter().GetMatchExtendedInfo(channelId, collectionId, matchId, securityToken);
        }

        public void GetMatchExtendedInfoAsync(
            long channelId
            , long collectionId
            , long matchId
            , string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.MatchExtended> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Base.MatchExtended>(securityToken, () =>
            {
                // This is the same pattern as the other async reads, with the adapter's
                // GetMatchInfoExtendedCompleted counterpart routed below.
                adapter.GetMatchExtendedInfoAsync(channelId, collectionId, matchId, queryRetry.GetSecurityToken());
            }, GetMatchExtendedInfoCompleted);

            adapter.GetMatchExtendedInfoCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetMatchExtendedInfoAsync";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.MatchBasic>> GetMatchInfoCompleted;

        /// <summary>
        /// The basic match lookup takes the same ids as GetMatchInfoExtendedInfo but returns
        /// MatchBasic.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic GetMatchInfo(
            long channelId
            , long collectionId
            , long matchId
            , string securityToken)
        {
            return this.CreateAdapter().GetMatchInfo(channelId, collectionId, matchId, securityToken);
        }

        public void GetMatchInfoAsync(
            long channelId
            , long collectionId
            , long matchId
            , string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.MatchBasic> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Base.MatchBasic>(securityToken, () =>
            {
                // The three ids are captured by value, and the token is read from queryRetry at
                // the moment the lambda runs.
                adapter.GetMatchInfoAsync(channelId, collectionId, matchId, queryRetry.GetSecurityToken());
            }, GetMatchInfoCompleted);

            adapter.GetMatchInfoCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetMatchInfoAsync";
            queryRetry.Try();
        }

        /// <summary>
        /// The match count arrives as a long, not an int.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<long>> GetMatchInfoCountCompleted;

        /// <summary>
        /// The count shares its channelId, collectionId and searchcontext arguments with the list
        /// and page calls below. searchcontext is passed as given.
        /// </summary>
        public long GetMatchInfoCount(
            long channelId
            , long collectionId
            , Renmevik.Library.Base.SearchContext searchcontext
            , string securityToken)
        {
            return this.CreateAdapter().GetMatchInfoCount(channelId, collectionId, searchcontext, securityToken);
        }

        public void GetMatchInfoCountAsync(
            long channelId
            , long collectionId
            , Renmevik.Library.Base.SearchContext searchcontext
            , string securityToken)
        {
            // Supplies null as userState to the full overload.
            GetMatchInfoCountAsync(channelId, collectionId, searchcontext, securityToken, null);
        }

        public void GetMatchInfoCountAsync(
            long channelId
            , long collectionId
            , Renmevik.Library.Base.SearchContext searchcontext
            , string securityToken
            , object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<long> queryRetry = null;
            queryRetry = new QueryRetry<long>(securityToken, () =>
            {
                // searchcontext is captured by reference in the lambda, so changes a caller makes
                // to that object before the request runs are visible to the request.
                adapter.GetMatchInfoCountAsync(channelId, collectionId, searchcontext, queryRetry.GetSecurityToken(), userState);
            }, GetMatchInfoCountCompleted);

            adapter.GetMatchInfoCountCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetMatchInfoCountAsync";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.MatchBasic[]>> GetMatchInfoListCompleted;

        /// <summary>
        /// This blocking list call has no documentKind parameter, while both async list overloads
        /// require one.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] GetMatchInfoList(
            long channelId
            , long collectionId
            , Renmevik.Library.Base.SearchContext searchcontext
            , long startIndex
            , long endIndex
            , string securityToken)
        {
            // startIndex and endIndex go to the adapter unchanged with no range or order check.
            // For example, a start of 50 with an end of 10 is sent exactly as given.
            return this.CreateAdapter().GetMatchInfoList(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken);
        }

        public void GetMatchInfoListAsync(
            long channelId
            , long collectionId
            , Renmevik.Library.Base.SearchContext searchcontext
            , long startIndex
            , long endIndex
            , string securityToken
            , Renmevik.Library.Base.Document.KindEnum? documentKind)
        {
            // This passes null for userState. Note that in the full overload userState comes
            // before documentKind, which stays the last parameter.
            GetMatchInfoListAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null, documentKind);
        }

        public void GetMatchInfoListAsync(
            long channelId
            , long collectionId
            , Renmevik.Library.Base.SearchContext searchcontext
            , long startIndex
            , long endIndex
            , string securityToken
            , object userState
            , Renmevik.Library.Base.Document.KindEnum? documentKind)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.MatchBasic[]> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Base.MatchBasic[]>(securityToken, () =>
            {
                // documentKind is nullable and is forwarded as is, so null reaches the adapter as
                // null.
                adapter.GetMatchInfoListAsync(channelId, collectionId, searchcontext, startIndex, endIndex, queryRetry.GetSecurityToken(), userState, documentKind);
            }, GetMatchInfoListCompleted);

            adapter.GetMatchInfoListCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetMatchInfoListAsync";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.MatchBasic[]>> GetMatchInfoListFromIdCompleted;

        /// <summary>
        /// Fetches basic records for an explicit set of match ids rather than by search.
        /// </summary>
        public Renmevik.Library.Base.MatchBasic[] GetMatchInfoListFromId(
            long[] matchIdList
            , string securityToken)
        {
            return this.CreateAdapter().GetMatchInfoListFromId(matchIdList, securityToken);
        }

        public void GetMatchInfoListFromIdAsync(
            long[] matchIdList
            , string securityToken)
        {
            // Supplies null as userState to the full overload.
            GetMatchInfoListFromIdAsync(matchIdList, securityToken, null);
        }

        public void GetMatchInfoListFromIdAsync(
            long[] matchIdList
            , string securityToken
            , object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.MatchBasic[]> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Base.MatchBasic[]>(securityToken, () =>
            {
                // The lambda captures the array reference, not a copy. If the caller changes its
                // contents before the request runs, the request sends the changed ids.
                adapter.GetMatchInfoListFromIdAsync(matchIdList, queryRetry.GetSecurityToken(), userState);
            }, GetMatchInfoListFromIdCompleted);

            adapter.GetMatchInfoListFromIdCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetMatchInfoListFromIdAsync";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Web.MatchBasicListPage>> GetMatchInfoListPageCompleted;

        /// <summary>
        /// This takes the same arguments as GetMatchInfoList but returns a MatchBasicListPage
        /// object instead of a plain array.
        /// </summary>
        public Renmevik.Library.Web.MatchBasicListPage GetMatchInfoListPage(
            long channelId
            , long collectionId
            , Renmevik.Library.Base.SearchContext searchcontext
            , long startIndex
            , long endIndex
            , string securityToken)
        {
            return this.CreateAdapter().GetMatchInfoListPage(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken);
        }

        public void GetMatchInfoListPageAsync(
            long channelId
            , long collectionId
            , Renmevik.Library.Base.SearchContext searchcontext
            , long startIndex
            , long endIndex
            , string securityToken
            , Renmevik.Library.Base.Document.KindEnum? documentKind)
        {
            // Supplies null as userState, keeping documentKind in the last position.
            GetMatchInfoListPageAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null, documentKind);
        }

        public void GetMatchInfoListPageAsync(
            long channelId
            , long collectionId
            , Renmevik.Library.Base.SearchContext searchcontext
            , long startIndex
            , long endIndex
            , string securityToken
            , object userState
            , Renmevik.Library.Base.Document.KindEnum? documentKind)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Web.MatchBasicListPage> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Web.MatchBasicListPage>(securityToken, () =>
            {
                // The index pair and documentKind pass through untouched, so the paging bounds
                // reach the adapter exactly as supplied.
                adapter.GetMatchInfoListPageAsync(channelId, collectionId, searchcontext, startIndex, endIndex, queryRetry.GetSecurityToken(), userState, documentKind);
            }, GetMatchInfoListPageCompleted);

            adapter.GetMatchInfoListPageCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetMatchInfoListPageAsync";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.NavigationGroup[]>> GetNavigationGroupListCompleted;

        /// <summary>
        /// Navigation groups are scoped by channel and a NavigationContext, and documentIsTarget is
        /// forwarded as with GetFilterList.
        /// </summary>
        public Renmevik.Library.Base.NavigationGroup[] GetNavigationGroupList(
            long channelId
            , Renmevik.Library.Base.NavigationContext navigationContext
            , string securityToken
            , bool documentIsTarget)
        {
            return this.CreateAdapter().GetNavigationGroupList(channelId, navigationContext, securityToken, documentIsTarget);
        }

        public void GetNavigationGroupListAsync(
            long channelId
            , Renmevik.Library.Base.NavigationContext navigationContext
            , string securityToken
            , bool documentIsTarget)
        {
            // Supplies null as userState to the full overload.
            GetNavigationGroupListAsync(channelId, navigationContext, securityToken, documentIsTarget, null);
        }

        public void GetNavigationGroupListAsync(
            long channelId
            , Renmevik.Library.Base.NavigationContext navigationContext
            , string securityToken
            , bool documentIsTarget
            , object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.NavigationGroup[]> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Base.NavigationGroup[]>(securityToken, () =>
            {
                // Here userState comes last, after documentIsTarget, which differs from the list
                // calls, where documentKind follows userState.
                adapter.GetNavigationGroupListAsync(channelId, navigationContext, queryRetry.GetSecurityToken(), documentIsTarget, userState);
            }, GetNavigationGroupListCompleted);

            adapter.GetNavigationGroupListCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetNavigationGroupListAsync";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<byte[]>> GetNavigationTreeDefinitionListCompleted;

        /// <summary>
        /// The definitions come back as a byte array, and this class passes them on without
        /// interpreting them.
        /// </summary>
        public byte[] GetNavigationTreeDefinitionList(long channelId, string securityToken)
        {
            return this.CreateAdapter().GetNavigationTreeDefinitionList(channelId, securityToken);
        }

        /// <summary>
        /// No userState overload exists for this read, and nothing beyond channelId and the token
        /// is captured.
        /// </summary>
        public void GetNavigationTreeDefinitionListAsync(long channelId, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<byte[]> queryRetry = null;
            queryRetry = new QueryRetry<byte[]>(securityToken, () =>
            {
                adapter.GetNavigationTreeDefinitionListAsync(channelId, queryRetry.GetSecurityToken());
            }, GetNavigationTreeDefinitionListCompleted);

            adapter.GetNavigationTreeDefinitionListCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetNavigationTreeDefinitionListAsync";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<long[]>> GetPromoMatchesListInCollectionCompleted;

        /// <summary>
        /// Returns only match ids as long[]. GetMatchInfoListFromId takes an array of match ids of
        /// the same type.
        /// </summary>
        public long[] GetPromoMatchesListInCollection(
            long channelId
            , long collectionId
            , string securityToken)
        {
            return this.CreateAdapter().GetPromoMatchesListInCollection(channelId, collectionId, securityToken);
        }

        public void GetPromoMatchesListInCollectionAsync(
            long channelId,
            long collectionId,
            string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<long[]> queryRetry = null;
            queryRetry = new QueryRetry<long[]>(securityToken, () =>
            {
                // Both ids are captured by value, and the token is read from queryRetry on each
                // run.
                adapter.GetPromoMatchesListInCollectionAsync(channelId, collectionId, queryRetry.GetSecurityToken());
            }, GetPromoMatchesListInCollectionCompleted);

            adapter.GetPromoMatchesListInCollectionCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetPromoMatchesListInCollection";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SceneExtended>> GetSceneExtendedInfoCompleted;

        /// <summary>
        /// Looks up one scene by its own id, with no collection or match scope.
        /// </summary>
        public Renmevik.Library.Base.SceneExtended GetSceneExtendedInfo(long sceneId, string securityToken)
        {
            return this.CreateAdapter().GetSceneExtendedInfo(sceneId, securityToken);
        }

        public void GetSceneExtendedInfoAsync(long sceneId, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.SceneExtended> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Base.SceneExtended>(securityToken, () =>
            {
                // The sceneId is captured by value, and the token is fetched from queryRetry at
                // call time.
                adapter.GetSceneExtendedInfoAsync(sceneId, queryRetry.GetSecurityToken());
            }, GetSceneExtendedInfoCompleted);

            adapter.GetSceneExtendedInfoCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetSceneExtendedInfoAsync";
            queryRetry.Try();
        }

        /// <summary>
        /// SceneBasic here resolves through the Renmevik.Library.Base using directive, so it is the
        /// same type as the fully qualified one used elsewhere.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<SceneBasic[]>> GetSceneInfoListCompleted;

        /// <summary>
        /// Scenes are listed for one match within a collection.
        /// </summary>
        public Renmevik.Library.Base.SceneBasic[] GetSceneInfoList(long collectionId, long matchId, string securityToken)
        {
            return this.CreateAdapter().GetSceneInfoList(collectionId, matchId, securityToken);
        }

        public void GetSceneInfoListAsync(long collectionId, long matchId, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.SceneBasic[]> queryRetry = null;
            // The short type name resolves to the same Renmevik.Library.Base.SceneBasic[] as the
            // declared variable, so the assignment compiles without conversion.
            queryRetry = new QueryRetry<SceneBasic[]>(securityToken, () =>
            {
                adapter.GetSceneInfoListAsync(collectionId, matchId, queryRetry.GetSecurityToken());
            }, GetSceneInfoListCompleted);

            adapter.GetSceneInfoListCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetSceneInfoListAsync";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<SceneBasic[]>> GetScenesInfoListCompleted;

        /// <summary>
        /// This plural form fetches scenes by an explicit id array instead of by match.
        /// </summary>
        public Renmevik.Library.Base.SceneBasic[] GetScenesInfoList(long[] sceneIds, string securityToken)
        {
            return this.CreateAdapter().GetScenesInfoList(sceneIds, securityToken);
        }

        public void GetScenesInfoListAsync(long[] sceneIds, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.SceneBasic[]> queryRetry = null;
            queryRetry = new QueryRetry<SceneBasic[]>(securityToken, () =>
            {
                // The sceneIds array reference is captured, so later changes the caller makes to
                // its contents are seen by the request when it runs.
                adapter.GetScenesInfoListAsync(sceneIds, queryRetry.GetSecurityToken());
            }, GetScenesInfoListCompleted);

            adapter.GetScenesInfoListCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetScenesInfoListAsync";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentExtended>> GetSegmentExtendedInfoCompleted;

        /// <summary>
        /// Looks up one segment by its own id.
        /// </summary>
        public Renmevik.Library.Base.SegmentExtended GetSegmentExtendedInfo(long segmentId, string securityToken)
        {
            return this.CreateAdapter().GetSegmentExtendedInfo(segmentId, securityToken);
        }

        public void GetSegmentExtendedInfoAsync(long segmentId, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.SegmentExtended> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Base.SegmentExtended>(securityToken, () =>
            {
                // The segment id is captured by value, and the token is read from queryRetry each
                // time.
                adapter.GetSegmentExtendedInfoAsync(segmentId, queryRetry.GetSecurityToken());
            }, GetSegmentExtendedInfoCompleted);

            adapter.GetSegmentExtendedInfoCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetSegmentExtendedInfoAsync";
            queryRetry.Try();
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentExtended[]>> GetSegmentExtendedInfoListCompleted;

        /// <summary>
        /// excludeCommentSegmentType is only forwarded; this class does no filtering of its own on
        /// the returned segments.
        /// </summary>
        public Renmevik.Library.Base.SegmentExtended[] GetSegmentExtendedInfoList(
            long matchId
            , bool excludeCommentSegmentType
            , string securityToken)
        {
            return this.CreateAdapter().GetSegmentExtendedInfoList(matchId, excludeCommentSegmentType, securityToken);
        }

        public void GetSegmentExtendedInfoListAsync(
            long matchId
            , bool excludeCommentSegmentType
            , string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<Renmevik.Library.Base.SegmentExtended[]> queryRetry = null;
            queryRetry = new QueryRetry<Renmevik.Library.Base.SegmentExtended[]>(securityToken, () =>
            {
                // Argument order matches the blocking call, with the flag placed before the token.
                adapter.GetSegmentExtendedInfoListAsync(matchId, excludeCommentSegmentType, queryRetry.GetSecurityToken());
            }, GetSegmentExtendedInfoListCompleted);

            adapter.GetSegmentExtendedInfoListCompleted += (sender, e) => queryRetry.CompletedAsyncAction(sender, e);

            queryRetry.Name = "GetSegmentExtendedInfoListAsync";
            queryRetry.Try();
        }

        /// <summary>
        /// This read exists only in blocking form, with no async method or Completed event beside
        /// it, so it gets no QueryRetry handling and adapter exceptions reach the caller.
        /// </summary>
        public Renmevik.Library.Web.KeywordListWithId[] GetSegmentKeywordListWithIdList(
            long matchId
            , bool excludeCommentSegmentType
            , string securityToken)
        {
            return this.CreateAdapter().GetSegmentKeywordListWithIdList(matchId, excludeCommentSegmentType, securityToken);
        }
        #endregion
    }

    #endregion
}
