/*
 * A disposable media converter driven by Start with a conversion document, plus Cancel and Reset,
 * exposing state, progress and last error, along with the handler types for its state and progress
 * events.
 */
using System;
using Renmevik.Library.Base;

namespace Renmevik.Component.Media
{
	#region Media Converter States and Error Types

    public enum MediaConverterState
    {
        NotReady = 0,
        Ready,
        Converting,
        Cancelled,
        Suspended,
        Finished,
        Failed,
        Disposed,
        /// <summary>
        /// These follow Disposed (7) without explicit values, so Idle is 8, InProgress 9, Error 10,
        /// WritingMedia 11 and Started 12.
        /// </summary>
        Idle, InProgress, Error, WritingMedia, Started,
        /// <summary>
        /// Completed is an alias of Finished (5), so the two compare equal.
        /// </summary>
        Completed = Finished
    }

    public enum MediaConverterErrorType
    {
        Unknown = 0,
        ReadError,
        WriteError,
        FinalizeError,
        AccessDeniedError,
        Conversion
    }

	#endregion

	#region Handlers

	#region MediaConverterStateChangedHandler

	/// <summary>
	/// The handler receives both old and new state, so a listener can react to a specific
	/// transition without tracking the previous state itself.
	/// </summary>
	public delegate void MediaConverterStateChangedHandler(IMediaConverter converter, IConversionDocument conversionDocument, MediaConverterState oldState, MediaConverterState newState);

    #endregion

    #region MediaConverterProgressChangedHandler

    public delegate void MediaConverterProgressChangedHandler(IMediaConverter converter);

    #endregion

    #endregion

    #region IMediaConverter

    public interface IMediaConverter : IDisposable
    {
        void Start(IConversionDocument conversionDocument);
        void Cancel();
        void Reset();

        MediaConverterState State { get; }
        Progress Progress { get; }
        Exception Error { get; }

        event MediaConverterStateChangedHandler StateChanged;
        event MediaConverterProgressChangedHandler ProgressChanged;
    }

    #endregion
}
