/*
 * Server-side record of a joined client. It holds a fresh GUID string as its public id, the client
 * information, and a StreamNotifier for session notifications that logs through the given logger.
 */
using System;
using Renmevik.Component.TaggingSession;

namespace TaggingSessionService
{
	//SessionClient objects are created when a TaggingSessionClient joins a TaggingSession
	internal class SessionClient
	{
		internal SessionClient(ILogger logger) 
		{
			Subscription = new StreamNotifier<rpcSessionNotification>();
			Subscription.Logger = logger;
		}

		internal string PublicId { get; } = Guid.NewGuid().ToString();

		internal rpcClientInformation ClientInformation { get; set; }

		internal StreamNotifier<rpcSessionNotification> Subscription { get; private set; }
	}
}
