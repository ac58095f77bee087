/*
 * Adapts an inner web-service client, held in m_client, to this adapter's read interface for
 * channel, collection, segment, filter and high-quality video queries. Each request method first
 * calls TryMarkHooked; when that returns true, it attaches an anonymous handler to the matching
 * completion event of m_client. It then starts the inner asynchronous call with the same
 * arguments. When the inner call completes, the handler re-raises the outcome on the adapter's own
 * event as a generic AsyncCompletedEventArgs of the result type, with the adapter as sender.
 * Overloads without a userState argument forward null for it.
 */
#region using

using System;
using System.ComponentModel;
using System.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Windows;
using System.Windows.Markup;

using Renmevik.Library.Web;
using Renmevik.DCPSecurity.Base;
using System.ServiceModel.Dispatcher;

using Renmevik.Library.Base;



#endregion using

namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClientSilverlightAdapter: WebServiceClientAdapterBase, IWebServiceClientReadAccess, IWebServiceClientWriteAccess
    {
        #region IWebServiceClientReadAccess Members

        /// <summary>
        /// Carries an array of DownloadFileInfo in the generic completion args, the same payload
        /// type the high-quality video file list handler below delivers.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<DownloadFileInfo[]>> GetAttachedFileListCompleted;

        /// <summary>
        /// Starts an extended-info request for one channel; no value is returned, and the outcome
        /// arrives later on GetChannelExtendedInfoCompleted.
        /// </summary>
        public override void GetChannelExtendedInfoAsync(long channelId, string securityToken)
        {
            // The if has no braces, so it guards only the subscription statement; the inner call
            // at the end of the method runs whether TryMarkHooked returns true or false.
            if (TryMarkHooked())
            this.m_client.GetChannelExtendedInfoCompleted +=
            delegate (object sender, GetChannelExtendedInfoCompletedEventArgs e)
            {
                // With no subscriber on the adapter's event, the completion is dropped here, even
                // though the inner client's own event has fired.
                if (this.GetChannelExtendedInfoCompleted != null)
                {
                    // Success and failure use different constructors. With no error, e.Result is
                    // passed as the ChannelExtended value. With an error, only e.Error is passed,
                    // so e.Result is never read on that path. Cancelled and UserState are copied
                    // unchanged in both branches.
                    if (e.Error == null)
                        this.GetChannelExtendedInfoCompleted(this, new AsyncCompletedEventArgs<ChannelExtended>(e.Result, e.Cancelled, e.UserState));
                    else
                        this.GetChannelExtendedInfoCompleted(this, new AsyncCompletedEventArgs<ChannelExtended>(e.Error, e.Cancelled, e.UserState));
                }
            };
            // The handler is attached before this call starts, so a completion raised by the inner
            // client finds it already subscribed.
            this.m_client.GetChannelExtendedInfoAsync(channelId, securityToken);
        }

        /// <summary>
        /// Raised only from the handler attached in GetChannelExtendedInfoAsync, with this adapter
        /// rather than m_client as sender.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<ChannelExtended>> GetChannelExtendedInfoCompleted;

        /// <summary>
        /// Follows the same hook-then-call pattern, but delivers a ChannelBasic. Its handler names
        /// the event-args type through the fully qualified Renmevik.Library.Web namespace.
        /// </summary>
        public override void GetChannelInfoAsync(long channelId, string securityToken)
        {
            if (TryMarkHooked())
            this.m_client.GetChannelInfoCompleted +=
            delegate(object sender, Renmevik.Library.Web.GetChannelInfoCompletedEventArgs e)
            {
                if (this.GetChannelInfoCompleted != null)
                {
                    if (e.Error == null)
                        this.GetChannelInfoCompleted(this, new AsyncCompletedEventArgs<ChannelBasic>(e.Result, e.Cancelled, e.UserState));
                    else
                        this.GetChannelInfoCompleted(this, new AsyncCompletedEventArgs<ChannelBasic>(e.Error, e.Cancelled, e.UserState));
                }
            };
            this.m_client.GetChannelInfoAsync(channelId, securityToken);
        }

        /// <summary>
        /// Subscribers receive the ChannelBasic on success, or the exception from the inner call on
        /// failure.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<ChannelBasic>> GetChannelInfoCompleted;

        /// <summary>
        /// Forwards to the overload below with userState set to null. A caller that runs several
        /// count requests at once and needs to tell their completions apart must use the other
        /// overload.
        /// </summary>
        public override void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, SearchContext searchContext, string securityToken)
        {
            GetChannelSegmentInfoCountAsync(channelId, collectionId, searchContext, securityToken, null);
        }

        /// <summary>
        /// userState is handed to the inner call, and the handler copies e.UserState into the
        /// adapter's args. A tag passed here therefore reaches subscribers only through what the
        /// inner client reports back.
        /// </summary>
        public override void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, SearchContext searchContext, string securityToken, object userState)
        {
            if (TryMarkHooked())
            this.m_client.GetChannelSegmentInfoCountCompleted +=
            delegate(object sender, GetChannelSegmentInfoCountCompletedEventArgs e)
            {
                if (this.GetChannelSegmentInfoCountCompleted != null)
                {
                    // The count is a long, and it is passed through as is, with no conversion or
                    // clamping.
                    if (e.Error == null)
                        this.GetChannelSegmentInfoCountCompleted(this, new AsyncCompletedEventArgs<long>(e.Result, e.Cancelled, e.UserState));
                    else
                        this.GetChannelSegmentInfoCountCompleted(this, new AsyncCompletedEventArgs<long>(e.Error, e.Cancelled, e.UserState));
                }
            };
            this.m_client.GetChannelSegmentInfoCountAsync(channelId, collectionId, searchContext, securityToken, userState);
        }

        /// <summary>
        /// Raised with the long segment count for the channel, collection and search context given
        /// to the request.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<long>> GetChannelSegmentInfoCountCompleted;

        /// <summary>
        /// Convenience overload: every argument is forwarded unchanged, and userState is null.
        /// </summary>
        public override void GetChannelSegmentInfoListAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken)
        {
            GetChannelSegmentInfoListAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
        }

        /// <summary>
        /// startIndex and endIndex go to the inner call exactly as given. The adapter does no range
        /// check, so an endIndex below startIndex reaches the service unchanged.
        /// </summary>
        public override void GetChannelSegmentInfoListAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState)
        {
            if (TryMarkHooked())
            this.m_client.GetChannelSegmentInfoListCompleted +=
            delegate(object sender, GetChannelSegmentInfoListCompletedEventArgs e)
            {
                if (this.GetChannelSegmentInfoListCompleted != null)
                {
                    if (e.Error == null)
                        this.GetChannelSegmentInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentSearchInfo[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        this.GetChannelSegmentInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentSearchInfo[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            // searchContext is passed on as the same argument; the adapter neither inspects nor
            // alters it.
            this.m_client.GetChannelSegmentInfoListAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, userState);
        }

        public override event EventHandler<AsyncCompletedEventArgs<SegmentSearchInfo[]>> GetChannelSegmentInfoListCompleted;

        /// <summary>
        /// Paged counterpart of the list request; it forwards with a null userState.
        /// </summary>
        public override void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken)
        {
            GetChannelSegmentInfoListPageAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
        }

        /// <summary>
        /// Takes the same arguments as GetChannelSegmentInfoListAsync, but the handler delivers a
        /// single SegmentSearchInfoListPage instead of a SegmentSearchInfo array.
        /// </summary>
        public override void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState)
        {
            if (TryMarkHooked())
            this.m_client.GetChannelSegmentInfoListPageCompleted +=
            delegate(object sender, GetChannelSegmentInfoListPageCompletedEventArgs e)
            {
                if (this.GetChannelSegmentInfoListPageCompleted != null)
                {
                    if (e.Error == null)
                        this.GetChannelSegmentInfoListPageCompleted(this, new AsyncCompletedEventArgs<SegmentSearchInfoListPage>(e.Result, e.Cancelled, e.UserState));
                    else
                        this.GetChannelSegmentInfoListPageCompleted(this, new AsyncCompletedEventArgs<SegmentSearchInfoListPage>(e.Error, e.Cancelled, e.UserState));
                }
            };
            this.m_client.GetChannelSegmentInfoListPageAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, userState);
        }

        /// <summary>
        /// Raised with the SegmentSearchInfoListPage result, or with the error from the inner call.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<SegmentSearchInfoListPage>> GetChannelSegmentInfoListPageCompleted;

        /// <summary>
        /// Collection requests take both channelId and collectionId, and both are forwarded to the
        /// inner client in that order.
        /// </summary>
        public override void GetCollectionExtendedInfoAsync(long channelId, long collectionId, string securityToken)
        {
            if (TryMarkHooked())
            this.m_client.GetCollectionExtendedInfoCompleted +=
            delegate(object sender, GetCollectionExtendedInfoCompletedEventArgs e)
            {
                if (this.GetCollectionExtendedInfoCompleted != null)
                {
                    if (e.Error == null)
                        this.GetCollectionExtendedInfoCompleted(this, new AsyncCompletedEventArgs<CollectionExtended>(e.Result, e.Cancelled, e.UserState));
                    else
                        this.GetCollectionExtendedInfoCompleted(this, new AsyncCompletedEventArgs<CollectionExtended>(e.Error, e.Cancelled, e.UserState));
                }
            };
            this.m_client.GetCollectionExtendedInfoAsync(channelId, collectionId, securityToken);
        }

        public override event EventHandler<AsyncCompletedEventArgs<CollectionExtended>> GetCollectionExtendedInfoCompleted;

        /// <summary>
        /// Delivers a CollectionBasic. Like GetChannelInfoAsync, its handler uses the fully
        /// qualified Renmevik.Library.Web event-args type.
        /// </summary>
        public override void GetCollectionInfoAsync(long channelId, long collectionId, string securityToken)
        {
            if (TryMarkHooked())
            this.m_client.GetCollectionInfoCompleted +=
            delegate(object sender, Renmevik.Library.Web.GetCollectionInfoCompletedEventArgs e)
            {
                if (this.GetCollectionInfoCompleted != null)
                {
                    if (e.Error == null)
                        this.GetCollectionInfoCompleted(this, new AsyncCompletedEventArgs<CollectionBasic>(e.Result, e.Cancelled, e.UserState));
                    else
                        this.GetCollectionInfoCompleted(this, new AsyncCompletedEventArgs<CollectionBasic>(e.Error, e.Cancelled, e.UserState));
                }
            };
            this.m_client.GetCollectionInfoAsync(channelId, collectionId, securityToken);
        }

        public override event EventHandler<AsyncCompletedEventArgs<CollectionBasic>> GetCollectionInfoCompleted;

        /// <summary>
        /// The seated members arrive as a UserInfo array on success. On failure, only the exception
        /// is forwarded.
        /// </summary>
        public override void GetCollectionSeatedMemberListAsync(long channelId, long collectionId, string securityToken)
        {
            if (TryMarkHooked())
            this.m_client.GetCollectionSeatedMemberListCompleted +=
            delegate(object sender, GetCollectionSeatedMemberListCompletedEventArgs e)
            {
                if (this.GetCollectionSeatedMemberListCompleted != null)
                {
                    if (e.Error == null)
                        this.GetCollectionSeatedMemberListCompleted(this, new AsyncCompletedEventArgs<UserInfo[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        this.GetCollectionSeatedMemberListCompleted(this, new AsyncCompletedEventArgs<UserInfo[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            this.m_client.GetCollectionSeatedMemberListAsync(channelId, collectionId, securityToken);
        }

        public override event EventHandler<AsyncCompletedEventArgs<UserInfo[]>> GetCollectionSeatedMemberListCompleted;

        /// <summary>
        /// navigationPath and documentIsTarget are forwarded unchanged. documentIsTarget stays the
        /// last argument in the inner call as well.
        /// </summary>
        public override void GetFilterListAsync(long channelId, long collectionId, NavigationPath navigationPath, string securityToken, bool documentIsTarget)
        {
            if (TryMarkHooked())
            this.m_client.GetFilterListCompleted +=
            delegate(object sender, GetFilterListCompletedEventArgs e)
            {
                if (this.GetFilterListCompleted != null)
                {
                    // The FilteringKeywordLists result is wrapped only when e.Error is null,
                    // matching the other handlers.
                    if (e.Error == null)
                        this.GetFilterListCompleted(this, new AsyncCompletedEventArgs<FilteringKeywordLists>(e.Result, e.Cancelled, e.UserState));
                    else
                        this.GetFilterListCompleted(this, new AsyncCompletedEventArgs<FilteringKeywordLists>(e.Error, e.Cancelled, e.UserState));
                }
            };
            this.m_client.GetFilterListAsync(channelId, collectionId, navigationPath, securityToken, documentIsTarget);
        }

        public override event EventHandler<AsyncCompletedEventArgs<FilteringKeywordLists>> GetFilterListCompleted;

        /// <summary>
        /// Unlike the list request below, the count takes collectionId and matchId but no
        /// channelId. It reports an int rather than the long used for segment counts.
        /// </summary>
        public override void GetHighQualityVideoFileCountAsync(long collectionId, long matchId, string securityToken)
        {
            if (TryMarkHooked())
            this.m_client.GetHighQualityVideoFileCountCompleted +=
            delegate(object sender, GetHighQualityVideoFileCountCompletedEventArgs e)
            {
                if (this.GetHighQualityVideoFileCountCompleted != null)
                {
                    if (e.Error == null)
                        this.GetHighQualityVideoFileCountCompleted(this, new AsyncCompletedEventArgs<int>(e.Result, e.Cancelled, e.UserState));
                    else
                        this.GetHighQualityVideoFileCountCompleted(this, new AsyncCompletedEventArgs<int>(e.Error, e.Cancelled, e.UserState));
                }
            };
            this.m_client.GetHighQualityVideoFileCountAsync(collectionId, matchId, securityToken);
        }

        /// <summary>
        /// Raised with the int file count, or with the error from the inner call.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<int>> GetHighQualityVideoFileCountCompleted;

        /// <summary>
        /// The list request adds channelId in front of collectionId and matchId. The handler
        /// delivers a DownloadFileInfo array on GetHighQualityVideoFileListCompleted.
        /// </summary>
        public override void GetHighQualityVideoFileListAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            if (TryMarkHooked())
            this.m_client.GetHighQualityVideoFileListCompleted +=
            delegate(object sender, GetHighQualityVideoFileListCompletedEventArgs e)
            {
                if (this.GetHighQualityVideoFileListCompleted != null)
                {
                    if (e.Error == null)
                        this.GetHighQualityVideoFileListCompleted(this, new AsyncCompletedEventArgs<DownloadFileInfo[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        this.GetHighQualityVideoFileListCompleted(this, new AsyncCompletedEventArgs<DownloadFileInfo[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            // Started after the optional subscription, as in every other request method here.
            this.m_client.GetHighQualityVideoFileListAsync(channelId, collectionId, matchId, securityToken);
        }

        #endregion
    }
}
