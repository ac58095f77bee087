/*
 * Forwards the adapter's match, scene, segment and navigation read calls to the generated service
 * client and turns each service completion into the adapter's own Completed event. Every call
 * repeats one sequence under m_mutex: it stops the running timeout, clears m_hasTimedOut,
 * increments the shared m_counter, starts a one-shot timer that raises the Completed event with a
 * TimeoutException, attaches the service handler when TryMarkHooked allows it, and then sends the
 * request tagged with m_counter. A handler drops a response if the timeout has already fired or if
 * its tag is below m_counter. Because that counter is shared, a response to an earlier request
 * from any of these methods is dropped once a later one has started. Before they are raised,
 * results are passed through or reshaped: a paging wrapper, a serialized tree list, copied
 * SceneBasic objects, or a filter that keeps Normal segments.
 */
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.SessionModel.WebSessionModel;
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Renmevik.Model.WebSession
{
	public partial class WebServiceClientMobileAdapter : WebServiceClientAdapterBase, IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientUpload, IWebServiceClientAccount, IWebServiceClientActivation
	{
        /// <summary>
        /// Holds the userState given to the most recent GetMatchInfoListAsync call. Its handlers
        /// read this field instead of a captured parameter, so a handler attached during an earlier
        /// call still reports the state of the request it is answering.
        /// </summary>
        private object m_matchInfoListUserState;

        /// <summary>
        /// Sends a match search and raises GetMatchInfoListCompleted with a MatchBasic array. A
        /// collectionId of zero or below (for example 0 or -1) searches the channel and applies the
        /// optional documentKind filter. A positive collectionId searches that collection instead,
        /// and documentKind is not used.
        /// </summary>
        public override void GetMatchInfoListAsync(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken, object userState, Document.KindEnum? documentKind)
        {
            // Channel branch. The check is on collectionId alone, so channelId is sent as given
            // even when it is zero or negative.
            if (collectionId <= 0)
            {
                lock (m_mutex)
                {
                    // The previous timer is stopped before m_timeout is replaced with this
                    // request's timer, and m_hasTimedOut is cleared so an earlier timeout does not
                    // make this request's response look expired.
                    this.StopTimeoutTimer();
                    this.m_hasTimedOut = false;
                    // The incremented value becomes this request's tag. For example, if m_counter
                    // was 7, the request goes out with 8, and a late response still carrying 7
                    // fails the check in the handler.
                    ++m_counter;
                    // Written inside the lock so the handler, which also takes m_mutex, cannot
                    // read a half-updated pairing of counter and state.
                    m_matchInfoListUserState = userState;

                    // TIMEOUT is multiplied by 1000 to form the timer argument. The callback
                    // captures this call's userState, so a timeout reports the caller that started
                    // it.
                    m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                    {
                        lock (m_mutex)
                        {
                            // Setting the flag under the lock means a response that arrives after
                            // the timeout is discarded by the handler rather than raising a second
                            // completion.
                            m_hasTimedOut = true;
                            // The cancelled flag is false, so subscribers see a timeout as an
                            // error carrying a TimeoutException, not as a cancellation.
                            this.GetMatchInfoListCompleted?.Invoke(this, new AsyncCompletedEventArgs<MatchBasic[]>(new TimeoutException(), false, userState));
                        }
                    });

                    // The service handler is attached only the first time this branch runs.
                    // Attaching it again would raise GetMatchInfoListCompleted once per attachment
                    // for the same response.
                    if (TryMarkHooked(nameof(m_client.SearchMatchInChannelWithPagingCompleted)))
                    {
                        // Runs for each SearchMatchInChannelWithPagingCompleted raised by the
                        // service client, and takes m_mutex so it cannot interleave with a new
                        // request being set up.
                        m_client.SearchMatchInChannelWithPagingCompleted += (object sender, SearchMatchInChannelWithPagingCompletedEventArgs e) =>
                        {
                            lock (m_mutex)
                            {
                                this.StopTimeoutTimer();
                                // The tag comes back as e.UserState and is compared with the
                                // current counter. A tag of 8 while m_counter is already 9 means a
                                // newer request exists, so this response is ignored.
                                if (m_hasTimedOut || (int)e.UserState < m_counter)
                                    return;

                                if (this.GetMatchInfoListCompleted != null)
                                {
                                    // A service error is passed through as the event's error.
                                    // Otherwise e.Result is handed over as is, without copying.
                                    if (e.Error == null)
                                        this.GetMatchInfoListCompleted(this, new AsyncCompletedEventArgs<MatchBasic[]>(e.Result, e.Cancelled, m_matchInfoListUserState));
                                    else
                                        this.GetMatchInfoListCompleted(this, new AsyncCompletedEventArgs<MatchBasic[]>(e.Error, e.Cancelled, m_matchInfoListUserState));
                                }
                            }
                        };
                    }

                    // The optional kind is narrowed to a byte, or sent as null when absent. The
                    // long page bounds are cast to int without a range check, so values outside
                    // the int range do not arrive unchanged. The call comes last in the locked
                    // block, after the timer and handler are in place.
                    m_client.SearchMatchInChannelWithPagingAsync(channelId,
                        documentKind.HasValue ? (byte)documentKind.Value : (byte?)null,
                        searchcontext,
                        (int)startIndex,
                        (int)endIndex,
                        this.GetSecurityToken(securityToken), m_counter);
                }
            }
            else
            {
                // Collection branch, taken for any positive collectionId; apart from the service
                // operation it uses, it has the same setup as the channel branch.
                lock (m_mutex)
                {
                    this.StopTimeoutTimer();
                    this.m_hasTimedOut = false;
                    ++m_counter;
                    m_matchInfoListUserState = userState;

                    m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                    {
                        lock (m_mutex)
                        {
                            m_hasTimedOut = true;
                            this.GetMatchInfoListCompleted?.Invoke(this, new AsyncCompletedEventArgs<MatchBasic[]>(new TimeoutException(), false, userState));
                        }
                    });

                    // Same guard as the channel branch, but it calls TryMarkHooked without an
                    // argument.
                    if (TryMarkHooked())
                    {
                        m_client.SearchMatchInCollectionWithPagingCompleted += (object sender, SearchMatchInCollectionWithPagingCompletedEventArgs e) =>
                        {
                            lock (m_mutex)
                            {
                                this.StopTimeoutTimer();
                                if (m_hasTimedOut || (int)e.UserState < m_counter)
                                    return;

                                if (this.GetMatchInfoListCompleted != null)
                                {
                                    if (e.Error == null)
                                        this.GetMatchInfoListCompleted(this, new AsyncCompletedEventArgs<MatchBasic[]>(e.Result, e.Cancelled, m_matchInfoListUserState));
                                    else
                                        this.GetMatchInfoListCompleted(this, new AsyncCompletedEventArgs<MatchBasic[]>(e.Error, e.Cancelled, m_matchInfoListUserState));
                                }
                            }
                        };
                    }

                    // The kind filter argument is null here, so documentKind has no effect on
                    // collection searches.
                    m_client.SearchMatchInCollectionWithPagingAsync(collectionId, null,
                         searchcontext,
                         (int)startIndex,
                         (int)endIndex,
                         this.GetSecurityToken(securityToken), m_counter);
                }
            }

        }
        /// <summary>
        /// Raised either by the timeout callback or by a service handler, and in both cases while
        /// m_mutex is held, so subscribers run inside the lock.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<Library.Base.MatchBasic[]>> GetMatchInfoListCompleted;

        /// <summary>
        /// Convenience overload that passes a null userState to the three-argument version.
        /// </summary>
        public override void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken)
        {
            GetMatchInfoListFromIdAsync(matchIdList, securityToken, null);
        }
        /// <summary>
        /// Looks up matches by their ids through the service's GetDocumentInfoList operation and
        /// raises GetMatchInfoListFromIdCompleted with the resulting MatchBasic array.
        /// </summary>
        public override void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken, object userState)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;
                ++m_counter;

                // Unlike GetMatchInfoListAsync, no userState field is written. Both the timeout
                // callback and the handler use the userState captured by their lambdas.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.GetMatchInfoListFromIdCompleted?.Invoke(this, new AsyncCompletedEventArgs<MatchBasic[]>(new TimeoutException(), false, userState));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetDocumentInfoListCompleted += (object sender, GetDocumentInfoListCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            // Same freshness rule as the other reads. A response is dropped if the
                            // timeout fired or a later request of any kind bumped m_counter.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.GetMatchInfoListFromIdCompleted != null)
                            {
                                if (e.Error == null)
                                    this.GetMatchInfoListFromIdCompleted(this, new AsyncCompletedEventArgs<MatchBasic[]>(e.Result, e.Cancelled, userState));
                                else
                                    this.GetMatchInfoListFromIdCompleted(this, new AsyncCompletedEventArgs<MatchBasic[]>(e.Error, e.Cancelled, userState));
                            }
                        }
                    };
                }

                // The id array is forwarded unchanged, and the current counter value goes along as
                // the service user state.
                m_client.GetDocumentInfoListAsync(matchIdList, this.GetSecurityToken(securityToken), m_counter);
            }
        }
        /// <summary>
        /// Raised with a MatchBasic array, a service error, or a TimeoutException, always from
        /// inside m_mutex.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<MatchBasic[]>> GetMatchInfoListFromIdCompleted;

        /// <summary>
        /// Convenience overload that passes a null userState.
        /// </summary>
        public override void GetMatchInfoListPageAsync(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken, Document.KindEnum? documentKind)
        {
            GetMatchInfoListPageAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null, documentKind);
        }

        /// <summary>
        /// Uses the same channel-or-collection routing as GetMatchInfoListAsync, but raises a
        /// MatchBasicListPage that pairs the returned matches with the service's total count, so
        /// callers can page through results.
        /// </summary>
        public override void GetMatchInfoListPageAsync(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken, object userState, Document.KindEnum? documentKind)
        {
            // A collectionId of zero or below selects the channel search, and only that branch
            // sends documentKind.
            if (collectionId <= 0)
            {
                lock (m_mutex)
                {
                    this.StopTimeoutTimer();
                    this.m_hasTimedOut = false;
                    ++m_counter;

                    // The callback raises GetMatchInfoListPageCompleted with a TimeoutException
                    // and this call's userState.
                    m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                    {
                    lock (m_mutex)
                        {
                            m_hasTimedOut = true;
                            this.GetMatchInfoListPageCompleted?.Invoke(this, new AsyncCompletedEventArgs<MatchBasicListPage>(new TimeoutException(), false, userState));
                        }
                    });

                    // Handler setup for the channel search in the paging variant, guarded by
                    // TryMarkHooked without an argument.
                    if (TryMarkHooked())
                    {
                        m_client.SearchMatchInChannelWithPagingCompleted += (object sender, SearchMatchInChannelWithPagingCompletedEventArgs e) =>
                           {
                               lock (m_mutex)
                               {
                                   this.StopTimeoutTimer();
                                   // A stale or timed-out response is discarded before any page
                                   // object is built.
                                   if (m_hasTimedOut || (int)e.UserState < m_counter)
                                       return;

                                   if (this.GetMatchInfoListPageCompleted != null)
                                   {
                                       if (e.Error == null)
                                       {
                                           // A fresh page object is built for each response.
                                           // MatchList receives e.Result directly.
                                           var result = new MatchBasicListPage();
                                           result.MatchList = e.Result;
                                           // The service's totalCount is converted to long to fit
                                           // TotalMatchCount, which can differ from the length of
                                           // MatchList when only one window was requested.
                                           result.TotalMatchCount = (long)e.totalCount;
                                           this.GetMatchInfoListPageCompleted(this, new AsyncCompletedEventArgs<MatchBasicListPage>(result, e.Cancelled, userState));
                                       }
                                       else
                                           this.GetMatchInfoListPageCompleted(this, new AsyncCompletedEventArgs<MatchBasicListPage>(e.Error, e.Cancelled, userState));
                                   }
                               }
                           };
                    }

                    // The page window is sent as int bounds, together with the current counter
                    // tag.
                    m_client.SearchMatchInChannelWithPagingAsync(channelId,
                        documentKind.HasValue ? (byte)documentKind.Value : (byte?)null,
                        searchcontext,
                        (int)startIndex,
                        (int)endIndex,
                        this.GetSecurityToken(securityToken), m_counter);
                }
            }
            else
            {
                // Collection branch of the paging variant, taken when collectionId is positive.
                lock (m_mutex)
                {
                    this.StopTimeoutTimer();
                    this.m_hasTimedOut = false;
                    ++m_counter;

                    m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                    {
                    lock (m_mutex)
                        {
                            m_hasTimedOut = true;
                            this.GetMatchInfoListPageCompleted?.Invoke(this, new AsyncCompletedEventArgs<MatchBasicListPage>(new TimeoutException(), false, userState));
                        }
                    });

                    // This branch passes the service event's name to TryMarkHooked, while the
                    // channel branch above calls it without an argument.
                    if (TryMarkHooked(nameof(m_client.SearchMatchInCollectionWithPagingCompleted)))
                    {
                        m_client.SearchMatchInCollectionWithPagingCompleted += (object sender, SearchMatchInCollectionWithPagingCompletedEventArgs e) =>
                        {
                            lock (m_mutex)
                            {
                                this.StopTimeoutTimer();
                                if (m_hasTimedOut || (int)e.UserState < m_counter)
                                    return;

                                if (this.GetMatchInfoListPageCompleted != null)
                                {
                                    if (e.Error == null)
                                    {

                                        // Same page construction as the channel branch: the
                                        // returned matches plus the service's totalCount as a
                                        // long.
                                        var result = new MatchBasicListPage();
                                        result.MatchList = e.Result;
                                        result.TotalMatchCount = (long)e.totalCount;
                                        this.GetMatchInfoListPageCompleted(this, new AsyncCompletedEventArgs<MatchBasicListPage>(result, e.Cancelled, userState));
                                    }
                                    else
                                        this.GetMatchInfoListPageCompleted(this, new AsyncCompletedEventArgs<MatchBasicListPage>(e.Error, e.Cancelled, userState));
                                }
                            }
                        };
                    }

                    // As in GetMatchInfoListAsync, the collection search sends null for the kind
                    // filter.
                    m_client.SearchMatchInCollectionWithPagingAsync(collectionId, null,
                         searchcontext,
                         (int)startIndex,
                         (int)endIndex,
                         this.GetSecurityToken(securityToken), m_counter);
                }
            }
        }
        /// <summary>
        /// Raised with a MatchBasicListPage, a service error, or a TimeoutException from inside
        /// m_mutex.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<MatchBasicListPage>> GetMatchInfoListPageCompleted;

        /// <summary>
        /// Convenience overload that forwards with a null userState.
        /// </summary>
        public override void GetNavigationGroupListAsync(long channelId, NavigationContext navigationContext, string securityToken, bool documentIsTarget)
        {
            this.GetNavigationGroupListAsync(channelId, navigationContext, securityToken, documentIsTarget, null);
        }
        /// <summary>
        /// Requests navigation groups for a channel and raises GetNavigationGroupListCompleted with
        /// a NavigationGroup array.
        /// </summary>
        public override void GetNavigationGroupListAsync(long channelId, NavigationContext navigationContext, string securityToken, bool documentIsTarget, object userState)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;
                ++m_counter;

                // The timer argument is TIMEOUT * 2 * 1000, twice the value the other reads in
                // this file use.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 2 * 1000, () =>
               {
                   lock (m_mutex)
                   {
                       m_hasTimedOut = true;
                       this.GetNavigationGroupListCompleted?.Invoke(this, new AsyncCompletedEventArgs<NavigationGroup[]>(new TimeoutException(), false, userState));
                   }
               });

                if (TryMarkHooked())
                {

                    m_client.GetNavigationGroupListCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.GetNavigationGroupListCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            // Responses are matched to requests by the counter tag, not by
                            // channelId, so a newer request for a different channel also makes
                            // this response stale.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.GetNavigationGroupListCompleted != null)
                            {
                                if (e.Error == null)
                                    this.GetNavigationGroupListCompleted(this, new AsyncCompletedEventArgs<NavigationGroup[]>(e.Result, e.Cancelled, userState));
                                else
                                    this.GetNavigationGroupListCompleted(this, new AsyncCompletedEventArgs<NavigationGroup[]>(e.Error, e.Cancelled, userState));
                            }
                        }
                    };
                }
                // documentIsTarget is placed before the security token, which differs from the
                // order of this method's own parameters.
                m_client.GetNavigationGroupListAsync(channelId, navigationContext, documentIsTarget, this.GetSecurityToken(securityToken), m_counter);
            }
        }
        /// <summary>
        /// Raised with a NavigationGroup array, a service error, or a TimeoutException from inside
        /// m_mutex.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<NavigationGroup[]>> GetNavigationGroupListCompleted;

        /// <summary>
        /// Requests the tree definitions for a channel. Subscribers receive them as a serialized
        /// byte array rather than as objects, and the user state in the event is null.
        /// </summary>
        public override void GetNavigationTreeDefinitionListAsync(long channelId, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;
                ++m_counter;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.GetNavigationTreeDefinitionListCompleted?.Invoke(this, new AsyncCompletedEventArgs<byte[]>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetNavigationTreeDefinitionListCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.GetNavigationTreeDefinitionListCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            // Stale or timed-out responses are dropped before any list is built or
                            // serialized.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.GetNavigationTreeDefinitionListCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // The definitions are gathered into a
                                    // NavigationTreeDefinitionList so that its ToBytes method can
                                    // produce the byte array this event carries.
                                    var list = new NavigationTreeDefinitionList();
                                    list.AddRange(e.Result);
                                    this.GetNavigationTreeDefinitionListCompleted(this, new AsyncCompletedEventArgs<byte[]>(list.ToBytes(), e.Cancelled, null));
                                }
                                else
                                    this.GetNavigationTreeDefinitionListCompleted(this, new AsyncCompletedEventArgs<byte[]>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                m_client.GetNavigationTreeDefinitionListAsync(channelId, this.GetSecurityToken(securityToken), m_counter);
            }            
        }
        /// <summary>
        /// Raised with the serialized tree definitions, a service error, or a TimeoutException. The
        /// user state is null in every case.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<byte[]>> GetNavigationTreeDefinitionListCompleted;

        public override void GetPromoMatchesListInCollectionAsync(long channelId, long collectionId, string securityToken)
        {
            throw new NotImplementedException("WebServiceClientMobileAdapter::GetPromoMatchesListInCollectionAsync");
        }
        public override event EventHandler<AsyncCompletedEventArgs<long[]>> GetPromoMatchesListInCollectionCompleted;

        /// <summary>
        /// Fetches extended data for one scene and raises GetSceneExtendedInfoCompleted with the
        /// service's SceneExtended result. The event's user state is null.
        /// </summary>
        public override void GetSceneExtendedInfoAsync(long sceneId, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;
                ++m_counter;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.GetSceneExtendedInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<SceneExtended>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetSceneExtendedInfoCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.GetSceneExtendedInfoCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            // Same freshness rule as the other reads: the timeout flag first, then
                            // the counter tag.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.GetSceneExtendedInfoCompleted != null)
                            {
                                if (e.Error == null)
                                    this.GetSceneExtendedInfoCompleted(this, new AsyncCompletedEventArgs<SceneExtended>(e.Result, e.Cancelled, null));
                                else
                                    this.GetSceneExtendedInfoCompleted(this, new AsyncCompletedEventArgs<SceneExtended>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                // sceneId is the second argument, and the first is a literal 0.
                m_client.GetSceneExtendedInfoAsync(0, sceneId, this.GetSecurityToken(securityToken), m_counter);
            }
        }
        /// <summary>
        /// Raised with a SceneExtended, a service error, or a TimeoutException from inside m_mutex.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<SceneExtended>> GetSceneExtendedInfoCompleted;

        /// <summary>
        /// Lists the scenes of one match in a collection through the service's
        /// GetSceneListForDocument operation, and raises them as newly built SceneBasic objects.
        /// </summary>
        public override void GetSceneInfoListAsync(long collectionId, long matchId, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;
                ++m_counter;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.GetSceneInfoListCompleted?.Invoke(this, new AsyncCompletedEventArgs<SceneBasic[]>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetSceneListForDocumentCompleted += (object sender, GetSceneListForDocumentCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            // A stale response is ignored here, so none of its scenes are copied.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.GetSceneInfoListCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // Each service scene becomes a new SceneBasic with its fields
                                    // copied one by one. Service order is kept, and an empty
                                    // service array yields an empty result array.
                                    var result = new System.Collections.Generic.List<SceneBasic>();
                                    foreach (var scene in e.Result)
                                    {
                                        var sceneBasic = new SceneBasic();
                                        sceneBasic.CueOut = scene.CueOut;
                                        sceneBasic.CueIn = scene.CueIn;
                                        sceneBasic.Description = scene.Description;
                                        sceneBasic.Id = scene.Id;
                                        sceneBasic.MediaPath = scene.MediaPath;
                                        sceneBasic.Name = scene.Name;
                                        // PDPreviewPath and PreviewPath are both set from the
                                        // service scene's PreviewPath.
                                        sceneBasic.PDPreviewPath = scene.PreviewPath;
                                        sceneBasic.PreviewPath = scene.PreviewPath;
                                        sceneBasic.Thumbnail = scene.Thumbnail;
                                        sceneBasic.MediaProperties = scene.MediaProperties;
                                        result.Add(sceneBasic);
                                    }
                                    this.GetSceneInfoListCompleted(this, new AsyncCompletedEventArgs<SceneBasic[]>(result.ToArray(), e.Cancelled, null));
                                }
                                else
                                    this.GetSceneInfoListCompleted(this, new AsyncCompletedEventArgs<SceneBasic[]>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                // The collection and match ids are forwarded as given, together with the counter
                // tag.
                m_client.GetSceneListForDocumentAsync(collectionId, matchId, this.GetSecurityToken(securityToken), m_counter);
            }
        }
        /// <summary>
        /// Raised with SceneBasic copies, a service error, or a TimeoutException. The user state is
        /// null.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<SceneBasic[]>> GetSceneInfoListCompleted;

        /// <summary>
        /// Fetches scenes by their ids through the service's GetScenesInfoList operation and
        /// converts them to SceneBasic in the same way as GetSceneInfoListAsync.
        /// </summary>
        public override void GetScenesInfoListAsync(long[] sceneIds, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;
                ++m_counter;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.GetScenesInfoListCompleted?.Invoke(this, new AsyncCompletedEventArgs<SceneBasic[]>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetScenesInfoListCompleted += (object sender, GetScenesInfoListCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            // Same freshness rule: a response is dropped after a timeout or once a
                            // newer request has raised m_counter.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.GetScenesInfoListCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // Field-by-field copy matching the one in
                                    // GetSceneInfoListAsync. A field added to SceneBasic has to be
                                    // copied in both places.
                                    var result = new System.Collections.Generic.List<SceneBasic>();
                                    foreach (var scene in e.Result)
                                    {
                                        var sceneBasic = new SceneBasic();
                                        sceneBasic.CueOut = scene.CueOut;
                                        sceneBasic.CueIn = scene.CueIn;
                                        sceneBasic.Description = scene.Description;
                                        sceneBasic.Id = scene.Id;
                                        sceneBasic.MediaPath = scene.MediaPath;
                                        sceneBasic.Name = scene.Name;
                                        sceneBasic.PDPreviewPath = scene.PreviewPath;
                                        sceneBasic.PreviewPath = scene.PreviewPath;
                                        sceneBasic.Thumbnail = scene.Thumbnail;
			                            sceneBasic.MediaProperties = scene.MediaProperties;	
                                        result.Add(sceneBasic);
                                    }
                                    this.GetScenesInfoListCompleted(this, new AsyncCompletedEventArgs<SceneBasic[]>(result.ToArray(), e.Cancelled, null));
                                }
                                else
                                    this.GetScenesInfoListCompleted(this, new AsyncCompletedEventArgs<SceneBasic[]>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                // The id array is forwarded unchanged with the counter tag.
                m_client.GetScenesInfoListAsync(sceneIds, this.GetSecurityToken(securityToken), m_counter);
            }
        }
        /// <summary>
        /// Raised with SceneBasic copies, a service error, or a TimeoutException from inside
        /// m_mutex.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<SceneBasic[]>> GetScenesInfoListCompleted;

        /// <summary>
        /// Fetches extended data for one segment and raises a newly built SegmentExtended rather
        /// than the service object.
        /// </summary>
        public override void GetSegmentExtendedInfoAsync(long segmentId, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;
                ++m_counter;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.GetSegmentExtendedInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<SegmentExtended>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetSegmentExtendedInfoCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.GetSegmentExtendedInfoCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            // A stale response is discarded before the result object is built.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.GetSegmentExtendedInfoCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // The new object's KeywordList and AudioCommentList are
                                    // appended to, not replaced, so they start out as whatever
                                    // SegmentExtended's construction leaves in them.
                                    var result = new SegmentExtended();
                                    result.KeywordList.AddRange(e.Result.KeywordList);
				                    result.DrawingUrl = e.Result.DrawingUrl;
                                    // A null AudioCommentList from the service is skipped, which
                                    // leaves the result's list as constructed instead of failing
                                    // in the loop.
                                    if (e.Result.AudioCommentList != null)
                                    {
                                        foreach (var audioComment in e.Result.AudioCommentList)
                                        {
                                            result.AudioCommentList.Add(audioComment);
                                        }
                                    }

                                    this.GetSegmentExtendedInfoCompleted(this, new AsyncCompletedEventArgs<SegmentExtended>(result, e.Cancelled, null));                                    
                                }
                                else
                                    this.GetSegmentExtendedInfoCompleted(this, new AsyncCompletedEventArgs<SegmentExtended>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                // Forwards the segment id with the security token and the counter tag.
                m_client.GetSegmentExtendedInfoAsync(segmentId, this.GetSecurityToken(securityToken), m_counter);
            }
        }
        /// <summary>
        /// Raised with the built SegmentExtended, a service error, or a TimeoutException. The user
        /// state is null.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<SegmentExtended>> GetSegmentExtendedInfoCompleted;

        public override void GetSegmentExtendedInfoListAsync(long matchId, bool excludeCommentSegmentType, string securityToken)
        {
            throw new NotImplementedException("WebServiceClientMobileAdapter::GetSegmentExtendedInfoListAsync");
        }
        public override event EventHandler<AsyncCompletedEventArgs<SegmentExtended[]>> GetSegmentExtendedInfoListCompleted;

        /// <summary>
        /// Lists the segments of one match in a collection through the service's
        /// GetSegmentListForDocument operation, and raises only the segments of type Normal.
        /// </summary>
        public override void GetSegmentInfoListAsync(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;
                ++m_counter;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        this.GetSegmentInfoListCompleted?.Invoke(this, new AsyncCompletedEventArgs<SegmentBasic[]>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetSegmentListForDocumentCompleted += (object sender, GetSegmentListForDocumentCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            this.StopTimeoutTimer();
                            // Same freshness rule as the other reads, applied before the filter
                            // runs.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;

                            if (this.GetSegmentInfoListCompleted != null)
                            {
                                // The query keeps segments whose SegmentType is Normal and keeps
                                // their order. For example, a Normal, Comment, Normal result
                                // becomes a two-element array. The SegmentBasic objects are passed
                                // on, not copied.
                                if (e.Error == null)
                                    this.GetSegmentInfoListCompleted(
                                        this, 
                                        new AsyncCompletedEventArgs<SegmentBasic[]>((from x in e.Result where x.SegmentType == SegmentBasic.SegmentTypeEnum.Normal select x).ToArray(), e.Cancelled, null));
                                else
                                    this.GetSegmentInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentBasic[]>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                // Only the ids and token go to the service, together with the counter tag, so the
                // filtering happens entirely in the handler.
                m_client.GetSegmentListForDocumentAsync(collectionId, matchId, this.GetSecurityToken(securityToken), m_counter);
            }
        }
        /// <summary>
        /// Raised with the filtered SegmentBasic array, a service error, or a TimeoutException from
        /// inside m_mutex.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<SegmentBasic[]>> GetSegmentInfoListCompleted;

    }
}
