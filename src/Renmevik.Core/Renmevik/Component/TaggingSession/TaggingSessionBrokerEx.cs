/*
 * Wraps an ITaggingSessionBroker so that each async operation reports its outcome through an
 * IAsyncCallback instead of a returned Task. Every operation gets its own CancellationTokenSource
 * with a timeout. That source is added to a shared list under a lock so CancelAllAsyncOperations
 * can reach it. It is removed again before the callback fires, on success or failure. Session list
 * changes from the broker are forwarded to the single callback stored by RegisterEvents.
 */
using System;
using System.Threading;
using System.Collections.Generic;

namespace Renmevik.Component.TaggingSession
{
	/// <summary>
	/// Provides an awaitable task/async based interface to <see cref="ITaggingSessionBroker"/>
	/// </summary>
	public class TaggingSessionBrokerEx
	{
		public TaggingSessionBrokerEx(ITaggingSessionBroker taggingSessionBroker) =>
			this.m_taggingSessionBroker = taggingSessionBroker;

		/// <summary>
		/// Only token sources created after this call use the new value; operations already running
		/// keep their timeout. A value of -1 means no timeout.
		/// </summary>
		public void SetAsyncOperationsTimeOut(int timeoutMs) => this.m_timeOutMs = timeoutMs;

		public void CancelAllAsyncOperations()
		{
			// The list is copied under the lock and cancelled outside it, because cancelling can
			// complete an operation whose continuation removes its source from the shared list
			// while that list would otherwise be enumerated.
			var tokenSources = new List<CancellationTokenSource>();

			lock (this.m_lockObject)
			{
				tokenSources.AddRange(this.m_cancellationTokenSources);
			}

			foreach (var tokenSource in tokenSources)
			{
				// Passing false lets every registered cancellation callback run even if one
				// throws; operations that honour the token then report through HandleError.
				tokenSource.Cancel(false);
			}
		}

		/// <summary>
		/// The event handler reads the field set here, so registering again replaces which callback
		/// receives the session list.
		/// </summary>
		public void RegisterEvents(IAsyncCallback<IEnumerable<TaggingSessionInformation>> callbackSessionListChanged)
		{
			this.m_callbackSessionListChanged = callbackSessionListChanged;
			this.m_taggingSessionBroker.SessionListChanged += TaggingSessionBroker_SessionListChanged;
		}

		public void UnregisterEvents()
		{
			this.m_callbackSessionListChanged = null;
			this.m_taggingSessionBroker.SessionListChanged -= TaggingSessionBroker_SessionListChanged;
		}

		public ILogger Logger
		{
			get => this.m_taggingSessionBroker.Logger;
			set => this.m_taggingSessionBroker.Logger = value;
		}

		/// <summary>
		/// Being async void, this returns at the first await and the caller cannot observe
		/// exceptions; timeout or cancellation reaches the callback as the exception the broker
		/// throws.
		/// </summary>
		public async void ConnectAsync(string endPoint, IAsyncCallback callback)
		{
			var cancellationTokenSource = this.CreateCancellationTokenSource();
			try
			{
				await this.m_taggingSessionBroker.ConnectAsync(endPoint, cancellationTokenSource.Token);
				// The source is removed before the callback runs, so a later
				// CancelAllAsyncOperations does not cancel an operation that has already finished.
				this.RemoveCancellationTokenSource(cancellationTokenSource);
				callback?.HandleResult();
			}
			catch (Exception exception)
			{
				this.RemoveCancellationTokenSource(cancellationTokenSource);
				callback?.HandleError(exception);
			}
		}

		public async void DisconnectAsync(IAsyncCallback callback)
		{
			var cancellationTokenSource = this.CreateCancellationTokenSource();
			try
			{
				await this.m_taggingSessionBroker.DisconnectAsync(cancellationTokenSource.Token);
				this.RemoveCancellationTokenSource(cancellationTokenSource);
				callback?.HandleResult();
			}
			catch (Exception exception)
			{
				this.RemoveCancellationTokenSource(cancellationTokenSource);
				callback?.HandleError(exception);
			}
		}

		public string EndPoint => this.m_taggingSessionBroker.EndPoint;

		public bool IsConnectedTo(string endPoint) => this.m_taggingSessionBroker.IsConnectedTo(endPoint);

