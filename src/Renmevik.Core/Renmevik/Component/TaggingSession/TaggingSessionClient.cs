/*
 * Keeps one client attached to a remote tagging session over gRPC: it joins with a session id to
 * get a registration token, subscribes to a notification stream, and turns each notification into
 * a .NET event. The add, update, read and remove calls send that token and convert cue times
 * between the local IClock and the server's time base. A background loop samples the server's
 * session time, keeps up to 20 round-trip samples and estimates the offset those conversions use;
 * until the first estimate exists, converted times come out as -1. If the notification stream
 * fails while the client is not leaving, the state becomes Broken and a reconnection runs every 15
 * seconds, renewing the token when the server rejects it. JoinSessionAsync must run before
 * SubscribeToNotificationAsync, and Clock must be set before events can be added. A dictionary
 * also links server event ids to caller-chosen local ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

using TaggingSessionService;

using Grpc.Core;

using Google.Protobuf;

namespace Renmevik.Component.TaggingSession
{
    /// <summary>
    /// The constructor, JoinSessionAsync and SubscribeToNotificationAsync are internal, so code
    /// outside this assembly cannot create, join or subscribe a client by itself.
    /// </summary>
    public class TaggingSessionClient : ITaggingSessionClient
    {
        /// <summary>
        /// Each event is raised synchronously on the thread that set the state or read the
        /// notification. No synchronization context is captured, so subscribers must marshal to
        /// their own thread if they need to.
        /// </summary>
        public event ConnectionStateChangedHandler ConnectionStateChanged;
        public event SessionClosedHandler SessionClosed;
        public event SessionClientsChangedHandler SessionClientsChanged;
        public event TaggingEventAddedHandler TaggingEventAdded;
        public event TaggingEventUpdatedHandler TaggingEventUpdated;
        public event TaggingEventRemovedHandler TaggingEventRemoved;

        private object tsscLock = new object();
        private string m_serviceEndPoint;               //Ip address of TaggingSession Service
        private TaggingSessionClientProxy m_serviceClient; // An client proxy to access the TaggingSession Service functions;  
        /// <summary>
        /// Set by JoinSessionAsync and sent with every later call. ReconnectAsync replaces it when
        /// the server rejects it as an invalid argument.
        /// </summary>
        private string m_registrationToken; // A registration token
        /// <summary>
        /// Kept so that ReconnectAsync can join the same session again, and for log messages.
        /// </summary>
        private string m_sessionId;
        private string m_clientName;
        /// <summary>
        /// Write it through the ConnectionState property, so that a change is logged and
        /// ConnectionStateChanged is raised.
        /// </summary>
        private ConnectionState m_connectionState;  // Connection State

        // Session management
        CancellationTokenSource m_cancelReconnectTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Used by ScheduleReconnection as the wait before each attempt. Log messages divide it by
        /// 1000, which gives 15 s.
        /// </summary>
        const int m_reconnectionInterval = 15000; // in msec

        // Local and shared evenId
        Dictionary<string, long> m_serverToLocalEventId = new Dictionary<string, long>();

        // Clock synchronization
        CancellationTokenSource m_cancelClockSynchronizationTokenSource;
        /// <summary>
        /// Guards m_tsOffset, m_timeSamples and m_samplingIndex. C# locks are reentrant, so
        /// AddSamplePoint can hold it while UpdateClockOffsetEstimation takes it again.
        /// </summary>
        object tscsLock = new object();
        IClock m_clock;
        /// <summary>
        /// The number of round-trip samples kept for the offset estimate.
        /// </summary>
        static int samplingWindow = 20;
        /// <summary>
        /// A ring buffer of (local send time, local receive time, server time). The 21st sample
        /// (index 20) overwrites slot 0.
        /// </summary>
        Tuple<long, long, long>[] m_timeSamples = new Tuple<long, long, long>[samplingWindow];
        /// <summary>
        /// Counts the samples added since the last reset and never wraps. Its value modulo
        /// samplingWindow picks the next slot, and while it is below samplingWindow it also tells
        /// how many slots hold valid data.
        /// </summary>
        int m_samplingIndex;
        /// <summary>
        /// long.MinValue means no offset has been estimated yet. IsSynchronized, both conversions
        /// and ThrowExceptionOnInvalidClockState all test for it.
        /// </summary>
        long m_tsOffset = long.MinValue;
        /// <summary>
        /// Server ticks per second. It stays -1 until GetSessionTimeAsync first succeeds, which is
        /// the only place it is set.
        /// </summary>
        long m_scaleServer = -1;

        /// <summary>
        /// The internal constructor shoulf not be used directly
        /// TaggingSession.Factory must be used to safely crreate TaggingSessionClient instances
        /// </summary>
        /// <param name="endpoint"></param>
        internal TaggingSessionClient(string endpoint, string clientName)
        {
            ConnectionState = ConnectionState.Disconnected;
            this.m_serviceEndPoint = endpoint;
            this.m_clientName = clientName;
            // Every call site uses ?., so assigning null to Logger turns logging off rather than
            // causing failures.
            this.Logger = new ConsoleLogger();
        }

        /// <summary>
        /// The task is not awaited. The loop keeps going on its own, each round scheduling the
        /// next, until this token source is cancelled.
        /// </summary>
        private void LaunchClockSynchronization()
        {
            m_cancelClockSynchronizationTokenSource = new CancellationTokenSource();
            // Fetch the first sampling point.
            UpdateClockSynchronizationAndScheduleNext(m_cancelClockSynchronizationTokenSource.Token);
        }

        /// <summary>
        /// Cancelling under tscsLock matters because AddSamplePoint and UpdateClockOffsetEstimation
        /// check the token under the same lock, so a sample from the old round cannot land after
        /// the reset. Resetting m_samplingIndex to 0 makes the old array contents count as unused
        /// without clearing them.
        /// </summary>
        private void CancelAndResetClockSynchonization()
        {
            lock (tscsLock)
            {
                if (m_cancelClockSynchronizationTokenSource != null)
                {
                    m_cancelClockSynchronizationTokenSource.Cancel();
                    m_cancelClockSynchronizationTokenSource.Dispose();
                    m_cancelClockSynchronizationTokenSource = null;
                }
                m_tsOffset = long.MinValue;
                m_samplingIndex = 0;
            }
        }

        public ILogger Logger { get; set; }

        /// <summary>
        /// The setter ignores an unchanged value, so ConnectionStateChanged fires only on real
        /// transitions.
        /// </summary>
        public ConnectionState ConnectionState
        {
            get
            {
                return m_connectionState;

            }
            set
            {
                if (m_connectionState == value)
                {
                    return;
                }
                m_connectionState = value;
                Logger?.LogInfo($"TaggingSessionClient - Connection state is now {m_connectionState}");
                ConnectionStateChanged?.Invoke(this, m_connectionState);
            }
        }

        /// <summary>
        /// The property can only be written. Each assignment discards every sample and the offset
        /// and starts a new sampling round, so IsSynchronized reads false until the new round
        /// stores its first usable sample.
        /// </summary>
        public IClock Clock
        {
            set
            {
                m_clock = value;
                // Discard (possibly) current sampling and offset
                CancelAndResetClockSynchonization();
                // Fetch the first sampling point.
                LaunchClockSynchronization();
            }
        }

        public bool IsSynchronized
        {
            get { return m_tsOffset != long.MinValue; }
        }

        /// <summary>
        /// Works from the current state. A Connected client tells the server it is leaving, and a
        /// Broken one stops its pending reconnection. In both cases, and in any other state, it
        /// then ends Disconnected and releases the proxy.
        /// </summary>
        public async Task LeaveSessionAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                var callOptions = new CallOptions(cancellationToken: cancellationToken);

                // Case 1. Leave voluntarily
                if (ConnectionState == ConnectionState.Connected)
                {
                    // This state must be set before the RPC. When the server then closes the
                    // stream, ListenToNotificationStream sees Disconnecting and settles on
                    // Disconnected instead of Broken, so no reconnection is scheduled.
                    ConnectionState = ConnectionState.Disconnecting;
                    await m_serviceClient.LeaveSessionAsync(new rpcRegistrationToken(m_registrationToken), callOptions);
                }

                // Case 2. The connection was lost. Cancel re-join background operation   
                else if (ConnectionState == ConnectionState.Broken)
                {
                    // Cancelling this source stops the delay waiting in ScheduleReconnection. It
                    // also cancels any reconnect RPC that is already running with its token.
                    m_cancelReconnectTokenSource.Cancel();
                }

                ConnectionState = ConnectionState.Disconnected;

                if (m_serviceClient != null)
                {
                    // Shutdown errors are ignored and the proxy is dropped anyway. Afterwards the
                    // other public calls return null or return early, and a later JoinSessionAsync
                    // would build a new channel.
                    try
                    {
                        await m_serviceClient.ShutdownAsync();
                    }
                    catch
                    { }

                    m_serviceClient = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are not rethrown here. The client is simply forced to Disconnected and
                // the error is logged.
                ConnectionState = ConnectionState.Disconnected;
                Logger?.LogError($"Failed to leave the tagging session {m_sessionId}", ex);
            }

        }

        /// <summary>
        /// Reuses the existing proxy if there is one. It sends the client name with
        /// TaggingSessionServiceImp.Version and stores the token that comes back. ReconnectAsync
        /// calls it too, to renew the token. Any failure is logged and rethrown wrapped in a
        /// TaggingSessionException.
        /// </summary>
        internal async Task JoinSessionAsync(string sessionId, CancellationToken cancellationToken = default(CancellationToken))
        {
            this.m_sessionId = sessionId;
            try
            {
                m_serviceClient = CreateServiceClient();

                var request = new rpcRegistrationRequest
                {
                    ClientInformation = new rpcClientInformation(m_clientName, TaggingSessionServiceImp.Version),
                    SessionId = sessionId
                };

                var callOptions = new CallOptions(cancellationToken: cancellationToken);
                this.m_registrationToken = (await m_serviceClient.JoinSessionAsync(request, callOptions)).Value;
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed to join the tagging session {m_sessionId}", ex);
                throw new TaggingSessionException(ex);
            }
        }

        /// <summary>
        /// Returns null when there is no proxy, that is before joining or after leaving, and an
        /// empty list when the session reports no clients.
        /// </summary>
        public async Task<List<SessionClient>> GetSessionClientsAsync(CancellationToken cancellationToken = default(CancellationToken))
        {

            var sessionClientList = new List<SessionClient>();

            if (m_serviceClient == null)
            {
                return null;
            }
            try
            {
                var callOptions = new CallOptions(cancellationToken: cancellationToken);
                var rpcClientList = (await m_serviceClient.GetSessionClientsAsync(new rpcRegistrationToken(m_registrationToken), callOptions));

                foreach (var rpcClient in rpcClientList.ClientList)
                {
                    var unitSessionClient = new SessionClient(rpcClient.Id, rpcClient.Information.Name, rpcClient.IsSubscribed);
                    sessionClientList.Add(unitSessionClient);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed to retrieve client list for session {m_sessionId}", ex);
                throw new TaggingSessionException(ex);
            }
            return sessionClientList;
        }
        public async Task<string> AddTaggingEventAsync(
            EventDescription eventDescription,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            if (m_serviceClient == null)
            {
                return null;
            }

            // Checked before any RPC, because ToRpcEventInformation converts the cue times with
            // the current offset. This call throws ClockNotInitialized or ClocksNotSynchronized.
            ThrowExceptionOnInvalidClockState();

            rpcTaggingEventId rpcTaggingEventId = null;
            try
            {
                var request = new rpcAddEventRequest
                {
                    EventInformation = ToRpcEventInformation(eventDescription),
                    RegistrationToken = m_registrationToken
                };
                var callOptions = new CallOptions(cancellationToken: cancellationToken);
                rpcTaggingEventId = await m_serviceClient.AddTaggingEventAsync(request, callOptions);
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed to add a tagging event the tagging session {m_sessionId}", ex);
                throw new TaggingSessionException(ex);
            }
            // This is the server-assigned id. It is not added to the server-to-local id map;
            // callers do that with AddSharedToLocalEventMap.
            return rpcTaggingEventId.Value;
        }

        /// <summary>
        /// Returns silently when there is no proxy. RPC failures are logged and rethrown as
        /// TaggingSessionException.
        /// </summary>
        public async Task RemoveTaggingEventAsync(
            string eventId,
            CancellationToken cancellationToken = default(CancellationToken))
        {

            if (m_serviceClient == null)
            {
                return;
            }

            try
            {
                var request = new rpcIdentifyEventRequest
                {
                    EventId = eventId,
                    RegistrationToken = m_registrationToken
                };
                var callOptions = new CallOptions(cancellationToken: cancellationToken);
                await m_serviceClient.RemoveTaggingEventAsync(request, callOptions);
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed to remove the tagging event {eventId} of tagging session {m_sessionId}", ex);
                throw new TaggingSessionException(ex);
            }
        }

        /// <summary>
        /// Sends the whole event information again under the same id. The cue times are converted
        /// as in AddTaggingEventAsync, but this method does not check the clock state first.
        /// </summary>
        public async Task UpdateTaggingEventAsync(
            string eventId,
            EventDescription eventDescription,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            if (m_serviceClient == null)
            {
                return;
            }

            try
            {
                var callOptions = new CallOptions(cancellationToken: cancellationToken);

                var request = new rpcUpdateEventRequest
                {
                    TaggingEvent = new rpcTaggingEvent
                    {
                        EventInformation = ToRpcEventInformation(eventDescription),
                        Id = eventId
                    },
                    RegistrationToken = m_registrationToken
                };
                await m_serviceClient.UpdateTaggingEventAsync(request, callOptions);
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed to update the tagging event {eventId} of tagging session {m_sessionId}", ex);
                throw new TaggingSessionException(ex);
            }
        }


        /// <summary>
        /// Returns null when there is no proxy. Otherwise it converts the server's event into local
        /// time.
        /// </summary>
        public async Task<EventDescription> GetTaggingEventAsync(
            string eventId,
            CancellationToken cancellationToken = default(CancellationToken))
        {

            if (m_serviceClient == null)
            {
                return null;
            }

            EventDescription eventDescription = null;

            try
            {
                var request = new rpcIdentifyEventRequest
                {
                    EventId = eventId,
                    RegistrationToken = m_registrationToken
                };
                var callOptions = new CallOptions(cancellationToken: cancellationToken);
                var taggingEvent = await m_serviceClient.GetTaggingEventAsync(request, callOptions);
                // Cue times come back through ServerToLocalTime, so they are -1 while the clocks
                // are not synchronized.
                eventDescription = new EventDescription
                {

                    Label = taggingEvent.EventInformation.Label,
                    Description = taggingEvent.EventInformation.Description,
                    Color = taggingEvent.EventInformation.Color,
                    CueIn = ServerToLocalTime(taggingEvent.EventInformation.CueIn),
                    CueOut = ServerToLocalTime(taggingEvent.EventInformation.CueOut),
                };
                // Keywords is assigned only when the server sends at least one group. Each group
                // is copied into a new list.
                if (taggingEvent.EventInformation.Keywords != null &&
                    taggingEvent.EventInformation.Keywords.Count > 0)
                {
                    eventDescription.Keywords = new List<List<string>>();
                    foreach (var kl in taggingEvent.EventInformation.Keywords)
                    {
                        eventDescription.Keywords.Add(new List<string>(kl.List));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed to retrieve the tagging event {eventId} of tagging session {m_sessionId}", ex);
                throw new TaggingSessionException(ex);
            }
            return eventDescription;
        }

        /// <summary>
        /// rangeIn and rangeOut are local times. The defaults mean the range is open at that end.
        /// </summary>
        public async Task<IDictionary<string, EventDescription>> GetTaggingEventsAsync(
            long rangeIn = long.MinValue,
            long rangeOut = long.MaxValue,
            CancellationToken cancellationToken = default(CancellationToken))
        {

            if (m_serviceClient == null)
            {
                return null;
            }

            Dictionary<string, EventDescription> taggingEvents = new Dictionary<string, EventDescription>();
            try
            {
                var request = new rpcGetEventsRequest
                {
                    LowerBound = rangeIn == long.MinValue ? long.MinValue : LocalToServerTime(rangeIn),
                    UpperBound = rangeOut == long.MaxValue ? long.MaxValue : LocalToServerTime(rangeOut),
                    RegistrationToken = m_registrationToken
                };

                // This streaming call takes no call options, so cancellationToken only affects the
                // MoveNext waits, not the call itself.
                var call = m_serviceClient.GetTaggingEvents(request);
                var streamResponse = call.ResponseStream;

                while (await streamResponse.MoveNext(cancellationToken))
                {
                    var taggingEvent = streamResponse.Current;

                    
                    var eventDescription = new EventDescription
                    {

                        Label = taggingEvent.EventInformation.Label,
                        Description = taggingEvent.EventInformation.Description,
                        Color = taggingEvent.EventInformation.Color,
                        CueIn = ServerToLocalTime(taggingEvent.EventInformation.CueIn),
                        CueOut = ServerToLocalTime(taggingEvent.EventInformation.CueOut)
                    };
                    if (taggingEvent.EventInformation.Keywords != null &&
                        taggingEvent.EventInformation.Keywords.Count > 0)
                    {
                        eventDescription.Keywords = new List<List<string>>();
                        foreach (var kl in taggingEvent.EventInformation.Keywords)
                        {
                            eventDescription.Keywords.Add(new List<string>(kl.List));
                        }
                    }
                    // Dictionary.Add throws if the stream repeats an id. That error is caught
                    // below and rethrown wrapped, and the partial result is discarded.
                    taggingEvents.Add(taggingEvent.Id, eventDescription);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed to retrieve the tagging events ({rangeIn} --> {rangeOut}) of tagging session {m_sessionId}", ex);
                throw new TaggingSessionException(ex);
            }
            return taggingEvents;
        }

        /// <summary>
        /// The map is keyed by server id, so adding a server id twice throws ArgumentException.
        /// Local ids are not checked for uniqueness.
        /// </summary>
        public void AddSharedToLocalEventMap(string serverId, long localId)
        {
            m_serverToLocalEventId.Add(serverId, localId);
        }
        public bool HasLocalEventInMap(long localId)
        {
            return m_serverToLocalEventId.ContainsValue(localId);
        }
        public bool HasSharedEventInMap(string serverId)
        {
            return m_serverToLocalEventId.ContainsKey(serverId);
        }

        /// <summary>
        /// ContainsValue and the scan both walk the whole dictionary. If one local id is mapped
        /// under several server ids, the first match in enumeration order is returned.
        /// </summary>
        public string SharedIdForLocalEventId(long eventId)
        {
            if (!m_serverToLocalEventId.ContainsValue(eventId))
            {
                return null;
            }
            return m_serverToLocalEventId.FirstOrDefault(x => x.Value == eventId).Key;
        }

        /// <summary>
        /// -1 is the answer for an unmapped server id.
        /// </summary>
        public long LocalIdForSharedEventId(string serverEventId)
        {
            if (!m_serverToLocalEventId.ContainsKey(serverEventId))
            {
                return -1;
            }
            return m_serverToLocalEventId[serverEventId];
        }
        /// <summary>
        /// Returns false when the server id was not mapped.
        /// </summary>
        public bool RemoveSharedToLocalEventMap(string serverEventId)
        {
            return m_serverToLocalEventId.Remove(serverEventId);
        }

        /// <summary>
        /// Besides returning (time, scale), this caches the server scale that both time conversions
        /// depend on. Returns null when there is no proxy.
        /// </summary>
        public async Task<Tuple<long, long>> GetSessionTimeAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (m_serviceClient == null)
            {
                return null;
            }

            rpcSessionTime sessionTime = null;
            try
            {
                var callOptions = new CallOptions(cancellationToken: cancellationToken);
                sessionTime = await m_serviceClient.GetSessionTimeAsync(new rpcRegistrationToken(m_registrationToken), callOptions);
                m_scaleServer = sessionTime.Scale;
            }
            catch (Exception ex)
            {
                Logger?.LogError($"Failed to get current time session of tagging session {m_sessionId}", ex);
                throw new TaggingSessionException(ex);
            }
            return new Tuple<long, long>(sessionTime.Time, sessionTime.Scale);
        }


        /// <summary>
        /// The event as the service takes it, for an addition or an update. Protobuf string fields
        /// cannot be set to null, so missing text is sent as an empty string; each inner list of
        /// Keywords becomes one keyword group, and a null or empty Keywords value sends no groups.
        /// </summary>
        private rpcTaggingEventInformation ToRpcEventInformation(EventDescription eventDescription)
        {
            var rpcEventInformation = new rpcTaggingEventInformation
            {
                Label = eventDescription.Label ?? string.Empty,
                Description = eventDescription.Description ?? string.Empty,
                Color = eventDescription.Color ?? string.Empty,
                CueIn = LocalToServerTime(eventDescription.CueIn),
                CueOut = LocalToServerTime(eventDescription.CueOut)
            };
            if (eventDescription.Keywords != null)
            {
                foreach (List<string> keywordList in eventDescription.Keywords)
                {
                    rpcEventInformation.Keywords.Add(new rpcKeywordList(keywordList));
                }
            }
            return rpcEventInformation;
        }

        /// <summary>
        /// Rescales local ticks to server ticks, then adds the offset. For example, with a clock
        /// scale of 1000, a server scale of 90000 and an offset of 5,000,000, a local time of 2000
        /// gives 2000 × 90000 / 1000 + 5,000,000 = 5,180,000. Returns -1 while there is no
        /// estimate.
        /// </summary>
        private long LocalToServerTime(long localTime)
        {
            lock (tscsLock)
            {
                if (m_tsOffset == long.MinValue)
                {
                    return -1;
                }
                return (long)((double)localTime * (double)m_scaleServer / (double)m_clock.Scale) + m_tsOffset;
            }
        }

        /// <summary>
        /// The inverse of LocalToServerTime. Continuing that example, (5,180,000 − 5,000,000) ×
        /// 1000 / 90000 = 2000. Returns -1 while there is no estimate.
        /// </summary>
        private long ServerToLocalTime(long serverTime)
        {
            lock (tscsLock)
            {
                if (m_tsOffset == long.MinValue)
                {
                    return -1;
                }
                return (long)((double)(serverTime - m_tsOffset) * (double)m_clock.Scale / m_scaleServer);
            }
        }

        /// <summary>
        /// Takes one sample by reading the local clock, asking the server for its session time,
        /// then reading the local clock again. It treats the midpoint of the two local reads as the
        /// moment the server read its time, which assumes the request and the reply took equal
        /// time.
        /// </summary>
        private async Task FetchSamplingPoint(CancellationToken cancellationToken)
        {
            if (m_clock == null)
            {
                return;
            }

            if (m_serviceClient == null)
            {
                return;
            }

            long tlTx = m_clock.Time;
            // Avoid negative values as long as m_clock is not actually available. 
            // That is the case when using this methods from the TMO server where the
            // client uses the initial value of TMO and does not receive update.
            if (tlTx == 0)
            {
                return;
            }
            // Besides the time, this call also stores m_scaleServer, which AddSamplePoint's
            // estimation needs.
            var sessionTime = await GetSessionTimeAsync(cancellationToken);
            if (sessionTime == null)
            {
                return;
            }
            long tlRx = m_clock.Time;
            // For example, a send at 1000 and a receive at 1200 give a midpoint of 1100, which is
            // 1.1 s at a clock scale of 1000.
            long tlAvg = (tlTx + tlRx) / 2;
            Logger?.LogInfo($"Adding sample tl = {tlAvg} ({(double)tlAvg / m_clock.Scale} sec.) ts = {sessionTime.Item1} ({(double)sessionTime.Item1 / sessionTime.Item2} sec.) for clock offset estimation");
            Logger?.LogInfo($">>> The 'GetSessionTime' request took {tlRx - tlTx} ({(double)(tlRx - tlTx) / m_clock.Scale} sec.)");
            // With that midpoint, a server time of 500,000 and a server scale of 90000: 1.1 ×
            // 90000 = 99,000, so this sample alone gives 401,000. This value is only logged; the
            // stored offset comes from the averaged samples.
            long possibleOffset = (long)((double)sessionTime.Item1 - ((double)tlAvg / m_clock.Scale) * m_scaleServer);
            Logger?.LogInfo($">>>> This sample alone would lead to an offset of {possibleOffset} ({(double)possibleOffset / m_scaleServer} sec)");
            AddSamplePoint(tlTx, tlRx, sessionTime.Item1, cancellationToken);
        }

        /// <summary>
        /// Stores the sample in ring slot m_samplingIndex mod 20, then re-estimates the offset over
        /// the whole window. A cancelled round stores nothing.
        /// </summary>
        private void AddSamplePoint(long localTimeTx, long localTimeRx, long serverTime, CancellationToken cancellationToken)
        {
            lock (tscsLock)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                m_timeSamples[(m_samplingIndex % samplingWindow)] = new Tuple<long, long, long>(localTimeTx, localTimeRx, serverTime);
                ++m_samplingIndex;

                UpdateClockOffsetEstimation(cancellationToken);
            }
        }

        /// <summary>
        /// Works in two passes over the valid samples. The first averages the round-trip delay. The
        /// second keeps only samples whose delay is at most 1.3 times that average, and averages
        /// their server times and local midpoints. For example, delays of 100, 100 and 400 give an
        /// average of 200 and a limit of 260, so the third sample is left out.
        /// </summary>
        private void UpdateClockOffsetEstimation(CancellationToken cancellationToken)
        {
            lock (tscsLock)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // Before the window fills, only the first m_samplingIndex slots hold data; after
                // that, all 20 are used.
                int samplesAvailable = m_samplingIndex < samplingWindow ? m_samplingIndex : samplingWindow;

                double averageAcquisitionDelay = 0.0;
                for (int sampleIndex = 0; sampleIndex < samplesAvailable; ++sampleIndex)
                {
                    averageAcquisitionDelay += (double)(m_timeSamples[sampleIndex % samplingWindow].Item2 - m_timeSamples[sampleIndex % samplingWindow].Item1);
                }
                // samplesAvailable is at least 1 here, because AddSamplePoint increments
                // m_samplingIndex before calling this method.
                averageAcquisitionDelay /= samplesAvailable;

                double averageOffsetV1 = 0.0;
                double averageOffsetV2 = 0.0;
                int samplesUsed = 0;
                for (int sampleIndex = 0; sampleIndex < samplesAvailable; ++sampleIndex)
                {
                    double acquisitionDelay = (double)(m_timeSamples[sampleIndex % samplingWindow].Item2 - m_timeSamples[sampleIndex % samplingWindow].Item1);
                    if (acquisitionDelay <= 1.3f * averageAcquisitionDelay)
                    {
                        averageOffsetV1 += (double)m_timeSamples[sampleIndex % samplingWindow].Item3;
                        averageOffsetV2 += m_timeSamples[sampleIndex % samplingWindow].Item1 / 2 + m_timeSamples[sampleIndex % samplingWindow].Item2 / 2;
                        ++samplesUsed;
                    }
                }
                // If no sample passes the filter, the previous offset is kept.
                if (samplesUsed != 0)
                {
                    // Applies the same formula as the single-sample possibleOffset in
                    // FetchSamplingPoint, but to the averaged server time and the averaged local
                    // midpoint.
                    m_tsOffset = (long)((averageOffsetV1 - (averageOffsetV2 / m_clock.Scale) * m_scaleServer) / samplesUsed);
                }

                Logger?.LogInfo($"Clock offset estimation. Offset = {m_tsOffset} ({(double)m_tsOffset / m_scaleServer} sec) ({samplesAvailable} available samples, {samplesUsed} used samples)");
            }
        }

        /// <summary>
        /// Each round takes one sample, waits, then starts the next round from a continuation.
        /// Rounds continue until the token is cancelled, the proxy is gone, or an exception ends
        /// the chain.
        /// </summary>
        private async Task UpdateClockSynchronizationAndScheduleNext(CancellationToken cancellationToken)
        {
            if (m_serviceClient == null)
            {
                return;
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Fetch a point and add to the estimation pool.
            try
            {
                await FetchSamplingPoint(cancellationToken);

                // Determine the delay before scheduling another point.
                int delay = 10000;
                // The wait is 5 ms while no sample has been stored (for example, while the local
                // clock still reads 0) and 1 s while the window is filling. Once 20 samples exist
                // it is 10 s.
                if (m_samplingIndex < samplingWindow)
                {
                    delay = (m_samplingIndex == 0) ? 5 : 1000;
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // A delay cancelled during the wait leaves a cancelled antecedent, so the
                // continuation skips the next round and the loop ends.
                await Task.Delay(delay, cancellationToken).ContinueWith(
                    async antecedent =>
                    {
                        if (!antecedent.IsCanceled && !antecedent.IsFaulted)
                        {
                            await UpdateClockSynchronizationAndScheduleNext(cancellationToken);
                        }
                    });
            }
            catch
            {
                // Any exception from the fetch ends the loop silently. No more samples are taken
                // until Clock is assigned again.
                ;
            }
        }


        /// <summary>
        /// Opens the notification stream with the current token and waits for the first message as
        /// confirmation. It then marks the client Connected and starts the background listener.
        /// Only a Disconnected client moves to Connecting first, so during a reconnect the state
        /// stays Broken until the confirmation arrives.
        /// </summary>
        internal async Task SubscribeToNotificationAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            IAsyncStreamReader<rpcSessionNotification> notificationStream;
            try
            {
                if (ConnectionState == ConnectionState.Disconnected)
                {
                    ConnectionState = ConnectionState.Connecting;
                }

                var call = m_serviceClient.SubscribeToSession

            (new rpcRegistrationToken(m_registrationToken));

                notificationStream = call.ResponseStream;
                // The first message is used only to confirm the subscription and is not passed to
                // HandleSessionNotication. MoveNext's result is not checked, so a stream that ends
                // right away still leads to Connected.
                await call.ResponseStream.MoveNext(cancellationToken);
                ConnectionState = ConnectionState.Connected;
            }
            catch (Exception ex)
            {
                // Whether this failure happened during a leave decides the state: Disconnected
                // during a leave, Broken otherwise. Either way the error is rethrown wrapped.
                if (ConnectionState == ConnectionState.Disconnecting  ||
                    ConnectionState == ConnectionState.Disconnected)
                {
                    ConnectionState = ConnectionState.Disconnected;
                }
                else
                {
                    ConnectionState = ConnectionState.Broken;
                }

                Logger?.LogError($"Subscription to the session {m_sessionId} has failed", ex);
                throw new TaggingSessionException(ex);
            }

            // The listener is async void and is not awaited, so this method returns once the
            // subscription is confirmed.
            ListenToNotificationStream(notificationStream);
        }

        /// <summary>
        /// Because this is async void, nothing can observe its exceptions, so every failure is
        /// handled inside. A stream that ends normally, with MoveNext returning false, leaves the
        /// state as it was and schedules no reconnection.
        /// </summary>
        private async void ListenToNotificationStream(IAsyncStreamReader<rpcSessionNotification> stream)
        {
            try
            {
                while (await stream.MoveNext(CancellationToken.None))
                {
                    var notification = stream.Current;
                    HandleSessionNotication(notification);
                }
            }

            catch (Exception ex)
            {
                Logger?.LogWarning($"The connection with server has been closed or lost. Connection State was {ConnectionState}");

                // A stream that breaks while the client is leaving counts as a normal
                // disconnection. Any other break counts as a lost connection.
                if (ConnectionState == ConnectionState.Disconnecting ||
                    ConnectionState == ConnectionState.Disconnected)
                {
                    ConnectionState = ConnectionState.Disconnected;
                }
                else
                {
                    ConnectionState = ConnectionState.Broken;
                }

                // Only a Broken client tries again automatically, after m_reconnectionInterval.
                if (ConnectionState == ConnectionState.Broken)
                {
                    Logger?.LogError($"The connection with server has been lost. Scheduling an automatic re-connection in {m_reconnectionInterval/1000} sec.", ex);
                    ScheduleReconnection();
                }

            }
            Logger?.LogWarning($"Exiting TaggingSessionClient.ListenToNotificationStream");
        }

        /// <summary>
        /// Each attempt runs up to three steps in order: subscribe with the current token, renew
        /// the token, then subscribe again. An unreachable service ends the attempt and schedules
        /// another. A cancellation leaves the client Disconnected, and any other error leaves it
        /// Lost with no further attempts. Every new attempt starts again at Step 1.
        /// </summary>
        private async Task ReconnectAsync()
        {
            if (m_serviceClient == null)
            {
                return;
            }

            Logger?.LogInfo($"A reconnection to the service is attempted");

            // Step 1. Try to subscribe with current token
            try
            {
                Logger?.LogInfo($"Trying to subscribe with current registration token");
                // Uses the reconnect token so that LeaveSessionAsync can cancel an attempt that is
                // in progress.
                await SubscribeToNotificationAsync(m_cancelReconnectTokenSource.Token);
                Logger?.LogInfo($"Subscription successful. RECONNECTED");
                return;
            }
            catch (Exception exSubscribe)
            {
                if (IsServiceUnreachableException(exSubscribe))
                {
                    Logger?.LogWarning($"Subscription failed. Service can not be reached. Scheduling new attempt in {m_reconnectionInterval/1000} sec.");
                    ScheduleReconnection();
                    return; // Stop here, wait for next cycle, no new token needed
                }

                // Other causes, continue
                else if (IsInvalidArgumentException(exSubscribe))
                {
                    Logger?.LogWarning($"Subscription failed because of invalid registration token. Will attempt now to renew registration token");
                }

                else
                {
                    Logger?.LogWarning($"Subscription failed. Error: {exSubscribe}. Giving-up automatic reconnection");
                    // This state change ends automatic reconnection, because ScheduleReconnection
                    // is not called on this path.
                    ConnectionState = IsCancelException(exSubscribe) ? ConnectionState.Disconnected : ConnectionState.Lost;
                    return;
                }
            }
            // Continue to Step 2
            // Step 2. Get a new registration token
            try
            {
                Logger?.LogInfo($"Trying to renew registration token for session {m_sessionId}");
                // Reuses the existing proxy and channel and replaces m_registrationToken only if
                // the join succeeds.
                await JoinSessionAsync(m_sessionId, m_cancelReconnectTokenSource.Token);
                Logger?.LogInfo($"The renewal of the registration token for session {m_sessionId} was successful.");
            }
            catch (Exception exJoin)
            {
                if (IsServiceUnreachableException(exJoin))
                {
                    Logger?.LogWarning($"The renewal of the registration token has failed. Service can not be reached. Scheduling new reconnection attempt in {m_reconnectionInterval/1000} sec.");
                    // JoinSessionAsync stored nothing, so the next cycle tries the old token again
                    // at Step 1 before renewing it.
                    ScheduleReconnection();
                    return; // Stop here, wait for next cycle and retry step 2
                }

                // Other causes, giving up
                Logger?.LogWarning($"The renewal of the registration token has failed. Error: {exJoin}. Giving-up automatic reconnection");
                ConnectionState = IsCancelException(exJoin) ? ConnectionState.Disconnected : ConnectionState.Lost;
                return;
            }
            // Continue to step 3
            // Step 3. Try to subscribe with new token
            try
            {
                Logger?.LogInfo($"Trying to renew subscription");
                await SubscribeToNotificationAsync(m_cancelReconnectTokenSource.Token);
                Logger?.LogInfo($"Subscription successful. RECONNECTED");
            }
            catch (Exception exResubscribe)
            {
                if (IsServiceUnreachableException(exResubscribe))
                {
                    Logger?.LogWarning($"The renewal of the subscription has failed. Service can not be reached. Scheduling new reconnection attempt in {m_reconnectionInterval/1000} sec.");
                    ScheduleReconnection();
                }
                else
                {
                    Logger?.LogWarning($"The renewal of the subscription has failed. Error: {exResubscribe}. Giving-up automatic reconnection");
                    ConnectionState = IsCancelException(exResubscribe) ? ConnectionState.Disconnected : ConnectionState.Lost;
                }
            }
        }

        /// <summary>
        /// Recognizes the condition both in the wrapped form thrown by this class and in a raw gRPC
        /// error. Any other exception type gives false.
        /// </summary>
        private bool IsServiceUnreachableException(Exception ex)
        {
            if (ex is TaggingSessionException)
            {
                return ((TaggingSessionException)ex).ErrorCode == ErrorCode.ServiceUnreachable;
            }
            else if (ex is RpcException)
            {
                return ((RpcException)ex).StatusCode == Grpc.Core.StatusCode.Unavailable;
            }
            return false;
        }

        /// <summary>
        /// Treats a cancellation, wrapped or raw, as a deliberate stop rather than a lost
        /// connection.
        /// </summary>
        private bool IsCancelException(Exception ex)
        {
            if (ex is TaggingSessionException)
            {
                return ((TaggingSessionException)ex).ErrorCode == ErrorCode.UserCancelled;
            }
            else if (ex is RpcException)
            {
                return ((RpcException)ex).StatusCode == Grpc.Core.StatusCode.Cancelled;
            }
            return false;
        }

        /// <summary>
        /// An invalid-argument result is what sends ReconnectAsync on to renew the token.
        /// </summary>
        private bool IsInvalidArgumentException(Exception ex)
        {
            if (ex is TaggingSessionException)
            {
                return ((TaggingSessionException)ex).ErrorCode == ErrorCode.InvalidArgument;
            }
            else if (ex is RpcException)
            {
                return ((RpcException)ex).StatusCode == Grpc.Core.StatusCode.InvalidArgument;
            }
            return false;
        }

        /// <summary>
        /// Checks run in this order: a missing clock raises ClockNotInitialized; a clock still
        /// reading 0, or no offset estimate yet, raises ClocksNotSynchronized.
        /// </summary>
        private void ThrowExceptionOnInvalidClockState()
        {
            if (m_clock == null)
            {
                throw new TaggingSessionException("The local clock has not been initialized", ErrorCode.ClockNotInitialized);
            }

            if (m_clock.Time == 0 || m_tsOffset == long.MinValue)
            {
                throw new TaggingSessionException("The clocks are not yet synchronized (the local clock has not started yet)",
                    ErrorCode.ClocksNotSynchronized);
            }

            if (m_tsOffset == long.MinValue)
            {
                throw new TaggingSessionException("The clocks are not yet synchronized",
                    ErrorCode.ClocksNotSynchronized);
            }
        }

        /// <summary>
        /// Nothing keeps the returned task. If the reconnect token is cancelled, the delay's
        /// continuation sees IsCanceled and skips the attempt.
        /// </summary>
        private void ScheduleReconnection()
        {
            Task.Delay(m_reconnectionInterval, m_cancelReconnectTokenSource.Token).ContinueWith(
                async arg =>
                {
                    if (!arg.IsCanceled)
                    {
                        Logger?.LogWarning("Attempting reconnection..");
                        await ReconnectAsync();
                    }

                });
        }


        /// <summary>
        /// Returns the existing proxy, so repeated joins share one channel. A new channel is built
        /// only after LeaveSessionAsync has cleared m_serviceClient.
        /// </summary>
        private TaggingSessionClientProxy CreateServiceClient()
        {
            if (m_serviceClient != null)
            {
                return m_serviceClient;
            }
            // Reduce reconnection delay to 5 seconds, instead of default 120 seconds
            var channelOption = new ChannelOption("grpc.max_reconnect_backoff_ms", 5000);
            var channelOptions = new ChannelOption[] { channelOption };

            var channel = new Channel(m_serviceEndPoint, ChannelCredentials.Insecure, channelOptions);
            m_serviceClient = new TaggingSessionClientProxy(channel);
            return m_serviceClient;
        }

        /// <summary>
        /// Routes each notification by its oneof case. Exceptions from the conversion or from
        /// subscribers' handlers are logged and swallowed, so that one bad notification does not
        /// end ListenToNotificationStream's loop. Unhandled cases are ignored.
        /// </summary>
        private void HandleSessionNotication(rpcSessionNotification notification)
        {
            try
            {
                switch (notification.NotificationCase)
                {
                    case rpcSessionNotification.NotificationOneofCase.Connected:
                        // A Connected notification sets the state directly, which also moves a
                        // Broken client to Connected.
                        ConnectionState = ConnectionState.Connected;
                        break;

                    case rpcSessionNotification.NotificationOneofCase.SessionClosed:

                        HandleSessionClosed();
                        break;

                    case rpcSessionNotification.NotificationOneofCase.TaggingEventAdded:

                        NotifyTaggingEventAdded(notification.TaggingEventAdded.TaggingEvent);
                        break;

                    case rpcSessionNotification.NotificationOneofCase.TaggingEventRemoved:

                        NotifyTaggingEventRemoved(notification.TaggingEventRemoved.EventId);
                        break;

                    case rpcSessionNotification.NotificationOneofCase.TaggingEventUpdated:

                        NotifyTaggingEventUpdated(notification.TaggingEventUpdated.TaggingEvent);
                        break;

                    case rpcSessionNotification.NotificationOneofCase.FilterAdded:

                        NotifyEventFilterAdded(notification.FilterAdded.Filter);
                        break;

                    case rpcSessionNotification.NotificationOneofCase.ClientListChanged:

                        NotifyClientListChanged(notification.ClientListChanged.Clients);
                        break;

                    default:

                        break;


                }
            }
            catch (Exception ex)
            {
                Logger?.LogError($"An error occurred during the forwarding of a service notification", ex);
            }


        }

        /// <summary>
        /// The connection state is not changed here; only subscribers to SessionClosed react.
        /// </summary>
        private void HandleSessionClosed()
        {
            NotifySessionClosed();
        }

        private void NotifySessionClosed()
        {
            SessionClosed?.Invoke(this);
        }


        /// <summary>
        /// Converts the cue times with the current offset, so they arrive as -1 if the clocks are
        /// not synchronized yet.
        /// </summary>
        private void NotifyTaggingEventAdded(
            rpcTaggingEvent taggingEvent
            )
        {
            Logger?.LogVerbose($"An event addition has been notified. Event  is {taggingEvent}");

            var eventDescription = new EventDescription
            {
                Label = taggingEvent.EventInformation.Label,
                Description = taggingEvent.EventInformation.Description,
                Color = taggingEvent.EventInformation.Color,
                CueIn = ServerToLocalTime(taggingEvent.EventInformation.CueIn),
                CueOut = ServerToLocalTime(taggingEvent.EventInformation.CueOut)
            };
            if (taggingEvent.EventInformation.Keywords != null &&
                taggingEvent.EventInformation.Keywords.Count > 0)
            {
                eventDescription.Keywords = new List<List<string>>();
                foreach ( var kl in taggingEvent.EventInformation.Keywords)
                {
                    eventDescription.Keywords.Add(new List<string>(kl.List));
                }
            }

            // Subscribers receive the server id. The server-to-local id map is not updated here.
            TaggingEventAdded?.Invoke(this, taggingEvent.Id, eventDescription);
        }

        private void NotifyTaggingEventUpdated(
            rpcTaggingEvent taggingEvent
            )
        {
            Logger?.LogVerbose($"An event update has been notified. Event  is {taggingEvent}");
            var eventDescription = new EventDescription
            {
                Label = taggingEvent.EventInformation.Label,
                Description = taggingEvent.EventInformation.Description,
                Color = taggingEvent.EventInformation.Color,
                CueIn = ServerToLocalTime(taggingEvent.EventInformation.CueIn),
                CueOut = ServerToLocalTime(taggingEvent.EventInformation.CueOut)
            };
            if (taggingEvent.EventInformation.Keywords != null &&
                taggingEvent.EventInformation.Keywords.Count > 0)
            {
                eventDescription.Keywords = new List<List<string>>();
                foreach (var kl in taggingEvent.EventInformation.Keywords)
                {
                    eventDescription.Keywords.Add(new List<string>(kl.List));
                }
            }

            TaggingEventUpdated?.Invoke(this, taggingEvent.Id, eventDescription);
        }
        /// <summary>
        /// Only the server id is forwarded. Any entry in the id map stays until
        /// RemoveSharedToLocalEventMap is called.
        /// </summary>
        private void NotifyTaggingEventRemoved(
            string taggingEventId)
        {
            Logger?.LogVerbose($"An event removal has been notified. Event Id  is {taggingEventId}");

            TaggingEventRemoved?.Invoke(this, taggingEventId);
        }

        /// <summary>
        /// Builds the full new client list from the notification. A client without information gets
        /// a null name instead of causing an error.
        /// </summary>
        private void NotifyClientListChanged(rpcSessionClients rpcClients)
        {
            Logger?.LogVerbose($"A modification of the client list has been notified");
            var sessionClientList = new List<SessionClient>();
            foreach (var rpcClient in rpcClients.ClientList)
            {
                var unitSessionClient = new SessionClient(rpcClient.Id, rpcClient.Information?.Name, rpcClient.IsSubscribed);
                sessionClientList.Add(unitSessionClient);
            }
            SessionClientsChanged?.Invoke(this, sessionClientList);
        }

        /// <summary>
        /// Filter additions are only logged; no event is raised for them.
        /// </summary>
        private void NotifyEventFilterAdded(rpcFilter filter)
        {
            Logger?.LogVerbose($"A filter addition has been notified. Filter  is {filter}");
        }


    }
}
