namespace Renmevik.Component.MonoDroidMedia.Implementations.Conversion
{
    /// <summary>
    /// Moves one track of the source through to the muxer, a step at a time, between a start and
    /// an end time (microseconds; output times start at 0 at the start time).
    /// </summary>
    interface ITrackTranscoder
    {
        /// <summary>
        /// Selects the track and opens what it needs; called before the extractor seeks.
        /// </summary>
        void Setup();

        void SetTimeRange(long startUs, long endUs);

        /// <summary>
        /// Does whatever work is ready; false when nothing could be done this time.
        /// </summary>
        bool StepPipeline();

        bool IsFinished { get; }

        /// <summary>
        /// The output time of the last sample written to the muxer.
        /// </summary>
        long WrittenPresentationTimeUs { get; }

        void Release();
    }
}
