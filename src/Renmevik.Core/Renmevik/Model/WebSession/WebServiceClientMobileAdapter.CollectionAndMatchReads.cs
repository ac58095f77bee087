/*
 * Wraps the service client `m_client` for segment, collection, keyword and match queries, starting
 * each request on it and re-raising its reply as this class's own typed Completed event. Each
 * implemented method follows the same steps under `m_mutex`: clear the pending timer, reset
 * `m_hasTimedOut`, increment `m_counter`, arm a one-shot timeout, attach a completion handler when
 * `TryMarkHooked` returns true, then start the service call tagged with `m_counter`. These methods
 * share the counter, timer and timeout flag, so starting a request here supersedes the previous
 * one, and replies carrying an older tag are dropped. Several members only throw
 * `NotImplementedException`.
 */
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.SessionModel.WebSessionModel;
using System;
using System.ComponentModel;
using System.Linq;

namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClientMobileAdapter : WebServiceClientAdapterBase, IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientUpload, IWebServiceClientAccount, IWebServiceClientActivation
    {
        #region Public Methods

        /// <summary>
        /// Convenience overload that passes a null `userState`, so the Completed event reports null
        /// as its user state.
        /// </summary>
        public override void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, SearchContext searchContext, string securityToken)
        {
            GetChannelSegmentInfoCountAsync(channelId, collectionId, searchContext, securityToken, null);
        }

        /// <summary>
        /// Counts matching segments through `CountSearchSegmentInChannelAsync`; unlike the list
        /// methods, this always uses the channel call and forwards `collectionId` to it rather than
        /// branching on it.
        /// </summary>
        public override void GetChannelSegmentInfoCountAsync(long channelId, long collectionId, SearchContext searchContext, string securityToken, object userState)
        {
            // Everything up to starting the service call runs under `m_mutex`, the same lock the
            // timeout and completion handlers take, so they can't see a half-reset counter or
            // flag.
            lock (m_mutex)
            {
                // Stops the timer left by the previous request before `m_timeout` is replaced, so
                // the older request's timeout can't fire and report a `TimeoutException` for this
                // one.
                StopTimeoutTimer();
                // Clears the flag a past timeout may have set; without this, every reply after one
                // timeout would be ignored.
                m_hasTimedOut = false;
                // The new value becomes this request's tag. Any reply still in flight carries a
                // smaller number and is discarded when it arrives.
                m_counter++;
                // Stored in a field rather than captured, because the completion handler below may
                // have been attached by an earlier call; reading the field makes it report the
                // `userState` of the latest request.
                m_countSegmentUserState = userState;

                // One-shot timer of `TIMEOUT` seconds (the constructor receives milliseconds,
                // hence `* 1000`). If it fires first, it sets `m_hasTimedOut` so the late reply is
                // dropped, and raises the event with a `TimeoutException` and `cancelled` false.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (GetChannelSegmentInfoCountCompleted != null)
                            GetChannelSegmentInfoCountCompleted?.Invoke(this, new AsyncCompletedEventArgs<long>(new TimeoutException(), false, userState));
                    }
                });


                // The handler is attached only when `TryMarkHooked` returns true; otherwise the
                // handler attached earlier serves this request too, which is why it reads shared
                // fields instead of this call's arguments.
                if (TryMarkHooked())
                {
                    m_client.CountSearchSegmentInChannelCompleted += delegate(object sender, CountSearchSegmentInChannelCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            // The timer is stopped as soon as any reply arrives, before the
                            // staleness check below.
                            StopTimeoutTimer();

                            // Example: request A is sent with tag 5, then request B bumps
                            // `m_counter` to 6; when A's reply arrives, 5 < 6 and it is ignored. A
                            // reply arriving after the timeout fired is also ignored, so
                            // subscribers see at most one of timeout or result for that request.
                            if (m_hasTimedOut || (int)e.UserState < m_counter) //ignore this call
                                return;

                            if (GetChannelSegmentInfoCountCompleted != null)
                            {
                                // A successful reply passes `e.Result` through as the count; on
                                // failure the service error is forwarded as the event's error,
                                // keeping the service's cancelled flag in both cases.
                                if (e.Error == null)
                                    GetChannelSegmentInfoCountCompleted(this, new AsyncCompletedEventArgs<long>(e.Result, e.Cancelled, m_countSegmentUserState));
                                else
                                    GetChannelSegmentInfoCountCompleted(this, new AsyncCompletedEventArgs<long>(e.Error, e.Cancelled, m_countSegmentUserState));
                            }
                        }
                    };
                }

                // `m_counter` is sent as the request's user state, and the reply carries it back
                // as `e.UserState` for the staleness check; the token is passed through
                // `GetSecurityToken` before use.
                m_client.CountSearchSegmentInChannelAsync(channelId, collectionId, searchContext, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Raised once per request: with the count, the service error, or a `TimeoutException`,
        /// unless a newer request supersedes it.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<long>> GetChannelSegmentInfoCountCompleted;

        /// <summary>
        /// Holds the `userState` of the most recent segment-count request for the shared completion
        /// handler to report.
        /// </summary>
        private object m_countSegmentUserState;

        
        /// <summary>
        /// Convenience overload forwarding a null `userState`.
        /// </summary>
        public override void GetChannelSegmentInfoListAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken)
        {
            GetChannelSegmentInfoListAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);
        }

        /// <summary>
        /// Fetches one index range of matching segments. A `collectionId` of zero or less searches
        /// the whole channel; a positive id searches that collection only. Example: `collectionId`
        /// 0 goes to `SearchSegmentInChannelWithPagingAsync`, `collectionId` 12 to
        /// `SearchSegmentInCollectionWithPagingAsync`.
        /// </summary>
        public override void GetChannelSegmentInfoListAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState)
        {
            // Non-positive ids take the channel-wide branch; each branch listens on a different
            // client event, so each has its own hook check and handler.
            if (collectionId <= 0)
            {
                lock (m_mutex)
                {
                    StopTimeoutTimer();
                    m_hasTimedOut = false;
                    m_counter++;

                    m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                    {
                        lock (m_mutex)
                        {
                            m_hasTimedOut = true;
                            // The timeout reports the `userState` captured from this call, even
                            // though the completion handler may report a different captured value.
                            GetChannelSegmentInfoListCompleted?.Invoke(this, new AsyncCompletedEventArgs<SegmentSearchInfo[]>(new TimeoutException(), false, userState));
                        }
                    });

                    // Channel-branch subscription: it is attached only when `TryMarkHooked()`
                    // returns true, so its captured `userState` comes from the call that attached
                    // it.
                    if (TryMarkHooked())
                    {

                        m_client.SearchSegmentInChannelWithPagingCompleted += delegate(object sender, SearchSegmentInChannelWithPagingCompletedEventArgs e)
                        {
                            lock (m_mutex)
                            {
                                StopTimeoutTimer();

                                // Same staleness rule as the other handlers: a tag below
                                // `m_counter` or a prior timeout means another request or the
                                // timer has already taken over.
                                if (m_hasTimedOut || (int)e.UserState < m_counter) //ignore this call
                                    return;

                                if (GetChannelSegmentInfoListCompleted != null)
                                {
                                    // On success the service's `SegmentSearchInfo` array is passed
                                    // on unchanged.
                                    if (e.Error == null)
                                        GetChannelSegmentInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentSearchInfo[]>(e.Result, e.Cancelled, userState));
                                    else
                                        GetChannelSegmentInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentSearchInfo[]>(e.Error, e.Cancelled, userState));
                                }
                            }
                        };
                    }

                    // The service takes int indices, so the long start and end are cast down;
                    // `collectionId` is still forwarded alongside `channelId`, with null for the
                    // third argument.
                    m_client.SearchSegmentInChannelWithPagingAsync(channelId, collectionId, null, searchContext, (int)startIndex, (int)endIndex, GetSecurityToken(securityToken), m_counter);
                }
            }
            else
            {
                lock (m_mutex)
                {
                    StopTimeoutTimer();
                    m_hasTimedOut = false;
                    m_counter++;

                    m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                    {
                        lock (m_mutex)
                        {
                            m_hasTimedOut = true;
                            GetChannelSegmentInfoListCompleted?.Invoke(this, new AsyncCompletedEventArgs<SegmentSearchInfo[]>(new TimeoutException(), false, userState));
                        }
                    });

                    // The key passed here names both this method and the collection event, and
                    // differs from the key `GetChannelSegmentInfoListPageAsync` uses for the same
                    // client event, so each method's subscription is checked under its own key.
                    if (TryMarkHooked(nameof(GetChannelSegmentInfoListAsync) + nameof(m_client.SearchSegmentInCollectionWithPagingCompleted)))
                    {

                        // Collection-branch handler; it mirrors the channel one but listens to the
                        // collection search's completion event.
                        m_client.SearchSegmentInCollectionWithPagingCompleted += delegate(object sender, SearchSegmentInCollectionWithPagingCompletedEventArgs e)
                        {
                            lock (m_mutex)
                            {
                                StopTimeoutTimer();

                                if (m_hasTimedOut || (int)e.UserState < m_counter) //ignore this call
                                    return;

                                if (GetChannelSegmentInfoListCompleted != null)
                                {
                                    if (e.Error == null)
                                        GetChannelSegmentInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentSearchInfo[]>(e.Result, e.Cancelled, userState));
                                    else
                                        GetChannelSegmentInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentSearchInfo[]>(e.Error, e.Cancelled, userState));
                                }
                            }
                        };
                    }

                    // The collection search needs no channel id; only `collectionId`, the search
                    // context and the cast index range are sent.
                    m_client.SearchSegmentInCollectionWithPagingAsync(collectionId, null, searchContext, (int)startIndex, (int)endIndex, GetSecurityToken(securityToken), m_counter);
                }
            }
        }

        /// <summary>
        /// Raised with the page of segments, the service error, or a `TimeoutException`.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<SegmentSearchInfo[]>> GetChannelSegmentInfoListCompleted;

        /// <summary>
        /// Convenience overload forwarding a null `userState`.
        /// </summary>
        public override void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken)
        {
            GetChannelSegmentInfoListPageAsync(channelId, collectionId, searchContext, startIndex, endIndex, securityToken, null);   
        }

        /// <summary>
        /// Same routing as `GetChannelSegmentInfoListAsync` (channel search when `collectionId
        /// &lt;= 0`, collection search otherwise), but the result is wrapped into a
        /// `SegmentSearchInfoListPage` that also carries the total hit count.
        /// </summary>
        public override void GetChannelSegmentInfoListPageAsync(long channelId, long collectionId, SearchContext searchContext, long startIndex, long endIndex, string securityToken, object userState)
        {
            if (collectionId <= 0)
            {
                lock (m_mutex)
                {
                    StopTimeoutTimer();
                    m_hasTimedOut = false;
                    m_counter++;

                    m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                    {
                        lock (m_mutex)
                        {
                            m_hasTimedOut = true;
                            GetChannelSegmentInfoListPageCompleted?.Invoke(this, new AsyncCompletedEventArgs<SegmentSearchInfoListPage>(new TimeoutException(), false, userState));
                        }
                    });

                    if (TryMarkHooked())
                    {

                        m_client.SearchSegmentInChannelWithPagingCompleted += delegate(object sender, SearchSegmentInChannelWithPagingCompletedEventArgs e)
                        {
                            lock (m_mutex)
                            {
                                StopTimeoutTimer();

                                if (m_hasTimedOut || (int)e.UserState < m_counter) //ignore this call
                                    return;

                                if (GetChannelSegmentInfoListPageCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        // Packs the returned segments with `e.totalCount`, the
                                        // total reported by the service beside this page, so
                                        // callers can size paging from one reply.
                                        var page = new SegmentSearchInfoListPage();
                                        page.SegmentList = e.Result;
                                        page.TotalSegmentCount = e.totalCount;

                                        GetChannelSegmentInfoListPageCompleted(this, new AsyncCompletedEventArgs<SegmentSearchInfoListPage>(page, e.Cancelled, userState));
                                    }
                                    else
                                        GetChannelSegmentInfoListPageCompleted(this, new AsyncCompletedEventArgs<SegmentSearchInfoListPage>(e.Error, e.Cancelled, userState));
                                }
                            }
                        };
                    }

                    // Same channel call and arguments as the list method; only the shape of the
                    // result handed to subscribers differs.
                    m_client.SearchSegmentInChannelWithPagingAsync(channelId, collectionId, null, searchContext, (int)startIndex, (int)endIndex, GetSecurityToken(securityToken), m_counter);
                }
            }
            else
            {
                lock (m_mutex)
                {
                    StopTimeoutTimer();
                    m_hasTimedOut = false;
                    m_counter++;

                    m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                    {
                        lock (m_mutex)
                        {
                            m_hasTimedOut = true;
                            GetChannelSegmentInfoListPageCompleted?.Invoke(this, new AsyncCompletedEventArgs<SegmentSearchInfoListPage>(new TimeoutException(), false, userState));
                        }
                    });

                    // Uses its own key for the collection event, distinct from the list method's,
                    // so this subscription is checked independently.
                    if (TryMarkHooked(nameof(GetChannelSegmentInfoListPageAsync) + nameof(m_client.SearchSegmentInCollectionWithPagingCompleted)))
                    {

                        m_client.SearchSegmentInCollectionWithPagingCompleted += delegate(object sender, SearchSegmentInCollectionWithPagingCompletedEventArgs e)
                        {
                            lock (m_mutex)
                            {
                                StopTimeoutTimer();

                                if (m_hasTimedOut || (int)e.UserState < m_counter) //ignore this call
                                    return;

                                if (GetChannelSegmentInfoListPageCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        // Same packing as the channel branch: this page's segments
                                        // plus the service's total count.
                                        var page = new SegmentSearchInfoListPage();
                                        page.SegmentList = e.Result;
                                        page.TotalSegmentCount = e.totalCount;

                                        GetChannelSegmentInfoListPageCompleted(this, new AsyncCompletedEventArgs<SegmentSearchInfoListPage>(page, e.Cancelled, userState));
                                    }
                                    else
                                        GetChannelSegmentInfoListPageCompleted(this, new AsyncCompletedEventArgs<SegmentSearchInfoListPage>(e.Error, e.Cancelled, userState));
                                }
                            }
                        };
                    }

                    // Collection search for the page variant; the channel id is not sent.
                    m_client.SearchSegmentInCollectionWithPagingAsync(collectionId, null, searchContext, (int)startIndex, (int)endIndex, GetSecurityToken(securityToken), m_counter);
                }
            }
        }

        public override event EventHandler<AsyncCompletedEventArgs<SegmentSearchInfoListPage>> GetChannelSegmentInfoListPageCompleted;

        /// <summary>
        /// Not supported here: it throws at once, so `GetCollectionExtendedInfoCompleted` is never
        /// raised; the discard only reads the event.
        /// </summary>
        public override void GetCollectionExtendedInfoAsync(long channelId, long collectionId, string securityToken)
        {
            _ = GetCollectionExtendedInfoCompleted;
            throw new NotImplementedException("WebServiceClientMobileAdapter::GetCollectionExtendedInfoAsync");
        }

        public override event EventHandler<AsyncCompletedEventArgs<CollectionExtended>> GetCollectionExtendedInfoCompleted;

        /// <summary>
        /// Looks up a single collection by id; `channelId` is not forwarded to the service, and
        /// this method is not an override, unlike most in this class.
        /// </summary>
        public void GetCollectionInfoAsync(long channelId, long collectionId, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        // This method has no `userState` parameter, so the timeout and both
                        // outcomes report null as the user state.
                        GetCollectionInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<CollectionBasic>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    // The parameter type is fully qualified, naming the
                    // `GetCollectionInfoCompletedEventArgs` from
                    // `Renmevik.SessionModel.WebSessionModel`.
                    m_client.GetCollectionInfoCompleted += delegate(object sender, Renmevik.SessionModel.WebSessionModel.GetCollectionInfoCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut || (int)e.UserState < m_counter) //ignore this call
                                return;

                            if (GetCollectionInfoCompleted != null)
                            {
                                // On success the `CollectionBasic` from the service is passed
                                // through as is.
                                if (e.Error == null)
                                    GetCollectionInfoCompleted(this, new AsyncCompletedEventArgs<CollectionBasic>(e.Result, e.Cancelled, null));
                                else
                                    GetCollectionInfoCompleted(this, new AsyncCompletedEventArgs<CollectionBasic>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                // Only `collectionId` and the token reach the service, tagged with `m_counter`
                // like every request here.
                m_client.GetCollectionInfoAsync(collectionId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event EventHandler<AsyncCompletedEventArgs<CollectionBasic>> GetCollectionInfoCompleted;

        /// <summary>
        /// Not supported here: throws immediately, so `GetCollectionSeatedMemberListCompleted`
        /// never fires.
        /// </summary>
        public override void GetCollectionSeatedMemberListAsync(long channelId, long collectionId, string securityToken)
        {
            _ = GetCollectionSeatedMemberListCompleted;
            throw new NotImplementedException("WebServiceClientMobileAdapter::GetCollectionSeatedMemberListAsync");
        }

        public override event EventHandler<AsyncCompletedEventArgs<UserInfo[]>> GetCollectionSeatedMemberListCompleted;

        /// <summary>
        /// Not supported here: throws immediately, and the `navigationPath` and `documentIsTarget`
        /// arguments are never used.
        /// </summary>
        public override void GetFilterListAsync(long channelId, long collectionId, NavigationPath navigationPath, string securityToken, bool documentIsTarget)
        {
            _ = GetFilterListCompleted;
            throw new NotImplementedException("WebServiceClientMobileAdapter::GetFilterListAsync");
        }

        public override event EventHandler<AsyncCompletedEventArgs<FilteringKeywordLists>> GetFilterListCompleted;

        /// <summary>
        /// Fetches keyword lists for segments of one match, optionally excluding the comment
        /// segment type, and converts the service's items into `KeywordListWithId` objects.
        /// </summary>
        public override void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        // Timeout and results report a null user state; this method takes none.
                        GetSegmentKeywordListWithIdListCompleted?.Invoke(this, new AsyncCompletedEventArgs<KeywordListWithId[]>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetSegmentKeywordListWithIdListCompleted += delegate(object sender, Renmevik.SessionModel.WebSessionModel.GetSegmentKeywordListWithIdListCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut || (int)e.UserState < m_counter) //ignore this call
                                return;

                            if (GetSegmentKeywordListWithIdListCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // The output array has the same length as the reply, so an
                                    // empty reply yields an empty array; each element is rebuilt
                                    // field by field because the service item type is not the
                                    // `KeywordListWithId` type subscribers receive.
                                    KeywordListWithId[] tmpTagList = new KeywordListWithId[e.Result.Length];
                                    for (int i = 0; i < e.Result.Length; i++)
                                    {
                                        KeywordListWithId tmpTag = new KeywordListWithId();
                                        // Only `Id` and `KeywordList` are carried over into the
                                        // new object; the order of the reply is kept.
                                        tmpTag.Id = e.Result[i].Id;
                                        tmpTag.KeywordList = e.Result[i].KeywordList;
                                        tmpTagList[i] = tmpTag;
                                    }
                                    GetSegmentKeywordListWithIdListCompleted(this, new AsyncCompletedEventArgs<KeywordListWithId[]>(tmpTagList, e.Cancelled, null));
                                }
                                else
                                    GetSegmentKeywordListWithIdListCompleted(this, new AsyncCompletedEventArgs<KeywordListWithId[]>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                // `excludeCommentSegmentType` is passed straight through; filtering happens in the
                // service call, not in this class.
                m_client.GetSegmentKeywordListWithIdListAsync(matchId, excludeCommentSegmentType, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Raised with the converted keyword lists, the service error, or a `TimeoutException`.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<KeywordListWithId[]>> GetSegmentKeywordListWithIdListCompleted;

        /// <summary>
        /// Same conversion as `GetSegmentKeywordListWithIdListAsync`, but the segments are chosen
        /// by an explicit id array instead of by match.
        /// </summary>
        public override void GetSegmentKeywordListWithIdListFromIdListAsync(long[] segmentIdList, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        GetSegmentKeywordListWithIdListFromIdListCompleted?.Invoke(this, new AsyncCompletedEventArgs<KeywordListWithId[]>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetSegmentKeywordListWithIdListFromIdListCompleted += delegate(object sender, GetSegmentKeywordListWithIdListFromIdListCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut || (int)e.UserState < m_counter) //ignore this call
                                return;

                            if (GetSegmentKeywordListWithIdListFromIdListCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // Converts each service item into a `KeywordListWithId` at the
                                    // same index; an empty reply gives an empty array.
                                    KeywordListWithId[] tmpTagList = new KeywordListWithId[e.Result.Length];
                                    for (int i = 0; i < e.Result.Length; i++)
                                    {
                                        KeywordListWithId tmpTag = new KeywordListWithId();
                                        tmpTag.Id = e.Result[i].Id;
                                        tmpTag.KeywordList = e.Result[i].KeywordList;
                                        tmpTagList[i] = tmpTag;
                                    }
                                    GetSegmentKeywordListWithIdListFromIdListCompleted(this, new AsyncCompletedEventArgs<KeywordListWithId[]>(tmpTagList, e.Cancelled, null));
                                }
                                else
                                    GetSegmentKeywordListWithIdListFromIdListCompleted(this, new AsyncCompletedEventArgs<KeywordListWithId[]>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                // The id array is forwarded as given, with no filtering or checks in this method.
                m_client.GetSegmentKeywordListWithIdListFromIdListAsync(segmentIdList, GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event EventHandler<AsyncCompletedEventArgs<KeywordListWithId[]>> GetSegmentKeywordListWithIdListFromIdListCompleted;

        /// <summary>
        /// Not supported here: throws immediately; `GetHighQualityVideoFileCountCompleted` is never
        /// raised.
        /// </summary>
        public override void GetHighQualityVideoFileCountAsync(long collectionId, long matchId, string securityToken)
        {
            _ = GetHighQualityVideoFileCountCompleted;
            throw new NotImplementedException("WebServiceClientMobileAdapter::GetHighQualityVideoFileCountAsync");
        }

        public override event EventHandler<AsyncCompletedEventArgs<int>> GetHighQualityVideoFileCountCompleted;

        /// <summary>
        /// Not supported here: throws immediately; `GetHighQualityVideoFileListCompleted` is never
        /// raised.
        /// </summary>
        public override void GetHighQualityVideoFileListAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            _ = GetHighQualityVideoFileListCompleted;
            throw new NotImplementedException("WebServiceClientMobileAdapter::GetHighQualityVideoFileListAsync");
        }

        public override event EventHandler<AsyncCompletedEventArgs<DownloadFileInfo[]>> GetHighQualityVideoFileListCompleted;

        /// <summary>
        /// Both overloads throw immediately, so `GetManageableCollectionListCompleted` never fires
        /// whichever overload is called.
        /// </summary>
        public override void GetManageableCollectionListAsync(long channelId, string securityToken)
        {
            _ = GetManageableCollectionListCompleted;
            throw new NotImplementedException("WebServiceClientMobileAdapter::GetManageableCollectionListAsync");
        }

        /// <summary>
        /// The overload with a user state throws the same exception and ignores `userState`.
        /// </summary>
        public override void GetManageableCollectionListAsync(long channelId, string securityToken, object userState)
        {
            _ = GetManageableCollectionListCompleted;
            throw new NotImplementedException("WebServiceClientMobileAdapter::GetManageableCollectionListAsync");
        }

        public override event EventHandler<AsyncCompletedEventArgs<CollectionBasic[]>> GetManageableCollectionListCompleted;

        /// <summary>
        /// Fetches extended info for one match; the service receives `channelId` and `matchId`,
        /// while `collectionId` is accepted but not sent. Not an override, like
        /// `GetCollectionInfoAsync`.
        /// </summary>
        public void GetMatchExtendedInfoAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        GetMatchExtendedInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<MatchExtended>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetMatchExtendedInfoCompleted += delegate(object sender, Renmevik.SessionModel.WebSessionModel.GetMatchExtendedInfoCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut || (int)e.UserState < m_counter) //ignore this call
                                return;

                            if (GetMatchExtendedInfoCompleted != null)
                            {
                                // On success the service's `MatchExtended` is passed through; the
                                // user state is always null.
                                if (e.Error == null)
                                    GetMatchExtendedInfoCompleted(this, new AsyncCompletedEventArgs<MatchExtended>(e.Result, e.Cancelled, null));
                                else
                                    GetMatchExtendedInfoCompleted(this, new AsyncCompletedEventArgs<MatchExtended>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // Tagged with `m_counter` so a reply to an earlier request can be told apart and
                // dropped.
                m_client.GetMatchExtendedInfoAsync(channelId, matchId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event EventHandler<AsyncCompletedEventArgs<MatchExtended>> GetMatchExtendedInfoCompleted;

        /// <summary>
        /// Gets basic info for one match by asking the service for document info of a one-element
        /// id list and taking the first entry; `channelId` and `collectionId` are not sent.
        /// </summary>
        public override void GetMatchInfoAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        GetMatchInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<MatchBasic>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    // Listens on the document info list event, not a match-specific one, because
                    // that is the call started below.
                    m_client.GetDocumentInfoListCompleted += delegate(object sender, Renmevik.SessionModel.WebSessionModel.GetDocumentInfoListCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut || (int)e.UserState < m_counter) //ignore this call
                                return;

                            if (GetMatchInfoCompleted != null)
                            {
                                // `FirstOrDefault` gives the single expected entry, or the default
                                // value when the service returns an empty list, which then becomes
                                // the event's result.
                                if (e.Error == null)
                                    GetMatchInfoCompleted(this, new AsyncCompletedEventArgs<MatchBasic>(e.Result.FirstOrDefault(), e.Cancelled, null));
                                else
                                    GetMatchInfoCompleted(this, new AsyncCompletedEventArgs<MatchBasic>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                // Wraps `matchId` in a new one-element array to reuse the list lookup for a single
                // match.
                m_client.GetDocumentInfoListAsync(new long[] { matchId }, GetSecurityToken(securityToken), m_counter);
            }
        }


        /// <summary>
        /// Raised with the first `MatchBasic` from the reply (or the default value), the service
        /// error, or a `TimeoutException`.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<MatchBasic>> GetMatchInfoCompleted;

        /// <summary>
        /// Convenience overload forwarding a null `userState`.
        /// </summary>
        public override void GetMatchInfoCountAsync(long channelId, long collectionId, SearchContext searchcontext, string securityToken)
        {
            GetMatchInfoCountAsync(channelId, collectionId, searchcontext, securityToken, null);
        }

        /// <summary>
        /// Counts matching matches: a `collectionId` of zero or less counts across the channel, a
        /// positive id counts within that collection. Example: `collectionId` -1 calls
        /// `CountSearchMatchInChannelAsync` with the channel id; `collectionId` 7 calls
        /// `CountSearchMatchInCollectionAsync` with 7.
        /// </summary>
        public override void GetMatchInfoCountAsync(long channelId, long collectionId, SearchContext searchcontext, string securityToken, object userState)
        {
            if (collectionId <= 0)
            {
                lock (m_mutex)
                {
                    StopTimeoutTimer();
                    m_hasTimedOut = false;
                    m_counter++;

                    m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                    {
                        lock (m_mutex)
                        {
                            m_hasTimedOut = true;
                            GetMatchInfoCountCompleted?.Invoke(this, new AsyncCompletedEventArgs<long>(new TimeoutException(), false, userState));
                        }
                    });

                    // Channel-branch hook; once attached, later calls reuse this handler and its
                    // captured `userState`.
                    if (TryMarkHooked())
                    {
                        m_client.CountSearchMatchInChannelCompleted += delegate(object sender, Renmevik.SessionModel.WebSessionModel.CountSearchMatchInChannelCompletedEventArgs e)
                        {
                            lock (m_mutex)
                            {
                                StopTimeoutTimer();

                                if (m_hasTimedOut || (int)e.UserState < m_counter) //ignore this call
                                    return;

                                if (GetMatchInfoCountCompleted != null)
                                {
                                    if (e.Error == null)
                                        GetMatchInfoCountCompleted(this, new AsyncCompletedEventArgs<long>(e.Result, e.Cancelled, userState));
                                    else
                                        GetMatchInfoCountCompleted(this, new AsyncCompletedEventArgs<long>(e.Error, e.Cancelled, userState));
                                }
                            }
                        };
                    }
                    // The channel count sends only `channelId`, the search context and the token,
                    // not `collectionId`.
                    m_client.CountSearchMatchInChannelAsync(channelId, searchcontext, GetSecurityToken(securityToken), m_counter);
                }
            }
            else
            {
                lock (m_mutex)
                {
                    StopTimeoutTimer();
                    m_hasTimedOut = false;
                    m_counter++;

                    m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                    {
                        lock (m_mutex)
                        {
                            m_hasTimedOut = true;
                            GetMatchInfoCountCompleted?.Invoke(this, new AsyncCompletedEventArgs<long>(new TimeoutException(), false, userState));
                        }
                    });

                    // This branch's key is just the collection count event's name, so its
                    // subscription is checked apart from the channel one.
                    if (TryMarkHooked(nameof(m_client.CountSearchMatchInCollectionCompleted)))
                    {
                        m_client.CountSearchMatchInCollectionCompleted += delegate(object sender, Renmevik.SessionModel.WebSessionModel.CountSearchMatchInCollectionCompletedEventArgs e)
                        {
                            lock (m_mutex)
                            {
                                StopTimeoutTimer();

                                if (m_hasTimedOut || (int)e.UserState < m_counter) //ignore this call
                                    return;

                                if (GetMatchInfoCountCompleted != null)
                                {
                                    // The collection count is passed through unchanged on success.
                                    if (e.Error == null)
                                        GetMatchInfoCountCompleted(this, new AsyncCompletedEventArgs<long>(e.Result, e.Cancelled, userState));
                                    else
                                        GetMatchInfoCountCompleted(this, new AsyncCompletedEventArgs<long>(e.Error, e.Cancelled, userState));
                                }
                            }
                        };
                    }
                    // The collection count sends only `collectionId`; the channel id is not
                    // needed.
                    m_client.CountSearchMatchInCollectionAsync(collectionId, searchcontext, GetSecurityToken(securityToken), m_counter);
                }
            }
        }

        /// <summary>
        /// Raised with the count, the service error, or a `TimeoutException`.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<long>> GetMatchInfoCountCompleted;

        /// <summary>
        /// Forwards to the overload that also takes a user state, inserting null before
        /// `documentKind`; the argument order must match that overload.
        /// </summary>
        public override void GetMatchInfoListAsync(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken, Document.KindEnum? documentKind)
        {
            GetMatchInfoListAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null, documentKind);
        }

        #endregion
    }
}
