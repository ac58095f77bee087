using System;
using Renmevik.Library.Base;

// NOTE: internal interface for cross component use

namespace Renmevik.Component.Media
{
	#region INetworkMediaStreamer

	/// <summary>
	/// Streams media to a network endpoint. State changes and errors arrive through events.
	/// </summary>
	public interface INetworkMediaStreamer : IDisposable
	{
		event NetworkStreamerReportErrorHandler		ErrorReported;
		event NetworkStreamerStateChangedHandler	StateChanged;

		string		EndPoint		{ get; }
		IClock  	MasterClock		{ get; }		// note: forced to use IClock because of c# restrictions!

		/// <summary>
		/// The orientation is fixed when streaming starts.
		/// </summary>
		void		StartStreaming	(VideoOrientationEnum orientation);
		void		StopStreaming	();

		NetworkStreamerState    State           { get; }
		/// <summary>
		/// Length streamed so far, measured against MasterClock.
		/// </summary>
		long			       StreamDuration  { get; }
	}

	#endregion
}
