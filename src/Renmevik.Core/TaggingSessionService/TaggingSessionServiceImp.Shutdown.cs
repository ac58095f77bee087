using System.Collections.Generic;

namespace TaggingSessionService
{
    public partial class TaggingSessionServiceImp
    {
        /// <summary>
        /// Aborts every service and session subscription, so that the streaming calls held open
        /// by KeepSubscribed end with Unavailable, as when the server is lost, and the server's
        /// stop, called next, completes. Members then go Broken and brokers unconnected.
        /// </summary>
        public void PrepareForShutdown()
        {
            ServiceSubscription[] listeners;
            lock (m_serviceLevelListeners)
            {
                listeners = m_serviceLevelListeners.ToArray();
            }
            foreach (ServiceSubscription listener in listeners)
            {
                listener.Subscription.Abort();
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
                client.Subscription.Abort();
            }
        }
    }
}
