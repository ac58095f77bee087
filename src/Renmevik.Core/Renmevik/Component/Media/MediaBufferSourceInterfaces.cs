/*
 * Contract for a ref-counted media buffer source exposing path, clock, duration, sample rate,
 * pixel size and media properties, with readiness signalled by the MediaReady event.
 */
using Renmevik.Math;
using Renmevik.Library.Base;
using Renmevik.Common;

namespace Renmevik.Component.Media
{
    #region IMediaBufferSource

    public interface IMediaBufferSource : IRefCountedDisposable
    {
        string			Path				{ get; }

        // Note: C# forces us to declare that interface member as an IClock, not MasterClock...
        IClock          Clock               { get; }
        long            Duration            { get; }
        FrameRate       SampleRate          { get; }

        int             Width              { get; }
        int             Height             { get; }

        /// <summary>
        /// AreMediaReady lets a caller that subscribes late test readiness instead of waiting for
        /// MediaReady.
        /// </summary>
        bool			AreMediaReady		{ get; }
        MediaProperties MediaProperties     { get; }
        event MediaReadyHandler             MediaReady;
    }

    public delegate void MediaReadyHandler(IMediaBufferSource sender);

    #endregion
}
