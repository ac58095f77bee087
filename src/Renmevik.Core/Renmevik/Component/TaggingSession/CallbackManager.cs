/*
 * Tracks asynchronous callbacks under one lock so they can all be killed at once. Once KillAll has
 * run, the manager stays killed: a callback added afterwards is killed at once instead of stored,
 * and later KillAll calls return without doing anything. RemoveCallback only drops a callback from
 * the list and does not kill it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renmevik.Component.TaggingSession
{
    public class CallbackManager : ICallbackManager
    {
        /// <summary>
        /// Set once by KillAll and never cleared; read and written only under m_lockObject.
        /// </summary>
        private bool m_isKilled = false;
        private object m_lockObject = new object();
        private List<IAsyncCallbackBase>m_callbacks = new List<IAsyncCallbackBase>();

        public CallbackManager()
        {

        }

        public int Count
        {
            get
            {
                return m_callbacks.Count;
            }
        }


        public void AddCallback(IAsyncCallbackBase callback)
        {
            lock (m_lockObject)
            {
                // Checked under the same lock that KillAll holds, so a callback cannot enter the
                // list after the kill pass has run.
                if (m_isKilled)
                {
                    callback.Kill();
                    return;
                }
                m_callbacks.Add(callback);
            }
        }

        public void RemoveCallback(IAsyncCallbackBase callback)
        {
            lock (m_lockObject)
            {
                if (m_callbacks.Contains(callback))
                {
                    m_callbacks.Remove(callback);
                }
            }
        }

        public void KillAll()
        {
            lock (m_lockObject)
            {
                if (m_isKilled)
                {
                    return;
                }

                m_isKilled = true;
                foreach (var callback in m_callbacks)
                {
                    callback.Kill();
                }
            }

        }
    }
}
