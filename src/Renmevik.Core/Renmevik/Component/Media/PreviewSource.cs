using System;

namespace Renmevik.Component.Media
{
    /// <summary>
    /// Null and Medialess are negative so they stay apart from the real sources, which count from
    /// zero; the combined members name a preferred source and a fallback.
    /// </summary>
    public enum PreviewSource
    {
        Null = -2,              // Nothing should play, not even audio, like in an empty segment
        Medialess = -1,         // Medialess -> should never be used in the state machine
        Streaming,              // Most recent one
        ProgressiveDownload,    // Second most recent one
        HighQuality,            // The oldest
        ProgressiveDownloadOrHighQuality,
        HighQualityOrProgressiveDownload,
        Buffer,
        None, MainMedia, StreamingProxy, LocalProxy, Original, Undefined, PreloadSource, PRIMARY
    }
}
