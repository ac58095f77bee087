/*
 * Coordinates a group of worker threads. Each worker registers itself with AddThread and leaves
 * with RemoveThread, and any of them can request cancellation through Cancel or by reporting a
 * failure to HandleError. Workers poll IsCancelRequested and read Error to decide when to stop,
 * and the first reported exception and its thread's name are kept for the caller. Reset clears the
 * cancel flag and the error so the instance can serve another run, but it leaves the thread list
 * and ErrorThreadName untouched.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Renmevik.Component.MonoDroidMedia
{
    public class ThreadManager
    {
        bool m_isCancelRequested;
        Exception m_error;
        string m_errorThreadName;
        /// <summary>
        /// Holds the threads that are currently between AddThread and RemoveThread, matched by
        /// Thread identity, so only a thread can remove its own entry.
        /// </summary>
        List<Thread> m_threads = new List<Thread>();
        object m_lockObject = new object();

        public ThreadManager()
        {
            m_isCancelRequested = false;
            m_error = null;
        }

        public void Reset()
        {
            m_isCancelRequested = false;
            m_error = null;
        }

        public void AddThread()
        {
            lock (m_lockObject)
            {
                Thread currentThread = Thread.CurrentThread;
                // Each thread may be registered once, and RemoveThread must run on the same thread
                // that registered.
                if (m_threads.Contains(currentThread))
                {
                    throw new Exception(string.Format("ThreadManager.AddThread thread {0} already in list", currentThread.Name));
                }
                m_threads.Add(currentThread);
            }
        }

        public void RemoveThread()
        {
            lock (m_lockObject)
            {
                Thread currentThread = Thread.CurrentThread;
                // Removing a thread that never registered, or removing the same thread twice,
                // throws instead of passing silently.
                if (!m_threads.Contains(currentThread))
                {
                    throw new Exception(string.Format("ThreadManager.RemoveThread thread {0} not in list", currentThread.Name));
                }
                m_threads.Remove(currentThread);
            }
        }

        public bool IsCancelRequested()
        {
            // This is read without the lock. Workers poll it between steps, so a cancel is seen
            // only at their next check.
            return m_isCancelRequested;
        }

        public Exception Error
        {
            get { return m_error; }
        }

        public string ErrorThreadName
        {
            get { return m_errorThreadName;}
        }

        public void Cancel()
        {
            lock (m_lockObject)
            {
                Util.Log("########################## ThreadManager.Cancel() requested");
                // Only the flag is set: registered threads are neither interrupted nor waited for.
                m_isCancelRequested = true;
            }
        }

        public void HandleError(Exception e)
        {
            lock (m_lockObject)
            {
                Thread currentThread = Thread.CurrentThread;
                Util.Log("########################## ThreadManager.HandleError() received. thread={0} e={1}", currentThread.Name, e);
                // An error cancels every worker, not just the failing one, so all of them stop at
                // their next poll.
                m_isCancelRequested = true;
                // Only the first error is kept. Later ones still force cancellation but are
                // otherwise only logged.
                if (m_error == null)
                {
                    m_error = e;
                    m_errorThreadName = currentThread.Name;
                }
            }
        }
    }
}
