/*
 * Enumerates transport states with explicit values, negative for setup and buffering, non-negative
 * for playback.
 */
namespace Renmevik.Component.Media
{
    public enum TransportState
    {
        NotInit = -99,
        /// <summary>
        /// NotConnected is an alias: it shares -99 with NotInit and compares equal.
        /// </summary>
        NotConnected = NotInit,
        Closed = -97,
        Buffering = - 55,
        MedialessReady = -44, // E3 media less source got loaded
        Stopped = 0,
        Paused = 1,
        Playing = 2,
        Shuttling = 7,
        /// <summary>
        /// Implicit values continue after Shuttling, so NoSource is 8, Failed 9, and so on.
        /// </summary>
        NoSource, Failed, KeyProcessing, Unknown, Undefined, Play, Busy, Busy2, Error, Opening, EndOfStreamReached, EndOfStream, NotReady, Seeking, UnknownBuffering, UnknownNotReady, NotPlaying, UnknownNotBuffering
    }
}
