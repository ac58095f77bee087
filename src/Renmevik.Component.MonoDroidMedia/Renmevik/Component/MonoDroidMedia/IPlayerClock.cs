namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// The clock a player follows, in 100 ns ticks. CompositionTimeTicks is long.MinValue while no
    /// composition time is known.
    /// </summary>
    public interface IPlayerClock
    {
        long CompositionTimeTicks { get; }

        long Ticks { get; }

        /// <summary>
        /// Whether a player re-bases its playback start on this clock when the playback rate
        /// changes.
        /// </summary>
        bool UpdateVideoBasePositionWhenSwitchingPlaybackRate { get; }
    }
}
