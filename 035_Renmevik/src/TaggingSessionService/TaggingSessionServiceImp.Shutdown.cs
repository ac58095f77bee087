using System.Collections.Generic;

namespace TaggingSessionService
{
    public partial class TaggingSessionServiceImp
    {
        /// <summary>
        /// Releases every service and session subscription, so that the streaming calls held open
        /// by KeepSubscribed can end and the server's stop completes. Called before the server
        /// cancels its calls, the streams end normally and their clients are not told of the loss.
        /// </summary>
        public void PrepareForShutdown()
        {
            foreach (ServiceSubscription listener in m_serviceLevelListeners.ToArray())
            {
                listener.Subscription.Unsubscribe();
            }

            List<SessionClient> clients = new List<SessionClient>();
            lock (globalLock)
            {
                foreach (TaggingSessionData session in m_taggingSessions.Values)
                {
                    lock (session.SessionLock)
                    {
                        clients.AddRange(session.Clients.Values);
                    }
                }
            }
            foreach (SessionClient client in clients)
            {
                client.Subscription.Unsubscribe();
            }
        }
    }
}
