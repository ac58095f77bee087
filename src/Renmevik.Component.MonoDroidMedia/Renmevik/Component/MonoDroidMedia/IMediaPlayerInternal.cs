/*
 * Lists what a video element drives on its player. SetSource supplies the url, frame rate,
 * decoding target and clock, and PrepareAsync starts preparation. The transport and stepping calls
 * move the position, and the events report preparation, failure, state, end of stream, position,
 * download and positioning changes.
 */
using System;
using Android.Content;
using Renmevik.Component.Media;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// The player a video element drives (ExtractorMediaPlayer): source, preparation, transport,
    /// stepping and the events it raises.
    /// </summary>
    public interface IMediaPlayerInternal
    {
        event EventHandler<MediaFailedException> MediaFailed;
        event EventHandler MediaPrepared;
        event EventHandler<ExtractorMediaPlayer.InternalState> StateChanged;
        event EventHandler EndOfStreamReached;
        event EventHandler VideoPositionChanged;
        event VideoEventHandler DownloadProgressChanged;
        event EventHandler PositioningModeChanged;

        ExtractorMediaPlayer.InternalState State { get; }
        PositioningMode PositioningMode { get; }
        int LastJoggingDir { get; }
        bool IsShuttling { get; }
        long Position { get; }
        long Duration { get; }
        double DownloadProgress { get; }
        double DownloadProgressOffset { get; }
        double PlaybackRate { get; set; }

        void SetSource(string url, FrameRate frameRate, SurfaceWrapper surfaceWrapper, IPlayerClock playerClock, Context context);
        void PrepareAsync();
        void Play();
        void Pause();
        void SeekTo(long position, PositioningMode positioningMode);
        void StepFrames(int nFrames, PositioningMode positioningMode);
        /// <summary>
        /// This is the same query that IInternalTrackVideoElement exposes for a composition to keep
        /// its two tracks in step.
        /// </summary>
        int GetLimitedSteppableFrames(int nFrames);
        void SetVolume(float volume);
        void Reset();
        void Destroy();
    }
}
