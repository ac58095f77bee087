/*
 * Media flow states, plus the error handler type that IMediaStreamComposer.ErrorReported uses.
 */
using System.Net.Sockets;
using Renmevik.Math;
using Renmevik.Library.Base;
using Renmevik.Common;


namespace Renmevik.Component.Media
{
	#region MediaFlowState

	public enum MediaFlowState
	{
		NotReady = 0,
		Ready = 1,
		Flowing = 2,
		Stopping = 3,
		ShuttingDown = 4,
		ShutDown = 5,
		/// <summary>
		/// These follow ShutDown (5) implicitly, running from Uninitialized at 6 to Starting at 11.
		/// </summary>
		Uninitialized, Prepared, Stopped, Preview, Paused, Starting
	}

	#endregion

	#region Handlers

	public delegate void ErrorReportedHandler(IMediaStreamComposer sender, ErrorReportedEventArgs eventArgs);
	#endregion
}
