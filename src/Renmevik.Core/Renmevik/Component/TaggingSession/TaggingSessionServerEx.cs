/*
 * Wraps an ITaggingSessionServer so that starting, stopping and querying the server report through
 * IAsyncCallback, plus one blocking stop that returns its error instead of throwing. Unlike the
 * broker wrapper, these calls use no cancellation token or timeout.
 */
using System;

namespace Renmevik.Component.TaggingSession
{
	/// <summary>
	/// Provides an awaitable task/async based interface to <see cref="ITaggingSessionServer"/>
	/// </summary>
	public class TaggingSessionServerEx
	{
        public TaggingSessionServerEx(ITaggingSessionServer taggingSessionServer) => this.m_taggingSessionServer = taggingSessionServer;

		public ILogger Logger
		{
			get => this.m_taggingSessionServer.Logger;
			set => this.m_taggingSessionServer.Logger = value;
		}

		/// <summary>
		/// Being async void, this returns at the first await; success or failure is known only
		/// through the callback.
		/// </summary>
		public async void StartServerAsync(string ipAddress, int port, TaggingSessionInformation defaultSessionInformation, IAsyncCallback callback)
		{
			try
			{
				await this.m_taggingSessionServer.StartServerAsync(ipAddress,port, defaultSessionInformation);
				callback?.HandleResult();
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		public async void StopServerAsync(IAsyncCallback callback)
		{
			try
			{
				await this.m_taggingSessionServer.StopServerAsync();
				callback?.HandleResult();
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		public TaggingSessionServerException StopServer()
		{
			try
			{
				var timeoutMs = 10 * 1000;
				// Blocks the calling thread for up to 10 seconds; on timeout the stop task keeps
				// running and an exception with ServerErrorCode.Unknown is returned.
				if(!this.m_taggingSessionServer.StopServerAsync().Wait(timeoutMs))
					return new TaggingSessionServerException($"StopServerAsync timed out", ServerErrorCode.Unknown);
				return null;
			}
			catch (Exception exception)
			{
				// A faulted stop surfaces from Wait as an AggregateException and is wrapped here;
				// a null return means the stop completed.
				return new TaggingSessionServerException(exception);
			}
		}

		public async void GetServerStateAsync(string ipAddress, int port, IAsyncCallback<ServerState> callback)
		{
			try
			{
				var serverState = await this.m_taggingSessionServer.GetServerStateAsync(ipAddress, port);
				callback?.HandleResult(serverState);
			}
			catch (Exception exception)
			{
				callback?.HandleError(exception);
			}
		}

		private readonly ITaggingSessionServer m_taggingSessionServer;
	}
}
