using System.Collections.Generic;

namespace TaggingSessionService
{
    public partial class TaggingSessionServiceImp
    {
        /// <summary>
        /// Releases every service and session subscription, so that the streaming calls held open
        /// by KeepSubscribed can end and the server's stop completes. Called after the server has
        /// begun to cancel its calls, so that the streams end with an error that tells their
        /// clients of the loss; called before, the streams would end normally.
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
