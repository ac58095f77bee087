using System.ComponentModel;

namespace Renmevik.ViewModel.Media
{

    /// <summary>
    /// Playback state
    /// </summary>
    public interface IPlaybackStateViewModel : INotifyPropertyChanged, IServiceViewModel
    {
        /// <summary>
        /// True or false indicates if ready to play
        /// </summary>
        bool IsReady { get; }

        /// <summary>
        /// True or false indicates if paused
        /// </summary>
        bool IsPaused { get; }

        /// <summary>
        /// True or false indicates if currently playing
        /// </summary>
        bool IsPlaying { get; }

        /// <summary>
        /// State indicating if video is paused (0), playing (1)
        /// </summary>
        int PlayPauseState { get; }

        /// <summary>
        /// True if paused, false if playing
        /// </summary>
        bool PlayPauseStateBool { get; }

        /// <summary>
        /// Volume control from 0.0 (muted) to 1.0 (full volume)
        /// </summary>
        double Volume { get; set; }

        /// <summary>
        /// State indicating if the player is muted (0) or not (1)
        /// </summary>
        int MuteState { get; }

        /// <summary>
        /// Mute control
        /// </summary>
        bool IsMute { get; set; }

        /// <summary>
        /// Current position in presentation time
        /// </summary>
        long VideoPosition { get; }

        /// <summary>
        /// Current position in field time
        /// </summary>
        long VideoFieldPosition { get; }

        /// <summary>
        /// Get/Set the current position of the presentation composer
        /// </summary>
        long ComposerPosition { get; set; }

        /// <summary>
        /// Get the current field position of the presentation composer
        /// </summary>
        long ComposerFieldPosition { get; }
    }

}
