/*
 * Adapts the mobile web-session service client to the adapter's read, write, upload, account and
 * activation interfaces by turning each service reply into one of the adapter's own completion
 * events. Most request methods follow one pattern under m_mutex. They stop the pending timeout,
 * clear m_hasTimedOut and increment m_counter. They start a one-shot timer that raises the event
 * with a TimeoutException, attach the service-side handler when TryMarkHooked allows, and send the
 * request with m_counter as its user state. The counter, flag and timer are shared by every
 * operation, so starting any request supersedes whatever request was pending before it, whatever
 * its kind.
 */
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using System;
using System.ComponentModel;
using System.ServiceModel;

namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClientMobileAdapter : WebServiceClientAdapterBase,
        IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientUpload,
        IWebServiceClientAccount, IWebServiceClientActivation
    {
        #region IWebServiceClientReadAccess implementation

        /// <summary>
        /// Several of the events declared in this class only give the adapter interfaces their
        /// members; none of the request methods below raise them.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<long[]>> GetSourceCollectionIdListCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<CollectionBasic[]>> GetSourceCollectionListCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<UploadParams>> GetUploadParamsCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<UserChannelRights>> GetUserChannelBondCompleted;

        /// <summary>
        /// Asks the service for the caller's rights on a collection and reports them through
        /// GetUserCollectionBondCompleted. The request is sent with collectionId and the resolved
        /// token; channelId is not passed to the service call.
        /// </summary>
        public override void GetUserCollectionBondAsync(long channelId, long collectionId, string securityToken)
        {
            // Everything that touches m_counter, m_hasTimedOut and m_timeout runs under m_mutex,
            // as do the timer callback and the reply handler, so a reply can never see the counter
            // half-way through a new request's setup.
            lock (m_mutex)
            {
                // The previous request's timer is stopped first so that it cannot fire a
                // TimeoutException on behalf of a request this call is about to supersede.
                StopTimeoutTimer();
                // The flag is cleared here because it is shared: a timeout from an earlier request
                // would otherwise make the handler discard this request's reply.
                m_hasTimedOut = false;
                // The new counter value tags this request. It is sent as the service call's user
                // state, and the reply handler compares it back against m_counter to tell current
                // replies from stale ones.
                m_counter += 1;
                // One-shot timer whose delay is TIMEOUT multiplied by 1000. If it fires before a
                // reply arrives, it marks the request as timed out and raises the completion event
                // with a TimeoutException, a cancelled flag of false and no user state.
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, delegate ()
                {
                    lock (m_mutex)
                    {
                        // Setting the flag before raising the event makes any reply that arrives
                        // later return early, so subscribers see either the timeout or the result,
                        // never both.
                        m_hasTimedOut = true;
                        GetUserCollectionBondCompleted?.Invoke(this, new AsyncCompletedEventArgs<UserCollectionRights>(new TimeoutException(), false, null));
                    }
                });
                // The service-side handler is attached once per adapter instance and guarded by
                // TryMarkHooked. If it were attached on every call, each reply would be
                // raised to subscribers as many times as the method had been called.
                if (TryMarkHooked())
                {
                    // Handler for the service's rights reply; it translates the service's event
                    // arguments into the adapter's generic argument type.
                    m_client.GetUserCollectionRightsCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.GetUserCollectionRightsCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            // Any reply that gets this far stops the pending timer, including one
                            // that is about to be discarded as stale.
                            StopTimeoutTimer();
                            // A reply is dropped if the timer already fired or if its tag is lower
                            // than the current counter. For example, a rights request tagged 5
                            // followed by a user-info request tagged 6 leaves m_counter at 6, so
                            // the reply tagged 5 arrives with 5 < 6 and is discarded.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (GetUserCollectionBondCompleted != null)
                            {
                                // A successful reply is wrapped with e.Result; a failed one is
                                // wrapped with e.Error so that subscribers see the exception, and
                                // in both cases the service's Cancelled flag is carried through.
                                if (e.Error == null)
                                    GetUserCollectionBondCompleted(this, new AsyncCompletedEventArgs<UserCollectionRights>(e.Result, e.Cancelled, null));
                                else
                                    GetUserCollectionBondCompleted(this, new AsyncCompletedEventArgs<UserCollectionRights>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // Sent after the handler is in place and still inside the lock, tagged with the
                // counter value just assigned to this request.
                m_client.GetUserCollectionRightsAsync(collectionId, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Raised once per request with the service result, the service error or a
        /// TimeoutException; the sender is the adapter, not the service client.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<UserCollectionRights>> GetUserCollectionBondCompleted;

        /// <summary>
        /// Fetches the current user's information with the same timeout, supersede and stale-reply
        /// rules as the rights request above; the service call takes only the resolved token and
        /// the tag.
        /// </summary>
        public override void GetUserInfoAsync(string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter += 1;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, delegate ()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        GetUserInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<UserInfo>(new TimeoutException(), false, null));
                    }
                });
                // Same guard as above: the user-info handler is attached only when TryMarkHooked
                // returns true.
                if (TryMarkHooked())
                {
                    m_client.GetUserInfoCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.GetUserInfoCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            // The same two discard conditions apply, so a user-info reply is
                            // dropped once any newer request of any kind has started.
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (GetUserInfoCompleted != null)
                            {
                                if (e.Error == null)
                                    GetUserInfoCompleted(this, new AsyncCompletedEventArgs<UserInfo>(e.Result, e.Cancelled, null));
                                else
                                    GetUserInfoCompleted(this, new AsyncCompletedEventArgs<UserInfo>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // The caller's token passes through GetSecurityToken before it is sent, and the
                // request carries m_counter as its tag.
                m_client.GetUserInfoAsync(GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Carries the UserInfo from the service, its error, or a TimeoutException raised by the
        /// timer.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<UserInfo>> GetUserInfoCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<VideoPlayerSettings>> GetVideoPlayerSettingsCompleted;

        /// <summary>
        /// Queries the service version; the request needs no token, so only the counter tag is
        /// sent.
        /// </summary>
        public override void GetWebServiceVersionAsync()
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter += 1;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, delegate()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        GetWebServiceVersionCompleted?.Invoke(this, new AsyncCompletedEventArgs<string>(new TimeoutException(), false, null));
                    }
                });
                if (TryMarkHooked())
                {
                    m_client.GetServiceVersionCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.GetServiceVersionCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (GetWebServiceVersionCompleted != null)
                            {
                                if (e.Error == null)
                                    GetWebServiceVersionCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, null));
                                else
                                    GetWebServiceVersionCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // The service call takes only the tag, since the version query has no parameters.
                m_client.GetServiceVersionAsync(m_counter);
            }
        }

        /// <summary>
        /// Delivers the version string, the service error, or a TimeoutException.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<string>> GetWebServiceVersionCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<bool>> HasPublicReadAccessRightsCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<bool>> HasReadAccessRightsCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<string>> GetLimitedSharingUrlCompleted;

        #endregion IWebServiceClientReadAccess implementation

        #region IWebServiceClientWriteAccess implementation

        /// <summary>
        /// Asks the service to count a view of a match and reports completion without a result
        /// value. Only collectionId, matchId and the resolved token go to the service; poolId is
        /// not sent.
        /// </summary>
        public override void IncrementMatchViewCountAsync(long poolId, long collectionId, long matchId, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter += 1;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, delegate ()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        // The non-generic event arguments carry only an error and a cancelled
                        // flag, so a timeout is reported as a TimeoutException with no result.
                        IncrementMatchViewCountCompleted?.Invoke(this, new AsyncCompletedEventArgs(new TimeoutException(), false, null));
                    }
                });
                if (TryMarkHooked())
                {
                    // The service already raises plain AsyncCompletedEventArgs for this reply, so
                    // no conversion is needed.
                    m_client.IncrementViewCountCompleted += (object sender, AsyncCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            // The service's own argument object is forwarded unchanged, including
                            // its error, its Cancelled flag and its user state, which holds the
                            // integer tag rather than a caller-supplied object.
                            if (IncrementMatchViewCountCompleted != null)
                                IncrementMatchViewCountCompleted(this, e);
                        }
                    };
                }
                // The view is counted by collection and match, tagged with the current counter
                // value.
                m_client.IncrementViewCountAsync(collectionId, matchId, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Signals that a match view-count request finished, failed or timed out.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs> IncrementMatchViewCountCompleted;

        /// <summary>
        /// Same pattern as the match view count. The service call receives collectionId, segmentId
        /// and the token; matchId is not passed on.
        /// </summary>
        public override void IncrementSegmentViewCountAsync(long collectionId, long matchId, long segmentId, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter += 1;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, delegate ()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        IncrementSegmentViewCountCompleted?.Invoke(this, new AsyncCompletedEventArgs(new TimeoutException(), false, null));
                    }
                });
                if (TryMarkHooked())
                {
                    m_client.IncrementSegmentViewCountCompleted += (object sender, AsyncCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (IncrementSegmentViewCountCompleted != null)
                                IncrementSegmentViewCountCompleted(this, e);
                        }
                    };
                }
                // Sends the segment view increment tagged with m_counter; a reply is forwarded
                // only while that tag is still the newest.
                m_client.IncrementSegmentViewCountAsync(collectionId, segmentId, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Signals completion, failure or timeout of a segment view-count request with no result
        /// value.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs> IncrementSegmentViewCountCompleted;

        /// <summary>
        /// Asks whether a match is already among the user's favorites; the three identifiers are
        /// combined into one DCPReference for the service.
        /// </summary>
        public override void IsMatchFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter += 1;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, delegate ()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        IsMatchFavoriteCompleted?.Invoke(this, new AsyncCompletedEventArgs<bool>(new TimeoutException(), false, null));
                    }
                });
                if (TryMarkHooked())
                {
                    m_client.IsDocumentAlreadyFavoriteCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.IsDocumentAlreadyFavoriteCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (IsMatchFavoriteCompleted != null)
                            {
                                // On success the boolean from the service is delivered; on failure
                                // the result is left at its default and the error is carried
                                // instead.
                                if (e.Error == null)
                                    IsMatchFavoriteCompleted(this, new AsyncCompletedEventArgs<bool>(e.Result, e.Cancelled, null));
                                else
                                    IsMatchFavoriteCompleted(this, new AsyncCompletedEventArgs<bool>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // The DCPReference is built from channel, collection and match identifiers in that
                // order, the same order AddMatchToFavoriteAsync uses.
                m_client.IsDocumentAlreadyFavoriteAsync(new DCPReference(channelId, collectionId, matchId), GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Delivers true or false from the favorite check, or an error or TimeoutException.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<bool>> IsMatchFavoriteCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<bool>> ReportErrorOnServerCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<bool>> SecurityTokenIsValidCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> SendMailCompleted;

        #endregion IWebServiceClientWriteAccess implementation

        #region IWebServiceClientUpload implementation

        public override event EventHandler<AsyncCompletedEventArgs<bool>> ContentExistsInDatabaseCompleted;

        /// <summary>
        /// Convenience overload that forwards with a null user state.
        /// </summary>
        public override void GetSharedUrlAsync(DCPReference contentReference, string securityToken)
        {
            GetSharedUrlAsync(contentReference, securityToken, null);
        }

        /// <summary>
        /// Requests a shared URL for a content reference. Unlike the requests above, it accepts a
        /// caller user state, which the timeout path passes into the completion event. The service
        /// call itself is still tagged with m_counter, not with the caller's object.
        /// </summary>
        public override void GetSharedUrlAsync(DCPReference contentReference, string securityToken, object userState)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter += 1;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, delegate ()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        // The timeout event carries this call's userState, so a caller can match a
                        // timeout to the request it made.
                        GetSharedUrlCompleted?.Invoke(this, new AsyncCompletedEventArgs<GetSharedUrlResult>(new TimeoutException(), false, userState));
                    }
                });
                if (TryMarkHooked())
                {
                    m_client.GetSharedUrlCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.GetSharedUrlCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (GetSharedUrlCompleted != null)
                            {
                                if (e.Error == null)
                                    GetSharedUrlCompleted(this, new AsyncCompletedEventArgs<GetSharedUrlResult>(e.Result, e.Cancelled, userState));
                                else
                                    GetSharedUrlCompleted(this, new AsyncCompletedEventArgs<GetSharedUrlResult>(e.Error, e.Cancelled, userState));
                            }
                        }
                    };
                }
                // The content reference is passed to the service as given; only the token is
                // resolved first.
                m_client.GetSharedUrlAsync(contentReference, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Delivers a GetSharedUrlResult, the service error, or a TimeoutException.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<GetSharedUrlResult>> GetSharedUrlCompleted;

        #endregion IWebServiceClientUpload implementation

        #region IWebServiceClientUpload implementation

        /// <summary>
        /// Convenience overload that forwards with a null user state.
        /// </summary>
        public override void GetDocumentFromCollectionAsync(long collectionId, long documentId, string securityToken)
        {
            GetDocumentFromCollectionAsync(collectionId, documentId, securityToken, null);
        }

        /// <summary>
        /// Fetches a document from a collection as a string. Unlike the other requests, it takes no
        /// lock, starts no timer and does not increment m_counter.
        /// </summary>
        public override void GetDocumentFromCollectionAsync(long collectionId, long documentId, string securityToken, object userState)
        {
            // The handler is attached under the same TryMarkHooked guard as the other requests.
            if (TryMarkHooked())
            {
                m_client.GetDocumentFromCollectionCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.GetDocumentFromCollectionCompletedEventArgs e) =>
                {
                    // The handler checks neither the timeout flag nor the tag, so every reply it
                    // receives is forwarded, with a null user state.
                    if (GetDocumentFromCollectionCompleted != null)
                    {
                        if (e.Error == null)
                            GetDocumentFromCollectionCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, null));
                        else
                            GetDocumentFromCollectionCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, null));
                    }
                };
            }
            // The tag sent is whatever value m_counter already holds from the last request that
            // incremented it.
            m_client.GetDocumentFromCollectionAsync(collectionId, documentId, GetSecurityToken(securityToken), m_counter);
        }

        /// <summary>
        /// Delivers the document string or the service error; no TimeoutException is raised for
        /// this request.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<string>> GetDocumentFromCollectionCompleted;

        #endregion IWebServiceClientUpload implementation

        #region IWebServiceClientAccount implementation

        /// <summary>
        /// Convenience overload that forwards with a null user state.
        /// </summary>
        public override void CountFavoriteMatchAsync(string securityToken)
        {
            CountFavoriteMatchAsync(securityToken, null);
        }

        /// <summary>
        /// Counts the user's favorite matches. The service call needs only the resolved token and
        /// is tagged with m_counter.
        /// </summary>
        public override void CountFavoriteMatchAsync(string securityToken, object userState)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter += 1;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, delegate ()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        CountFavoriteMatchCompleted?.Invoke(this, new AsyncCompletedEventArgs<int>(new TimeoutException(), false, userState));
                    }
                });
                if (TryMarkHooked())
                {
                    m_client.CountFavoriteDocumentCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.CountFavoriteDocumentCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (CountFavoriteMatchCompleted != null)
                            {
                                if (e.Error == null)
                                    CountFavoriteMatchCompleted(this, new AsyncCompletedEventArgs<int>(e.Result, e.Cancelled, userState));
                                else
                                    CountFavoriteMatchCompleted(this, new AsyncCompletedEventArgs<int>(e.Error, e.Cancelled, userState));
                            }
                        }
                    };
                }
                // The count is requested under the lock after the handler is attached, so even a
                // fast reply finds the handler in place.
                m_client.CountFavoriteDocumentAsync(GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Delivers the integer count, the service error, or a TimeoutException.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<int>> CountFavoriteMatchCompleted;

        /// <summary>
        /// Convenience overload that forwards with a null user state.
        /// </summary>
        public override void GetFavoriteMatchListAsync(string securityToken)
        {
            GetFavoriteMatchListAsync(securityToken, null);
        }

        /// <summary>
        /// Retrieves the user's favorites as an array of DCPReference, with the same timeout and
        /// stale-reply handling as the count request.
        /// </summary>
        public override void GetFavoriteMatchListAsync(string securityToken, object userState)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter += 1;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, delegate ()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        // A timeout reports a null array together with the TimeoutException, so
                        // subscribers must check Error before reading Result.
                        GetFavoriteMatchListCompleted?.Invoke(this, new AsyncCompletedEventArgs<DCPReference[]>(new TimeoutException(), false, userState));
                    }
                });
                if (TryMarkHooked())
                {
                    m_client.GetFavoriteDocumentListCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.GetFavoriteDocumentListCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            if (GetFavoriteMatchListCompleted != null)
                            {
                                if (e.Error == null)
                                    GetFavoriteMatchListCompleted(this, new AsyncCompletedEventArgs<DCPReference[]>(e.Result, e.Cancelled, userState));
                                else
                                    GetFavoriteMatchListCompleted(this, new AsyncCompletedEventArgs<DCPReference[]>(e.Error, e.Cancelled, userState));
                            }
                        }
                    };
                }
                // The list request is sent with the resolved token and the current tag.
                m_client.GetFavoriteDocumentListAsync(GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Delivers the favorite references, the service error, or a TimeoutException.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<DCPReference[]>> GetFavoriteMatchListCompleted;

        #endregion IWebServiceClientAccount implementation

        #region IWebServiceClientActivation implementation
        public override event EventHandler<AsyncCompletedEventArgs<DownloadFileInfo>> AddAttachmentCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> AddChannelHeadlineCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<long>> AddDocumentAnnotationCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<int>> AddKeywordForMatchesCompleted;

        /// <summary>
        /// Adds a match to the user's favorites by sending the three identifiers as one
        /// DCPReference; completion carries no result value.
        /// </summary>
        public override void AddMatchToFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();
                m_hasTimedOut = false;
                m_counter += 1;
                m_timeout = new Common.OneTimeDispatcherTimer(TIMEOUT * 1000, delegate ()
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        AddMatchToFavoriteCompleted?.Invoke(this, new AsyncCompletedEventArgs(new TimeoutException(), false, null));
                    }
                });
                if (TryMarkHooked())
                {
                    m_client.AddDocumentToFavoriteCompleted += (object sender, Renmevik.SessionModel.WebSessionModel.AddDocumentToFavoriteCompletedEventArgs e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();
                            if (m_hasTimedOut || (int)e.UserState < m_counter)
                                return;
                            // The service's AddDocumentToFavoriteCompletedEventArgs is passed to
                            // subscribers directly as the base AsyncCompletedEventArgs, so only
                            // its error, cancelled flag and integer tag are visible to them.
                            if (AddMatchToFavoriteCompleted != null)
                                AddMatchToFavoriteCompleted(this, e);
                        }
                    };
                }
                // Sent with the same reference layout as the favorite check, so both calls refer
                // to the same match.
                m_client.AddDocumentToFavoriteAsync(new DCPReference(channelId, collectionId, matchId), GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Signals that adding a favorite finished, failed or timed out.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs> AddMatchToFavoriteCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<long>> AddSegmentAnnotationCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<NewSegmentCreatedInfo>> AddSegmentCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> DeleteAttachmentCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> DeleteDocumentAnnotationCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<int>> UnassignKeywordForMatchesCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<long[]>> DeleteMatchesFromPoolCompleted;

        #endregion IWebServiceClientActivation implementation
    }
}
