/*
 * Enumerates five preview states, with implicit values from zero for NotReady to four.
 */
namespace Renmevik.Component.Media
{
    public enum PreviewState
    {
        NotReady,

        Running,

        Paused,

        Stopped,

        Buffering
    }
}
