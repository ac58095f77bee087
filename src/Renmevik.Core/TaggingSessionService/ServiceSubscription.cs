/*
 * Pairs a subscription token with a StreamNotifier that wraps the caller's gRPC server stream, so
 * service notifications can be pushed to it. The logger is handed on to the notifier.
 */
using Renmevik.Component.TaggingSession;
using Grpc.Core;

namespace TaggingSessionService
{
	//The Service can notify a SessionClient through this subscription object
	internal class ServiceSubscription
	{
		internal ServiceSubscription(string subscriptionToken, IServerStreamWriter<rpcServiceNotification> notificationStream, ILogger logger)
		{
			SubscriptionToken = subscriptionToken;
			Subscription = new StreamNotifier<rpcServiceNotification>(notificationStream);
			Subscription.Logger = logger;
		}

		internal string SubscriptionToken { get; set; }

		internal StreamNotifier<rpcServiceNotification> Subscription { get; private set; }
	}
}
