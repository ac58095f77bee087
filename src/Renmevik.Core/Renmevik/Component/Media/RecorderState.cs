namespace Renmevik.Component.Media
{
    /// <summary>
    /// Different recorder states (When adding new states, please add at the end of the current list)
    /// </summary>
    public enum RecorderState
    {
        /// <summary>
        /// The recorder is not ready, no source, no graph, etc.
        /// </summary>
        NotReady = 0,

        /// <summary>
        /// We have a graph and we can start recording
        /// </summary>
        Ready,

        /// <summary>
        /// We are about to start writing to the sink
        /// </summary>
        StartingRecording,

        /// <summary>
        /// The sink is being fed some data
        /// </summary>
        Recording,

        /// <summary>
        /// The process is going on but we can't record anymore
        /// </summary>
        StoppingRecording,

        /// <summary>
        /// Recording is paused
        /// </summary>
        Paused,

        /// <summary>
        /// Sits between StoppingRecording and ShutDown; values are implicit, so inserting a member
        /// earlier would renumber the later states.
        /// </summary>
        ShuttingDown,

        /// <summary>
        /// The recorder is stopped
        /// </summary>
        ShutDown,
        Disposed, Undefined, RecorderStateReady, RecorderStateRecording, RecorderStateRecordingPaused, RecorderStateUndefined, Stopped, Preview, Stop_Pending, Start_Pending, Running, Opening, Closing, Opened, Closed, Idle, Starting, Stopping, WaitingForRecording
    }
}
