/*
 * Enumerates network streamer states, with implicit values from zero through six.
 */
namespace Renmevik.Component.Media
{
    public enum NetworkStreamerState
    {
        NotReady,
        Ready,
        Streaming,
        Shutdown,
        Uninitialized, Prepared, Recording
    }
}
