/*
 * Exposes match, scene and segment reads from the generated service client as the adapter's own
 * Completed events, plus a few blocking calls. Each async method works under m_mutex: it stops the
 * previous timeout, clears m_hasTimedOut, increments the shared m_counter, arms a one-shot timer
 * that raises a TimeoutException, attaches its handlers if TryMarkHooked allows, then starts the
 * service call tagged with m_counter. The handlers drop replies that carry an older counter or
 * arrive after the timeout, and map results and errors into AsyncCompletedEventArgs. The list and
 * page requests listen to the same search completion events, and m_matchInfoListPageRequested
 * decides which handler forwards a reply. A full page also needs a second count request before it
 * is reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;

using Renmevik.Library.Base;
using Renmevik.Library.Web;

namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClientRenmevikSoftwareAdapter : IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientManageContent, IWebServiceClientUpload, IWebServiceClientAccess, IWebServiceClientAccount, IWebServiceClientActivation
    {
        // Each method attaches its service handlers once (TryMarkHooked). The values below are
        // stored by the latest call of their method and read by its handlers.
        private bool m_matchInfoListPageRequested;
        /// <summary>
        /// User state of the latest GetMatchInfoListAsync call. Handlers are attached only once, so
        /// a closure would keep the first call's values; per-call values therefore pass through
        /// fields like this one.
        /// </summary>
        private object m_matchInfoListUserState;
        /// <summary>
        /// User state of the latest GetMatchInfoListFromIdAsync call, read by the
        /// GetDocumentInfoListCompleted handler for the same reason.
        /// </summary>
        private object m_matchInfoListFromIdUserState;
        /// <summary>
        /// User state of the latest page request, reported by the search handlers, by the count
        /// handlers and by nothing else once the timer is replaced.
        /// </summary>
        private object m_matchInfoListPageUserState;
        /// <summary>
        /// This field and the five after it hold the latest page request's arguments. The search
        /// handlers use the index range for the short-page test, and the count request reuses the
        /// ids, search context and token.
        /// </summary>
        private long m_matchInfoListPageChannelId;
        private long m_matchInfoListPageCollectionId;
        private SearchContext m_matchInfoListPageSearchContext;
        private long m_matchInfoListPageStartIndex;
        private long m_matchInfoListPageEndIndex;
        private string m_matchInfoListPageSecurityToken;
        /// <summary>
        /// Page kept between the search reply and the count reply; the count handler fills in
        /// TotalMatchCount and raises it.
        /// </summary>
        private MatchBasicListPage m_matchInfoListPagePending;
        /// <summary>
        /// Cancelled flag of the search reply, kept so the later count result is reported with it.
        /// </summary>
        private bool m_matchInfoListPagePendingCancelled;

        #region IWebServiceClientReadAccess Members
        public void GetMatchExtendedInfoAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            lock (m_mutex)
            {
                // Only one timer is kept in m_timeout for all methods, so StopTimeoutTimer runs
                // before the field is replaced. Resetting m_hasTimedOut lets this request's reply
                // through even if an earlier request timed out.
                StopTimeoutTimer();
                m_hasTimedOut = false;
                // m_counter is shared by every async method in this class. Example: this call
                // takes 7; if any other method runs next and takes 8, a reply tagged 7 fails the
                // staleness check below and is dropped.
                m_counter++;

                // The callback takes m_mutex, so it cannot interleave with a reply handler. It
                // sets m_hasTimedOut before raising, which makes a reply that comes later return
                // without raising anything.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                {
                    lock (m_mutex)
                    {
                        // With no subscriber attached, the timeout is not reported.
                        m_hasTimedOut = true;
                        GetMatchExtendedInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<MatchExtended>(new TimeoutException(), false, null));
                    }
                });

                // Handlers on m_client are attached only once per method.
                if (TryMarkHooked())
                {
                    // The handler reads only fields and its event arguments, never this call's
                    // parameters, because it stays attached for later calls.
                    m_client.GetMatchExtendedInfoCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            // A reply is forwarded only if no timeout was reported and its tag
                            // equals the latest counter. Example: requests tagged 4 and 5; the
                            // reply tagged 4 arrives after 5 started, 4 < 5, so it is dropped.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (GetMatchExtendedInfoCompleted != null)
                            {
                                if (e.Error == null)
                                    GetMatchExtendedInfoCompleted(this, new AsyncCompletedEventArgs<MatchExtended>(e.Result, e.Cancelled, null));
                                else
                                    GetMatchExtendedInfoCompleted(this, new AsyncCompletedEventArgs<MatchExtended>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // m_counter is boxed as the user state. The handlers unbox it with an int cast,
                // which needs the boxed value to be exactly an int.
                m_client.GetMatchExtendedInfoAsync(channelId, matchId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.MatchExtended>> GetMatchExtendedInfoCompleted;

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.MatchBasic>> GetMatchInfoCompleted;

        public void GetMatchInfoCountAsync(long channelId, long collectionId, SearchContext searchcontext, string securityToken)
        {
            // Forwards with a null user state.
            GetMatchInfoCountAsync(channelId, collectionId, searchcontext, securityToken, null);
        }

        public event EventHandler<AsyncCompletedEventArgs<long>> GetMatchInfoCountCompleted;

        public void GetMatchInfoListAsync(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken, Document.KindEnum? documentKind)
        {
            // Forwards with a null user state; the timeout and the reply then report null.
            GetMatchInfoListAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null, documentKind);
        }

        /// <summary>
        /// Raises GetMatchInfoListCompleted with the raw MatchBasic array from a channel or
        /// collection search, and no total count.
        /// </summary>
        public virtual void GetMatchInfoListAsync(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken, object userState, Document.KindEnum? documentKind)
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
                        // The timer reports this call's userState directly, while the reply
                        // handlers read it from m_matchInfoListUserState.
                        GetMatchInfoListCompleted?.Invoke(this, new AsyncCompletedEventArgs<MatchBasic[]>(new TimeoutException(), false, userState));
                    }
                });

                // Cleared so that the list handlers forward the shared search replies and the page
                // handlers ignore them.
                m_matchInfoListPageRequested = false;
                m_matchInfoListUserState = userState;
                if (TryMarkHooked())
                {
                    // Both search completion events are hooked, since either search may be started
                    // below. Only the event whose search was started fires for a given request.
                    m_client.SearchMatchInChannelWithPagingCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            // The page handlers listen to the same events, so each reply reaches
                            // both handler sets. This flag lets only the set matching the latest
                            // request forward it. Example: after a list request the flag is false,
                            // so this handler forwards and the page handler returns.
                            if (m_hasTimedOut || (int)e.UserState < m_counter || m_matchInfoListPageRequested)
                                return;
                            if (GetMatchInfoListCompleted != null)
                            {
                                // The user state is the one stored by the latest call.
                                if (e.Error == null)
                                    GetMatchInfoListCompleted(this, new AsyncCompletedEventArgs<MatchBasic[]>(e.Result, e.Cancelled, m_matchInfoListUserState));
                                else
                                    GetMatchInfoListCompleted(this, new AsyncCompletedEventArgs<MatchBasic[]>(e.Error, e.Cancelled, m_matchInfoListUserState));
                            }
                        }
                    };
                    m_client.SearchMatchInCollectionWithPagingCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter || m_matchInfoListPageRequested)
                                return;
                            if (GetMatchInfoListCompleted != null)
                            {
                                if (e.Error == null)
                                    GetMatchInfoListCompleted(this, new AsyncCompletedEventArgs<MatchBasic[]>(e.Result, e.Cancelled, m_matchInfoListUserState));
                                else
                                    GetMatchInfoListCompleted(this, new AsyncCompletedEventArgs<MatchBasic[]>(e.Error, e.Cancelled, m_matchInfoListUserState));
                            }
                        }
                    };
                }
                // A collection id of zero or below searches the whole channel; otherwise only the
                // collection is searched and channelId is not sent. Example: collectionId 0 with
                // channelId 12 searches channel 12.
                if(collectionId <= 0)
                    m_client.SearchMatchInChannelWithPagingAsync(channelId, (byte?)documentKind, searchcontext, (int)startIndex, (int)endIndex, GetSecurityToken(securityToken), m_counter);
                else
                    m_client.SearchMatchInCollectionWithPagingAsync(collectionId, (byte?)documentKind, searchcontext, (int)startIndex, (int)endIndex, GetSecurityToken(securityToken), m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<MatchBasic[]>> GetMatchInfoListCompleted;

        /// <summary>
        /// Blocking call that returns the service's array as it is, with no timeout or counter
        /// handling.
        /// </summary>
        public virtual MatchBasic[] GetMatchInfoListFromId(long[] matchIdList, string securityToken)
        {
            return m_client.GetDocumentInfoList(matchIdList, GetSecurityToken(securityToken) );
        }

        public void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken)
        {
            GetMatchInfoListFromIdAsync(matchIdList, securityToken, null);
        }

        /// <summary>
        /// Looks up matches by id and raises GetMatchInfoListFromIdCompleted with the service's
        /// MatchBasic array.
        /// </summary>
        public virtual void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken, object userstate)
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
                        GetMatchInfoListFromIdCompleted?.Invoke(this, new AsyncCompletedEventArgs<MatchBasic[]>(new TimeoutException(), false, userstate));
                    }
                });

                // Kept for the handler, which stays attached across calls and so cannot use this
                // call's parameter.
                m_matchInfoListFromIdUserState = userstate;
                if (TryMarkHooked())
                {
                    m_client.GetDocumentInfoListCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (GetMatchInfoListFromIdCompleted != null)
                            {
                                // The error branch comes first here, but the mapping is the same
                                // as in the other handlers: an error goes to the error
                                // constructor, otherwise the result is passed through.
                                if (e.Error != null)
                                    GetMatchInfoListFromIdCompleted(this, new AsyncCompletedEventArgs<MatchBasic[]>(e.Error, e.Cancelled, m_matchInfoListFromIdUserState));
                                else
                                                GetMatchInfoListFromIdCompleted(this, new AsyncCompletedEventArgs<MatchBasic[]>(e.Result, e.Cancelled, m_matchInfoListFromIdUserState));
                            }
                        }
                    };
                }
                // Same counter tagging as the other requests, so a newer request of any method
                // makes this reply stale.
                m_client.GetDocumentInfoListAsync(matchIdList, GetSecurityToken(securityToken), m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<MatchBasic[]>> GetMatchInfoListFromIdCompleted;

        public void GetMatchInfoListPageAsync(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken, Document.KindEnum? documentKind)
        {
            GetMatchInfoListPageAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null, documentKind);
        }

        /// <summary>
        /// Runs the same search as GetMatchInfoListAsync but reports a MatchBasicListPage, whose
        /// TotalMatchCount may need a second service call.
        /// </summary>
        public virtual void GetMatchInfoListPageAsync(long channelId, long collectionId, SearchContext searchcontext, long startIndex, long endIndex, string securityToken, object userState, Document.KindEnum? documentKind)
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
                        GetMatchInfoListPageCompleted?.Invoke(this, new AsyncCompletedEventArgs<MatchBasicListPage>(new TimeoutException(), false, userState));
                    }
                });

                // Set so the page handlers forward the shared search replies and the list handlers
                // ignore them.
                m_matchInfoListPageRequested = true;
                m_matchInfoListPageUserState = userState;
                // The handlers and the count request use these stored values, since the closures
                // are created only on the first call.
                m_matchInfoListPageChannelId = channelId;
                m_matchInfoListPageCollectionId = collectionId;
                m_matchInfoListPageSearchContext = searchcontext;
                m_matchInfoListPageStartIndex = startIndex;
                m_matchInfoListPageEndIndex = endIndex;
                m_matchInfoListPageSecurityToken = securityToken;
                if (TryMarkHooked())
                {
                    // This channel handler and the collection one below both read startIndex,
                    // endIndex and the ids stored by the latest call.
                    m_client.SearchMatchInChannelWithPagingCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            // Same staleness and timeout test as the list handlers, but it
                            // forwards only when the latest request was a page request.
                            if (m_hasTimedOut || (int)e.UserState < m_counter || !m_matchInfoListPageRequested)
                                return;
                            if (GetMatchInfoListPageCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    MatchBasicListPage adaptedResult = new MatchBasicListPage();
                                    adaptedResult.MatchList = e.Result;
                                    // A page with fewer items than the requested range is treated
                                    // as complete. Example: start 40, end 60 asks for 20; 13 items
                                    // come back, 13 < 20, so it is reported at once. A reply of 20
                                    // items goes on to the count request.
                                    if (adaptedResult.MatchList.LongCount() < m_matchInfoListPageEndIndex - m_matchInfoListPageStartIndex)
                                    {
                                        // For a short page the total is the number of items on
                                        // this page; in the example above TotalMatchCount becomes
                                        // 13.
                                        adaptedResult.TotalMatchCount = adaptedResult.MatchList.LongCount();
                                        GetMatchInfoListPageCompleted(this, new AsyncCompletedEventArgs<MatchBasicListPage>(adaptedResult, e.Cancelled, m_matchInfoListPageUserState));
                                    }
                                    else
                                    {
                                        // The page is held in fields until the count reply
                                        // arrives. A later full page overwrites them.
                                        m_matchInfoListPagePending = adaptedResult;
                                        m_matchInfoListPagePendingCancelled = e.Cancelled;
                                        // The count handler is hooked under its own key, so it is
                                        // attached once however often this branch runs, and its
                                        // key is separate from the method's own hook.
                                        if (TryMarkHooked(nameof(m_client.CountSearchMatchInChannelCompleted)))
                                        {
                                            // The count handler reads the pending fields. It
                                            // raises whatever page is stored when the count reply
                                            // arrives, with the latest request's user state.
                                            m_client.CountSearchMatchInChannelCompleted += (sender2ndPhase, e2ndPhase) => 
                                            {
                                                // On success the service count becomes
                                                // TotalMatchCount. On error the held page is not
                                                // reported; the error is raised with the stored
                                                // Cancelled flag.
                                                if (e2ndPhase.Error == null)
                                                {
                                                    m_matchInfoListPagePending.TotalMatchCount = e2ndPhase.Result;
                                                    GetMatchInfoListPageCompleted(this, new AsyncCompletedEventArgs<MatchBasicListPage>(m_matchInfoListPagePending, m_matchInfoListPagePendingCancelled, m_matchInfoListPageUserState));
                                                }
                                                else
                                                    GetMatchInfoListPageCompleted(this, new AsyncCompletedEventArgs<MatchBasicListPage>(e2ndPhase.Error, m_matchInfoListPagePendingCancelled, m_matchInfoListPageUserState));
                                            };
                                        }

                                        // The count request carries the stored channel id, search
                                        // context and token, but neither the document kind nor the
                                        // index range, and no user state.
                                        m_client.CountSearchMatchInChannelAsync(m_matchInfoListPageChannelId, m_matchInfoListPageSearchContext, GetSecurityToken(m_matchInfoListPageSecurityToken) );
                                    }
                                }
                                else
                                    GetMatchInfoListPageCompleted(this, new AsyncCompletedEventArgs<MatchBasicListPage>(e.Error, e.Cancelled, m_matchInfoListPageUserState));
                            }
                        }
                    };
                    // Collection counterpart of the channel handler above: same flag and staleness
                    // test, same short-page rule and the same two-phase count.
                    m_client.SearchMatchInCollectionWithPagingCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter || !m_matchInfoListPageRequested)
                                return;
                            if (GetMatchInfoListPageCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    MatchBasicListPage adaptedResult = new MatchBasicListPage();
                                    adaptedResult.MatchList = e.Result;
                                    // Same test as for channels: fewer items than endIndex minus
                                    // startIndex means the page is final, and the total is set
                                    // from this page alone.
                                    if (adaptedResult.MatchList.LongCount() < m_matchInfoListPageEndIndex - m_matchInfoListPageStartIndex)
                                    {
                                        adaptedResult.TotalMatchCount = adaptedResult.MatchList.LongCount();
                                        GetMatchInfoListPageCompleted(this, new AsyncCompletedEventArgs<MatchBasicListPage>(adaptedResult, e.Cancelled, m_matchInfoListPageUserState));
                                    }
                                    else
                                    {
                                        m_matchInfoListPagePending = adaptedResult;
                                        m_matchInfoListPagePendingCancelled = e.Cancelled;
                                        // Hooked under its own key, independent of the channel
                                        // count handler, so each count event gets exactly one
                                        // attached handler.
                                        if (TryMarkHooked(nameof(m_client.CountSearchMatchInCollectionCompleted)))
                                        {
                                            m_client.CountSearchMatchInCollectionCompleted += (sender2ndPhase, e2ndPhase) =>
                                            {
                                                if (e2ndPhase.Error == null)
                                                {
                                                    m_matchInfoListPagePending.TotalMatchCount = e2ndPhase.Result;
                                                    GetMatchInfoListPageCompleted(this, new AsyncCompletedEventArgs<MatchBasicListPage>(m_matchInfoListPagePending, m_matchInfoListPagePendingCancelled, m_matchInfoListPageUserState));
                                                }
                                                else
                                                    GetMatchInfoListPageCompleted(this, new AsyncCompletedEventArgs<MatchBasicListPage>(e2ndPhase.Error, m_matchInfoListPagePendingCancelled, m_matchInfoListPageUserState));
                                            };
                                        }

                                        // Counts within the stored collection id; the stored
                                        // channel id is not used on this path.
                                        m_client.CountSearchMatchInCollectionAsync(m_matchInfoListPageCollectionId, m_matchInfoListPageSearchContext, GetSecurityToken(m_matchInfoListPageSecurityToken) );
                                    }
                                }
                                else
                                    GetMatchInfoListPageCompleted(this, new AsyncCompletedEventArgs<MatchBasicListPage>(e.Error, e.Cancelled, m_matchInfoListPageUserState));
                            }
                        }
                    };
                }
                // Same rule as the list request: a collection id of zero or below searches the
                // channel, otherwise the collection.
                if (collectionId <= 0)
                    m_client.SearchMatchInChannelWithPagingAsync(channelId, (byte?)documentKind, searchcontext, (int)startIndex, (int)endIndex, GetSecurityToken(securityToken), m_counter);
                else
                    m_client.SearchMatchInCollectionWithPagingAsync(collectionId, (byte?)documentKind, searchcontext, (int)startIndex, (int)endIndex, GetSecurityToken(securityToken), m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<MatchBasicListPage>> GetMatchInfoListPageCompleted;

        public void GetNavigationGroupListAsync(long channelId, NavigationContext navigationContext, string securityToken, bool documentIsTarget)
        {
            GetNavigationGroupListAsync(channelId, navigationContext, securityToken, documentIsTarget, null);
        }

        public event EventHandler<AsyncCompletedEventArgs<NavigationGroup[]>> GetNavigationGroupListCompleted;

        public event EventHandler<AsyncCompletedEventArgs<byte[]>> GetNavigationTreeDefinitionListCompleted;

        public event EventHandler<AsyncCompletedEventArgs<long[]>> GetPromoMatchesListInCollectionCompleted;

        /// <summary>
        /// Blocking call that always sends collection id 0 along with the scene id.
        /// </summary>
        public SceneExtended GetSceneExtendedInfo(long sceneId, string securityToken)
        {
            long collectionId = 0;
            return m_client.GetSceneExtendedInfo(collectionId, sceneId, GetSecurityToken(securityToken) );
        }

        public void GetSceneExtendedInfoAsync(long sceneId, string securityToken)
        {
            // The async version also sends collection id 0, matching the blocking call.
            long collectionId = 0;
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
                        // The timeout and the reply both report a null user state, since this
                        // method takes none.
                        GetSceneExtendedInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<SceneExtended>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetSceneExtendedInfoCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (GetSceneExtendedInfoCompleted != null)
                            {
                                if (e.Error == null)
                                    GetSceneExtendedInfoCompleted(this, new AsyncCompletedEventArgs<SceneExtended>(e.Result, e.Cancelled, null));
                                else
                                    GetSceneExtendedInfoCompleted(this, new AsyncCompletedEventArgs<SceneExtended>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // Tagged with the counter like the other requests, so a newer request of any
                // method makes this reply stale.
                m_client.GetSceneExtendedInfoAsync(collectionId, sceneId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public event EventHandler<AsyncCompletedEventArgs<SceneExtended>> GetSceneExtendedInfoCompleted;

        /// <summary>
        /// Fetches the scenes of a match and raises them as SceneBasic objects built from the
        /// service's items.
        /// </summary>
        public virtual void GetSceneInfoListAsync(long collectionId, long matchId, string securityToken)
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
                        GetSceneInfoListCompleted?.Invoke(this, new AsyncCompletedEventArgs<SceneBasic[]>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetSceneListForDocumentCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (GetSceneInfoListCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // Each service item becomes one new SceneBasic, in the order
                                    // received. An empty result gives an empty array.
                                    List<SceneBasic> result = new List<SceneBasic>();
                                    foreach (var digest in e.Result)
                                    {
                                        SceneBasic scene = new SceneBasic();
                                        scene.CueOut = digest.CueOut;
                                        scene.CueIn = digest.CueIn;
                                        scene.Description = digest.Description;
                                        scene.Id = digest.Id;
                                        scene.MediaPath = digest.MediaPath;
                                        scene.Name = digest.Name;
                                        // Both preview fields are filled from the item's
                                        // PreviewPath.
                                        scene.PDPreviewPath = digest.PreviewPath;
                                        scene.PreviewPath = digest.PreviewPath;
                                        scene.Thumbnail = digest.Thumbnail;
                                        scene.MediaProperties = digest.MediaProperties;
                                        result.Add(scene);
                                    }
                                    // The list is copied into an array for the event. The user
                                    // state is null, as the request had none.
                                    GetSceneInfoListCompleted(this, new AsyncCompletedEventArgs<SceneBasic[]>(result.ToArray(), e.Cancelled, null));
                                }
                                else
                                    GetSceneInfoListCompleted(this, new AsyncCompletedEventArgs<SceneBasic[]>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                m_client.GetSceneListForDocumentAsync(collectionId, matchId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<SceneBasic[]>> GetSceneInfoListCompleted;

        /// <summary>
        /// Blocking call that converts the service segment into the library's SegmentExtended.
        /// </summary>
        public Renmevik.Library.Base.SegmentExtended GetSegmentExtendedInfo(long segmentId, string securityToken)
        {
            MDSegmentExtended mdSegment = m_client.GetSegmentExtendedInfo(segmentId, GetSecurityToken(securityToken));

            Renmevik.Library.Base.SegmentExtended segment = new Renmevik.Library.Base.SegmentExtended();
            // Only the keyword list and the drawing URL are carried over; no other members of the
            // service segment are copied.
            segment.KeywordList.AddRange(mdSegment.KeywordList);
            segment.DrawingUrl = mdSegment.DrawingUrl;
            return segment;
        }

        /// <summary>
        /// Async form of GetSegmentExtendedInfo; the reply handler applies the same two-field
        /// conversion.
        /// </summary>
        public void GetSegmentExtendedInfoAsync(long segmentId, string securityToken)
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
                        GetSegmentExtendedInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentExtended>(new TimeoutException(), false, null));
                    }
                });

                if (TryMarkHooked())
                {
                    m_client.GetSegmentExtendedInfoCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (GetSegmentExtendedInfoCompleted != null)
                            {
                                if (e.Error == null)
                                {
                                    // Same mapping as the blocking call: keywords appended to the
                                    // new segment's list, drawing URL copied.
                                    Renmevik.Library.Base.SegmentExtended segment = new Library.Base.SegmentExtended();
                                    segment.KeywordList.AddRange(e.Result.KeywordList);
                                    segment.DrawingUrl = e.Result.DrawingUrl;
                                    GetSegmentExtendedInfoCompleted(this, new AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentExtended>(segment, e.Cancelled, null));
                                }
                                else
                                    GetSegmentExtendedInfoCompleted(this, new AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentExtended>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // The service reply carries m_counter, which the handler checks against the latest
                // value before converting.
                m_client.GetSegmentExtendedInfoAsync(segmentId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentExtended>> GetSegmentExtendedInfoCompleted;

        public event EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.SegmentExtended[]>> GetSegmentExtendedInfoListCompleted; 
        #endregion
    }
}
