/*
 * Contracts for a disposable stream composer tied to a capture device, with async connect, start,
 * stop and error events, and for a sink that holds a settable composer, starts asynchronously and
 * reports connection and streaming errors.
 */
using System;
using Renmevik.Math;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;
using System.Threading.Tasks;

namespace Renmevik.Component.Media
{
	#region IMediaStreamComposer

	public interface IMediaStreamComposer : IDisposable
	{
		ICaptureDevice			CaptureDevice			{ get; }

		Task                    ConnectAsync();
		void                    Start();
		void                    Stop();

		event ErrorReportedHandler          ErrorReported;
	}

	#endregion

	#region IMediaBufferSink

	public interface IMediaBufferSink
	{
		event MediaStreamComposerConnectionErrorHandler     MediaStreamComposerConnectionError;
		event StreamingErrorHandler                         StreamingError;

		IMediaStreamComposer    MediaStreamComposer     { get; set; }

		Task                    StartAsync();
	}

	#endregion
}
