using System;
using System.Threading;
using System.Collections.Generic;
using System.Threading.Tasks;

using Grpc.Core;

using Google.Protobuf;

using LocalEventId = System.Int64;
using ServerEventId = System.String;

namespace Renmevik.Component.TaggingSession
{
    /// <summary>
    /// Values are numbered explicitly so codes stay stable if they are stored or sent; zero is the
    /// fallback when no other code applies.
    /// </summary>
    public enum ErrorCode
    {
        // Unknown code.
        Unknown = 0,

        // The service could not be reached.
        ServiceUnreachable = 1,

        // The client and the service have incompatible versions.
        IncompatibleVersion = 2,

        // The client was explicitly told to cancel the operation.
        UserCancelled = 3,

        // The clock has not been assigned to a session client.
        ClockNotInitialized = 4,

        // The clock has not received enough time data to converge to obtain the relative time.
        ClocksNotSynchronized = 5,

        // The arguments supplied by the client to the task are not valid.
        InvalidArgument = 6,

        // The method invoked is not valid in the current state of execution.
        InvalidOperation = 7,

        // The user is not authenticated.
        Unauthenticated = 8,

        // The user is authenticated but does not have permission to execute the method.
        PermissionDenied = 9,
    }

    public enum ConnectionState
    {
        Connected,
        Disconnected,
        Broken,
        /// <summary>
        /// Unlike Broken, this state is not expected to recover by itself.
        /// </summary>
        Lost,
        Connecting,
        Disconnecting,
    }

    /// <summary>
    /// Raised with the concrete broker type as sender, not the interface, so handlers written
    /// against ITaggingSessionBroker alone cannot take this delegate's sender as the interface.
    /// </summary>
    public delegate void SessionListChangedHandler(TaggingSessionBroker sender, IEnumerable<TaggingSessionInformation> taggingSessions);

    /// <summary>
    /// This is the main api for the Renmevik tagging client.
    /// </summary>
    public interface ITaggingSessionBroker
    {
        event SessionListChangedHandler SessionListChanged;

        ILogger Logger { get; set; }

        /// <summary>
        /// Connect to a remote sever using the boker service
        /// </summary>
        /// <param name="endPoint"></param>
        Task ConnectAsync(string endPoint, CancellationToken cancellationToken = default);

        Task DisconnectAsync(CancellationToken cancellationToken = default);

        string EndPoint { get; }

        bool IsConnectedTo(string endPoint);

        /// <summary>
        ///    Retrieves a list of tagging sessions that are available.
        /// </summary>
        Task<IEnumerable<TaggingSessionInformation>> GetAvailableTaggingSessionsAsync(CancellationToken cancellationToken = default);

        Task<string> CreateTaggingSessionAsync(TaggingSessionInformation sessionInformation, CancellationToken cancellationToken = default);

        Task CloseTaggingSessionAsync(string sessionId, CancellationToken cancellationToken = default);

        /// <summary>
        /// The returned client owns the session membership; LeaveSessionAsync ends it.
        /// </summary>
        Task<ITaggingSessionClient> JoinSessionAsync(string sessionId, string clientName, CancellationToken cancellationToken=default);
    }

    public interface ITaggingSessionClient
    {
        event ConnectionStateChangedHandler ConnectionStateChanged;
        event SessionClosedHandler SessionClosed;
        event SessionClientsChangedHandler SessionClientsChanged;
        event TaggingEventAddedHandler TaggingEventAdded;
        event TaggingEventUpdatedHandler TaggingEventUpdated;
        event TaggingEventRemovedHandler TaggingEventRemoved;

        ILogger Logger { get; set; }
        ConnectionState ConnectionState { get; }

        Task LeaveSessionAsync(CancellationToken cancellationToken = default);
        Task<List<SessionClient>> GetSessionClientsAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// Write-only: the client reads the clock but callers cannot get it back. Until it is set,
        /// time calls can fail with ClockNotInitialized.
        /// </summary>
        IClock Clock { set; }
        /// <summary>
        /// False until the clock has gathered enough data; time-based calls before then can fail
        /// with ClocksNotSynchronized.
        /// </summary>
        bool IsSynchronized { get; }
        /// <summary>
        /// Returns a pair of longs; the contract does not name the items, so callers must follow
        /// the implementation for which is time and which is scale.
        /// </summary>
        Task<Tuple<long, long>> GetSessionTimeAsync(CancellationToken cancellationToken = default);

        Task<ServerEventId> AddTaggingEventAsync(EventDescription eventInformation, CancellationToken cancellationToken = default);
        Task RemoveTaggingEventAsync(ServerEventId eventId, CancellationToken cancellationToken = default);
        Task UpdateTaggingEventAsync(ServerEventId eventId, EventDescription eventInformation, CancellationToken cancellationToken = default);
        Task<EventDescription> GetTaggingEventAsync(ServerEventId eventId, CancellationToken cancellationToken = default);
        /// <summary>
        /// Both bounds default to the full range of long, so calling without arguments asks for
        /// every event; the bounds are in the same long time units the session time uses.
        /// </summary>
        Task<IDictionary<ServerEventId, EventDescription>> GetTaggingEventsAsync(long rangeIn = Int64.MinValue, long rangeOut = Int64.MaxValue, CancellationToken cancellationToken = default);


        /// <summary>
        /// Links a shared id from the service to a local long id so that events created here and
        /// events received from others refer to the same item.
        /// </summary>
        void AddSharedToLocalEventMap(ServerEventId serverId, LocalEventId localId);
        bool HasLocalEventInMap(LocalEventId localId);
        ServerEventId SharedIdForLocalEventId(LocalEventId eventId);
        bool HasSharedEventInMap(ServerEventId serverId);
        LocalEventId LocalIdForSharedEventId(ServerEventId serverEventId);
        /// <summary>
        /// Returns whether a mapping existed for this shared id, so removing an unknown id is not
        /// an error.
        /// </summary>
        bool RemoveSharedToLocalEventMap(ServerEventId serverEventId);
    }

    public interface IClock
    {
        /// <summary>
        /// Time is read together with Scale, so both must come from the same clock source.
        /// </summary>
        long Time { get; }
        long Scale { get; }
    }

    public interface ILogger
    {
        void LogError(string message, Exception exception);
        void LogError(Exception exception);
        void LogError(string message);
        void LogWarning(string message);
        void LogVerbose(string message);
        void LogInfo(string message);
    }

    public delegate void ConnectionStateChangedHandler(ITaggingSessionClient sender, ConnectionState state);
    public delegate void SessionClosedHandler(ITaggingSessionClient sender);
    public delegate void SessionClientsChangedHandler(ITaggingSessionClient sender, List<SessionClient> clients);
    public delegate void TaggingEventAddedHandler(ITaggingSessionClient sender, ServerEventId eventId, EventDescription eventInformation);
    public delegate void TaggingEventUpdatedHandler(ITaggingSessionClient sender, ServerEventId eventId, EventDescription eventInformation);
    public delegate void TaggingEventRemovedHandler(ITaggingSessionClient sender, ServerEventId eventId);
}
