namespace Renmevik.Component.MonoDroidMedia.Implementations.Conversion
{
    /// <summary>
    /// The result of one drain step of a track transcoder: nothing was ready, a buffer was
    /// consumed, or something changed and the step should be repeated at once.
    /// </summary>
    enum DrainState
    {
        None,
        Consumed,
        ShouldRetryImmediately,
    }
}
