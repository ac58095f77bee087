/*
 * Exposes read-side service operations as blocking calls that go straight to m_client, and as
 * event-based async calls. The read-side operations cover segments, collection rights, user info,
 * shared URLs, view counts, favorites, documents and content-pool pages. Most async methods take
 * m_mutex, cancel the running timeout timer, clear m_hasTimedOut, bump m_counter and start a new
 * one-shot timer, then hand the counter to the client as the call's user state. A handler,
 * attached to the client only when TryMarkHooked returns true, stops the timer and raises the
 * adapter's own event only if no timeout was flagged and the reply's counter is not below the
 * current one; otherwise the timer raises that event with a TimeoutException. Because these
 * methods share one counter, flag and timer, starting any of them supersedes whatever call was
 * still pending, while GetUserInfoAsync bypasses all three.
 */
using Renmevik.DCPSecurity.Base;
using Renmevik.SessionModel;
using System;
using System.Linq;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.LibraryCore.WebServices;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Renmevik.Common;
using KeywordListWithId = Renmevik.Library.Web.KeywordListWithId;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// This class is an abstraction of the web service 
    /// to be used to clean up the design
    /// </summary>
    public partial class WebServiceClientRenmevikSoftwareAdapter : IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientManageContent, IWebServiceClientUpload,
                                                           IWebServiceClientAccess, IWebServiceClientAccount, IWebServiceClientActivation
    {
        #region IWebServiceClientReadAccess Members

        /// <summary>
        /// Starts the keyword-list request and reports through
        /// GetSegmentKeywordListWithIdListCompleted, either with converted results, the service
        /// error, or a TimeoutException if no fresh reply arrives in time.
        /// </summary>
        public void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, string securityToken)
        {
            // Everything below runs under m_mutex, the same lock the timer callback and the
            // completion handler take, so the counter, the timed-out flag and the timer reference
            // are never changed halfway by a reply or timeout arriving concurrently.
            lock (m_mutex)
            {
                // Stopping the previous timer first is what cancels the timeout of any call still
                // pending from this adapter, including calls to other methods here that share the
                // same timer.
                this.StopTimeoutTimer();
                // Cleared so that a timeout flagged for an earlier request does not make the
                // handler drop the reply to this one.
                this.m_hasTimedOut = false;

                // The incremented value tags this request; with calls tagged 3 and then 4, a late
                // reply carrying 3 fails the check 3 >= 4 in the handler and is discarded.
                m_counter++;

                // The one-shot timer is created with TIMEOUT multiplied by 1000; if it fires
                // before a reply, it marks the request as timed out so the reply, if it comes
                // later, is ignored.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate
                                    {
                                        lock (m_mutex)
                                        {
                                            this.m_hasTimedOut = true;
                                            // Raised with a null result and a false cancelled
                                            // flag; subscribers see the TimeoutException as the
                                            // Error of the event args.
                                            GetSegmentKeywordListWithIdListCompleted?.Invoke(this, new AsyncCompletedEventArgs<KeywordListWithId[]>(new TimeoutException(), false, null));
                                        }
                                    });

                //Setup a listener (only once per object instance)
                if (TryMarkHooked())
                {
                    // The handler is an anonymous delegate, so it can never be detached; whether
                    // it is attached at all depends only on TryMarkHooked at the time of this
                    // call.
                    m_client.GetSegmentKeywordListWithIdListCompleted += delegate(object sender, Renmevik.DCPSecurity.Base.GetSegmentKeywordListWithIdListCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            //If something was pending, clean it up
                            this.StopTimeoutTimer();

                            // The reply is forwarded only if the timer has not fired and its
                            // counter is the newest; the UserState cast to int relies on the
                            // counter having been passed as user state on the client call below.
                            if (!this.m_hasTimedOut && (int)e.UserState >= this.m_counter) //Protection from a timeout, not taking into account such index
                            {
                                if (GetSegmentKeywordListWithIdListCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        // Converts each service-side entry into the
                                        // KeywordListWithId type aliased at the top, copying only
                                        // Id and KeywordList; an empty service result yields an
                                        // empty array.
                                        KeywordListWithId[] w = new KeywordListWithId[e.Result.Length];

                                        for (int i = 0; i < e.Result.Length; i++)
                                        {
                                            KeywordListWithId t = new KeywordListWithId();
                                            t.Id = e.Result[i].Id;
                                            t.KeywordList = e.Result[i].KeywordList;

                                            w[i] = t;
                                        }

                                        // The converted array is delivered with the service's
                                        // cancelled flag and a null user state rather than the
                                        // counter.
                                        GetSegmentKeywordListWithIdListCompleted(this, new AsyncCompletedEventArgs<KeywordListWithId[]>(w, e.Cancelled, null));
                                    }
                                    else
                                    {
                                        // On failure the service exception is passed on unchanged
                                        // as the event's Error, with no result array.
                                        GetSegmentKeywordListWithIdListCompleted(this, new AsyncCompletedEventArgs<KeywordListWithId[]>(e.Error, e.Cancelled, null));
                                    }
                                }
                            }
                        }
                    };
                }

                // The counter is sent as the WCF user state, which is how the handler above
                // matches the reply to this request; the token is passed through GetSecurityToken
                // first, as on every service call here.
                m_client.GetSegmentKeywordListWithIdListAsync(matchId, excludeCommentSegmentType, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Raised both by the timeout callback and by the completion handler, so subscribers must
        /// handle a TimeoutException as well as service errors.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<KeywordListWithId[]>> GetSegmentKeywordListWithIdListCompleted;

        /// <summary>
        /// Returns the document's segment list straight from the service, without filtering by
        /// segment type, unlike the async variant.
        /// </summary>
        public virtual SegmentBasic[] GetSegmentInfoList(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken)
        {
            return m_client.GetSegmentListForDocument(collectionId, matchId, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Same lock, timer and counter sequence as the other async methods, but the completed
        /// event delivers only segments of type Normal.
        /// </summary>
        public virtual void GetSegmentInfoListAsync(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;

                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate
                {
                    lock (m_mutex)
                    {
                        this.m_hasTimedOut = true;
                        GetSegmentInfoListCompleted?.Invoke(this, new AsyncCompletedEventArgs<SegmentBasic[]>(new TimeoutException(), false, null));
                    }
                });

                //Setup a listener (only once per object instance)
                if (TryMarkHooked())
                {
                    m_client.GetSegmentListForDocumentCompleted += delegate(object sender, GetSegmentListForDocumentCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            //If something was pending, clean it up
                            this.StopTimeoutTimer();

                            if (!this.m_hasTimedOut && (int)e.UserState >= this.m_counter) //Protection from a timeout, not taking into account such index
                            {
                                if (GetSegmentInfoListCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        // The Where filter keeps entries whose SegmentType is
                                        // Normal and drops the rest, so a list with two Normal and
                                        // one other segment reaches subscribers as two entries.
                                        GetSegmentInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentBasic[]>(e.Result.Where(x => x.SegmentType == SegmentBasic.SegmentTypeEnum.Normal).ToArray(), e.Cancelled, null));
                                    }
                                    else
                                    {
                                        GetSegmentInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentBasic[]>(e.Error, e.Cancelled, null));
                                    }
                                }
                            }
                        }
                    };
                }

                // Tagged with the current counter so that only the reply to the latest request
                // passes the handler's freshness check.
                m_client.GetSegmentListForDocumentAsync(collectionId, matchId, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Declared virtual, so a derived adapter can replace how subscribers attach to this event.
        /// </summary>
        public virtual event EventHandler<AsyncCompletedEventArgs<SegmentBasic[]>> GetSegmentInfoListCompleted;

        public event EventHandler<AsyncCompletedEventArgs<long[]>> GetSourceCollectionIdListCompleted;

        public event EventHandler<AsyncCompletedEventArgs<CollectionBasic[]>> GetSourceCollectionListCompleted;

        public event EventHandler<AsyncCompletedEventArgs<UploadParams>> GetUploadParamsCompleted;

        public event EventHandler<AsyncCompletedEventArgs<UserChannelRights>> GetUserChannelBondCompleted;

        /// <summary>
        /// The service lookup takes only the collection id and the token; the returned rights
        /// object is passed back as is.
        /// </summary>
        public UserCollectionRights GetUserCollectionBond(long channelId, long collectionId, string securityToken)
        {
            return m_client.GetUserCollectionRights(collectionId, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Async form of the collection-rights lookup; the result is the service's
        /// UserCollectionRights object, forwarded unchanged, or the error, or a TimeoutException
        /// from the timer.
        /// </summary>
        public void GetUserCollectionBondAsync(long channelId, long collectionId, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;

                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate
                                    {
                                        lock (m_mutex)
                                        {
                                            this.m_hasTimedOut = true;
                                            GetUserCollectionBondCompleted?.Invoke(this, new AsyncCompletedEventArgs<UserCollectionRights>(new TimeoutException(), false, null));
                                        }
                                    });

                //Setup a listener (only once per object instance)
                if (TryMarkHooked())
                {
                    m_client.GetUserCollectionRightsCompleted += delegate(object sender, Renmevik.DCPSecurity.Base.GetUserCollectionRightsCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            //If something was pending, clean it up
                            this.StopTimeoutTimer();

                            if (!this.m_hasTimedOut && (int)e.UserState >= this.m_counter) //Protection from a timeout, not taking into account such index
                            {
                                if (GetUserCollectionBondCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        GetUserCollectionBondCompleted(this, new AsyncCompletedEventArgs<UserCollectionRights>(e.Result, e.Cancelled, null));
                                    }
                                    else
                                    {
                                        GetUserCollectionBondCompleted(this, new AsyncCompletedEventArgs<UserCollectionRights>(e.Error, e.Cancelled, null));
                                    }
                                }
                            }
                        }
                    };
                }

                // Sends only the collection id, token and counter; the reply handler matches on
                // that counter.
                m_client.GetUserCollectionRightsAsync(collectionId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public event EventHandler<AsyncCompletedEventArgs<UserCollectionRights>> GetUserCollectionBondCompleted;

        /// <summary>
        /// Blocking call that returns the service's user info for the token after it goes through
        /// GetSecurityToken.
        /// </summary>
        public virtual UserInfo GetUserInfo(string securityToken)
        {
            return m_client.GetUserInfo(GetSecurityToken(securityToken));
        }

        /// <summary>
        /// This call uses no timer, counter or lock, and passes the WCF user state through
        /// unchanged. Its handler is attached to the client once per adapter.
        /// </summary>
        public virtual void GetUserInfoAsync(string securityToken)
        {
            // The if statement governs only the handler attachment that follows; the service
            // request at the end of the method is sent on every call.
            if (TryMarkHooked())
            m_client.GetUserInfoCompleted += delegate(object sender, Renmevik.DCPSecurity.Base.GetUserInfoCompletedEventArgs e)
            {
                if (GetUserInfoCompleted != null)
                {
                    if (e.Error == null)
                    {
                        // Unlike the other handlers here, the client's UserState is forwarded as
                        // is, and no freshness or timeout check is applied, so every reply reaches
                        // subscribers.
                        GetUserInfoCompleted(this, new AsyncCompletedEventArgs<UserInfo>(e.Result, e.Cancelled, e.UserState));
                    }
                    else
                    {
                        GetUserInfoCompleted(this, new AsyncCompletedEventArgs<UserInfo>(e.Error, e.Cancelled, e.UserState));
                    }
                }
            };

            // Called without a user state argument, so the UserState forwarded by the handler is
            // whatever the client supplies for such calls.
            m_client.GetUserInfoAsync(GetSecurityToken(securityToken));
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<UserInfo>> GetUserInfoCompleted;

        public event EventHandler<AsyncCompletedEventArgs<VideoPlayerSettings>> GetVideoPlayerSettingsCompleted;

        public event EventHandler<AsyncCompletedEventArgs<bool>> HasPublicReadAccessRightsCompleted;

        public event EventHandler<AsyncCompletedEventArgs<bool>> HasReadAccessRightsCompleted;

        public event EventHandler<AsyncCompletedEventArgs<string>> GetLimitedSharingUrlCompleted;

        /// <summary>
        /// Blocking call that returns just the SharedUrl string taken from the service's result
        /// object.
        /// </summary>
        public string GetSharedUrl(DCPReference contentReference, string securityToken)
        {
            // Reads SharedUrl directly from the returned result, so a call that yields no result
            // object throws here instead of returning null.
            return m_client.GetSharedUrl(contentReference, GetSecurityToken(securityToken)).SharedUrl;
        }

        public void GetSharedUrlAsync(DCPReference contentReference, string securityToken)
        {
            this.GetSharedUrlAsync(contentReference, securityToken, null);
        }

        /// <summary>
        /// The async form delivers the whole GetSharedUrlResult to subscribers, not only the URL
        /// string returned by the blocking call.
        /// </summary>
        public void GetSharedUrlAsync(DCPReference contentReference, string securityToken, object userState)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;

                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate
                {
                    lock (m_mutex)
                    {
                        this.m_hasTimedOut = true;
                        // The timeout event carries a null user state, as does the completed event
                        // raised by the handler.
                        GetSharedUrlCompleted?.Invoke(this, new AsyncCompletedEventArgs<GetSharedUrlResult>(new TimeoutException(), false, null));
                    }
                });

                //Setup a listener (only once per object instance)
                if (TryMarkHooked())
                {
                    m_client.GetSharedUrlCompleted += delegate(object sender, GetSharedUrlCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            //If something was pending, clean it up
                            this.StopTimeoutTimer();

                            if (!this.m_hasTimedOut && (int)e.UserState >= this.m_counter) //Protection from a timeout, not taking into account such index
                            {
                                if (GetSharedUrlCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        // Forwards the full service result object with the
                                        // service's cancelled flag.
                                        GetSharedUrlCompleted(this, new AsyncCompletedEventArgs<GetSharedUrlResult>(e.Result, e.Cancelled, null));
                                    }
                                    else
                                    {
                                        GetSharedUrlCompleted(this, new AsyncCompletedEventArgs<GetSharedUrlResult>(e.Error, e.Cancelled, null));
                                    }
                                }
                            }
                        }
                    };
                }

                // Sends the content reference and token, with the counter as the user state used
                // for matching replies.
                m_client.GetSharedUrlAsync(contentReference, GetSecurityToken(securityToken), m_counter);
            }
        }

        public event EventHandler<AsyncCompletedEventArgs<GetSharedUrlResult>> GetSharedUrlCompleted;

        /// <summary>
        /// Blocking call; only the collection id and match id go to the service, together with the
        /// processed token.
        /// </summary>
        public void IncrementMatchViewCount(long poolId, long collectionId, long matchId, string securityToken)
        {
            m_client.IncrementViewCount(collectionId, matchId, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Starts the view-count increment and reports through IncrementMatchViewCountCompleted,
        /// with no result value beyond success, error or timeout.
        /// </summary>
        public void IncrementMatchViewCountAsync(long poolId, long collectionId, long matchId, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;

                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate
                {
                    lock (m_mutex)
                    {
                        this.m_hasTimedOut = true;
                        IncrementMatchViewCountCompleted?.Invoke(this, new AsyncCompletedEventArgs(new TimeoutException(), false, null));
                    }
                });

                //Setup a listener (only once per object instance)
                if (TryMarkHooked())
                {
                    m_client.IncrementViewCountCompleted += delegate(object sender, AsyncCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            //If something was pending, clean it up
                            this.StopTimeoutTimer();

                            if (!this.m_hasTimedOut && (int)e.UserState >= this.m_counter) //Protection from a timeout, not taking into account such index
                            {
                                if (IncrementMatchViewCountCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        // The client's event args are forwarded unchanged, so
                                        // their UserState is the counter value of the request
                                        // rather than null.
                                        IncrementMatchViewCountCompleted(this, e);
                                    }
                                    else
                                    {
                                        IncrementMatchViewCountCompleted(this, e);
                                    }
                                }
                            }
                        }
                    };
                }

                // The service call takes the collection id and match id; the counter tags the
                // request for the freshness check.
                m_client.IncrementViewCountAsync(collectionId, matchId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public event EventHandler<AsyncCompletedEventArgs> IncrementMatchViewCountCompleted;

        /// <summary>
        /// Blocking call that identifies the segment to the service by collection id and segment id
        /// only.
        /// </summary>
        public void IncrementSegmentViewCount(long collectionId, long matchId, long segmentId, string securityToken)
        {
            // The match id is not part of the service request; only the collection id, segment id
            // and token are sent.
            m_client.IncrementSegmentViewCount(collectionId, segmentId, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Same flow as the match view count: the completed event receives the client's args as
        /// they are, including the counter as UserState.
        /// </summary>
        public void IncrementSegmentViewCountAsync(long collectionId, long matchId, long segmentId, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;

                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate
                {
                    lock (m_mutex)
                    {
                        this.m_hasTimedOut = true;
                        IncrementSegmentViewCountCompleted?.Invoke(this, new AsyncCompletedEventArgs(new TimeoutException(), false, null));
                    }
                });

                //Setup a listener (only once per object instance)
                if (TryMarkHooked())
                {
                    m_client.IncrementSegmentViewCountCompleted += delegate(object sender, AsyncCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            //If something was pending, clean it up
                            this.StopTimeoutTimer();

                            if (!this.m_hasTimedOut && (int)e.UserState >= this.m_counter) //Protection from a timeout, not taking into account such index
                            {
                                if (IncrementSegmentViewCountCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        IncrementSegmentViewCountCompleted(this, e);
                                    }
                                    else
                                    {
                                        IncrementSegmentViewCountCompleted(this, e);
                                    }
                                }
                            }
                        }
                    };
                }

                // Sends collection id and segment id with the counter; a reply for an older
                // counter is dropped by the handler.
                m_client.IncrementSegmentViewCountAsync(collectionId, segmentId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public event EventHandler<AsyncCompletedEventArgs> IncrementSegmentViewCountCompleted;

        /// <summary>
        /// Combines channel, collection and match ids into one DCPReference and asks the service
        /// whether it is already a favorite.
        /// </summary>
        public virtual bool IsMatchFavorite(long channelId, long collectionId, long matchId, string securityToken)
        {
            return m_client.IsDocumentAlreadyFavorite(new DCPReference(channelId, collectionId, matchId), GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Async favorite check; the event carries the service's boolean, the service error, or a
        /// TimeoutException if the timer fires first.
        /// </summary>
        public virtual void IsMatchFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;

                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate
                {
                    lock (m_mutex)
                    {
                        this.m_hasTimedOut = true;
                        IsMatchFavoriteCompleted?.Invoke(this, new AsyncCompletedEventArgs<bool>(new TimeoutException(), false, null));
                    }
                });

                //Setup a listener (only once per object instance)
                if (TryMarkHooked())
                {
                    m_client.IsDocumentAlreadyFavoriteCompleted += delegate(object sender, IsDocumentAlreadyFavoriteCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            //If something was pending, clean it up
                            this.StopTimeoutTimer();

                            if (!this.m_hasTimedOut && (int)e.UserState >= this.m_counter) //Protection from a timeout, not taking into account such index
                            {
                                if (IsMatchFavoriteCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        IsMatchFavoriteCompleted(this, new AsyncCompletedEventArgs<bool>(e.Result, e.Cancelled, null));
                                    }
                                    else
                                    {
                                        IsMatchFavoriteCompleted(this, new AsyncCompletedEventArgs<bool>(e.Error, e.Cancelled, null));
                                    }
                                }
                            }
                        }
                    };
                }

                // Builds the same three-part DCPReference as the blocking call, so both forms
                // query the same document reference.
                m_client.IsDocumentAlreadyFavoriteAsync(new DCPReference(channelId, collectionId, matchId), GetSecurityToken(securityToken), m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<bool>> IsMatchFavoriteCompleted;

        public void GetDocumentFromCollectionAsync(long collectionId, long docId, string securityToken)
        {
            GetDocumentFromCollectionAsync(collectionId, docId, securityToken, null);
        }

        /// <summary>
        /// Unlike most methods here, the caller's user state is put on the adapter's events, while
        /// the client call itself is still tagged with the counter.
        /// </summary>
        public virtual void GetDocumentFromCollectionAsync(long collectionId, long docId, string securityToken, object userstate)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;

                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate
                {
                    lock (m_mutex)
                    {
                        this.m_hasTimedOut = true;
                        // The timeout event carries the userstate of the call that started this
                        // timer.
                        GetDocumentFromCollectionCompleted?.Invoke(this, new AsyncCompletedEventArgs<string>(new TimeoutException(), false, userstate));
                    }
                });

                //Setup a listener (only once per object instance)
                if (TryMarkHooked())
                {
                    m_client.GetDocumentFromCollectionCompleted += delegate(object sender, GetDocumentFromCollectionCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            //If something was pending, clean it up
                            this.StopTimeoutTimer();

                            if (!this.m_hasTimedOut && (int)e.UserState >= this.m_counter) //Protection from a timeout, not taking into account such index
                            {
                                if (GetDocumentFromCollectionCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        // The handler is a closure, so the userstate it passes is
                                        // the one captured when the handler was attached, together
                                        // with the service's string result.
                                        GetDocumentFromCollectionCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, userstate));
                                    }
                                    else
                                    {
                                        GetDocumentFromCollectionCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, userstate));
                                    }
                                }
                            }
                        }
                    };
                }

                m_client.GetDocumentFromCollectionAsync(collectionId, docId, GetSecurityToken(securityToken), m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<string>> GetDocumentFromCollectionCompleted;

        public void CountFavoriteMatchAsync(string securityToken)
        {
            CountFavoriteMatchAsync(securityToken, null);
        }

        /// <summary>
        /// Counts the user's favorite documents; the count, the error or a timeout is raised with a
        /// user state the same way as for document retrieval.
        /// </summary>
        public virtual void CountFavoriteMatchAsync(string securityToken, object userstate)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;

                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate
                {
                    lock (m_mutex)
                    {
                        this.m_hasTimedOut = true;
                        CountFavoriteMatchCompleted?.Invoke(this, new AsyncCompletedEventArgs<int>(new TimeoutException(), false, userstate));
                    }
                });

                //Setup a listener (only once per object instance)
                if (TryMarkHooked())
                {
                    m_client.CountFavoriteDocumentCompleted += delegate(object sender, CountFavoriteDocumentCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            //If something was pending, clean it up
                            this.StopTimeoutTimer();

                            if (!this.m_hasTimedOut && (int)e.UserState >= this.m_counter) //Protection from a timeout, not taking into account such index
                            {
                                if (CountFavoriteMatchCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        CountFavoriteMatchCompleted(this, new AsyncCompletedEventArgs<int>(e.Result, e.Cancelled, userstate));
                                    }
                                    else
                                    {
                                        CountFavoriteMatchCompleted(this, new AsyncCompletedEventArgs<int>(e.Error, e.Cancelled, userstate));
                                    }
                                }
                            }
                        }
                    };
                }

                // Only the processed token and the counter are sent; the reply's counter decides
                // whether the count is forwarded.
                m_client.CountFavoriteDocumentAsync(GetSecurityToken(securityToken), m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<int>> CountFavoriteMatchCompleted;

        /// <summary>
        /// Blocking call that returns the favorite list as the service's array of DCPReference
        /// values.
        /// </summary>
        public virtual DCPReference[] GetFavoriteMatchList(string securityToken)
        {
            return m_client.GetFavoriteDocumentList(GetSecurityToken(securityToken));
        }

        public void GetFavoriteMatchListAsync(string securityToken)
        {
            GetFavoriteMatchListAsync(securityToken, null);
        }

        /// <summary>
        /// Async favorite list; the user state on the events follows the same capture as the other
        /// userstate overloads, and replies with an older counter are discarded.
        /// </summary>
        public virtual void GetFavoriteMatchListAsync(string securityToken, object userstate)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;

                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate
                {
                    lock (m_mutex)
                    {
                        this.m_hasTimedOut = true;
                        GetFavoriteMatchListCompleted?.Invoke(this, new AsyncCompletedEventArgs<DCPReference[]>(new TimeoutException(), false, userstate));
                    }
                });

                //Setup a listener (only once per object instance)
                if (TryMarkHooked())
                {
                    m_client.GetFavoriteDocumentListCompleted += delegate(object sender, GetFavoriteDocumentListCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            //If something was pending, clean it up
                            this.StopTimeoutTimer();

                            if (!this.m_hasTimedOut && (int)e.UserState >= this.m_counter) //Protection from a timeout, not taking into account such index
                            {
                                if (GetFavoriteMatchListCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        // Forwards the service's reference array with its
                                        // cancelled flag and the captured user state.
                                        GetFavoriteMatchListCompleted(this, new AsyncCompletedEventArgs<DCPReference[]>(e.Result, e.Cancelled, userstate));
                                    }
                                    else
                                    {
                                        GetFavoriteMatchListCompleted(this, new AsyncCompletedEventArgs<DCPReference[]>(e.Error, e.Cancelled, userstate));
                                    }
                                }
                            }
                        }
                    };
                }

                m_client.GetFavoriteDocumentListAsync(GetSecurityToken(securityToken), m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<DCPReference[]>> GetFavoriteMatchListCompleted;

        public event EventHandler<AsyncCompletedEventArgs<bool>> ReportErrorOnServerCompleted;

        /// <summary>
        /// Delegates to the seven-argument overload with null as the last argument.
        /// </summary>
        public void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor)
        {
            SendMailAsync(from, to, subject, body, bcc, sendCopyToAuthor, null);
        }

        public event EventHandler<AsyncCompletedEventArgs> SendMailCompleted;

        /// <summary>
        /// Converts the session-level kind with ToServiceKind and passes the start and end indexes
        /// through unchanged, with the literal 0 between them and the token.
        /// </summary>
        public virtual ContentPoolShortInfo[] GetContentPoolInfoListWithPaging(Model.Session.ContentPoolInfoServiceKind kind, int startIndex, int endIndex, string securityToken)
        {
            // The same literal 0 is sent by the async and count methods below.
            return m_client.GetContentPoolInfoListWithPaging(ToServiceKind(kind), startIndex, endIndex, 0, GetSecurityToken(securityToken));
        }

        /// <summary>
        /// Async paging request; the result array, the error or a TimeoutException is raised with a
        /// null user state.
        /// </summary>
        public virtual void GetContentPoolInfoListWithPagingAsync(Model.Session.ContentPoolInfoServiceKind kind, int startIndex, int endIndex, string securityToken)
        {
            lock (m_mutex)
            {
                this.StopTimeoutTimer();
                this.m_hasTimedOut = false;

                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, delegate
                {
                    lock (m_mutex)
                    {
                        this.m_hasTimedOut = true;
                        GetContentPoolInfoListWithPagingCompleted?.Invoke(this, new AsyncCompletedEventArgs<ContentPoolShortInfo[]>(new TimeoutException(), false, null));
                    }
                });

                //Setup a listener (only once per object instance)
                if (TryMarkHooked())
                {
                    m_client.GetContentPoolInfoListWithPagingCompleted += delegate(object sender, GetContentPoolInfoListWithPagingCompletedEventArgs e)
                    {
                        lock (m_mutex)
                        {
                            //If something was pending, clean it up
                            this.StopTimeoutTimer();

                            if (!this.m_hasTimedOut && (int)e.UserState >= this.m_counter) //Protection from a timeout, not taking into account such index
                            {
                                if (GetContentPoolInfoListWithPagingCompleted != null)
                                {
                                    if (e.Error == null)
                                    {
                                        GetContentPoolInfoListWithPagingCompleted(this, new AsyncCompletedEventArgs<ContentPoolShortInfo[]>(e.Result, e.Cancelled, null));
                                    }
                                    else
                                    {
                                        GetContentPoolInfoListWithPagingCompleted(this, new AsyncCompletedEventArgs<ContentPoolShortInfo[]>(e.Error, e.Cancelled, null));
                                    }
                                }
                            }
                        }
                    };
                }

                // Mirrors the blocking call's arguments and adds the counter as the user state
                // used for matching the reply.
                m_client.GetContentPoolInfoListWithPagingAsync(ToServiceKind(kind), startIndex, endIndex, 0, GetSecurityToken(securityToken), m_counter);
            }
        }

        public virtual event EventHandler<AsyncCompletedEventArgs<ContentPoolShortInfo[]>> GetContentPoolInfoListWithPagingCompleted;

        /// <summary>
        /// Blocking count for the given kind; like the paging calls it converts the kind with
        /// ToServiceKind and sends 0 before the processed token.
        /// </summary>
        public virtual int CountGetContentPoolInfoList(Model.Session.ContentPoolInfoServiceKind kind, string securityToken)
        {
            return m_client.CountGetContentPoolInfoList(ToServiceKind(kind), 0, GetSecurityToken(securityToken));
        }

        #endregion
    }
}
