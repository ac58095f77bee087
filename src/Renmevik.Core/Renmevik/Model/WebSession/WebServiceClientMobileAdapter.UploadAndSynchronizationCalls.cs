/*
 * Wraps the inner service client m_client so callers get the adapter's own typed completion events
 * for pool counting, upload-context, tagging-template and document/collection synchronization
 * calls. Every method passes the caller's token through GetSecurityToken before it reaches
 * m_client. The synchronous methods just forward and return. The asynchronous ones follow one of
 * two patterns. Timed methods reset the shared m_timeout, m_hasTimedOut and m_counter under
 * m_mutex, start a one-shot timer, tag the request with the counter and drop late or stale
 * replies. Untimed methods subscribe a forwarding handler and send the request with no timer and
 * no staleness check.
 */
using System;
using System.ServiceModel;
using Renmevik.Model.Session;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.LibraryCore.WebServices;
using Xml = System.Xml;
using System.ComponentModel;
using Renmevik.Common;
// PRQA S 3480 ++

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// Client side adapter to talk with the web service
    /// </summary>
    // PRQA S 2211 ++ // implementing all operations of the interface
    // PRQA S 2218 ++ // number of methods
    // PRQA S 2214 ++ // number of lines

    public partial class WebServiceClientMobileAdapter : WebServiceClientAdapterBase,
        IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientUpload, IWebServiceClientAccount, IWebServiceClientActivation
    {
        #region IWebServiceClientReadAccess Members

        /// <summary>
        /// Starts a timed request whose outcome reaches CountPoolCollectionUploadInfoCompleted in
        /// exactly one of three forms: the count, the service error, or a TimeoutException raised
        /// by the timer. The request is tagged with the freshly incremented m_counter so its reply
        /// can be matched against newer requests.
        /// </summary>
        public override void CountPoolCollectionUploadInfoAsync(long[] poolIdList, string securityToken)
        {
            // m_mutex is also taken by the timer callback and the reply handler, so neither can
            // run while the counter, flag and timer are halfway through being reset for this new
            // request.
            lock (m_mutex)
            {
                //stop the currently running timeout timer (if any)
                StopTimeoutTimer();

                //reset timer end flag
                m_hasTimedOut = false;

                //increment counter
                m_counter++;
                
                // The one-shot timer's interval is TIMEOUT multiplied by 1000, and it replaces the
                // m_timeout instance that StopTimeoutTimer just stopped. If it fires before a
                // reply arrives, subscribers receive a TimeoutException with cancelled false and
                // no user state.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000,
                                                               () =>
                                                               {
                                                                   lock (m_mutex)
                                                                   {
                                                                       // Setting the flag under the lock makes a reply that
                                                                       // arrives after the timeout return early in the
                                                                       // handler, so one request never yields both a
                                                                       // TimeoutException and a late result.
                                                                       m_hasTimedOut = true;

                                                                       //call callback meaning we timed out
                                                                       CountPoolCollectionUploadInfoCompleted?.Invoke(this, new AsyncCompletedEventArgs<int>(new TimeoutException(), false, null));
                                                                   }
                                                               });

                // The forwarding handler is attached to the inner client only when TryMarkHooked
                // returns true. When it returns false, no handler is added here, but the request
                // below is still sent.
                if (TryMarkHooked())
                {

                    // Runs when the inner client reports completion and turns the service's event
                    // arguments into the adapter's AsyncCompletedEventArgs<int>.
                    m_client.CountPoolCollectionUploadInfoCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            // Stopping the timer before any other check means a reply that wins
                            // the race against the timer prevents the timeout callback from
                            // raising a second completion.
                            StopTimeoutTimer();

                            // True only when the timer fired after this request started and no
                            // newer timed request has reset the flag since.
                            if (m_hasTimedOut)
                                return;

                            // The user state is the counter value sent with the request. For
                            // example, two calls in a row set m_counter to 5 and then 6. The reply
                            // tagged 5 fails 5 < 6 and is dropped, and only the reply tagged 6 is
                            // raised. m_counter is shared by every timed method in this class, so
                            // a newer timed call to a different operation also makes this reply
                            // stale.
                            if (((int)e.UserState) < m_counter)
                                return;

                            // When no subscriber is attached, the reply is consumed silently, but
                            // the timer has already been stopped.
                            if (CountPoolCollectionUploadInfoCompleted != null)
                            {
                                // A failed call is reported through the exception constructor so
                                // subscribers read Error. Otherwise the service result is wrapped.
                                // The cancelled flag is copied and the user state is always null
                                // here.
                                if (e.Error == null)
                                    CountPoolCollectionUploadInfoCompleted(this, new AsyncCompletedEventArgs<int>(e.Result, e.Cancelled, null));
                                else
                                    CountPoolCollectionUploadInfoCompleted(this, new AsyncCompletedEventArgs<int>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                // m_counter is passed as the service user state and read back as an int in the
                // handler. The request is sent inside the lock, after the timer and handler are in
                // place.
                m_client.CountPoolCollectionUploadInfoAsync(poolIdList, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<int>> CountPoolCollectionUploadInfoCompleted;

        /// <summary>
        /// Same timed pattern as CountPoolCollectionUploadInfoAsync. Here the result is a
        /// PoolCollectionInfo array for the given pools and the startIndex/endIndex range, which is
        /// passed to the service unchanged.
        /// </summary>
        public override void GetPoolCollectionInfoAsync(ContentPoolInfoServiceKind kind, long[] poolIdList, int startIndex, int endIndex, string securityToken)
        {
            lock (m_mutex)
            {
                //stop the currently running timeout timer (if any)
                StopTimeoutTimer();

                //reset timer end flag
                m_hasTimedOut = false;

                //increment counter
                m_counter++;


                // The timeout path reports a TimeoutException through
                // GetPoolCollectionInfoCompleted with no result array, so subscribers must check
                // Error before reading the result.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000,
                                                               () =>
                                                               {
                                                                   lock (m_mutex)
                                                                   {
                                                                       m_hasTimedOut = true;

                                                                       //call callback meaning we timed out
                                                                       GetPoolCollectionInfoCompleted?.Invoke(this,
                                                                                     new AsyncCompletedEventArgs<PoolCollectionInfo[]>(new TimeoutException(), false, null));
                                                                   }
                                                               });

                if (TryMarkHooked())
                {
                    // Subscribed under the same TryMarkHooked gate as the other operations; the
                    // handler itself takes m_mutex before looking at the shared state.
                    m_client.GetPoolCollectionInfoCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut)
                                return;

                            // Drops replies tagged with an older counter value, including one
                            // superseded by a timed call to any other operation in this class.
                            if (((int)e.UserState) < m_counter)
                                return;

                            if (GetPoolCollectionInfoCompleted != null)
                            {
                                // On success the array from e.Result is passed on as is, and may
                                // be empty or null if the service returned that.
                                if (e.Error == null)
                                    GetPoolCollectionInfoCompleted(this, new AsyncCompletedEventArgs<PoolCollectionInfo[]>(e.Result, e.Cancelled, null));
                                else
                                    GetPoolCollectionInfoCompleted(this, new AsyncCompletedEventArgs<PoolCollectionInfo[]>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                // The model-side kind is converted by ToServiceKind into the value the service
                // proxy expects before the call.
                var serviceKind = ToServiceKind(kind) ;
                // The call is tagged with m_counter so the handler can tell this reply from
                // replies to earlier requests.
                m_client.GetPoolCollectionInfoAsync(serviceKind, poolIdList, startIndex, endIndex, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<PoolCollectionInfo[]>> GetPoolCollectionInfoCompleted;

        #endregion

        #region IWebServiceClientWriteAccess Members

        /// <summary>
        /// Get the content upload path for a media associated to a session
        /// </summary>
        public override CBSUploadContextAck CreateMediaUploadSessionContext(long collectionId, CBSUploadContextRequest request, string securityToken)
        {
            // Blocks until the service answers and returns its acknowledgement directly. There is
            // no timer, lock or counter on this path, and exceptions from m_client reach the
            // caller.
            return m_client.CreateMediaUploadSessionContext(collectionId, request, GetSecurityToken(securityToken));
        }

        public override void CreateMediaUploadSessionContextAsync(long collectionId, CBSUploadContextRequest request, string securityToken) // PRQA S 4505 // unused argument should be removed, but it is not because of compatibility constraints (there is another method with user state parameter, we cannot have same signature but different meaning!)
        {
            // Passes a null user state, so subscribers of the completion event get null as the
            // user state.
            CreateMediaUploadSessionContextAsync(collectionId, request, securityToken, null);
        }

        /// <summary>
        /// Has no timeout and no staleness check, so every reply is passed on.
        /// </summary>
        public override void CreateMediaUploadSessionContextAsync(long collectionId, CBSUploadContextRequest request, string securityToken, object userState)
        {
            // The lock guards the subscription and the call, but this path neither touches
            // m_counter nor starts a timer.
            lock (m_mutex)
            {
                if (TryMarkHooked())
                {

                    // The handler also takes m_mutex, which serializes it against the timed
                    // methods' setup and callbacks.
                    m_client.CreateMediaUploadSessionContextCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            // Unlike the timed handlers, the service's e.UserState is copied into
                            // the adapter's event arguments, so subscribers can match each reply
                            // to their own call.
                            if (CreateMediaUploadSessionContextCompleted != null)
                            {
                                if (e.Error == null)
                                    CreateMediaUploadSessionContextCompleted(this,
                                                                             new AsyncCompletedEventArgs<CBSUploadContextAck>(e.Result, e.Cancelled, e.UserState));
                                else
                                    CreateMediaUploadSessionContextCompleted(this, 
                                                                             new AsyncCompletedEventArgs<CBSUploadContextAck>(e.Error, e.Cancelled, e.UserState));
                            }
                        }
                    };
                }
                // The caller's userState is sent as the service user state and comes back in
                // e.UserState, where it is used when building the adapter's own event arguments.
                m_client.CreateMediaUploadSessionContextAsync(collectionId, request, GetSecurityToken(securityToken), userState);
            }
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<CBSUploadContextAck>> CreateMediaUploadSessionContextCompleted;

        /// <summary>
        /// Get the content upload path for a media associated to a session
        /// </summary>
        public override void CreateMediaUploadSessionContextForContentPoolAsync(long channelId, CBSUploadContextRequest request, string securityToken)
        {
            CreateMediaUploadSessionContextForContentPoolAsync(channelId, request, securityToken, null);
        }

        /// <summary>
        /// Follows the untimed pattern of CreateMediaUploadSessionContextAsync for a channel rather
        /// than a collection. The service call is tagged with m_counter, which is not incremented
        /// here.
        /// </summary>
        public override void CreateMediaUploadSessionContextForContentPoolAsync(long channelId, CBSUploadContextRequest request, string securityToken, object userState)
        {
            lock (m_mutex)
            {
                if (TryMarkHooked())
                {

                    // The event's user state is the userState variable captured by this lambda,
                    // not e.UserState from the service reply.
                    m_client.CreateMediaUploadSessionContextForContentPoolCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            if (CreateMediaUploadSessionContextForContentPoolCompleted != null)
                            {
                                // A null Error selects the result constructor carrying the
                                // acknowledgement; otherwise the error is passed on with the same
                                // captured user state.
                                if (e.Error == null)
                                    CreateMediaUploadSessionContextForContentPoolCompleted(this,
                                                                                           new AsyncCompletedEventArgs<CBSUploadContextAck>(e.Result, e.Cancelled, userState));
                                else
                                    CreateMediaUploadSessionContextForContentPoolCompleted(this,
                                                                                           new AsyncCompletedEventArgs<CBSUploadContextAck>(e.Error, e.Cancelled, userState));
                            }
                        }
                    };
                }
                // Sends the current m_counter as the service user state; this handler never
                // compares it with the counter.
                m_client.CreateMediaUploadSessionContextForContentPoolAsync(channelId, request, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<CBSUploadContextAck>> CreateMediaUploadSessionContextForContentPoolCompleted;

        /// <summary>
        /// Timed request that adds a document string to a collection and reports a string result
        /// through AddDocumentToCollectionCompleted. The mediaDirectUpload flag is forwarded to the
        /// service unchanged.
        /// </summary>
        public override void AddDocumentToCollectionAsync(long collectionId, string document, string securityToken, bool mediaDirectUpload)
        {
            lock (m_mutex)
            {
                //stop the currently running timeout timer (if any)
                StopTimeoutTimer();

                //reset timer end flag
                m_hasTimedOut = false;

                //increment counter
                m_counter++;
                
                // On expiry, the timeout is reported as a TimeoutException with no result string.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000,
                                                               () =>
                                                               {
                                                                   lock (m_mutex)
                                                                   {
                                                                       m_hasTimedOut = true;

                                                                       //call callback meaning we timed out
                                                                       AddDocumentToCollectionCompleted?.Invoke(this, new AsyncCompletedEventArgs<string>(new TimeoutException(), false, null));
                                                                   }
                                                               });

                if (TryMarkHooked())
                {

                    // Same late-reply and staleness filtering as the other timed handlers before
                    // the string result or error is raised.
                    m_client.AddDocumentToCollectionCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut)
                                return;

                            // For example, an AddDocumentToCollectionAsync call tagged 3, followed
                            // by an IsSynchroRequiredAsync call that raises the counter to 4,
                            // makes this reply stale and it is dropped.
                            if (((int)e.UserState) < m_counter)
                                return;

                            if (AddDocumentToCollectionCompleted != null)
                            {
                                if (e.Error == null)
                                    AddDocumentToCollectionCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, null));
                                else
                                    AddDocumentToCollectionCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }

                // The tag is the counter value just incremented above, which is still current
                // unless another timed call has run since.
                m_client.AddDocumentToCollectionAsync(collectionId, document, GetSecurityToken(securityToken), mediaDirectUpload, m_counter);
            }
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<string>> AddDocumentToCollectionCompleted;

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<string>> AddNonPublicDocumentToCollectionCompleted;

        /// <summary>
        /// Timed request that sends a tagging template to a channel. Completion is raised through
        /// AddTaggingTemplateToChannelCompleted.
        /// </summary>
        public override void AddTaggingTemplateToChannelAsync(long channelId, string taggingTemplate, string securityToken)
        {
            lock (m_mutex)
            {
                //stop the currently running timeout timer (if any)
                StopTimeoutTimer();

                //reset timer end flag
                m_hasTimedOut = false;

                //increment counter
                m_counter++;
                
                // A timeout is reported with a TimeoutException, like the other timed operations.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000,
                                                               () =>
                                                               {
                                                                   lock (m_mutex)
                                                                   {
                                                                       m_hasTimedOut = true;

                                                                       //call callback meaning we timed out
                                                                       AddTaggingTemplateToChannelCompleted?.Invoke(this, new AsyncCompletedEventArgs<string>(new TimeoutException (), false, null));
                                                                   }
                                                               });

                if (TryMarkHooked())
                {

                    // This handler builds its event arguments from e.Error and e.Cancelled only,
                    // so no result string reaches subscribers.
                    m_client.AddTaggingTemplateToChannelCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut)
                                return;

                            // Stale replies, tagged with a counter lower than the current one, are
                            // dropped before the event is raised.
                            if (((int)e.UserState) < m_counter)
                                return;

                            if (AddTaggingTemplateToChannelCompleted != null)
                                AddTaggingTemplateToChannelCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, null));
                        }
                    };
                }

                // The fourth argument is the constant true, and m_counter tags the request for the
                // staleness check.
                m_client.AddTaggingTemplateToChannelAsync(channelId, taggingTemplate, GetSecurityToken(securityToken), true, m_counter);
            }
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<string>> AddTaggingTemplateToChannelCompleted;

        /// <summary>
        /// Timed request for a channel's tagging template list in the startIndex/endIndex range,
        /// reported as an array of TaggingTemplateBasic.
        /// </summary>
        public override void GetTaggingTemplateInfoListAsync(long channelId, int startIndex, int endIndex, TaggingTemplateKindEnum templateKind, string securityToken)
        {
            lock (m_mutex)
            {
                //stop the currently running timeout timer (if any)
                StopTimeoutTimer();

                //reset timer end flag
                m_hasTimedOut = false;

                //increment counter
                m_counter++;
                
                // The timeout path raises a TimeoutException with a null user state, unlike the
                // reply path, which supplies channelId.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000,
                                                               () =>
                                                               {
                                                                   lock (m_mutex)
                                                                   {
                                                                       m_hasTimedOut = true;

                                                                       //call callback meaning we timed out
                                                                       GetTaggingTemplateInfoListCompleted?.Invoke(this,
                                                                              new AsyncCompletedEventArgs<TaggingTemplateBasic[]>(new TimeoutException (), false, null));
                                                                   }
                                                               });

                if (TryMarkHooked())
                {

                    // Successful and failed replies both carry channelId as the event's user
                    // state, so subscribers can tell which channel the list belongs to.
                    m_client.GetTaggingTemplateInfoListCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut)
                                return;

                            // Same staleness rule as the other timed handlers: a reply tagged
                            // below the current m_counter is ignored.
                            if (((int)e.UserState) < m_counter)
                                return;

                            if (GetTaggingTemplateInfoListCompleted != null)
                            {
                                if (e.Error != null)
                                    GetTaggingTemplateInfoListCompleted(this, new AsyncCompletedEventArgs<TaggingTemplateBasic[]>(e.Error, e.Cancelled, channelId));
                                else
                                    GetTaggingTemplateInfoListCompleted(this, new AsyncCompletedEventArgs<TaggingTemplateBasic[]>(e.Result, e.Cancelled, channelId));
                            }
                        }
                    };
                }
                // The templateKind parameter is not forwarded here; the service receives the
                // channel, the range, the resolved token and the counter tag.
                m_client.GetTaggingTemplateInfoListAsync(channelId, startIndex, endIndex, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<TaggingTemplateBasic[]>> GetTaggingTemplateInfoListCompleted;

        /// <summary>
        /// Timed request for a single tagging template, reported as a string through
        /// GetTaggingTemplateCompleted.
        /// </summary>
        public override void GetTaggingTemplateAsync(DCPReference templateReference, string securityToken)
        {
            lock (m_mutex)
            {
                //stop the currently running timeout timer (if any)
                StopTimeoutTimer();

                //reset timer end flag
                m_hasTimedOut = false;

                //increment counter
                m_counter++;
                
                // The timer callback reports a TimeoutException and sets the flag that makes a
                // later reply return early.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000,
                                                               () =>
                                                               {
                                                                   lock (m_mutex)
                                                                   {
                                                                       m_hasTimedOut = true;

                                                                       //call callback meaning we timed out
                                                                       GetTaggingTemplateCompleted?.Invoke(this, new AsyncCompletedEventArgs<string>(new TimeoutException(), false, null));
                                                                   }
                                                               });

                if (TryMarkHooked())
                {

                    // The error branch is tested first, but the outcome matches the other timed
                    // handlers: error or result, the cancelled flag, and a null user state.
                    m_client.GetTaggingTemplateCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut)
                                return;

                            // Drops replies from requests superseded by any newer timed call in
                            // this class.
                            if (((int)e.UserState) < m_counter)
                                return;

                            if (GetTaggingTemplateCompleted != null)
                            {
                                if (e.Error != null)
                                    GetTaggingTemplateCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, null));
                                else
                                    GetTaggingTemplateCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, null));
                            }
                        }
                    };
                }
                // The reference object is sent as the string produced by its ToPathStringForm, so
                // a null templateReference fails here before any request is sent.
                m_client.GetTaggingTemplateAsync(templateReference.ToPathStringForm(), GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<string>> GetTaggingTemplateCompleted;

        /// <summary>
        /// Synchronous fetch that returns the service's string directly, with no timer or counter.
        /// </summary>
        public override string GetDocumentForSynchronization(long documentId, string securityToken)
        {
            return m_client.GetDocumentForSynchronization(documentId, GetSecurityToken(securityToken));
        }

        public override void GetDocumentForSynchronizationAsync(long documentId, string securityToken) // PRQA S 4505 // unused argument should be removed, but it is not because of compatibility constraints (there is another method with user state parameter, we cannot have same signature but different meaning!)
        {
            // Delegates to the overload below with a null user state.
            GetDocumentForSynchronizationAsync(documentId, securityToken, null);
        }

        /// <summary>
        /// Untimed pattern. No lock is taken, m_counter is not incremented, and no timer is
        /// started, so every reply that reaches the handler is raised, including replies to earlier
        /// requests.
        /// </summary>
        public override void GetDocumentForSynchronizationAsync(long documentId, string securityToken, object userState)
        {
            if (TryMarkHooked())
            {

                // When TryMarkHooked returns false, no new handler is attached and the request is
                // still sent.
                m_client.GetDocumentForSynchronizationCompleted += (sender, e) =>
                {
                    if (GetDocumentForSynchronizationCompleted != null)
                    {
                        // The service result or error is wrapped with a null user state; the
                        // caller's userState is not passed on.
                        if (e.Error == null)
                            GetDocumentForSynchronizationCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, null));
                        else
                            GetDocumentForSynchronizationCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, null));
                    }
                };
            }
            // The current m_counter is sent as the service user state, but this handler never
            // reads it.
            m_client.GetDocumentForSynchronizationAsync(documentId, GetSecurityToken(securityToken), m_counter);
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<string>> GetDocumentForSynchronizationCompleted;

        /// <summary>
        /// Synchronous upload of one document to every collection id in coolIdList, returning the
        /// service's synchronization data directly.
        /// </summary>
        public override DocUploadUpdateSynchData AddDocumentToCollectionsWithSynch(long[] coolIdList, string document, string securityToken, bool mediaDirectUpload)
        {
            return m_client.AddDocumentToCollectionsWithSynch(coolIdList, document, GetSecurityToken(securityToken), mediaDirectUpload);
        }

        public override void AddDocumentToCollectionsWithSynchAsync(long[] coolIdList, string document, string securityToken, bool mediaDirectUpload) // PRQA S 4505 // unused argument should be removed, but it is not because of compatibility constraints (there is another method with user state parameter, we cannot have same signature but different meaning!)
        {
            AddDocumentToCollectionsWithSynchAsync(coolIdList, document, securityToken, mediaDirectUpload, null);
        }

        /// <summary>
        /// Untimed asynchronous variant. The result arrives through
        /// AddDocumentToCollectionsWithSynchCompleted with no timeout and no staleness filtering.
        /// </summary>
        public override void AddDocumentToCollectionsWithSynchAsync(long[] coolIdList, string document, string securityToken, bool mediaDirectUpload, object userState)
        {
            if (TryMarkHooked())
            {

                m_client.AddDocumentToCollectionsWithSynchCompleted += (sender, e) =>
                {
                    if (AddDocumentToCollectionsWithSynchCompleted != null)
                    {
                        // A null Error selects the result constructor; otherwise subscribers see
                        // the error. The user state is null in both cases.
                        if (e.Error == null)
                            AddDocumentToCollectionsWithSynchCompleted(this, new AsyncCompletedEventArgs<DocUploadUpdateSynchData>(e.Result, e.Cancelled, null));
                        else
                            AddDocumentToCollectionsWithSynchCompleted(this, new AsyncCompletedEventArgs<DocUploadUpdateSynchData>(e.Error, e.Cancelled, null));
                    }
                };
            }
            // The id list, document and mediaDirectUpload flag go to the service unchanged, tagged
            // with the current m_counter.
            m_client.AddDocumentToCollectionsWithSynchAsync(coolIdList, document, GetSecurityToken(securityToken), mediaDirectUpload, m_counter);
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<DocUploadUpdateSynchData>> AddDocumentToCollectionsWithSynchCompleted;

        /// <summary>
        /// Synchronous delete; the nullable snapshotTime is passed through, including null.
        /// </summary>
        public override void DeleteDocumentInPool(long docId, string securityToken, DateTime? snapshotTime)
        {
            m_client.DeleteDocumentInPool(docId, GetSecurityToken(securityToken), snapshotTime);
        }

        public override void DeleteDocumentInPoolAsync(long docId, string securityToken, DateTime? snapshotTime) // PRQA S 4505 // unused argument should be removed, but it is not because of compatibility constraints (there is another method with user state parameter, we cannot have same signature but different meaning!)
        {
            DeleteDocumentInPoolAsync(docId, securityToken, snapshotTime, null);
        }

        /// <summary>
        /// Untimed asynchronous delete. No lock, timer or counter update happens on this path.
        /// </summary>
        public override void DeleteDocumentInPoolAsync(long docId, string securityToken, DateTime? snapshotTime, object userState)
        {
            if (TryMarkHooked())
            {

                m_client.DeleteDocumentInPoolCompleted += (sender, e) =>
                {
                    // The inner client's event arguments are forwarded unchanged, with this
                    // adapter as sender, so their user state is the m_counter value sent with the
                    // request.
                    if (DeleteDocumentInPoolCompleted != null)
                        DeleteDocumentInPoolCompleted(this, e);
                };
            }
            // Tagged with the current m_counter, which subscribers see as the user state of the
            // completion event.
            m_client.DeleteDocumentInPoolAsync(docId, GetSecurityToken(securityToken), snapshotTime, m_counter);
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs> DeleteDocumentInPoolCompleted;

        /// <summary>
        /// Synchronous call that returns the service's CollUploadUpdateSynchData directly.
        /// </summary>
        public override CollUploadUpdateSynchData AddSynchronizedCollection(long poolId, CollUploadSynchData data, string securityToken)
        {
            return m_client.AddSynchronizedCollection(poolId, data, GetSecurityToken(securityToken));
        }

        public override void AddSynchronizedCollectionAsync(long poolId, CollUploadSynchData data, string securityToken) // PRQA S 4505 // unused argument should be removed, but it is not because of compatibility constraints (there is another method with user state parameter, we cannot have same signature but different meaning!)
        {
            AddSynchronizedCollectionAsync(poolId, data, securityToken, null);
        }

        /// <summary>
        /// Untimed asynchronous variant reported through AddSynchronizedCollectionCompleted. Every
        /// reply delivered to the handler is raised.
        /// </summary>
        public override void AddSynchronizedCollectionAsync(long poolId, CollUploadSynchData data, string securityToken, object userstate)
        {
            if (TryMarkHooked())
            {

                m_client.AddSynchronizedCollectionCompleted += (sender, e) =>
                {
                    if (AddSynchronizedCollectionCompleted != null)
                    {
                        // Result or error is wrapped with a null user state, so subscribers cannot
                        // tell overlapping requests apart from the event alone.
                        if (e.Error == null)
                            AddSynchronizedCollectionCompleted(this, new AsyncCompletedEventArgs<CollUploadUpdateSynchData>(e.Result, e.Cancelled, null));
                        else
                            AddSynchronizedCollectionCompleted(this, new AsyncCompletedEventArgs<CollUploadUpdateSynchData>(e.Error, e.Cancelled, null));
                    }
                };
            }
            // The userstate parameter does not reach the service; the current m_counter is sent
            // instead.
            m_client.AddSynchronizedCollectionAsync(poolId, data, GetSecurityToken(securityToken), m_counter);
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<CollUploadUpdateSynchData>> AddSynchronizedCollectionCompleted;

        /// <summary>
        /// Synchronous call with no return value; any failure surfaces as an exception from
        /// m_client.
        /// </summary>
        public override void SynchronizeDocumentCollectionLinks(CollDocLinksUpdateSynchInfo data, string securityToken)
        {
            m_client.SynchronizeDocumentCollectionLinks(data, GetSecurityToken(securityToken));
        }

        public override void SynchronizeDocumentCollectionLinksAsync(CollDocLinksUpdateSynchInfo data, string securityToken) // PRQA S 4505 // unused argument should be removed, but it is not because of compatibility constraints (there is another method with user state parameter, we cannot have same signature but different meaning!)
        {
            SynchronizeDocumentCollectionLinksAsync(data, securityToken, null);
        }

        /// <summary>
        /// Untimed asynchronous variant whose completion carries no result, only an error and the
        /// cancelled flag.
        /// </summary>
        public override void SynchronizeDocumentCollectionLinksAsync(CollDocLinksUpdateSynchInfo data, string securityToken, object userstate)
        {
            if (TryMarkHooked())
            {

                m_client.SynchronizeDocumentCollectionLinksCompleted += (sender, e) =>
                {
                    if (SynchronizeDocumentCollectionLinksCompleted != null)
                    {
                        // A success is reported as non-generic event arguments with a null error,
                        // so subscribers detect failure only through Error.
                        if (e.Error == null)
                            SynchronizeDocumentCollectionLinksCompleted(this, new AsyncCompletedEventArgs(null, e.Cancelled, null));
                        else
                            SynchronizeDocumentCollectionLinksCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, null));
                    }
                };
            }
            // Sent without a lock, timer or counter increment, tagged with the current m_counter.
            m_client.SynchronizeDocumentCollectionLinksAsync(data, GetSecurityToken(securityToken), m_counter);
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs> SynchronizeDocumentCollectionLinksCompleted;

        /// <summary>
        /// Synchronous check that returns the service's answer for the pool and the last
        /// synchronization timestamp.
        /// </summary>
        public override bool IsSynchroRequired(long pooldId, DateTime lastSynchUTCTimestamp, string securityToken)
        {
            return m_client.IsSynchroRequired(pooldId, lastSynchUTCTimestamp, GetSecurityToken(securityToken));
        }

        public override void IsSynchroRequiredAsync(long pooldId, DateTime lastSynchUTCTimestamp, string securityToken) // PRQA S 4505 // unused argument should be removed, but it is not because of compatibility constraints (there is another method with user state parameter, we cannot have same signature but different meaning!)
        {
            IsSynchroRequiredAsync(pooldId, lastSynchUTCTimestamp, securityToken, null);
        }

        /// <summary>
        /// Timed variant: the bool answer, a service error or a TimeoutException reaches
        /// IsSynchroRequiredCompleted exactly once per request that is not superseded.
        /// </summary>
        public override void IsSynchroRequiredAsync(long pooldId, DateTime lastSynchUTCTimestamp, string securityToken, object userstate)
        {
            lock (m_mutex)
            {
                //stop the currently running timeout timer (if any)
                StopTimeoutTimer();

                //reset timer end flag
                m_hasTimedOut = false;

                //increment counter
                m_counter++;
                
                // On expiry, the timer reports a TimeoutException, so a subscriber should not read
                // Result when Error is set.
                m_timeout = new OneTimeDispatcherTimer(TIMEOUT * 1000,
                                                               () =>
                                                               {
                                                                   lock (m_mutex)
                                                                   {
                                                                       m_hasTimedOut = true;

                                                                       //call callback meaning we timed out
                                                                       IsSynchroRequiredCompleted?.Invoke(this, new AsyncCompletedEventArgs<bool>(new TimeoutException(), false, null));
                                                                   }
                                                               });

                if (TryMarkHooked())
                {

                    m_client.IsSynchroRequiredCompleted += (sender, e) =>
                    {
                        lock (m_mutex)
                        {
                            StopTimeoutTimer();

                            if (m_hasTimedOut)
                                return;

                            // As in the other timed handlers, a reply tagged with a counter below
                            // the current one is ignored.
                            if (((int)e.UserState) < m_counter)
                                return;

                            if (IsSynchroRequiredCompleted != null)
                            {
                                // On success the boolean result is wrapped, and on failure the
                                // error; the user state is null either way.
                                if (e.Error == null)
                                    IsSynchroRequiredCompleted(this, new AsyncCompletedEventArgs<bool>(e.Result, e.Cancelled, null));
                                else
                                    IsSynchroRequiredCompleted(this, new AsyncCompletedEventArgs<bool>(e.Error, e.Cancelled, null));
                            }
                        }
                    };
                }
                // The userstate argument is not sent; the request is tagged with the counter
                // incremented above.
                m_client.IsSynchroRequiredAsync(pooldId, lastSynchUTCTimestamp, GetSecurityToken(securityToken), m_counter);
            }
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<bool>> IsSynchroRequiredCompleted;

        /// <summary>
        /// Synchronous document synchronization that returns the service's synchronization data
        /// directly.
        /// </summary>
        public override DocUploadUpdateSynchData SynchronizeDocument(string document, string securityToken, bool mediaDirectUpload)
        {
            return m_client.SynchronizeDocument(document, GetSecurityToken(securityToken), mediaDirectUpload);
        }

        public override void SynchronizeDocumentAsync(string document, string securityToken, bool mediaDirectUpload) // PRQA S 4505 // unused argument should be removed, but it is not because of compatibility constraints (there is another method with user state parameter, we cannot have same signature but different meaning!)
        {
            SynchronizeDocumentAsync(document, securityToken, mediaDirectUpload, null);
        }

        /// <summary>
        /// Untimed asynchronous variant reported through SynchronizeDocumentCompleted. No staleness
        /// check is made, so replies are raised in whatever order they arrive.
        /// </summary>
        public override void SynchronizeDocumentAsync(string document, string securityToken, bool mediaDirectUpload, object userState)
        {
            if (TryMarkHooked())
            {

                m_client.SynchronizeDocumentCompleted += (sender, e) =>
                {
                    if (SynchronizeDocumentCompleted != null)
                    {
                        // The wrapped result or error carries a null user state.
                        if (e.Error == null)
                            SynchronizeDocumentCompleted(this, new AsyncCompletedEventArgs<DocUploadUpdateSynchData>(e.Result, e.Cancelled, null));
                        else
                            SynchronizeDocumentCompleted(this, new AsyncCompletedEventArgs<DocUploadUpdateSynchData>(e.Error, e.Cancelled, null));
                    }
                };
            }
            // The document and mediaDirectUpload flag are forwarded unchanged, tagged with the
            // current m_counter.
            m_client.SynchronizeDocumentAsync(document, GetSecurityToken(securityToken), mediaDirectUpload, m_counter);
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<DocUploadUpdateSynchData>> SynchronizeDocumentCompleted;

        /// <summary>
        /// Synchronous delete of a collection; the nullable snapshotTime is forwarded unchanged.
        /// </summary>
        public override void DeleteSynchronizedCollection(long collId, string securityToken, DateTime? snapshotTime)
        {
            m_client.DeleteSynchronizedCollection(collId, GetSecurityToken(securityToken), snapshotTime);
        }

        public override void DeleteSynchronizedCollectionAsync(long collId, string securityToken, DateTime? snapshotTime) // PRQA S 4505 // unused argument should be removed, but it is not because of compatibility constraints (there is another method with user state parameter, we cannot have same signature but different meaning!)
        {
            DeleteSynchronizedCollectionAsync(collId, securityToken, snapshotTime, null);
        }

        /// <summary>
        /// Untimed asynchronous variant whose completion carries only an error and the cancelled
        /// flag.
        /// </summary>
        public override void DeleteSynchronizedCollectionAsync(long collId, string securityToken, DateTime? snapshotTime, object userState)
        {
            if (TryMarkHooked())
            {

                m_client.DeleteSynchronizedCollectionCompleted += (sender, e) =>
                {
                    if (DeleteSynchronizedCollectionCompleted != null)
                    {
                        // Success is reported with a null error in non-generic event arguments.
                        if (e.Error == null)
                            DeleteSynchronizedCollectionCompleted(this, new AsyncCompletedEventArgs(null, e.Cancelled, null));
                        else
                            DeleteSynchronizedCollectionCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, null));
                    }
                };
            }
            // Sent outside any lock and without a timer, tagged with the current m_counter.
            m_client.DeleteSynchronizedCollectionAsync(collId, GetSecurityToken(securityToken), snapshotTime, m_counter);
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs> DeleteSynchronizedCollectionCompleted;

        /// <summary>
        /// Synchronous collection update with no return value; failures surface as exceptions from
        /// m_client.
        /// </summary>
        public override void SynchronizeCollection(long collId, CollUploadSynchData data, string securityToken)
        {
            m_client.SynchronizeCollection(collId, data, GetSecurityToken(securityToken));
        }

        public override void SynchronizeCollectionAsync(long collId, CollUploadSynchData data, string securityToken) // PRQA S 4505 // unused argument should be removed, but it is not because of compatibility constraints (there is another method with user state parameter, we cannot have same signature but different meaning!)
        {
            SynchronizeCollectionAsync(collId, data, securityToken, null);
        }

        /// <summary>
        /// Untimed asynchronous variant reported through SynchronizeCollectionCompleted with no
        /// result payload.
        /// </summary>
        public override void SynchronizeCollectionAsync(long collId, CollUploadSynchData data, string securityToken, object userState)
        {
            if (TryMarkHooked())
            {

                m_client.SynchronizeCollectionCompleted += (sender, e) =>
                {
                    if (SynchronizeCollectionCompleted != null)
                    {
                        // Success becomes non-generic event arguments with a null error; a failure
                        // carries the service error.
                        if (e.Error == null)
                            SynchronizeCollectionCompleted(this, new AsyncCompletedEventArgs(null, e.Cancelled, null));
                        else
                            SynchronizeCollectionCompleted(this, new AsyncCompletedEventArgs(e.Error, e.Cancelled, null));
                    }
                };
            }
            // The userState parameter is not forwarded; the service receives the current m_counter
            // as its tag.
            m_client.SynchronizeCollectionAsync(collId, data, GetSecurityToken(securityToken), m_counter);
        }

        /// <summary>
        /// Called when done
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs> SynchronizeCollectionCompleted;

        /// <summary>
        /// Synchronous query that returns the service's SynchSnapshot for the pool and the target
        /// value directly. Only this synchronous form is provided in this class.
        /// </summary>
        public override SynchSnapshot GetLibraryItemSynchInfo(long poolId, int target, string securityToken)
        {
            return m_client.GetLibraryItemSynchInfo(poolId, target, GetSecurityToken(securityToken));
        }

        #endregion
    }
}
