using System.Threading;
using System.Threading.Tasks;
using Grpc.Core;
using Renmevik.Component.TaggingSession;

namespace TaggingSessionService
{
	/// <summary>
	/// One subscriber's notification stream. NotifyAsync writes at once, PostNotification queues
	/// the write on a NotificationQueue, and KeepSubscribed holds the streaming call open until
	/// Unsubscribe. Writes go out one at a time, as the stream allows only one pending write.
	/// </summary>
	internal class StreamNotifier<T> where T : class
	{
		internal StreamNotifier()
		{
		}

		internal StreamNotifier(IServerStreamWriter<T> stream)
		{
			Subscribe(stream);
		}

		public ILogger Logger
		{
			get { return m_logger; }
			set
			{
				m_logger = value;
				lock (m_lock)
				{
					if (m_queue != null)
						m_queue.Logger = value;
				}
			}
		}

		internal bool IsSubscribed
		{
			get { return m_stream != null; }
		}

		internal void Subscribe(IServerStreamWriter<T> stream)
		{
			lock (m_lock)
			{
				m_stream = stream;
				m_unsubscribed = new ManualResetEventSlim(false);
				m_queue = new NotificationQueue<T>(this);
				m_queue.Logger = m_logger;
			}
		}

		/// <summary>
		/// Blocks until this subscription is released by Unsubscribe or Abort, then until a write
		/// still under way has ended. Released by Abort, it throws Unavailable, so that the
		/// streaming call ends with the error its subscriber takes for the loss of the server.
		/// </summary>
		internal void KeepSubscribed()
		{
			ManualResetEventSlim unsubscribed;
			lock (m_lock)
			{
				unsubscribed = m_unsubscribed;
			}
			if (unsubscribed == null)
				return;
			unsubscribed.Wait();
			m_writeLock.Wait();
			m_writeLock.Release();
			if (m_aborted)
				throw new RpcException(new Status(StatusCode.Unavailable, "The server is shutting down"));
		}

		/// <summary>
		/// Releases the subscription as Unsubscribe does, as the server shuts down.
		/// </summary>
		internal void Abort()
		{
			m_aborted = true;
			Unsubscribe();
		}

		internal void Unsubscribe()
		{
			lock (m_lock)
			{
				m_stream = null;
				m_queue?.Release();
				m_queue = null;
				m_unsubscribed?.Set();
			}
		}

		internal void PostNotification(T notification)
		{
			NotificationQueue<T> queue;
			lock (m_lock)
			{
				queue = m_queue;
			}
			queue?.EnqueueNotification(notification);
		}

		internal async Task NotifyAsync(T notification)
		{
			IServerStreamWriter<T> stream = m_stream;
			if (stream == null)
				return;

			await m_writeLock.WaitAsync();
			try
			{
				if (stream == m_stream)
					await stream.WriteAsync(notification);
			}
			finally
			{
				m_writeLock.Release();
			}
		}

		private volatile IServerStreamWriter<T> m_stream;
		private volatile bool m_aborted;
		private NotificationQueue<T> m_queue;
		private ManualResetEventSlim m_unsubscribed;
		private ILogger m_logger;
		private readonly object m_lock = new object();
		private readonly SemaphoreSlim m_writeLock = new SemaphoreSlim(1, 1);
	}
}
