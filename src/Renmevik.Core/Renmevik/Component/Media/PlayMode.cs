namespace Renmevik.Component.Media
{
    /// <summary>
    /// This enumerations indicates how playback should proceed at segment boundaries
    /// </summary>
    public enum PlayMode
    {
        /// <summary>
        /// Default play mode: play all involved audio/video segments successively
        /// </summary>
        Normal,

        /// <summary>
        /// Skip times that are not included in the play list
        /// </summary>
        SkipGaps,

        /// <summary>
        /// Stop at the end of each segment. This is useful when the same video source is used for
        /// successive video segments. For instance, one may which to play a sequence of slow-motion play
        /// followed by real-time playback. The first 10 milliseconds are played both in slow-motion
        /// and in real time. In this case, one doesn't wish the playback of that source to continue.
        /// This is the purpose of this mode.
        /// </summary>
        PauseOnNextSegment,
        SetPlay, SetPlayNoMismatchCheck
    }
}
