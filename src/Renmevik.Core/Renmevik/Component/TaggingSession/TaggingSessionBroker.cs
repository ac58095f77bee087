/*
 * Connects a client to a tagging-session service over gRPC, keeps a server-streamed subscription
 * open, and offers calls to create, close, list and join sessions. ConnectAsync drops any earlier
 * server, stores the endpoint, builds a channel and proxy, probes reachability, and subscribes
 * with a fresh GUID token. It then hands the stream to a background listener that turns
 * session-list notifications into SessionListChanged events. The proxy, endpoint and token are
 * shared state: a connection counts as live only while the proxy exists and the token is
 * non-empty. The session calls use the stored proxy, so they need a prior successful ConnectAsync,
 * and their failures are logged and rethrown as TaggingSessionException.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using System.Collections;
using System.Linq;
using Grpc.Core;
using TaggingSessionService;
using rpcEmpty = TaggingSessionService.rpcEmpty;
using rpcSessionInformation = TaggingSessionService.rpcSessionInformation;
using rpcSubscriptionToken = TaggingSessionService.rpcSubscriptionToken;
using rpcTaggingSession = TaggingSessionService.rpcTaggingSession;
using rpcSessionId = TaggingSessionService.rpcSessionId;
using rpcTaggingSessions = TaggingSessionService.rpcTaggingSessions;
using rpcServiceNotification = TaggingSessionService.rpcServiceNotification;

namespace Renmevik.Component.TaggingSession
{
    public class TaggingSessionBroker : ITaggingSessionBroker
    {
        #region Data

        /// <summary>
        /// Kept after DisconnectAsync, and only ConnectAsync replaces it, so EndPoint still reports
        /// the last server after a disconnect.
        /// </summary>
        private string m_serviceEndPoint;
        /// <summary>
        /// Null when not connected; set by CreateServiceClient and cleared by
        /// ShutdownServiceClient.
        /// </summary>
        private TaggingSessionClientProxy m_serviceClient;
        /// <summary>
        /// Non-empty only while a subscription is active; cleared on disconnect, on a failed
        /// connect, or by the listener when the stream errors.
        /// </summary>
        private string m_subscriptionToken;

        #endregion Data

        #region Events

        /// <summary>
        /// Raised by the background listener each time the server pushes a new session list.
        /// </summary>
        public event SessionListChangedHandler SessionListChanged;

        #endregion Events

        #region ctor/initialization

        public TaggingSessionBroker()
        {
            // Logger can later be set to null; the log calls in this class use the
            // null-conditional operator.
            Logger = new ConsoleLogger();
        }

        #endregion ctor/initialization

        #region Properties

        public ILogger Logger { get; set; }

        public static int DefaultPort => TaggingSessionServiceImp.RecommendedPort;

        #endregion Properties

        /// <summary>
        /// Passing null stores null as the endpoint and skips connecting, which leaves the broker
        /// disconnected from any earlier server.
        /// </summary>
        public async Task ConnectAsync(string endPoint, CancellationToken cancellationToken = default(CancellationToken))
        {
            //check if we are already connected to the server
            if (IsConnectedTo(endPoint))
            {
                return;
            }

            try
            {
                //if we are connected to some other server, disconnect first
                if (m_serviceClient != null)
                {
                    await this.DisconnectFromServerAsync(cancellationToken);
                }

                //save the endpoint
                m_serviceEndPoint = endPoint;

                //connect to the server
                if (m_serviceEndPoint != null)
                {
                    await ConnectToServerAsync(cancellationToken);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed connecting to the service at {endPoint}", ex);
                // ConnectToServerAsync already throws TaggingSessionException, so a failure from
                // it arrives here wrapped a second time.
                throw new TaggingSessionException(ex);
            }
        }

        public async Task DisconnectAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            // If ConnectAsync was never given a non-null endpoint there is nothing to tear down.
            if (m_serviceEndPoint != null)
            {
                await this.DisconnectFromServerAsync(cancellationToken);
            }
        }

        public string EndPoint => m_serviceEndPoint;

        public bool IsConnectedTo(string endPoint)
        {
            // Endpoints are compared as exact strings, so "host:1" and "HOST:1" count as different
            // servers. A token cleared by the listener after a stream error makes this false even
            // while the proxy still exists.
            if ((m_serviceClient != null) && !string.IsNullOrEmpty(m_subscriptionToken) && (m_serviceEndPoint == endPoint))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public async Task<string> CreateTaggingSessionAsync(TaggingSessionInformation sessionInformation, CancellationToken cancellationToken = default(CancellationToken))
        {
            var sessionDesc = new rpcSessionInformation();
            // Null fields become empty strings before they are copied into the request message.
            sessionDesc.Name = sessionInformation.Title != null ? sessionInformation.Title : string.Empty;
            sessionDesc.Description = sessionInformation.Description != null ? sessionInformation.Description : string.Empty;
            sessionDesc.SessionId = sessionInformation.Id != null ? sessionInformation.Id : string.Empty;

            // No headers and no deadline: the call runs until it completes, fails, or the token is
            // cancelled.
            var callOption = new CallOptions(null, null, cancellationToken);

            rpcSessionId sessionId = null;
            try
            {
                // m_serviceClient is null unless connected; calling without a connection fails
                // here and surfaces as TaggingSessionException.
                sessionId = await m_serviceClient.CreateTaggingSessionAsync(sessionDesc, callOption);
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed to create a tagging session", ex);
                throw new TaggingSessionException(ex);
            }
            
            return sessionId.Value;
        }

        public async Task CloseTaggingSessionAsync(string sessionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var sessionIdMessage = new rpcSessionId(sessionId);
            try
            {
                var callOption = new CallOptions(null, null, cancellationToken);
                await m_serviceClient.CloseTaggingSessionAsync(sessionIdMessage, callOption);
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed closing the tagging session {sessionId}", ex);
                throw new TaggingSessionException(ex);
            }
        }

        public async Task<IEnumerable<TaggingSessionInformation>> GetAvailableTaggingSessionsAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var callOption = new CallOptions(null, null, cancellationToken);
            var sessionInformationList = new List<TaggingSessionInformation>();
            try
            {
                var sessionList = await m_serviceClient.GetAvailableTaggingSessionsAsync(new rpcEmpty(), callOption);
                // The list is returned only if every entry converts; any failure discards the
                // partial list.
                foreach (var info in sessionList.Sessions)
                {
                    var tsi = new TaggingSessionInformation();
                    tsi.Id = info.SessionId.Value;
                    tsi.Title = info.SessionDescription.Name;
                    tsi.Description = info.SessionDescription.Description;
                    sessionInformationList.Add(tsi);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed to retrieve the tagging sessions", ex);
                throw new TaggingSessionException(ex);
            }
            return sessionInformationList;
        }

        public async Task<ITaggingSessionClient> JoinSessionAsync(string sessionId, string clientName, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Each joined session gets its own TaggingSessionClient for the broker's current
            // endpoint, sharing the broker's logger.
            var sessionClient = new TaggingSessionClient(m_serviceEndPoint, clientName);
            sessionClient.Logger = this.Logger;
            
            try
            {
                // Joining comes before subscribing; if either step fails, the new client is not
                // returned to the caller.
                await sessionClient.JoinSessionAsync(sessionId, cancellationToken);
                await sessionClient.SubscribeToNotificationAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed to initialize a TaggingSessionClient", ex);
                throw new TaggingSessionException(ex);
            }
            
            return sessionClient;
        }

        #region helpers - connection

        private async Task ConnectToServerAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (string.IsNullOrEmpty(m_serviceEndPoint))
            {
                throw new TaggingSessionException("The service end point has not been initialized", ErrorCode.InvalidOperation);
            }
            try
            {
                // Reuses a proxy that is still set, otherwise opens a new channel.
                m_serviceClient = CreateServiceClient();
                
                var callOption = new CallOptions(null, null, cancellationToken);
                // Probes the server first, so an unreachable endpoint fails before any
                // subscription is made.
                await m_serviceClient.IsReachableAsync(new rpcEmpty(), callOption);

                // The same GUID is sent later to UnsubscribeFromServiceAsync to end this
                // subscription.
                m_subscriptionToken = Guid.NewGuid().ToString();
                var response = m_serviceClient.SubscribeToService(new rpcSubscriptionToken(m_subscriptionToken));

                //fetch the first message
                await response.ResponseStream.MoveNext(cancellationToken);

                //start the notification stream
                StartListenSessionListingNotification(response.ResponseStream);
            }
            catch(Exception ex)
            {
                // Resetting the token and the proxy returns the broker to the unconnected state
                // before the error propagates.
                m_subscriptionToken = null;
                Logger?.LogError($"Failed connecting the service at {m_serviceEndPoint}", ex);
                await this.ShutdownServiceClient();
                throw new TaggingSessionException(ex);
            }
        }
        
        #region helpers - notification task

        /// <summary>
        /// Fire-and-forget listener: async void is used, so nothing awaits it and every exception
        /// must be caught here. It ends when the stream closes or errors, for example on channel
        /// shutdown; an error, such as the loss of the server, leaves the broker unconnected
        /// unless it has connected again in the meantime.
        /// </summary>
        async private void StartListenSessionListingNotification(Grpc.Core.IAsyncStreamReader<rpcServiceNotification> notificationStream)
        {
            // Captured once, so the catch clears only this subscription's token, compared by
            // reference, and leaves alone a token set by a later ConnectAsync.
            string subscriptionToken = m_subscriptionToken;
            try
            {
                // A normal end of stream leaves m_subscriptionToken set, so only an error marks
                // the broker unconnected.
                while (await notificationStream.MoveNext(CancellationToken.None))
                {
                    var notification = notificationStream.Current;
                    // Handlers run inside this try block, so an exception thrown by a
                    // SessionListChanged subscriber ends the listener and clears the token.
                    HandleServiceNotication(notification);
                }
            }
            catch(Exception ex)
            {
                Interlocked.CompareExchange(ref m_subscriptionToken, null, subscriptionToken);
                Logger?.LogError($"The notification stream reported an exception", ex);
            }
        }

        private void HandleServiceNotication(TaggingSessionService.rpcServiceNotification notification)
        {
            // Connected needs no action; any other case, such as an empty notification, is
            // ignored.
            switch (notification.NotificationCase)
            {
                case rpcServiceNotification.NotificationOneofCase.Connected:
                    break;
                case rpcServiceNotification.NotificationOneofCase.SessionListChanged:
                    NotifySessionListChanged(notification.SessionListChanged);
                    break;
            }
        }
        
        private void NotifySessionListChanged(rpcTaggingSessions sessionList)
        {
            var sessionInformationList = new List<TaggingSessionInformation>();
            foreach (var info in sessionList.Sessions)
            {
                var tsi = new TaggingSessionInformation();
                tsi.Id = info.SessionId.Value;
                tsi.Title = info.SessionDescription.Name;
                tsi.Description = info.SessionDescription.Description;
                sessionInformationList.Add(tsi);
            }
            // Subscribers receive a new list built from this notification; with no subscribers the
            // list is discarded.
            SessionListChanged?.Invoke(this, sessionInformationList);
        }

        #endregion

        private async Task DisconnectFromServerAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (m_serviceClient == null)
            {
                return;
            }
            
            //if we don't have a subscription token, we probably didn't connect to the server correctly in the 
            //first place, so we just shut it down
            if (string.IsNullOrEmpty(m_subscriptionToken))
            {
                await ShutdownServiceClient();
                return;
            }

            var callOption = new CallOptions(null, null, cancellationToken);
            try
            {
                // The token is cleared only after the server accepts the unsubscribe. On failure
                // the catch still clears it and shuts the channel, so the broker ends disconnected
                // either way before rethrowing.
                await m_serviceClient.UnsubscribeFromServiceAsync(new rpcSubscriptionToken(m_subscriptionToken), callOption);
                m_subscriptionToken = null;
                await ShutdownServiceClient();
            }
            catch(Exception ex)
            {
                m_subscriptionToken = null;
                await ShutdownServiceClient();

                Logger?.LogError($"Failed to disconnect from service", ex);
                throw new TaggingSessionException(ex);
            }
        }

        private async Task ShutdownServiceClient()
        {
            if (m_serviceClient == null)
            {
                return;
            }

            try
            {
                // Shutdown errors are swallowed and the proxy is dropped regardless, so afterwards
                // the broker counts as disconnected.
                await m_serviceClient.ShutdownAsync();
            }
            catch
            {

            }
            m_serviceClient = null;
        }

        private TaggingSessionClientProxy CreateServiceClient()
        {
            if (m_serviceClient != null)
            {
                return m_serviceClient;
            }

            // Caps the gRPC reconnect backoff at 5000 ms, so waits between reconnect attempts do
            // not grow beyond five seconds.
            var reconnectOption = new ChannelOption("grpc.max_reconnect_backoff_ms", 5000);
            var channelOptions = new ChannelOption[] { reconnectOption };
            // Plaintext channel credentials: the channel is opened without TLS.
            var channel = new Channel(m_serviceEndPoint, ChannelCredentials.Insecure, channelOptions);

            m_serviceClient = new TaggingSessionClientProxy(channel);
            return m_serviceClient;
        }

        #endregion
    }
}
