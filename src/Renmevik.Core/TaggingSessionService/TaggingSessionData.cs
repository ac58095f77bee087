/*
 * Holds one session's state: its information, filters, tagging events, and clients keyed by string
 * id. The constructor creates every collection empty and marks the session as advertised.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace TaggingSessionService
{
	//TaggingSessionData contains all the relevant data for a tagging session
	internal class TaggingSessionData
	{
		internal TaggingSessionData (rpcSessionInformation sessionDescription)
		{
			Advertised = true;
			SessionInformation = sessionDescription;
			TaggingEvents = new List<rpcTaggingEvent>();
			Filters = new List<rpcFilter>();
			Clients = new Dictionary<string, SessionClient>();
			CurrentPeriod = -1;
			SessionLock = new Object();
		}

		internal bool Advertised { get; set; }

		internal rpcSessionInformation SessionInformation { get; set; }

		internal List<rpcFilter> Filters { get; set; }
		internal Dictionary<string, SessionClient> Clients { get; set; }
		internal List<rpcTaggingEvent> TaggingEvents { get; set; }

		internal int CurrentPeriod { get; set; }

		/// <summary>
		/// A fixed object for callers to lock on, because the List and Dictionary collections here
		/// do no synchronization of their own.
		/// </summary>
		internal Object SessionLock { get; }
	}
}
