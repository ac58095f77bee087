/*
 * Shared cancel and error state for the threads of one run. Threads register with AddThread and
 * RemoveThread, and any of them can report a failure through HandleError, which also requests
 * cancellation. Workers such as AudioEncoder poll Error to decide when to stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AM = Android.Media;
using Java.Nio;
using System.Threading;

namespace Renmevik.Component.MonoDroidMedia.VideoComposition
{
	public class ThreadManager
	{
		bool m_isCancelRequested;
		Exception m_error;
		string m_errorThreadName;
		List<Thread> m_threads = new List<Thread>();
		object m_lockObject = new object();

		public ThreadManager()
		{
			m_isCancelRequested = false;
			m_error = null;
		}

		/// <summary>
		/// Registers the calling thread; adding the same thread twice throws, as does removing a
		/// thread that was never added.
		/// </summary>
		public void AddThread()
		{
			lock (m_lockObject)
			{
				var thread = Thread.CurrentThread;
				if (m_threads.Contains(thread))
				{
					throw new Exception(string.Format("ThreadManager.AddThread thread {0} already in list", thread.Name));
				}
				m_threads.Add(thread);
			}
		}

		public void RemoveThread()
		{
			lock (m_lockObject)
			{
				var thread = Thread.CurrentThread;
				if (!m_threads.Contains(thread))
				{
					throw new Exception(string.Format("ThreadManager.RemoveThread thread {0} not in list", thread.Name));
				}
				m_threads.Remove(thread);
			}
		}

		public bool IsCancelRequested()
		{
			return m_isCancelRequested;
		}

		public Exception Error
		{
			get { return m_error; }
		}

		public string ErrorThreadName
		{
			get { return m_errorThreadName; }
		}

		/// <summary>
		/// Keeps any recorded error, so a cancel after a failure still reads it from Error.
		/// </summary>
		public void Cancel()
		{
			lock (m_lockObject)
			{
				Util.Log("########################## ThreadManager.Cancel() requested");
				m_isCancelRequested = true;
			}
		}

		public void HandleError(Exception e)
		{
			lock (m_lockObject)
			{
				var myThread = Thread.CurrentThread;
				Util.Log("########################## ThreadManager.HandleError() received. thread={0} e={1}",
					myThread.Name, e);

				m_isCancelRequested = true;
				
				// Later errors are logged but dropped, so Error and ErrorThreadName always
				// describe the same first failure.
				if (m_error == null)
				{
					// takes the first error
					m_error = e;
					m_errorThreadName = myThread.Name;
				}
			}
		}
	}
}
