namespace Renmevik.Component.Media
{
    /// <summary>
    /// This enumeration indicates how to position the video
    /// </summary>
    public enum PositioningMode
    {
        /// <summary>
        /// Set position immediatley. This is (in principle) what the legacy positioning
        /// does. This is also useful for thumbnailing.
        /// </summary>
        Immediate,

        /// <summary>
        /// Good for jog/shuttle controls - 0.1 sec delay, 0.1 sec timeout
        /// </summary>
        Shuttling,
        
        /// <summary>
        /// Good for jog/shuttle controls - 0.1 sec delay, 0.15 sec timeout
        /// </summary>
        Jogging,
        Independent, Dependent, EveryFrame, Exact, Precise, Fast, Optimal, Seek, Play, SearchFrame, JogForwardKeyFrames, JogForwardAllFrames, NormalSeek, ExactCanceled, KeyFrame, Previous, Begin, ShowingFirstFrame
    }
}
