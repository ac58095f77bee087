/*
 * Wraps a service client's event-based asynchronous calls in this adapter's own completion events,
 * each guarded by a timeout. The calls cover favorite removal, uploader settings, content pool
 * counts and pages, keyword templates, channel status and channel lists. Every async method
 * follows one sequence under m_mutex: stop the running timer, clear the timeout flag, bump the
 * request counter, arm a one-shot timer, attach a forwarding handler when TryMarkHooked allows it,
 * and then start the client call with the counter as its user state. Because m_counter,
 * m_hasTimedOut and m_timeout are shared by all of these methods, starting any call supersedes
 * whatever request was pending. A response tagged with an older counter value is dropped.
 */
using System;
using Renmevik.Model.Session;
using Renmevik.Library.Web;
using System.ServiceModel;
using Renmevik.Library.Base;
using System.ComponentModel;
using Renmevik.DCPSecurity.Base;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Common;


namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClientMobileAdapter : WebServiceClientAdapterBase, IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientUpload, IWebServiceClientAccount, IWebServiceClientActivation
    {
        public override event EventHandler<AsyncCompletedEventArgs> DeleteSegmentAnnotationCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> DeleteSegmentCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> DocumentKeywordManagerAddKeywordCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> DocumentKeywordManagerDeleteKeywordTreeCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> DocumentKeywordManagerModifyKeywordPrefixCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> DocumentKeywordManagerSetOptionsCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> DocumentKeywordManagerDeleteUnassignedKeywordsCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> EditDocumentAnnotationCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> EditSegmentAnnotationCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> GetDocumentKeywordManagerCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> GetSegmentKeywordManagerCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> ModifyMatchInfoCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> ModifyMatchKeywordsCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<string>> ModifyMatchThumbnailCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> ModifySceneInfoCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> ModifySceneKeywordsCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> ModifySegmentAllInfoCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> ModifySegmentCueInCueOutCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> ModifySegmentInfoCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> ModifySegmentColorCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> ModifySegmentKeywordsCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> MoveMatchesToCollectionCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> PromoteMatchCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> PromoteMatchesInCollectionCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<long[]>> RemoveMatchesFromCollectionCompleted;

        /// <summary>
        /// Maps a match removal onto the client's document-favorite removal, identifying the item
        /// by a DCPReference built from the channel, collection and match ids.
        /// </summary>
        public override void RemoveMatchFromFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            // The timer callback and the client handler take this same lock, so resetting the
            // shared state and starting the call cannot interleave with a completion that is being
            // processed.
            lock (m_mutex)
            {
                // Stops the previous request's timer so that it cannot fire while this request is
                // pending and report a timeout that would then be attributed to this call.
                StopTimeoutTimer();

                // The flag must be cleared here, because the handler drops every response while it
                // is true, and a timeout on an earlier request would otherwise silence this one.
                m_hasTimedOut = false;
                // The new value becomes this request's tag. For example, if the counter was 4,
                // this call is sent with 5, and only a response carrying a tag of 5 or more passes
                // the handler's check.
                m_counter++;

                // If the timer elapses first, the flag is set so that a late response is
                // discarded, and the event is raised once with a TimeoutException, a Cancelled
                // value of false and no user state.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (RemoveMatchFromFavoriteCompleted != null)
                        RemoveMatchFromFavoriteCompleted(this, new AsyncCompletedEventArgs(new System.TimeoutException(), false, null));
                    }
                });

                //Register a listener to take context of the server response
                if (TryMarkHooked())
                {
                    // The handler is added only on the first call, so a repeated call does
                    // not attach a second handler that would raise the event twice.
                    m_client.RemoveDocumentFromFavoriteCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            // This drops a response after a timeout, or a response from a
                            // superseded call. With the counter at 6, a response tagged 5 returns
                            // here without raising anything.
                            if (m_hasTimedOut || (int)e.UserState < m_counter) { return; }

                            // Unlike the other methods in this file, which rewrap the client's
                            // arguments, this one hands the client's event arguments to
                            // subscribers unchanged.
                            if (RemoveMatchFromFavoriteCompleted != null) RemoveMatchFromFavoriteCompleted(this, e);
                        }
                    };
                }

                // m_counter is passed as the client's user state, so the response comes back
                // tagged with this request's number for the handler's staleness check.
                this.m_client.RemoveDocumentFromFavoriteAsync(new Renmevik.Library.Base.DCPReference(channelId, collectionId, matchId), GetSecurityToken(securityToken), m_counter);
            }
        }

        public override event EventHandler<AsyncCompletedEventArgs> RemoveMatchFromFavoriteCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> SegmentKeywordManagerAddKeywordCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> SegmentKeywordManagerDeleteKeywordTreeCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<KeywordManagerRawItem[]>> SegmentKeywordManagerModifyKeywordPrefixCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> SegmentKeywordManagerSetOptionsCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> SegmentKeywordManagerDeleteUnassignedKeywordsCompleted;

        public override event EventHandler<AsyncCompletedEventArgs> SetNavigationTreeDefinitionListCompleted;

        #region IWServiceClientUpload
        /// <summary>
        /// This synchronous variant bypasses the timer, the counter and the lock entirely, and it
        /// blocks until the client returns. Any exception thrown by the client reaches the caller
        /// directly.
        /// </summary>
        public override UploaderSettings GetUploaderSettings(long contentPoolId, string securityToken)
        {
            return this.m_client.GetUploaderSettings(contentPoolId, GetSecurityToken(securityToken));
        }

        public override void GetUploaderSettingsAsync(long contentPoolId, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();

                m_hasTimedOut = false;
                m_counter++;

                // The timeout result is typed as UploaderSettings so that subscribers see the same
                // argument type whether the call times out or completes.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (GetUploaderSettingsCompleted != null)
                        GetUploaderSettingsCompleted(this, new AsyncCompletedEventArgs<UploaderSettings>(new System.TimeoutException(), false, null));
                    }
                });

                //Register a listener to take context of the server response
                if (TryMarkHooked())
                {
                    m_client.GetUploaderSettingsCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            // The timer is stopped before the staleness check, so once any
                            // response arrives, the timeout callback can no longer raise the
                            // event.
                            StopTimeoutTimer();

                            if (m_hasTimedOut || (int)e.UserState < m_counter) { return; }

                            if (GetUploaderSettingsCompleted != null)
                            {
                                // On success only the result is forwarded, and on failure only the
                                // error is forwarded, with the result never read. The user state
                                // is null because this method takes none from its caller.
                                if (e.Error==null)
                                    GetUploaderSettingsCompleted(this, new AsyncCompletedEventArgs<UploaderSettings>(
                                                            e.Result, e.Cancelled, null));
                                else
                                    GetUploaderSettingsCompleted(this, new AsyncCompletedEventArgs<UploaderSettings>(
                                                                           e.Error, e.Cancelled, null));

                            }


                        }
                    };
                }

                this.m_client.GetUploaderSettingsAsync(contentPoolId, this.GetSecurityToken(securityToken), this.m_counter);
            }
        }

        public override event EventHandler<AsyncCompletedEventArgs<UploaderSettings>> GetUploaderSettingsCompleted;

        #endregion
     

        #region IWebServiceClientAccount

        /// <summary>
        /// Requests the number of content pool entries of the given kind. The kind goes through
        /// ToServiceKind before being sent, and the count arrives as an int through
        /// CountGetContentPoolInfoListCompleted.
        /// </summary>
        public override void CountGetContentPoolInfoListAsync(ContentPoolInfoServiceKind kind, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();

                m_hasTimedOut = false;
                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (CountGetContentPoolInfoListCompleted != null)
                            CountGetContentPoolInfoListCompleted(this, new AsyncCompletedEventArgs<int>(new System.TimeoutException(), false, null));
                    }
                });

                //Register a listener to take context of the server response
                if (TryMarkHooked())
                {
                    m_client.CountGetContentPoolInfoListCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            // The counter is shared across methods, so calling this method and
                            // then GetContentPoolInfoListWithPagingAsync right away moves the
                            // counter from, say, 7 to 8. The count response, tagged 7, is then
                            // dropped here and never reported.
                            if (m_hasTimedOut || (int)e.UserState < m_counter) { return; }
                            if (CountGetContentPoolInfoListCompleted != null)
                            {
                                if (e.Error == null)
                                    CountGetContentPoolInfoListCompleted(this, new AsyncCompletedEventArgs<int>(e.Result, e.Cancelled,
                                                                                     null));
                                else
                                    CountGetContentPoolInfoListCompleted(this, new AsyncCompletedEventArgs<int>(e.Error, e.Cancelled,
                                                                                   null));
                            }


                        }
                    };
                }


                // The kind is converted before sending. The version argument is the fixed literal
                // 1 rather than a parameter.
                this.m_client.CountGetContentPoolInfoListAsync(ToServiceKind(kind),
                    /* Version */         1,
                    GetSecurityToken(securityToken), this.m_counter);
            }
        }
        public override event EventHandler<AsyncCompletedEventArgs<int>> CountGetContentPoolInfoListCompleted;

        /// <summary>
        /// Fetches a page of content pool summaries. startIndex and endIndex are forwarded to the
        /// service unchanged, with no range check in this method.
        /// </summary>
        public override void GetContentPoolInfoListWithPagingAsync(ContentPoolInfoServiceKind kind, int startIndex, int endIndex, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();

                m_hasTimedOut = false;
                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (GetContentPoolInfoListWithPagingCompleted != null)
                            GetContentPoolInfoListWithPagingCompleted(this, new AsyncCompletedEventArgs<ContentPoolShortInfo[]>(new System.TimeoutException(), false, null));
                    }
                });

                //Register a listener to take context of the server response
                if (TryMarkHooked())
                {
                    m_client.GetContentPoolInfoListWithPagingCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            // A response that fails this check still stopped the timer just above,
                            // so nothing further is raised for that call.
                            if (m_hasTimedOut || (int)e.UserState < m_counter) { return; }

                            if (this.GetContentPoolInfoListWithPagingCompleted != null)
                            {

                                // The error and result branches mirror the count call, wrapping
                                // either the ContentPoolShortInfo array or the error into a new
                                // argument object with a null user state.
                                if (e.Error == null)
                                    GetContentPoolInfoListWithPagingCompleted(this, new AsyncCompletedEventArgs<ContentPoolShortInfo[]>(e.Result, e.Cancelled,
                                        null));
                                else
                                    GetContentPoolInfoListWithPagingCompleted(this, new AsyncCompletedEventArgs<ContentPoolShortInfo[]>(e.Error, e.Cancelled,
                                       null));


                            }
                        }
                    };
                }

                this.m_client.GetContentPoolInfoListWithPagingAsync(ToServiceKind(kind), startIndex, endIndex,
                    /* Version */         1,
                    GetSecurityToken(securityToken), this.m_counter);
            }
        }


        public override event EventHandler<AsyncCompletedEventArgs<ContentPoolShortInfo[]>> GetContentPoolInfoListWithPagingCompleted;

        #endregion

        #region IWebServiceClientWriteAccess


        /// <summary>
        /// Requests the keyword template information for a pool and reports it as
        /// KeywordTemplatesUploaderInfo through GetKeywordTemplateForPoolCompleted, using the same
        /// timeout and staleness rules as the other calls.
        /// </summary>
        public override void GetKeywordTemplateForPoolAsync(long poolId, string securityToken)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();

                m_hasTimedOut = false;
                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (this.GetKeywordTemplateForPoolCompleted != null)
                        this.GetKeywordTemplateForPoolCompleted(this, new AsyncCompletedEventArgs<KeywordTemplatesUploaderInfo>(new System.TimeoutException(), false, null));
                    }
                });

                //Register a listener to take context of the server response
                if (TryMarkHooked())
                {
                    m_client.GetKeywordTemplateForPoolCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut || (int)e.UserState < m_counter) { return; }

                            if (this.GetKeywordTemplateForPoolCompleted != null)
                            {

                                // Subscribers must check the error before reading the result,
                                // because the error branch builds its arguments without one.
                                if (e.Error == null)
                                    GetKeywordTemplateForPoolCompleted(this, new AsyncCompletedEventArgs<KeywordTemplatesUploaderInfo>(e.Result, e.Cancelled, null));
                                else
                                    GetKeywordTemplateForPoolCompleted(this, new AsyncCompletedEventArgs<KeywordTemplatesUploaderInfo>(e.Error, e.Cancelled, null));
                            }


                        }
                    };
                }

                this.m_client.GetKeywordTemplateForPoolAsync(poolId, GetSecurityToken(securityToken), this.m_counter);

            }
        }


        public override event EventHandler<AsyncCompletedEventArgs<KeywordTemplatesUploaderInfo>> GetKeywordTemplateForPoolCompleted;

        #endregion
        #region  IWebServiceClientActivation

        /// <summary>
        /// This overload simply delegates with a null user state, so its completion and timeout
        /// events carry null.
        /// </summary>
        public override void GetChannelStatusAsync(long channelId, string securityToken)
        {
            this.GetChannelStatusAsync(channelId, securityToken, null);
        }

        /// <summary>
        /// Unlike the earlier methods, this one lets the caller attach a user state that comes back
        /// on GetChannelStatusCompleted. The client's own user-state slot is already taken by the
        /// request counter.
        /// </summary>
        public override void GetChannelStatusAsync(long channelId, string securityToken, object userState)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();

                m_hasTimedOut = false;
                m_counter++;

                // The timeout callback uses the userState captured by this closure, so a timeout
                // reports the state supplied to this particular call.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (this.GetChannelStatusCompleted != null)
                        this.GetChannelStatusCompleted(this, new AsyncCompletedEventArgs<ChannelStatus>(new System.TimeoutException(), false, userState));
                    }
                });

                // The caller's state is kept in a field because the client only returns the
                // counter. The handler is attached once and cannot capture each call's parameter,
                // so it has to read the state from here.
                m_channelStatusUserState = userState;

                //Register a listener to take context of the server response
                if (TryMarkHooked())
                {
                    m_client.GetChannelStatusCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut || (int)e.UserState < m_counter) { return; }

                            if (this.GetChannelStatusCompleted != null)
                            {

                                if (e.Error == null)
                                    GetChannelStatusCompleted(this, new AsyncCompletedEventArgs<ChannelStatus>(e.Result, e.Cancelled, m_channelStatusUserState));
                                else
                                    GetChannelStatusCompleted(this, new AsyncCompletedEventArgs<ChannelStatus>(e.Error, e.Cancelled, m_channelStatusUserState));
                            }
                        }


                    };
                }

                this.m_client.GetChannelStatusAsync(channelId, GetSecurityToken(securityToken), this.m_counter);
            }
        }
        public override event EventHandler<AsyncCompletedEventArgs<ChannelStatus>> GetChannelStatusCompleted;

        /// <summary>
        /// Holds the user state of the most recent GetChannelStatusAsync call. Each call overwrites
        /// it under m_mutex before the client request starts.
        /// </summary>
        private object m_channelStatusUserState;


        /// <summary>
        /// Delegates with a null user state, in the same way as the GetChannelStatusAsync overload.
        /// </summary>
        public override void GetChannelListForProductAsync(Renmevik.DCPSecurity.Base.ProductInfo productInfo, string securityToken)
        {
            this.GetChannelListForProductAsync(productInfo, securityToken, null);
        }

        /// <summary>
        /// Requests the channels available for a product and reports them as an MDContentPoolInfo
        /// array. The caller's user state is carried in m_channelListUserState, following the same
        /// pattern as the channel status call.
        /// </summary>
        public override void GetChannelListForProductAsync(Renmevik.DCPSecurity.Base.ProductInfo productInfo, string securityToken, object userState)
        {
            lock (m_mutex)
            {
                StopTimeoutTimer();

                m_hasTimedOut = false;
                m_counter++;

                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000, () =>
                {
                    lock (m_mutex)
                    {
                        m_hasTimedOut = true;
                        if (this.GetChannelListForProductCompleted != null)
                        this.GetChannelListForProductCompleted(this, new AsyncCompletedEventArgs<MDContentPoolInfo[]>(new System.TimeoutException(), false, userState));
                    }
                });

                // This uses its own field, separate from m_channelStatusUserState, so a channel
                // status call does not overwrite this value. The shared counter still means that
                // only the latest request of either kind is reported.
                m_channelListUserState = userState;

                //Register a listener to take context of the server response
                if (TryMarkHooked())
                {
                    m_client.GetChannelListForProductCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut || (int)e.UserState < m_counter) { return; }

                            if (this.GetChannelListForProductCompleted != null)
                            {
                                // The event receives the stored state rather than the client's
                                // user state, because the client's user state is the integer tag
                                // used in the staleness check above.
                                if (e.Error == null)
                                    GetChannelListForProductCompleted(this, new AsyncCompletedEventArgs<MDContentPoolInfo[]>(e.Result, e.Cancelled, m_channelListUserState));
                                else
                                    GetChannelListForProductCompleted(this, new AsyncCompletedEventArgs<MDContentPoolInfo[]>(e.Error, e.Cancelled, m_channelListUserState));
                            }
                        }
                    };
                }

                // The product info object is passed to the client as given, together with the
                // processed security token and the current counter.
                this.m_client.GetChannelListForProductAsync(productInfo, GetSecurityToken(securityToken), this.m_counter);
            }
        }
        public override event EventHandler<AsyncCompletedEventArgs<MDContentPoolInfo[]>> GetChannelListForProductCompleted;

        /// <summary>
        /// Holds the user state of the most recent GetChannelListForProductAsync call, which is
        /// read when its response passes the staleness check.
        /// </summary>
        private object m_channelListUserState;

        #endregion

    }
}
