using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Renmevik.Publishing.BackgroundTransferService
{
    /// <summary>
    /// Runs queued tasks on the thread pool, never more than MaximumConcurrencyLevel at a time, in
    /// the order they were queued.
    /// </summary>
    public class LimitedConcurrencyLevelTaskScheduler : TaskScheduler
    {
        /// <summary>
        /// Whether the current thread is running queued tasks.
        /// </summary>
        [ThreadStatic]
        private static bool s_currentThreadIsProcessingItems;

        private readonly LinkedList<Task> m_tasks = new LinkedList<Task>(); // guarded by itself
        private readonly int m_maxDegreeOfParallelism;
        private int m_delegatesQueuedOrRunning = 0; // guarded by m_tasks

        public LimitedConcurrencyLevelTaskScheduler(int maxDegreeOfParallelism)
        {
            if (maxDegreeOfParallelism < 1)
                throw new ArgumentOutOfRangeException("maxDegreeOfParallelism");
            m_maxDegreeOfParallelism = maxDegreeOfParallelism;
        }

        public sealed override int MaximumConcurrencyLevel
        {
            get { return m_maxDegreeOfParallelism; }
        }

        protected sealed override void QueueTask(Task task)
        {
            lock (m_tasks)
            {
                m_tasks.AddLast(task);
                // A new pool worker is started only while fewer than the maximum are busy.
                if (m_delegatesQueuedOrRunning < m_maxDegreeOfParallelism)
                {
                    ++m_delegatesQueuedOrRunning;
                    NotifyThreadPoolOfPendingWork();
                }
            }
        }

        /// <summary>
        /// A pool worker runs queued tasks one after the other until the queue is empty.
        /// </summary>
        private void NotifyThreadPoolOfPendingWork()
        {
            ThreadPool.UnsafeQueueUserWorkItem(_ =>
            {
                s_currentThreadIsProcessingItems = true;
                try
                {
                    while (true)
                    {
                        Task item;
                        lock (m_tasks)
                        {
                            if (m_tasks.Count == 0)
                            {
                                --m_delegatesQueuedOrRunning;
                                break;
                            }
                            item = m_tasks.First.Value;
                            m_tasks.RemoveFirst();
                        }
                        base.TryExecuteTask(item);
                    }
                }
                finally
                {
                    s_currentThreadIsProcessingItems = false;
                }
            }, null);
        }

        /// <summary>
        /// Inlining is allowed only on a thread already running this scheduler's tasks.
        /// </summary>
        protected sealed override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            if (!s_currentThreadIsProcessingItems)
                return false;

            if (taskWasPreviouslyQueued)
            {
                if (TryDequeue(task))
                    return base.TryExecuteTask(task);
                return false;
            }
            return base.TryExecuteTask(task);
        }

        protected sealed override bool TryDequeue(Task task)
        {
            lock (m_tasks)
            {
                return m_tasks.Remove(task);
            }
        }

        protected sealed override IEnumerable<Task> GetScheduledTasks()
        {
            bool lockTaken = false;
            try
            {
                Monitor.TryEnter(m_tasks, ref lockTaken);
                if (lockTaken)
                    return m_tasks.ToArray();
                throw new NotSupportedException();
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(m_tasks);
            }
        }
    }
}
