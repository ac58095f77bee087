using System;
using System.Collections.Generic;

namespace TaggingSessionService
{
    // The members that the service and its clients use beside the messages generated from
    // TaggingSessionService.proto: shorthand constructors, and the ids that a new session,
    // registration, tagging event or filter gives itself.

    public sealed partial class rpcSessionId
    {
        /// <summary>
        /// A new session id is a fresh GUID; a parsed or given value replaces it.
        /// </summary>
        partial void OnConstruction()
        {
            value_ = Guid.NewGuid().ToString();
        }

        public rpcSessionId(string sessionId) : this()
        {
            Value = sessionId;
        }
    }

    public sealed partial class rpcSubscriptionToken
    {
        public rpcSubscriptionToken(string subscriptionToken) : this()
        {
            Value = subscriptionToken;
        }
    }

    public sealed partial class rpcRegistrationToken
    {
        /// <summary>
        /// A new registration token is a fresh GUID; a parsed or given value replaces it.
        /// </summary>
        partial void OnConstruction()
        {
            value_ = Guid.NewGuid().ToString();
        }

        public rpcRegistrationToken(string registrationToken) : this()
        {
            Value = registrationToken;
        }
    }

    public sealed partial class rpcClientInformation
    {
        public rpcClientInformation(string name, Version version) : this()
        {
            Name = name;
            VersionMajor = version.Major;
            VersionMinor = version.Minor;
        }
    }

    public sealed partial class rpcKeywordList
    {
        public rpcKeywordList(IEnumerable<string> keywords) : this()
        {
            List.AddRange(keywords);
        }
    }

    public sealed partial class rpcTaggingEvent
    {
        /// <summary>
        /// A new tagging event gets a fresh GUID as its id; a parsed or given value replaces it.
        /// </summary>
        partial void OnConstruction()
        {
            id_ = Guid.NewGuid().ToString();
        }
    }

    public sealed partial class rpcFilter
    {
        /// <summary>
        /// A new filter gets a fresh GUID as its id; a parsed or given value replaces it.
        /// </summary>
        partial void OnConstruction()
        {
            id_ = Guid.NewGuid().ToString();
        }
    }

    public sealed partial class rpcPeriodId
    {
        /// <summary>
        /// The id that names no period: both parts are the empty GUID. A new instance on every call.
        /// </summary>
        public static rpcPeriodId Invalid
        {
            get
            {
                string invalid = new Guid().ToString();
                return new rpcPeriodId() { Id = invalid, ParentGameId = invalid };
            }
        }
    }

    public sealed partial class rpcGameTimePoint
    {
        public rpcGameTimePoint(long time, long gameTime) : this()
        {
            Time = time;
            GameTime = gameTime;
        }
    }

    public sealed partial class rpcClientListChangedNotification
    {
        public rpcClientListChangedNotification(rpcSessionClients clients) : this()
        {
            Clients = clients;
        }
    }

    public sealed partial class rpcTaggingEventAddedNotification
    {
        public rpcTaggingEventAddedNotification(rpcTaggingEvent taggingEvent) : this()
        {
            TaggingEvent = taggingEvent;
        }
    }

    public sealed partial class rpcTaggingEventUpdatedNotification
    {
        public rpcTaggingEventUpdatedNotification(rpcTaggingEvent taggingEvent) : this()
        {
            TaggingEvent = taggingEvent;
        }
    }

    public sealed partial class rpcTaggingEventRemovedNotification
    {
        public rpcTaggingEventRemovedNotification(string eventId) : this()
        {
            EventId = eventId;
        }
    }

    public sealed partial class rpcEventFilterAddedNotification
    {
        public rpcEventFilterAddedNotification(rpcFilter filter) : this()
        {
            Filter = filter;
        }
    }
}
