using System;
using System.Threading;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Renmevik.Component.TaggingSession
{
	/// <summary>
	/// Provides an awaitable task/async based interface to <see cref="ITaggingSessionClient"/>
	/// </summary>
	public class TaggingSessionClientEx
	{
		/// <summary>
		/// Wraps one joined session client. Its operations have no timeout, and the broker
		/// wrapper's CancelAllAsyncOperations does not reach them.
		/// </summary>
		public TaggingSessionClientEx(ITaggingSessionClient taggingSessionClient) =>
			this.m_taggingSessionClient = taggingSessionClient;

		/// <summary>
		/// Stores all nine callbacks, then subscribes. Storing first means an event raised during
		/// subscription already finds its callback. Calling this twice subscribes every handler
		/// twice.
		/// </summary>
		public void RegisterEvents(IAsyncCallback<ConnectionState> connectionStateChanged,
			IAsyncCallback<int> sessionClosedCallback,
			IAsyncCallback<List<ISessionClient>> sessionClientsChangedCallback,
			IAsyncCallback<Tuple<string, EventDescription>> taggingEventAddedCallback,
			IAsyncCallback<Tuple<string, EventDescription>> taggingEventUpdatedCallback,
			IAsyncCallback<string> taggingEventRemovedCallback,
			IAsyncCallback<Tuple<string, long>> gameInitiatedCallback,
			IAsyncCallback<Tuple<string, long>> gameEndedCallback,
			IAsyncCallback<Tuple<string, IMetadata>> gameAnnotatedCallback)
		{
			this.m_connectionStateChanged = connectionStateChanged;
			this.m_sessionClosedCallback = sessionClosedCallback;
			this.m_sessionClientsChangedCallback = sessionClientsChangedCallback;
			this.m_taggingEventAddedCallback = taggingEventAddedCallback;
			this.m_taggingEventUpdatedCallback = taggingEventUpdatedCallback;
			this.m_taggingEventRemovedCallback = taggingEventRemovedCallback;
			this.m_gameInitiatedCallback = gameInitiatedCallback;
			this.m_gameEndedCallback = gameEndedCallback;
			this.m_gameAnnotatedCallback = gameAnnotatedCallback;

			this.m_taggingSessionClient.ConnectionStateChanged += this.TaggingSessionClient_ConnectionStateChanged;
			this.m_taggingSessionClient.SessionClosed += this.TaggingSessionClient_SessionClosed;
			this.m_taggingSessionClient.SessionClientsChanged += this.TaggingSessionClient_SessionClientsChanged;
			this.m_taggingSessionClient.TaggingEventAdded += this.TaggingSessionClient_TaggingEventAdded;
			this.m_taggingSessionClient.TaggingEventUpdated += this.TaggingSessionClient_TaggingEventUpdated;
			this.m_taggingSessionClient.TaggingEventRemoved += this.TaggingSessionClient_TaggingEventRemoved;
			this.m_taggingSessionClient.GameInitiated += this.TaggingSessionClient_GameInitiated;
			this.m_taggingSessionClient.GameEnded += this.TaggingSessionClient_GameEnded;
			this.m_taggingSessionClient.GameAnnotated += this.TaggingSessionClient_GameAnnotated;
		}

		/// <summary>
		/// Kills each callback before clearing it and detaching. An event raised in between then
		/// finds either a killed callback or null.
		/// </summary>
		public void UnregisterEvents()
		{
			this.m_connectionStateChanged.Kill();
			this.m_connectionStateChanged = null;

			this.m_sessionClosedCallback.Kill();
			this.m_sessionClosedCallback = null;

			this.m_sessionClientsChangedCallback.Kill();
			this.m_sessionClientsChangedCallback = null;

			this.m_taggingEventAddedCallback.Kill();
			this.m_taggingEventAddedCallback = null;

			this.m_taggingEventUpdatedCallback.Kill();
			this.m_taggingEventUpdatedCallback = null;

			this.m_taggingEventRemovedCallback.Kill();
			this.m_taggingEventRemovedCallback = null;

			this.m_gameInitiatedCallback.Kill();
			this.m_gameInitiatedCallback = null;

			this.m_gameEndedCallback.Kill();
			this.m_gameEndedCallback = null;

			this.m_gameAnnotatedCallback.Kill();
			this.m_gameAnnotatedCallback = null;

			this.m_taggingSessionClient.ConnectionStateChanged -= this.TaggingSessionClient_ConnectionStateChanged;
			this.m_taggingSessionClient.SessionClosed -= this.TaggingSessionClient_SessionClosed;
			this.m_taggingSessionClient.SessionClientsChanged -= this.TaggingSessionClient_SessionClientsChanged;
			this.m_taggingSessionClient.TaggingEventAdded -= this.TaggingSessionClient_TaggingEventAdded;
			this.m_taggingSessionClient.TaggingEventUpdated -= this.TaggingSessionClient_TaggingEventUpdated;
			this.m_taggingSessionClient.TaggingEventRemoved -= this.TaggingSessionClient_TaggingEventRemoved;
			this.m_taggingSessionClient.GameInitiated -= this.TaggingSessionClient_GameInitiated;
			this.m_taggingSessionClient.GameEnded -= this.TaggingSessionClient_GameEnded;
			this.m_taggingSessionClient.GameAnnotated -= this.TaggingSessionClient_GameAnnotated;
		}

		public ILogger Logger
		{
			get => this.m_taggingSessionClient.Logger;
			set => this.m_taggingSessionClient.Logger = value;
		}

		public ConnectionState ConnectionState => this.m_taggingSessionClient.ConnectionState;

		/// <summary>
		/// Passes CancellationToken.None, so this only ends when the client itself completes or
		/// fails.
		/// </summary>
		public async void LeaveSessionAsync(IAsyncCallback callback)
		{
			try
			{
				await this.m_taggingSessionClient.LeaveSessionAsync(CancellationToken.None);
				callback?.HandleResult();
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}

		}

		public async void GetSessionClientsAsync(IAsyncCallback<List<ISessionClient>> callback)
		{
			try
			{
				var result = await this.m_taggingSessionClient.GetSessionClientsAsync(CancellationToken.None);
				callback?.HandleResult(result);
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		public async void ReportActivityAsync(ActivityReport activity, IAsyncCallback callback)
		{
			try
			{
				await this.m_taggingSessionClient.ReportActivityAsync(activity, CancellationToken.None);
				callback?.HandleResult();
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		/// <summary>
		/// Replaces the client's clock. IsSynchronized and GetSessionTimeAsync depend on the
		/// client's state.
		/// </summary>
		public void SetClock(IClock clock) => this.m_taggingSessionClient.Clock = clock;

		public bool IsSynchronized => this.m_taggingSessionClient.IsSynchronized;

		/// <summary>
		/// Delivers the pair of longs exactly as the client returns it.
		/// </summary>
		public async void GetSessionTimeAsync(IAsyncCallback<Tuple<long, long>> callback)
		{
			try
			{
				// Don't use ConfigureAwai (true/false) here as we may callback on any thread.
				var syncTimes = await this.m_taggingSessionClient.GetSessionTimeAsync(CancellationToken.None);
				callback?.HandleResult(syncTimes);
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		public async void GetRunningGameIdAsync(IAsyncCallback<string> callback)
		{
			try
			{
				// Don't use ConfigureAwai (true/false) here as we may callback on any thread.
				var result = await ((IGamePeriodHandler)this.m_taggingSessionClient).GetRunningGameIdAsync(CancellationToken.None);
				callback?.HandleResult(result);
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		/// <summary>
		/// Waits for synchronization before asking for the game, because an unsynchronized client
		/// answers without the running game.
		/// </summary>
		public async void GetGameAsync(string gameId, IAsyncCallback<IGame> callback)
		{
			try
			{
				// GetGameAsync does not fail if the tagging session client is not synchronized.
				// It will just not get the game that may be running so wait here until the tagging session client is synchronized.
				const int syncWaitMs = 10;
				const int syncWaitTimeoutMs = 2000;
				// 2000 / 10 = 200 polls, so the wait is at most about 2 s. After that the request
				// goes ahead even if the client is still unsynchronized.
				const int numWaitLoops = syncWaitTimeoutMs / syncWaitMs;
				for (int i = 0; !this.m_taggingSessionClient.IsSynchronized && i < numWaitLoops; i++)
				{
					// Task.Delay yields instead of blocking the calling thread while polling.
					await Task.Delay(syncWaitMs);
				}

				var result = await ((IGamePeriodHandler)this.m_taggingSessionClient).GetGameAsync(gameId, CancellationToken.None);
				callback?.HandleResult(result);
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		public async void AddTaggingEventAsync(EventDescription eventDescription, IAsyncCallback<string> callback)
		{
			try
			{
				// Requires the client to implement ITaggingEventHandler. Otherwise the cast fails
				// and the error goes to HandleError.
				var eventId = await ((ITaggingEventHandler)this.m_taggingSessionClient).AddTaggingEventAsync(eventDescription, CancellationToken.None);
				callback?.HandleResult(eventId);
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		public async void RemoveTaggingEventAsync(string eventId, IAsyncCallback callback)
		{
			try
			{
				await ((ITaggingEventHandler)this.m_taggingSessionClient).RemoveTaggingEventAsync(eventId, CancellationToken.None);
				callback?.HandleResult();
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		public async void UpdateTaggingEventAsync(string eventId, EventDescription eventInformation, IAsyncCallback callback)
		{
			try
			{
				await ((ITaggingEventHandler)this.m_taggingSessionClient).UpdateTaggingEventAsync(eventId, eventInformation, CancellationToken.None);
				callback?.HandleResult();
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		public async void GetTaggingEventAsync(string eventId, IAsyncCallback<EventDescription> callback)
		{
			try
			{
				var result = await ((ITaggingEventHandler)this.m_taggingSessionClient).GetTaggingEventAsync(eventId, CancellationToken.None);
				callback?.HandleResult(result);
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		/// <summary>
		/// Uses the full long range so that no event is excluded by time.
		/// </summary>
		public void GetTaggingEventsAsync(IAsyncCallback<IDictionary<string, EventDescription>> callback) =>
			this.GetTaggingEventsAsync(long.MinValue, long.MaxValue, callback);

		/// <summary>
		/// Both bounds are passed through unchanged, so how inclusive they are is decided by the
		/// client.
		/// </summary>
		public async void GetTaggingEventsAsync(long rangeIn, long rangeOut, IAsyncCallback<IDictionary<string, EventDescription>> callback)
		{
			try
			{
				// Don't use ConfigureAwai (true/false) here as we may callback on any thread.
				var events = await ((ITaggingEventHandler)this.m_taggingSessionClient).GetTaggingEventsAsync(rangeIn, rangeOut, CancellationToken.None);
				callback?.HandleResult(events);
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		/// <summary>
		/// The local and shared id map lives in the client, so these calls keep no state here.
		/// </summary>
		public void AddSharedToLocalEventMap(string serverEventId, long localId) => this.m_taggingSessionClient.AddSharedToLocalEventMap(serverEventId, localId);

		public bool HasLocalEventInMap(long localId) => this.m_taggingSessionClient.HasLocalEventInMap(localId);

		public string SharedIdForLocalEventId(long localId) => this.m_taggingSessionClient.SharedIdForLocalEventId(localId);

		public bool HasSharedEventInMap(string serverEventId) => this.m_taggingSessionClient.HasSharedEventInMap(serverEventId);

		public long LocalIdForSharedEventId(string serverEventId) => this.m_taggingSessionClient.LocalIdForSharedEventId(serverEventId);

		public bool RemoveSharedToLocalEventMap(string serverEventId) => this.m_taggingSessionClient.RemoveSharedToLocalEventMap(serverEventId);

		/// <summary>
		/// Every event handler below catches everything. An exception from the host's callback must
		/// not escape into the client's event-raising code.
		/// </summary>
		private void TaggingSessionClient_ConnectionStateChanged(ITaggingSessionClient sender, ConnectionState state)
		{
			try
			{
				this.m_connectionStateChanged?.HandleResult(state);
			}
			catch (Exception)
			{
				// Internal error while attempting to call the connection state changed callback - ignored as this is not under the control of THIS code
			}
		}

		private void TaggingSessionClient_SessionClosed(ITaggingSessionClient sender)
		{
			try
			{
				// The session-closed callback always receives 0. The int carries no information.
				this.m_sessionClosedCallback?.HandleResult(0);
			}
			catch (Exception)
			{
				// Internal error while attempting to call the session closed callback - ignored as this is not under the control of THIS code
			}
		}

		private void TaggingSessionClient_SessionClientsChanged(ITaggingSessionClient sender, List<ISessionClient> clients)
		{
			try
			{
				this.m_sessionClientsChangedCallback?.HandleResult(clients);
			}
			catch (Exception)
			{
				// Internal error while attempting to call the session clients changed callback - ignored as this is not under the control of THIS code
			}
		}

		private void TaggingSessionClient_TaggingEventAdded(ITaggingSessionClient sender, string eventId, EventDescription eventInformation)
		{
			try
			{
				// Event id and description are packed into a Tuple, because each callback takes a
				// single value.
				var tuple = new Tuple<string, EventDescription>(eventId, eventInformation);
				this.m_taggingEventAddedCallback?.HandleResult(tuple);
			}
			catch (Exception)
			{
				// Internal error while attempting to call the tagging event added callback - ignored as this is not under the control of THIS code
			}
		}

		private void TaggingSessionClient_TaggingEventUpdated(ITaggingSessionClient sender, string eventId, EventDescription eventInformation)
		{
			try
			{
				var tuple = new Tuple<string, EventDescription>(eventId, eventInformation);
				this.m_taggingEventUpdatedCallback?.HandleResult(tuple);
			}
			catch (Exception)
			{
				// Internal error while attempting to call the tagging event updated callback - ignored as this is not under the control of THIS code
			}
		}

		private void TaggingSessionClient_TaggingEventRemoved(ITaggingSessionClient sender, string eventId)
		{
			try
			{
				this.m_taggingEventRemovedCallback?.HandleResult(eventId);
			}
			catch (Exception)
			{
				// Internal error while attempting to call the tagging event removed callback - ignored as this is not under the control of THIS code
			}
		}

		private void TaggingSessionClient_GameInitiated(IGamePeriodHandler sender, string gameId, long time)
		{
			try
			{
				// The time is passed on exactly as the client raised it.
				var tuple = new Tuple<string, long>(gameId, time);
				this.m_gameInitiatedCallback?.HandleResult(tuple);
			}
			catch (Exception)
			{
				// Internal error while attempting to call the game initiated callback - ignored as this is not under the control of THIS code
			}
		}

		private void TaggingSessionClient_GameEnded(IGamePeriodHandler sender, string gameId, long time)
		{
			try
			{
				var tuple = new Tuple<string, long>(gameId, time);
				this.m_gameEndedCallback?.HandleResult(tuple);
			}
			catch (Exception)
			{
				// Internal error while attempting to call the game ended callback - ignored as this is not under the control of THIS code
			}
		}

		private void TaggingSessionClient_GameAnnotated(IGamePeriodHandler sender, string gameId, IMetadata metadata)
		{
			try
			{
				var tuple = new Tuple<string, IMetadata>(gameId, metadata);
				this.m_gameAnnotatedCallback?.HandleResult(tuple);
			}
			catch (Exception)
			{
				// Internal error while attempting to call the game annotated callback - ignored as this is not under the control of THIS code
			}
		}

		private readonly ITaggingSessionClient m_taggingSessionClient;
		private IAsyncCallback<ConnectionState> m_connectionStateChanged;
		private IAsyncCallback<int> m_sessionClosedCallback;
		private IAsyncCallback<List<ISessionClient>> m_sessionClientsChangedCallback;
		private IAsyncCallback<Tuple<string, EventDescription>> m_taggingEventAddedCallback;
		private IAsyncCallback<Tuple<string, EventDescription>> m_taggingEventUpdatedCallback;
		private IAsyncCallback<string> m_taggingEventRemovedCallback;
		private IAsyncCallback<Tuple<string, long>> m_gameInitiatedCallback;
		private IAsyncCallback<Tuple<string, long>> m_gameEndedCallback;
		private IAsyncCallback<Tuple<string, IMetadata>> m_gameAnnotatedCallback;
	}
}
