using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Grpc.Core;
using static TaggingSessionService.rpcTaggingSessionService;
using Renmevik.Component.TaggingSession;

namespace TaggingSessionService
{
    /// <summary>
    /// Implementation of TaggingSessionService gRPC service.
    /// This service provides two entry points:
    ///     The service level entry point (__illuminated_service__):
    ///         Caller can obtain service level information like available sessions with the various 'get' functions
    ///          This service level entry point can be also subscribed to receive notification of service level events.
    /// 
    ///     The Session level entry point (__illuminated_session__)
    ///         The opening of a session generates a session level entry point that can be obtain thanks to the __illuminated_service__.JoinSession function
    ///         The session level entry point is then passed to the __illuminated_session__ related functions. The session level functions provide various ways to observe
    ///         the current session state like getting the current tagging events list or the events/filters lists. The notification system also provides the events on
    ///         tagging events list, events/filters list modifications (detailed information of the changes is provided so that the caller can update its context without needing
    ///         to refresh/reload/reacquire the whole data). They can be notified when connecting/disconnecting on a session, ...
    /// </summary>
    public partial class TaggingSessionServiceImp : rpcTaggingSessionService.rpcTaggingSessionServiceBase
    {
        /// <summary>
        /// Logger instance that will be output debug traces.
        /// </summary>
        public ILogger Logger { get { return m_logger; } set { m_logger = value; } }

        /// <summary>
        /// Version object.
        /// </summary>
        public static Version Version { get { return new Version(1, 0); } }

        /// <summary>
        /// Recommended port for service usage.
        /// </summary>
        public static int RecommendedPort { get { return 50055; } }

        /**
         * Service endpoint methods  of the __illuminated_service__
         */

        public override Task<rpcEmpty> IsReachable(rpcEmpty request, ServerCallContext context)
        {
            return Task.FromResult<rpcEmpty>(new rpcEmpty());
        }

        /**
         *  SESSION CREATION / MANAGEMENT ENTRY POINTS
         */

        /// <summary>
        /// Endpoint method __illuminated_session__.CreateTaggingSession that creates a new session and add it to the available session list.
        /// The caller can specify a session id or let the service generate one. 
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcSessionId> CreateTaggingSession(rpcSessionInformation request, ServerCallContext context)
        {
            /* Create a new session structure that will hold the necessary context and generate a new id */
            rpcSessionId id;
            // A caller-supplied id is used only when it is non-empty and not already taken.
            // Otherwise rpcSessionId generates a fresh id, so a duplicate request still creates a
            // separate session rather than failing or replacing the existing one.
            if (!String.IsNullOrEmpty(request.SessionId) && !m_taggingSessions.ContainsKey(request.SessionId))
                id = new rpcSessionId(request.SessionId);
            else
                id = new rpcSessionId();
            Logger?.LogInfo($"A new session has been created. Name: '{request.Name}' Description: '{request.Description}' ('{id.Value}')");

            // The session object is built outside globalLock. Only the dictionary insert and the
            // notification below need the lock.
            TaggingSessionData session = new TaggingSessionData(request);

            // The insert and the notification scheduling happen under the same lock. Listeners
            // therefore cannot build the session list while the dictionary is being changed.
            lock(globalLock)
            {
                /* add it to the session list to make it available */
                m_taggingSessions.Add(id.Value, session);
                /* Notify service level listener of the change */
                NotifyAvailableSessionsChange();
            }   
            return Task.FromResult<rpcSessionId>(id);
        }

        /// <summary>
        /// Endpoint method __illuminated_session__.CloseTaggingSession that closes a session and destroy it if there is no more client
        /// subscribed.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcEmpty> CloseTaggingSession(rpcSessionId request, ServerCallContext context)
        {
            string key = request.Value;
            Logger?.LogInfo($"The session '{key}' has been closed and will not be advertised anymore");

            lock (globalLock)
            {
                /* If the session does not exist, return without exception. The call is idempotent */
                if (!m_taggingSessions.ContainsKey(key))
                    return Task.FromResult<rpcEmpty>(new rpcEmpty());

                /* Session exists, mark it as unadvertised. It will prevent new clients to join it */
                TaggingSessionData session = m_taggingSessions[key];
                // Advertised=false hides the session from GetAvailableTaggingSessions and makes
                // JoinSession reject it. Clients that already joined keep working until they
                // leave.
                session.Advertised = false;

                /* destroy the session if there is no more clients */
                if(session.Clients == null || session.Clients.Count == 0)
                {
                    // The session is removed only when no client remains. If clients remain,
                    // RemoveClientFromSession deletes it when the last one leaves, because it
                    // checks Advertised there.
                    m_taggingSessions.Remove(key);
                    Logger?.LogInfo($"Session '{key}' is now definitely released since it was closed and has no more client");
                }
                
                /* Notify of session list change */
                NotifyAvailableSessionsChange();
                NotifySessionClosed(key);
            }

            return Task.FromResult<rpcEmpty>(new rpcEmpty());
        }

        /// <summary>
        /// Endpoint method __illuiminated_service__.GetAvailableTaggingSessions that provides a list of the sessions that are advertised and are available to join.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcTaggingSessions> GetAvailableTaggingSessions(rpcEmpty request, ServerCallContext context)
        {
            return Task.FromResult<rpcTaggingSessions>(AvailableTaggingSessionsToRpc());
        }

