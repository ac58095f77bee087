/*
 * Enumerates four peripheral connection states, valued zero for Disconnected through three for
 * Connected.
 */
namespace Renmevik.Component.Media
{
    public enum PeripheralState
    {
        Disconnected,
        Disconnecting,
        Connecting,
        Connected
    }
}
