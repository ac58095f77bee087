/*
 * Buffers notifications and delivers them one at a time, in enqueue order, on a background thread
 * started by the constructor, which sends each through the stream notifier and waits for it to
 * finish. Callers add items under a shared lock and set a manual-reset event. The worker waits on
 * either that event or an auto-reset release event. The loop ends on release, on unsubscription or
 * after a failed send, and then the worker disposes both events and drops the list, so later
 * enqueues are ignored.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Renmevik.Component.TaggingSession;

namespace TaggingSessionService
{
	internal class NotificationQueue<T> where T : class
	{
		internal NotificationQueue(StreamNotifier<T> streamNotifier)
		{
			m_streamNotifier = streamNotifier;

			// Manual reset keeps this signaled while items remain; it is reset only when a dequeue
			// empties the list.
			m_canDequeueEvent = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);
			m_releaseEvent = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset);
			
			m_notificationThread = new System.Threading.Thread(HonorNotificationQueue);
			m_notificationThread.Start();
		}

		public ILogger Logger { get; set; }

		internal void EnqueueNotification(T notification)
		{
			// The worker may null the list at any time, so this unlocked check is repeated under
			// the lock.
			if (null == m_streamNotifier || !m_streamNotifier.IsSubscribed || null == m_notificationQueue)
			{
				return;
			}

			lock (m_accessLock)
			{
				if (null == m_notificationQueue)
				{
					return;
				}
				m_notificationQueue.Add(notification);
				m_canDequeueEvent.Set();
			}
		}

		internal void Release()
		{
			lock (m_accessLock)
			{
				m_releaseEvent?.Set();
			}
		}

		private T DequeueNotification()
		{
			// WaitAny returns the lowest signaled index, so a release wins even when notifications
			// are still pending.
			EventWaitHandle[] waitHandles = { m_releaseEvent, m_canDequeueEvent };
			int signaledIndex = WaitHandle.WaitAny(waitHandles);
			if(0 == signaledIndex)
			{
				return default(T);
			}

			T notification = default(T);
			lock (m_accessLock)
			{
				if(0 != m_notificationQueue.Count)
				{
					notification = m_notificationQueue[0];
					m_notificationQueue.Remove(notification);
				}
				if (0 == m_notificationQueue.Count)
				{
					m_canDequeueEvent.Reset();
				}
			}

			return notification;
		}

		private void HonorNotificationQueue()
		{
			T notification = null;
			while(null != (notification = DequeueNotification()))
			{
				try
				{
					if(null == m_streamNotifier || !m_streamNotifier.IsSubscribed)
					{
						break;
					}
					// Blocking here keeps sends from overlapping; a faulted task throws from Wait
					// and reaches the catch below.
					m_streamNotifier.NotifyAsync(notification).Wait();
				}
				catch (Exception ex)
				{
					Logger?.LogWarning($"NotificationQueue: an error occured while attempting to notify. Unsubscribing the client stream notifier. Error was {ex}");
					m_streamNotifier.Unsubscribe();
					break;
				}
			}

			//If we reach this point then: 1) The queue was released, 2) The stream notifier is no longer subscribed, or 3) A notification attempt failed.
			//Either way we must release all resources owned by this class as it will never be used again.
			ReleaseResources();
		}

		private void ReleaseResources()
		{
			lock (m_accessLock)
			{
				m_canDequeueEvent?.Dispose();
				m_canDequeueEvent = null;

				m_notificationQueue?.Clear();
				m_notificationQueue = null;

				m_releaseEvent?.Dispose();
				m_releaseEvent = null;
			}
		}

		private StreamNotifier<T> m_streamNotifier;
		private List<T> m_notificationQueue = new List<T>();
		private object m_accessLock = new object();
		private Thread m_notificationThread;
		private EventWaitHandle m_canDequeueEvent;
		private EventWaitHandle m_releaseEvent;
	}
}