		public async void GetAvailableTaggingSessionsAsync(IAsyncCallback<IEnumerable<TaggingSessionInformation>> callback)
		{
			var cancellationTokenSource = this.CreateCancellationTokenSource();
			try
			{
				var result = await this.m_taggingSessionBroker.GetAvailableTaggingSessionsAsync(cancellationTokenSource.Token);
				this.RemoveCancellationTokenSource(cancellationTokenSource);
				callback?.HandleResult(result);
			}
			catch (Exception exception)
			{
				this.RemoveCancellationTokenSource(cancellationTokenSource);
				callback?.HandleError(exception);
			}
		}

		public async void CreateTaggingSessionAsync(TaggingSessionInformation sessionInformation, IAsyncCallback<string> callback)
		{
			var cancellationTokenSource = this.CreateCancellationTokenSource();

			try
			{
				var tuple = await this.m_taggingSessionBroker.CreateTaggingSessionAsync(sessionInformation, cancellationTokenSource.Token);

				this.RemoveCancellationTokenSource(cancellationTokenSource);
				callback?.HandleResult(tuple);
			}
			catch (Exception exception)
			{
				this.RemoveCancellationTokenSource(cancellationTokenSource);
				callback?.HandleError(exception);
			}
		}

		public async void CloseTaggingSessionAsync(string sessionId, IAsyncCallback callback)
		{
			var cancellationTokenSource = this.CreateCancellationTokenSource();
			try
			{
				await this.m_taggingSessionBroker.CloseTaggingSessionAsync(sessionId, cancellationTokenSource.Token);
				this.RemoveCancellationTokenSource(cancellationTokenSource);
				callback?.HandleResult();
			}
			catch (Exception exception)
			{
				this.RemoveCancellationTokenSource(cancellationTokenSource);
				callback?.HandleError(exception);
			}
		}

		public async void JoinSessionAsync(string sessionId, string clientName, IAsyncCallback<ITaggingSessionClient> callback)
		{
			var cancellationTokenSource = this.CreateCancellationTokenSource();
			try
			{
				var taggingClient = await this.m_taggingSessionBroker.JoinSessionAsync(sessionId, clientName, cancellationTokenSource.Token);

				this.RemoveCancellationTokenSource(cancellationTokenSource);
				callback?.HandleResult(taggingClient);
			}
			catch (Exception exception)
			{
				this.RemoveCancellationTokenSource(cancellationTokenSource);
				callback?.HandleError(exception);
			}
		}

		private CancellationTokenSource CreateCancellationTokenSource()
		{
			// The timer starts now, so with the default of 10000 ms the token cancels 10 seconds
			// after the operation begins unless it completes first.
			var cancellationTokenSource = new CancellationTokenSource(this.m_timeOutMs);
			lock (this.m_lockObject)
			{
				this.m_cancellationTokenSources.Add(cancellationTokenSource);
			}
			return cancellationTokenSource;
		}

		private void RemoveCancellationTokenSource(CancellationTokenSource cancellationTokenSource)
		{
			lock (this.m_lockObject)
			{
				// If the source is not in the list, the method returns without changing anything,
				// so a second removal has no effect.
				if (!this.m_cancellationTokenSources.Contains(cancellationTokenSource))
				{
					try
					{
						// This exception must never be unhandled
						throw new Exception();
					}
					catch (Exception)
					{
						// Not much to do expect not crash the plugin and exit.
						return;
					}
				}

				this.m_cancellationTokenSources.Remove(cancellationTokenSource);
			}
		}

		/// <summary>
		/// Runs on whatever thread raises the broker event; if no callback is registered, the
		/// change is dropped.
		/// </summary>
		private void TaggingSessionBroker_SessionListChanged(TaggingSessionBroker sender, IEnumerable<TaggingSessionInformation> taggingSessions) =>
			this.m_callbackSessionListChanged?.HandleResult(taggingSessions);

		private readonly ITaggingSessionBroker m_taggingSessionBroker;
		private IAsyncCallback<IEnumerable<TaggingSessionInformation>> m_callbackSessionListChanged;
		private int m_timeOutMs = 10 * 1000;
		/// <summary>
		/// Holds the sources of operations still in flight; every access goes through m_lockObject
		/// because operations may start and finish on different threads.
		/// </summary>
		private readonly List<CancellationTokenSource> m_cancellationTokenSources = new List<CancellationTokenSource>();
		private readonly object m_lockObject = new object();
	}
}