        /// <summary>
        /// Endpoint method __illuminated_service__.SubscribeToService that provides service level event.s The response channel is kept alive while the observable is kept subscribed valid.
        /// This endpoint specifies a token that the caller needs to generate and that is provided to the __illuminated_service__.UnsubscribeFromService method.
        /// Failure to provide a proper subscription token or the usage of the token right away for method notification will result in a connection failure and the service being
        /// unavailable for the caller.
        /// </summary>
        /// <remarks>
        ///				 The response channel is kept alive while the observable is kept subscribed valid. This response channel shall not be
        ///				 accessed from within the __illuminated_service__.UnsubscribeFromService method. Doing so may result in a deadlock.  
        /// </remarks>        
        /// <param name="request"></param>
        /// <param name="responseStream"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task SubscribeToService(rpcSubscriptionToken request, IServerStreamWriter<rpcServiceNotification> responseStream, ServerCallContext context)
        {
            /* Check if subscription token has not already been added to the list of service listeners. The subscription token also represents the id of the connection and must be unique */
            ServiceSubscription listener;
            lock (m_serviceLevelListeners)
            {
                foreach (ServiceSubscription l in m_serviceLevelListeners)
                {
                    // The subscription token is the only key UnsubscribeFromService uses to find a
                    // connection, so it must be unique among the active service listeners.
                    if (l.SubscriptionToken == request.Value)
                    {
                        string userMsg = $"Subscription token is already in use";
                        string developerMsg = $"Subscription token {request.Value} is already in use in method 'SubscribeToService'";
                        throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                    }
                }

                /* add the observer to the service event subscription list */
                listener = new ServiceSubscription(request.Value, responseStream, m_logger);
                // The listener is registered before the Connected notice is sent. A session-list
                // change raised during the handshake can therefore already reach it.
                m_serviceLevelListeners.Add(listener);
            }

            /* notify the client that he is correctly subscribed to the service */
            NotifyServiceConnected(listener).Wait();

            /* Let the connection running until it is unsubscribe by the client or fails */
            listener.Subscription.KeepSubscribed();

            /* make sure to remove it, potentially it may have failed with exception and not reached the UnsubscribeFromService method */
            lock (m_serviceLevelListeners)
            {
                if (m_serviceLevelListeners.Contains(listener))
                    m_serviceLevelListeners.Remove(listener);
            }

            // This method only returns after KeepSubscribed ends, so the streaming call stays open
            // for as long as the subscription lives.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Endpoint method __illuminated_service__.UnsubscribeFromService that can be called to interrupt/stop receiving service events asynchronously.
        /// This method is passed the subscription token that has been specified into __illuminated_service__.SubscribeToService to identify the connection
        /// that shall be terminated.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcEmpty> UnsubscribeFromService(rpcSubscriptionToken request, ServerCallContext context)
        {
            /* Find the observer looking up for the subscription token identifier */
            ServiceSubscription listener = null;
            // The first listener with a matching token is taken. SubscribeToService rejects
            // duplicate tokens, so at most one listener should match.
            lock (m_serviceLevelListeners)
            {
                foreach (ServiceSubscription l in m_serviceLevelListeners)
                {
                    if (l.SubscriptionToken == request.Value)
                    {
                        listener = l;
                        break;
                    }
                }
            }

            /* If we found the observer, proceed with unsubsciption, otherwise it has been called twice or the subscription token is invalid. */
            if (listener != null)
                listener.Subscription.Unsubscribe();

            // An unknown or already-used token is ignored, which makes repeated unsubscribe calls
            // harmless.
            return Task.FromResult<rpcEmpty>(new rpcEmpty());
        }

        /* Session level entry points of __illuminated_session__ */

        /// <summary>
        /// Endpoint method __illuminated_session__.JoinSession provides access to a session level entry point previously created with __illuminated_session__.CreateTaggingSession
        /// specifying the session unique identifier. A caller must call this method to get its current connection token valid for receiving session level event or
        /// accessing the entry point for session observation methods like changing the tagging events list, event filter or filters.
        /// 
        /// The caller must provide details about its connection stored in the 'client_information' message member
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcRegistrationToken> JoinSession(rpcRegistrationRequest request, ServerCallContext context)
        {
            /* Find the session looking up in the server state */
            TaggingSessionData session = null;
            string sessionId = null;
            lock (globalLock)
            {
                sessionId = request.SessionId;
                // A session that was closed but not yet destroyed still exists in the dictionary.
                // It is refused here through the Advertised flag.
                if (!m_taggingSessions.ContainsKey(sessionId) || !m_taggingSessions[sessionId].Advertised)
                {
                    string userMsg = $"Invalid session id while attempting to register";
                    string developerMsg = $"Cannot join session '{sessionId}'. The session can not be found or is not advertised anymore";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }

                // The session reference is kept after globalLock is released. Client registration
                // below then only needs the per-session lock.
                session = m_taggingSessions[sessionId];
            }

            /* Generate a session level entry point structure that can then be observed thanks to the __illuminated_session_ endpoint methods */
            SessionClient sessionLevelEntryPoint = new SessionClient(m_logger);
            sessionLevelEntryPoint.ClientInformation = request.ClientInformation;

            /* generate a registration token that will be return to the caller for connection validation */
            rpcRegistrationToken token = new rpcRegistrationToken();

            /* register the entry point in the session context */
            lock (session.SessionLock)
            {
                // The new token becomes the dictionary key. Every later session call finds its
                // session by searching all sessions for this key, through
                // RegistrationTokenToSessionId.
                session.Clients.Add(token.Value, sessionLevelEntryPoint);
            }

            // ClientInformation is read here without a null check. A request with no
            // client_information fails at this point, after the client has already been added to
            // the session.
            Logger?.LogInfo($"Client '{request.ClientInformation.Name}' has joined session '{sessionId}' with registration token {token.Value}");

            /* Notify clients of the change */
            NotifySessionClientsChanged(sessionId);

            /* return the token and the session id */
            return Task.FromResult<rpcRegistrationToken>(token);
        }

        /// <summary>
        /// Endpoint method __illuminated_session__.LeaveSession called by a client on the __illuminated_session__ entry point.
        /// This call will result in removing the client from the session client list. If no more client is connected to this session
        /// and it has already been unadvertised, the session will be completely removed/destroyed.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcEmpty> LeaveSession(rpcRegistrationToken request, ServerCallContext context)
        {
            /* Cleanup the session data, potentially closing it if necessary */
            string clientToken = request.Value;
            // An unknown token makes RemoveClientFromSession return early, so leaving twice is
            // harmless.
            RemoveClientFromSession(clientToken);
            return Task.FromResult<rpcEmpty>(new rpcEmpty());
        }

        /// <summary>
        /// Endpoint method __illuminated_session__.GetClients that provides list of the clients currently connecting to this __illuminated_session__ entry point.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcSessionClients> GetSessionClients(rpcRegistrationToken request, ServerCallContext context)
        {
            /* Find the session related to the registration token */
            TaggingSessionData session = null;
            string sessionId = null;
            lock (globalLock)
            {
                // A null or empty result means no session holds this token. That is the case both
                // for a token that was never issued and for one whose client already left.
                sessionId = RegistrationTokenToSessionId(request.Value);
                if (String.IsNullOrEmpty(sessionId))
                {
                    string userMsg = $"Invalid registration token";
                    string developerMsg = $"The registration token '{request.Value}' is invalid in method 'GetSessionClients'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
                // The lookup and this indexer both run under globalLock, so the session cannot be
                // removed between the two steps.
                session = m_taggingSessions[sessionId];
            }

            lock(session.SessionLock)
            {
                // SessionClientsToRpc takes globalLock and then SessionLock itself. Calling it
                // while SessionLock is held takes the locks in the opposite order from the rest of
                // the class.
                return Task.FromResult<rpcSessionClients>(SessionClientsToRpc(sessionId));
            }
        }

        /// <summary>
        /// Endpoint method __illuminated_session_.GetSessionTime that provides the session's reference time used for tagging.
        /// The caller should match any recording time to this time for best synchronization accuracy.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcSessionTime> GetSessionTime(rpcRegistrationToken request, ServerCallContext context)
        {
            rpcSessionTime time = new rpcSessionTime();
            // Time is the count of 100 ns ticks elapsed since a fixed reference date, both read as
            // local DateTime values. All clients derive their tag times from this one server clock
            // rather than from their own device clocks.
            time.Time = DateTime.Now.Ticks - new DateTime(2019, 11, 6).Ticks;
            // Scale is the number of Time units per second. For example, a Time of 25,000,000 with
            // this Scale means 2.5 seconds after the reference date.
            time.Scale = TimeSpan.TicksPerSecond; // 100 ns
            return Task.FromResult<rpcSessionTime>(time);
        }

        /// <summary>
        /// Endpoint method __illuminated_session__.AddTaggingEvent that adds a new tagging event to the session. All clients connect to this session will be notified about the new added
        /// tagging event.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcTaggingEventId> AddTaggingEvent(rpcAddEventRequest request, ServerCallContext context)
        {
            /* Find the session related to the registration token */
            TaggingSessionData session = null;
            string sessionId = null;
            lock (globalLock)
            {
                sessionId = RegistrationTokenToSessionId(request.RegistrationToken);
                if (String.IsNullOrEmpty(sessionId))
                {
                    string userMsg = $"Invalid registration token";
                    string developerMsg = $"The registration token '{request.RegistrationToken}' is invalid in method 'AddTaggingEvent'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
                session = m_taggingSessions[sessionId];
            }

            // The add and the notification scheduling share one lock. A second add in the same
            // session waits until this event is stored.
            lock (session.SessionLock)
            {
                /* Create a new event with a new id */
                rpcTaggingEvent evt = new rpcTaggingEvent();
                // rpcTaggingEvent creates its own Id, and only the information part comes from the
                // caller. Two adds with identical information therefore give two separate events.
                evt.EventInformation = request.EventInformation;

                Logger?.LogVerbose($"Client '{RegistrationTokenToClientName(request.RegistrationToken)}' has added an event '{request.EventInformation.Label}' ({request.EventInformation.CueIn} --> {request.EventInformation.CueOut})");

                /* Store it to add it to the list */
                session.TaggingEvents.Add(evt);

                /* Notify clients of the change */
                NotifyEventAdded(sessionId, evt, RegistrationTokenToClient(request.RegistrationToken));

                /* Return the event id */
                return Task.FromResult<rpcTaggingEventId>(new rpcTaggingEventId() { Value = evt.Id });
            }
        }

        /// <summary>
        /// Endpoint method __illuminated_session__.RemovetaggingEvent that removes an existing tagging event from the session. All clients connect to this session will be notified about the removed
        /// tagging event.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcEmpty> RemoveTaggingEvent(rpcIdentifyEventRequest request, ServerCallContext context)
        {
            /* Find the session related to the registration token */
            TaggingSessionData session = null;
            string sessionId = null;
            lock (globalLock)
            {
                sessionId = RegistrationTokenToSessionId(request.RegistrationToken);
                if (String.IsNullOrEmpty(sessionId))
                {
                    string userMsg = $"Invalid registration token";
                    string developerMsg = $"The registration token '{request.RegistrationToken}' is invalid in method 'RemoveTaggingEvent'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
                session = m_taggingSessions[sessionId];
            }

            // The event is captured inside the lock so that the removal notice can be sent after
            // the lock is released.
            rpcTaggingEvent existingEvent = null;

            lock (session.SessionLock)
            {
                /* Find the tagging event and remove it */
                existingEvent = session.TaggingEvents.Find(x => x.Id == request.EventId);
                if (existingEvent != null)
                {
                    session.TaggingEvents.Remove(existingEvent);
                }
            }

            /* Notify clients of the change if the event did exist and has been removed*/
            Logger?.LogVerbose($"Client '{RegistrationTokenToClientName(request.RegistrationToken)}' has removed the event with id {request.EventId}");
            // Only removals that actually happened are broadcast. An unknown id returns success
            // with no notice, so repeated removals are harmless.
            if (existingEvent != null)
                NotifyEventRemoved(sessionId, request.EventId, RegistrationTokenToClient(request.RegistrationToken));

            return Task.FromResult<rpcEmpty>(new rpcEmpty());
        }

        /// <summary>
        /// Endpoint method __illuminated_session__.updateTaggingEvent that update an existing event with new properties.
        /// Currently the event id can not be updated
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcEmpty> UpdateTaggingEvent(rpcUpdateEventRequest request, ServerCallContext context)
        {
            /* Find the session related to the registration token */
            TaggingSessionData session = null;
            string sessionId = null;
            lock (globalLock)
            {
                sessionId = RegistrationTokenToSessionId(request.RegistrationToken);
                if (String.IsNullOrEmpty(sessionId))
                {
                    string userMsg = $"Invalid registration token";
                    string developerMsg = $"The registration token '{request.RegistrationToken}' is invalid in method 'UpdateTaggingEvent'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
                session = m_taggingSessions[sessionId];
            }

            rpcTaggingEvent existingEvent = null;

            lock (session.SessionLock)
            {
                /* Find the tagging event and update its properties */
                existingEvent = session.TaggingEvents.Find(x => x.Id == request.TaggingEvent.Id);
                if (existingEvent != null)
                {
                    // Only the information is replaced. The Id stays unchanged, so the Id in the
                    // request serves purely as the lookup key.
                    existingEvent.EventInformation = request.TaggingEvent.EventInformation;
                }
            }

            /* Notify clients of the change if the event did exist and has been updated */
            Logger?.LogVerbose($"Client '{RegistrationTokenToClientName(request.RegistrationToken)}' has updated the event '{existingEvent?.EventInformation?.Label}' ({existingEvent?.EventInformation?.CueIn} --> {existingEvent?.EventInformation?.CueOut})");
            if (existingEvent != null)
            {
                // The request's event object is broadcast, not the stored one. Both carry the same
                // Id and information after the update above.
                NotifyEventUpdated(sessionId, request.TaggingEvent, RegistrationTokenToClient(request.RegistrationToken));
                return Task.FromResult<rpcEmpty>(new rpcEmpty());
            }
            else
            {
                string userMsg = $"Invalid specified event Id";
                string developerMsg = $"The specified event Id {request.TaggingEvent.Id} can not be found in method 'UpdateTaggingEvent'";
                // The update is reported as failed only after the lock is released. No stored data
                // was changed in that case.
                throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
            }
        }

        /// <summary>
        /// Endpoint method __illuminated__session__.GetTaggingEvent that provides information about a specific event.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcTaggingEvent> GetTaggingEvent(rpcIdentifyEventRequest request, ServerCallContext context)
        {
            /* Find the session related to the registration token */
            TaggingSessionData session = null;
            string sessionId = null;
            lock (globalLock)
            {
                sessionId = RegistrationTokenToSessionId(request.RegistrationToken);
                if (String.IsNullOrEmpty(sessionId))
                {
                    string userMsg = $"Invalid registration token";
                    string developerMsg = $"The registration token '{request.RegistrationToken}' is invalid in method 'GetTaggingEvent'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
                session = m_taggingSessions[sessionId];
            }

            lock (session.SessionLock)
            {
                /* Find the tagging event and return it */
                rpcTaggingEvent existingEvent = session.TaggingEvents.Find(x => x.Id == request.EventId);
                if (existingEvent != null)
                {
                    // The stored message object itself is returned, not a copy made here.
                    return Task.FromResult<rpcTaggingEvent>(existingEvent);
                }
                else
                {
                    string userMsg = $"Invalid specified event Id";
                    string developerMsg = $"The specified event Id {request.EventId} can not be found in method 'GetTaggingEvent'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
            }
        }

        /// <summary>
        /// Endpoint method __illuminated_session__.GetTaggingEvents that provides all the tagging events of the session.
        /// </summary>
        /// <remarks>
        ///				 This method may provide empty continuous when there has been no events added to the current session.
        /// </remarks>
        /// <param name="request"></param>
        /// <param name="responseStream"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public async override Task GetTaggingEvents(rpcGetEventsRequest request, IServerStreamWriter<rpcTaggingEvent> responseStream, ServerCallContext context)
        {
            /* Find the session related to the registration token */
            TaggingSessionData session = null;
            string sessionId = null;
            lock (globalLock)
            {
                sessionId = RegistrationTokenToSessionId(request.RegistrationToken);
                if (String.IsNullOrEmpty(sessionId))
                {
                    string userMsg = $"Invalid registration token";
                    string developerMsg = $"The registration token '{request.RegistrationToken}' is invalid in method 'GetTaggingEvents'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
                session = m_taggingSessions[sessionId];
            }
            List<rpcTaggingEvent> tags;

            lock(session.SessionLock)
            {
                /* Find the events whose cue in lies between the lower and the upper bound */
                Predicate<rpcTaggingEvent> entities = (rpcTaggingEvent x) => { return (x.EventInformation.CueIn >= request.LowerBound && x.EventInformation.CueIn <= request.UpperBound); };
                // The matches are copied under the lock so that the awaited stream writes below
                // run without holding SessionLock. An await is not allowed inside a lock block.
                tags = new List<rpcTaggingEvent>(session.TaggingEvents.FindAll(entities));
            }

            /* Notify the caller asynchronously for the available events */
            foreach (rpcTaggingEvent entry in tags)
            {
                // Events are streamed in the order they are stored in the session list, which is
                // insertion order unless events have been removed.
                await responseStream.WriteAsync(entry);
            }
        }

        /// <summary>
        /// Endpoint method __illuminated_session__.AddFilter that adds a new event filter to this session. All clients connect to this session will be notified about the new added
        /// tagging event.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcFilterId> AddFilter(rpcAddFilterRequest request, ServerCallContext context)
        {
            /* Find the session related to the registration token */
            TaggingSessionData session = null;
            string sessionId = null;
            lock (globalLock)
            {
                sessionId = RegistrationTokenToSessionId(request.RegistrationToken);
                if (String.IsNullOrEmpty(sessionId))
                {
                    string userMsg = $"Invalid registration token";
                    string developerMsg = $"The registration token '{request.RegistrationToken}' is invalid in method 'AddFilter'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
                session = m_taggingSessions[sessionId];
            }

            lock (session.SessionLock)
            {
                /* Create a new filter with a new id */
                rpcFilter filter = new rpcFilter();
                // As with events, rpcFilter creates its own Id. Only FilterInformation comes from
                // the caller.
                filter.FilterInformation = request.FilterInformation;

                /* Store it to add it to the list */
                session.Filters.Add(filter);

                /* Notify clients of the change */
                NotifyFilterAdded(sessionId, filter, RegistrationTokenToClient(request.RegistrationToken));

                /* Return the filter id */
                return Task.FromResult<rpcFilterId>(new rpcFilterId() { Value = filter.Id });
            }
        }

        /// <summary>
        /// Endpoint method __illuminated_session__.GetFilter that provides information about a specific event filter.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcFilter> GetFilter(rpcIdentifyFilterRequest request, ServerCallContext context)
        {
            /* Find the session related to the registration token */
            TaggingSessionData session = null;
            string sessionId = null;
            lock (globalLock)
            {
                sessionId = RegistrationTokenToSessionId(request.RegistrationToken);
                if (String.IsNullOrEmpty(sessionId))
                {
                    string userMsg = $"Invalid registration token";
                    string developerMsg = $"The registration token '{request.RegistrationToken}' is invalid in method 'GetFilter'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
                session = m_taggingSessions[sessionId];
            }

            lock (session.SessionLock)
            {
                /* Find the filter and return it */
                rpcFilter filter = session.Filters.Find(x => x.Id == request.FilterId.Value);
                if (filter != null)
                {
                    return Task.FromResult<rpcFilter>(filter);
                }
                else
                {
                    string userMsg = $"Invalid specified filter Id";
                    string developerMsg = $"The specified filter Id {request.FilterId.Value} can not be found in method 'GetFilter'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
            }
        }

        /// <summary>
        /// Endpoint method __illuminated_session__.GetFiltersthat provides all the event filters of the session.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcGetFiltersReply> GetFilters(rpcRegistrationToken request, ServerCallContext context)
        {
            /* Find the session related to the registration token */
            TaggingSessionData session = null;
            string sessionId = null;

            lock(globalLock)
            {
                sessionId = RegistrationTokenToSessionId(request.Value);
                if (String.IsNullOrEmpty(sessionId))
                {
                    string userMsg = $"Invalid registration token";
                    string developerMsg = $"The registration token '{request.Value}' is invalid in method 'GetFilters'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
                session = m_taggingSessions[sessionId];
            }
            
            lock(session.SessionLock) 
            { 
                /* for each filter we found, add it to the reply object */
                rpcGetFiltersReply reply = new rpcGetFiltersReply();
                foreach (rpcFilter filter in session.Filters)
                {
                    // The stored filter objects are added to the reply, not copies made here.
                    reply.Filters.Add(filter);
                }
                return Task.FromResult<rpcGetFiltersReply>(reply);
            }
        }

        /* Session level subscription entry points */

        /// <summary>
        /// Endpoint method __illuminated_session__.SubscribeToSession that provides session level event notifications. The response channel is kept alive
        /// while the observable is kept subscribing valid. It can be passed a specific connection id at subscription so that the connection can be explicitly unsubscribed
        /// at any moment by the caller with the __illuminated_session__.UnsubscribeFromSession method. If such id is not specified, the caller can still unsubscribe only by
        /// interrupting the connection itself.
        /// 
        /// Notification on __illuminated_session__.AddTaggingEvent and __illuminated_session__.RemoveTaggingEvent will always be posted to the originator of the event.
        /// 
        /// </summary>
        /// <remarks>
        ///				 The response channel is kept alive while the observable is kept subscribed valid. This response channel shall not be
        ///				 accessed from within the __illuminated_session__.UnsubscribeFrom Session method. Doing so may result in a deadlock.  
        /// </remarks>
        /// <param name="request"></param>
        /// <param name="responseStream"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override async Task SubscribeToSession(rpcRegistrationToken request, IServerStreamWriter<rpcSessionNotification> responseStream, ServerCallContext context)
        {
            TaggingSessionData session = null;
            string sessionId = null;
            string token = request.Value;

            /* Check validity of the registration token and find the session of it. */
            SessionClient client;
            lock (globalLock)
            {
                sessionId = RegistrationTokenToSessionId(token);
                if (String.IsNullOrEmpty(sessionId))
                {
                    string userMsg = $"Invalid registration token";
                    string developerMsg = $"The registration token '{request.Value}' is invalid in method 'SubscribeToSession'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
                session = m_taggingSessions[sessionId];
            }

            lock(session.SessionLock)
            {
                // The token was found in this session's client list under globalLock. It is
                // checked again under SessionLock because the client may have left in between.
                if(!session.Clients.ContainsKey(token))
                {
                    string userMsg = $"Invalid registration token";
                    string developerMsg = $"The registration token '{request.Value}' is invalid in method 'SubscribeToSession'";
                    throw new RpcException(new Status(StatusCode.InvalidArgument, developerMsg), userMsg);
                }
                client = session.Clients[token];
            }
            
            Logger?.LogInfo($"Client '{RegistrationTokenToClientName(token)}' has subscribed to session '{sessionId}'");

            /* Unsubscribe the client if it was already subscribing */
            if(client.Subscription.IsSubscribed)
            {
                client.Subscription.Unsubscribe();
            }
            /* Subscribe the client to the session notifications */
            client.Subscription.Subscribe(responseStream);

            /* Notify the client of the current subscription */
            NotifySessionConnected(client);

            /* Notify all the session clients of the modifications to the client list */
            NotifySessionClientsChanged(sessionId);

            /* Let the connection running until it is unsubscribed by the client or the service */
            client.Subscription.KeepSubscribed();

            // At this point the client may already have left the session. The name lookup can then
            // give null and the log shows empty quotes.
            Logger?.LogWarning($"Client '{RegistrationTokenToClientName(token)}' has been unsubscribed from session '{sessionId}'");

            /* Notify clients of the change */
            NotifySessionClientsChanged(sessionId);
        }

        /// <summary>
        /// Endpoint method __illuminated_session__.UnsubscribeFromSession that can be called to interrupt/stop receiving session events asynchronously for a specific connection id.
        /// The connection id shall be specified to the __illuminated_session__.SubscribeToSession method by the caller to be able to use this observation stop method.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override Task<rpcEmpty> UnsubscribeFromSession(rpcRegistrationToken request, ServerCallContext context)
        {
            /* Find the session of the client thanks to the registration token. This method shall not fail even if the token is invalid or the client not found, because it shall be
             * idempotent as well. It may be called from the main thread by accident when the thread/call stack could not even handle it */
            TaggingSessionData session = null;
            string sessionId = null;
            string clientToken = request.Value;
            // sessionId is still null when this line runs, so the log shows an empty session id.
            Logger?.LogInfo($"Client '{RegistrationTokenToClientName(clientToken)}' has unsubscribed from session '{sessionId}'");

            SessionClient client; 
            lock (globalLock)
            {
                // An unknown token returns success, so unsubscribing twice or after leaving is
                // harmless.
                sessionId = RegistrationTokenToSessionId(clientToken);
                if (String.IsNullOrEmpty(sessionId))
                {
                    /* idempotent call */
                    return Task.FromResult<rpcEmpty>(new rpcEmpty());
                }
                session = m_taggingSessions[sessionId];
            }

            lock(session.SessionLock)
            {
                if(!session.Clients.ContainsKey(clientToken))
                {
                    /* idempotent call */
                    return Task.FromResult<rpcEmpty>(new rpcEmpty());
                }
                else
                {
                    client = session.Clients[clientToken];
                }
            }

            /* Unsubscribe the session level subscriber of the session/client to release the session observation channel */
            if (client.Subscription != null)
            {
                // Unsubscribe releases the KeepSubscribed wait in the SubscribeToSession call that
                // owns this stream, letting that call finish.
                client.Subscription.Unsubscribe();
            }

            /* Notify all the session clients of the modifications to the client list */
            NotifySessionClientsChanged(sessionId);

            // The client stays registered in the session after unsubscribing. It can subscribe
            // again with the same token without joining again.
            return Task.FromResult<rpcEmpty>(new rpcEmpty());
        }

        /* Service level helper functions and properties */

        /* List of service observers */
        private List<ServiceSubscription> m_serviceLevelListeners = new List<ServiceSubscription>();

        // Dictionary of sessions with key : sessionId, value : TaggingSessionData
        private Dictionary<string, TaggingSessionData> m_taggingSessions = new Dictionary<string, TaggingSessionData>();

        /// <summary>
        /// The lock order used throughout is globalLock first, then a session's SessionLock.
        /// globalLock guards the session dictionary, and SessionLock guards each session's clients,
        /// events and filters.
        /// </summary>
        private object globalLock = new object();

        private ILogger m_logger = new ConsoleLogger();

        /// <summary>
        /// Find the session id that contain the client identified by the clientToken
        /// </summary>
        /// <param name="clientToken"></param>
        /// <returns></returns>
        private string RegistrationTokenToSessionId(string clientToken)
        {
            // Finding a session by token is a linear scan over all sessions, because tokens are
            // not indexed separately from the sessions that hold them.
            string sessionId = null;
            TaggingSessionData session = null;

            /* Find the session with the registration token. */
            lock(globalLock)
            {
                // The lock is re-entrant (Monitor), so callers that already hold globalLock can
                // call this method.
                foreach (KeyValuePair<string, TaggingSessionData> taggsignSession in m_taggingSessions)
                {
                    session = taggsignSession.Value;
                    // The first session holding the token wins. Tokens generated by
                    // rpcRegistrationToken are expected to be distinct across sessions.
                    if (session.Clients != null && session.Clients.Count > 0 && session.Clients.ContainsKey(clientToken))
                    {
                        sessionId = taggsignSession.Key;
                        break;
                    }
                }
            }
            return sessionId;
        }

        /// <summary>
        /// Find the session client identified by the clientToken
        /// </summary>
        /// <param name="clientToken"></param>
        /// <returns></returns>
        private SessionClient RegistrationTokenToClient(string clientToken)
        {
            TaggingSessionData session = null;

            /* Find the session with the registration token. */
            lock(globalLock)
            {
                foreach (KeyValuePair<string, TaggingSessionData> taggingSession in m_taggingSessions)
                {
                    session = taggingSession.Value;
                    if (session.Clients != null && session.Clients.Count > 0 && session.Clients.ContainsKey(clientToken))
                    {
                        // This returns the live client object. Callers use it both to log the name
                        // and to compare it as the originator by reference.
                        return session.Clients[clientToken];
                    }
                }
            }
            // Null means no session holds the token. The notify helpers then compare every client
            // against null, so no client is excluded as originator.
            return null;
        }

        /// <summary>
        /// Helper method to convert a registration token to a client name string (mostly for logging purpose).  
        /// </summary>
        /// <param name="clientToken"></param>
        /// <returns></returns>
        private string RegistrationTokenToClientName(string clientToken)
        {
            // This gives null for an unknown token or for a client without information, and the
            // logs then show empty quotes.
            return RegistrationTokenToClient(clientToken)?.ClientInformation?.Name;
        }

        /// <summary>
        /// Helper method to convert list of available sessions to rpc.
        /// </summary>
        /// <returns></returns>
        private rpcTaggingSessions AvailableTaggingSessionsToRpc()
        {
            rpcTaggingSessions sessions = new rpcTaggingSessions();

            lock (globalLock)
            {
                /* prepare a list of the available session to return to the caller */
                foreach (KeyValuePair<string, TaggingSessionData> session in m_taggingSessions)
                {
                    TaggingSessionData data = session.Value;
                    // Closed sessions that still have clients stay in the dictionary but are left
                    // out of this list.
                    if (data.Advertised)
                    {
                        rpcTaggingSession rpcSession = new rpcTaggingSession();
                        rpcSession.SessionDescription = data.SessionInformation;
                        // The key is the id that was returned by CreateTaggingSession, so listed
                        // ids can be passed straight to JoinSession.
                        rpcSession.SessionId = new rpcSessionId(session.Key);
                        sessions.Sessions.Add(rpcSession);
                    }
                }
            }
            return sessions;
        }

        /// <summary>
        /// Helper method to convert specific session client list to rpc
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        private rpcSessionClients SessionClientsToRpc(string sessionId)
        {
            /* prepare the client list to return to the caller */
            rpcSessionClients clientList = new rpcSessionClients();

            TaggingSessionData session = null;
            lock (globalLock)
            {
                // A session that is already gone yields an empty list rather than an error.
                if (!m_taggingSessions.ContainsKey(sessionId))
                    return clientList;
                session = m_taggingSessions[sessionId];
            }

            lock (session.SessionLock)
            {
                if (session.Clients == null || session.Clients.Count == 0)
                    return clientList;

                /* Add every client that is available */
                foreach (SessionClient client in session.Clients.Values)
                {
                    rpcSessionClient c = new rpcSessionClient();
                    c.Id = client.PublicId;
                    c.Information = client.ClientInformation;
                    // This reads Subscription without a null check, so every SessionClient is
                    // expected to own a Subscription object.
                    c.IsSubscribed = client.Subscription.IsSubscribed;
                    clientList.ClientList.Add(c);
                }
            }
            return clientList;
        }

        /// <summary>
        /// Notify subscribing clients that the available session list has changed
        /// </summary>
        private void NotifyAvailableSessionsChange()
        {
            /* Asynchronous notification without blocking the current thread by using a short delay (allow thread to slip to other services notifications and avoid
               blocking this method right at its calling point) and asynchronous continuation about the notification */
            Task.Delay(5).ContinueWith((Task arg) =>
            {
                ServiceSubscription[] listeners;
                lock (m_serviceLevelListeners)
                {
                    listeners = m_serviceLevelListeners.ToArray();
                }
                // Iterating over a copy keeps the indices valid if a listener is removed from the
                // list during the loop.
                for (int i = listeners.Length - 1; i >= 0; --i)
                {
                    try
                    {
                        rpcServiceNotification notification = new rpcServiceNotification();
                        // The list is rebuilt for every listener, so each one gets the state as it
                        // is at the moment of sending.
                        notification.SessionListChanged = AvailableTaggingSessionsToRpc();
                        listeners[i].Subscription.PostNotification(notification);
                    }
                    catch (Exception e)
                    {
                        /* We shall not fail during a notification, if the notification fails we forcefully unsubscribe the invalid observer */
                        listeners[i].Subscription.Unsubscribe();
                        // The token is read after Unsubscribe. The log entry still names the
                        // listener that failed.
                        Logger?.LogError($"An error has occured while attempting to notify subscriber with token {listeners[i].SubscriptionToken} for session listing. Subscriber has been unsubscribed.", e);
                    }
                }
            });
        }

        /// <summary>
        /// notify a client that its service level subscription is now connected.
        /// </summary>
        /// <param name="listener"></param>
        /// <returns></returns>
        private async System.Threading.Tasks.Task NotifyServiceConnected(ServiceSubscription listener)
        {
            /* Notify the caller asynchronously of the connection */
            try
            {
                // The notice is sent only if the subscription is already active, so a listener
                // that is not yet connected gets no Connected message.
                if (listener.Subscription.IsSubscribed)
                {
                    rpcServiceNotification notification = new rpcServiceNotification();
                    notification.Connected = new rpcConnectedNotification();
                    await listener.Subscription.NotifyAsync(notification);
                }
            }
            catch (Exception e)
            {
                Logger?.LogError($"An error has occured while attempting to notify listener for service connection.", e);
            }
        }

        /// <summary>
        /// Notify a client that its session level subscription is now connected.
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        private async Task NotifySessionConnected(SessionClient client)
        {
            /* Notify the caller asynchronously of the connection */
            try
            {
                // A client whose subscription was released in the meantime gets no Connected
                // message.
                if (client.Subscription.IsSubscribed)
                {
                    rpcSessionNotification notification = new rpcSessionNotification();
                    notification.Connected = new rpcConnectedNotification();
                    await client.Subscription.NotifyAsync(notification);
                }
            }
            catch (Exception e)
            {
                Logger?.LogError($"An error has occured while attempting to notify client '{client.ClientInformation.Name}' for successful connection.", e);
            }
        }

        /// <summary>
        /// Notify clients of a session level subscription that the session has been closed and should be left.
        /// </summary>
        /// <param name="sessionId"></param>
        private void NotifySessionClosed(string sessionId)
        {
            /* Asynchronous notification without blocking the current thread by using a short delay (allow thread to slip to other services notifications and avoid
               blocking this method right at its calling point) and asynchronous continuation about the notification */
            Task.Delay(5).ContinueWith((Task arg) =>
            {
                /* We are on the Observer context of the original thread executing the asynchronous delayed task with this anonymous function */
                TaggingSessionData session = null;
                // All session notifiers follow the same pattern. They look up the session under
                // globalLock and copy its clients under SessionLock, then send without holding
                // either lock.
                SessionClient[] clients;

                /* Find the session and protect it from concurrent access when we get its client list */
                lock (globalLock)
                {
                    // The session may have been destroyed during the delay, and the notice is then
                    // dropped silently.
                    if (!m_taggingSessions.ContainsKey(sessionId))
                        return;
                    session = m_taggingSessions[sessionId];
                }
                clients = null;
                lock (session.SessionLock)
                {
                    if (session.Clients == null || session.Clients.Count == 0)
                        return;

                    /* protect the session when doing a copy of the currently connected session client to not block the session lock for every notification. */
                    clients = new SessionClient[session.Clients.Count];
                    // The copy is a snapshot. Clients that join after this point miss the notice,
                    // and clients that left in the meantime may still receive it.
                    session.Clients.Values.CopyTo(clients, 0);
                }

                /* for all clients maintaining a session subscription, notify those that have subscribed to this session */
                foreach (SessionClient client in clients)
                {
                    try
                    {
                        if (client.Subscription.IsSubscribed)
                        {
                            /* Posts a non-blocking notification. */
                            rpcSessionNotification posted = new rpcSessionNotification();
                            posted.SessionClosed = new rpcSessionClosedNotification();
                            // PostNotification does not wait for delivery, so one slow client does
                            // not hold up the notices to the others.
                            client.Subscription.PostNotification(posted);
                        }
                    }
                    catch (Exception e)
                    {
                        /* We shall not fail during a notification, if the notification fails we forcefully unsubscribe the invalid observer */
                        client.Subscription.Unsubscribe();
                        Logger?.LogError($"An error has occured while attempting to notify client '{client.ClientInformation.Name}' for session closing. The client has now been unsubscribed", e);
                    }
                }
            });
        }

        /// <summary>
        /// Notify client of a session level subscription that the client list of this session has changed.
        /// </summary>
        /// <param name="sessionId"></param>
        private void NotifySessionClientsChanged(string sessionId)
        {
            // Unlike most of the other notifiers, this one runs synchronously on the calling
            // thread, with no delay before sending.
            TaggingSessionData session = null;
            SessionClient[] clients;

            /* Find the session and protect it from concurrent access when we get its client list */
            lock (globalLock)
            {
                if (!m_taggingSessions.ContainsKey(sessionId))
                    return;
                session = m_taggingSessions[sessionId];
            }
            clients = null;
            lock (session.SessionLock)
            {
                if (session.Clients == null || session.Clients.Count == 0)
                    return;

                /* protect the session when doing a copy of the currently connected session client to not block the session lock for every notification. */
                clients = new SessionClient[session.Clients.Count];
                session.Clients.Values.CopyTo(clients, 0);
            }

            /* for all clients maintaining a session subscription, notify those that have subscribed to this session */
            foreach (SessionClient client in clients)
            {
                try
                {
                    if (client.Subscription.IsSubscribed)
                    {
                        /* Posts a non-blocking notification. */
                        rpcSessionNotification posted = new rpcSessionNotification();
                        // The client list is rebuilt for each recipient, taking both locks each
                        // time. The lists can differ between recipients if clients change during
                        // the loop.
                        posted.ClientListChanged = new rpcClientListChangedNotification(SessionClientsToRpc(sessionId));
                        client.Subscription.PostNotification(posted);
                    }
                }
                catch (Exception e)
                {
                    /* We shall not fail during a notification, if the notification fails we forcefully unsubscribe the invalid observer */
                    client.Subscription.Unsubscribe();
                    Logger?.LogError($"An error has occured while attempting to notify client '{client.ClientInformation.Name}' for session's client list changed. The client has now been unsubscribed", e);
                }
            }
        }

        /// <summary>
        /// Notify client of a session level subscription that an event has been added in the event list of this session has changed.
        /// Only the observers that are not the originator of the event are notified.
        /// </summary>
        /// <param name="sessionId"></param>
        private void NotifyEventAdded(string sessionId, rpcTaggingEvent taggingEvent, SessionClient originator)
        {
            /* Asynchronous notification without blocking the current thread by using a short delay (allow thread to slip to other services notifications and avoid
               blocking this method right at its calling point) and asynchronous continuation about the notification */
            Task.Delay(5).ContinueWith((Task arg) =>
            {
                /* We are on the Observer context of the original thread executing the asynchronous delayed task with this anonymous function */
                TaggingSessionData session = null;
                SessionClient[] clients;

                /* Find the session and protect it from concurrent access when we get its client list */
                lock (globalLock)
                {
                    if (!m_taggingSessions.ContainsKey(sessionId))
                        return;
                    session = m_taggingSessions[sessionId];
                }
                clients = null;
                lock (session.SessionLock)
                {
                    if (session.Clients == null || session.Clients.Count == 0)
                        return;

                    /* protect the session when doing a copy of the currently connected session client to not block the session lock for every notification. */
                    clients = new SessionClient[session.Clients.Count];
                    session.Clients.Values.CopyTo(clients, 0);
                }

                /* for all clients maintaining a session subscription, notify those that have subscribed to this session.
                 * We do not notify the originator of the event to avoid event duplication on the caller side */
                foreach (SessionClient client in clients)
                {
                    try
                    {
                        // Clients are compared by reference. The originator is the same
                        // SessionClient instance that is stored in the session's client
                        // dictionary.
                        if (client.Subscription.IsSubscribed && client != originator)
                        {
                            /* Posts a non-blocking notification. */
                            rpcSessionNotification posted = new rpcSessionNotification();
                            // The event object is shared with the session list. A later update
                            // changes its information before a delayed send may run.
                            posted.TaggingEventAdded = new rpcTaggingEventAddedNotification(taggingEvent);
                            client.Subscription.PostNotification(posted);
                        }
                    }
                    catch (Exception e)
                    {
                        /* We shall not fail during a notification, if the notification fails we forcefully unsubscribe the invalid observer */
                        client.Subscription.Unsubscribe();
                        Logger?.LogError($"An error has occured while attempting to notify client '{client.ClientInformation.Name}' for an event addition. The client has now been unsubscribed", e);
                    }
                }
            });
        }

        /// <summary>
        /// Notify client of a session level subscription that an event has been updated in the event list of this session has changed.
        /// Only the observers that are not the originator of the event are notified.
        /// </summary>
        /// <param name="sessionId"></param>
        private void NotifyEventUpdated(string sessionId, rpcTaggingEvent taggingEvent, SessionClient originator)
        {
            /* Asynchronous notification without blocking the current thread by using a short delay (allow thread to slip to other services notifications and avoid
               blocking this method right at its calling point) and asynchronous continuation about the notification */
            Task.Delay(5).ContinueWith((Task arg) => {
                /* We are on the Observer context of the original thread executing the asynchronous delayed task with this anonymous function */
                TaggingSessionData session = null;
                SessionClient[] clients;

                /* Find the session and protect it from concurrent access when we get its client list */
                lock (globalLock)
                {
                    if (!m_taggingSessions.ContainsKey(sessionId))
                        return;
                    session = m_taggingSessions[sessionId];
                }
                clients = null;
                lock (session.SessionLock)
                {
                    if (session.Clients == null || session.Clients.Count == 0)
                        return;

                    /* protect the session when doing a copy of the currently connected session client to not block the session lock for every notification. */
                    clients = new SessionClient[session.Clients.Count];
                    session.Clients.Values.CopyTo(clients, 0);
                }

                /* for all clients maintaining a session subscription, notify those that have subscribed to this session */
                foreach (SessionClient client in clients)
                {
                    try
                    {
                        // As with additions, the client that made the update is not notified. It
                        // already holds the new values.
                        if (client.Subscription.IsSubscribed && client != originator)
                        {
                            /* Posts a non-blocking notification. */
                            rpcSessionNotification posted = new rpcSessionNotification();
                            posted.TaggingEventUpdated = new rpcTaggingEventUpdatedNotification(taggingEvent);
                            client.Subscription.PostNotification(posted);
                        }
                    }
                    catch (Exception e)
                    {
                        /* We shall not fail during a notification, if the notification fails we forcefully unsubscribe the invalid observer */
                        client.Subscription.Unsubscribe();
                        Logger?.LogError($"An error has occured while attempting to notify client '{client.ClientInformation.Name}' for an event update. The client has now been unsubscribed", e);
                    }
                }
            });
        }

        /// <summary>
        /// Notify client of a session level subscription that an event has been removed from the event list of this session has changed.
        /// Only the observers that are not the originator of the event deletion are notified.
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="taggingEventId"></param>
        /// <param name="originator"></param>
        private void NotifyEventRemoved(string sessionId, string taggingEventId, SessionClient originator)
        {
            /* Asynchronous notification without blocking the current thread by using a short delay (allow thread to slip to other services notifications and avoid
               blocking this method right at its calling point) and asynchronous continuation about the notification */
            Task.Delay(5).ContinueWith((Task arg) =>
            {
                /* We are on the Observer context of the original thread executing the asynchronous delayed task with this anonymous function */
                TaggingSessionData session = null;
                SessionClient[] clients;

                /* Find the session and protect it from concurrent access when we get its client list */
                lock (globalLock)
                {
                    if (!m_taggingSessions.ContainsKey(sessionId))
                        return;
                    session = m_taggingSessions[sessionId];
                }
                clients = null;
                lock (session.SessionLock)
                {
                    if (session.Clients == null || session.Clients.Count == 0)
                        return;

                    /* protect the session when doing a copy of the currently connected session client to not block the session lock for every notification. */
                    clients = new SessionClient[session.Clients.Count];
                    session.Clients.Values.CopyTo(clients, 0);
                }

                /* for all clients maintaining a session subscription, notify those that have subscribed to this session */
                foreach (SessionClient client in clients)
                {
                    try
                    {
                        // Only the id is sent, because the event object itself no longer exists in
                        // the session.
                        if (client.Subscription.IsSubscribed && client != originator)
                        {
                            /* Posts a non-blocking notification. */
                            rpcSessionNotification posted = new rpcSessionNotification();
                            posted.TaggingEventRemoved = new rpcTaggingEventRemovedNotification(taggingEventId);
                            client.Subscription.PostNotification(posted);
                        }
                    }
                    catch (Exception e)
                    {
                        /* We shall not fail during a notification, if the notification fails we forcefully unsubscribe the invalid observer */
                        client.Subscription.Unsubscribe();
                        Logger?.LogError($"An error has occured while attempting to notify client '{client.ClientInformation.Name}' for an event removal. The client has now been unsubscribed", e);
                    }
                }
            });
        }

        /// <summary>
        /// Notify client of a session level subscription that a filter has been added to this session has changed.
        /// Only the observers that are not the originator of the addition are notified.
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="filter"></param>
        /// <param name="originator"></param>
        private async void NotifyFilterAdded(string sessionId, rpcFilter filter, SessionClient originator)
        {
            // No delay is used here, so the notice is posted on the calling thread.
            TaggingSessionData session = null;
            SessionClient[] clients;

            /* Find the session and protect it from concurrent access when we get its client list */
            lock (globalLock)
            {
                if (!m_taggingSessions.ContainsKey(sessionId))
                    return;
                session = m_taggingSessions[sessionId];
            }
            clients = null;
            lock (session.SessionLock)
            {
                if (session.Clients == null || session.Clients.Count == 0)
                    return;

                /* protect the session when doing a copy of the currently connected session client to not block the session lock for every notification. */
                clients = new SessionClient[session.Clients.Count];
                session.Clients.Values.CopyTo(clients, 0);
            }

            /* for all clients maintaining a session subscription, notify those that have subscribed to this session.
             * We do not notify the originator of the filter addition. */
            foreach (SessionClient client in clients)
            {
                try
                {
                    if (client.Subscription.IsSubscribed && client != originator)
                    {
                        /* Posts a non-blocking notification. */
                        rpcSessionNotification posted = new rpcSessionNotification();
                        posted.FilterAdded = new rpcEventFilterAddedNotification(filter);
                        client.Subscription.PostNotification(posted);
                    }
                }
                catch (Exception e)
                {
                    /* We shall not fail during a notification, if the notification fails we forcefully unsubscribe the invalid observer */
                    client.Subscription.Unsubscribe();
                    Logger?.LogError($"An error has occured while attempting to notify client '{client.ClientInformation.Name}' for a filter addition. The client has now been unsubscribed", e);
                }
            }
        }

        private void RemoveClientFromSession(string registrationToken)
        {
            string sessionId;
            TaggingSessionData session;
            string clientName;

            /* Find the session and protect it from any concurrent access */
            lock (globalLock)
            {
                // The lock is re-entrant, so the nested globalLock taken inside
                // RegistrationTokenToSessionId does not block.
                sessionId = RegistrationTokenToSessionId(registrationToken);
                if (sessionId == null)
                    return;
                session = m_taggingSessions[sessionId];
            }

            // The name is resolved before the removal, because the token can no longer be found
            // once the client has left.
            clientName = RegistrationTokenToClientName(registrationToken);
            lock (session.SessionLock)
            {
                // The token is checked again under SessionLock because another LeaveSession call
                // with the same token may have removed it already.
                if (!session.Clients.ContainsKey(registrationToken))
                    return;

                SessionClient client = session.Clients[registrationToken];
                if (client.Subscription.IsSubscribed)
                {
                    // The subscription is released before the client is removed, so the
                    // SubscribeToSession call waiting in KeepSubscribed can finish.
                    client.Subscription.Unsubscribe();
                }
                session.Clients.Remove(registrationToken);
            }
            // The client count is read after SessionLock is released, so it may already include
            // changes made by other calls.
            Logger?.LogInfo($"Client '{clientName}' has left session '{sessionId}'. {session.Clients.Count} clients are still connected");

            /* Notify clients of the change */
            NotifySessionClientsChanged(sessionId);

            /* destroy the session if there is no more clients */
            lock (globalLock)
            {
                // Only a session that was already closed is destroyed here. An advertised session
                // stays available even with no clients.
                if (!session.Advertised)
                {
                    if (session.Clients == null || session.Clients.Count == 0)
                    {
                        // This is the other half of the rule in CloseTaggingSession. A session is
                        // destroyed by whichever happens last, the close or the departure of the
                        // final client.
                        m_taggingSessions.Remove(sessionId);
                        Logger?.LogInfo($"Session '{sessionId}' is now definitely released since it was closed and has no more client");
                    }
                }
            }
        }
    }
}
