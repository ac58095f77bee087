/*
 * Declares a callback that passes a sender and the network streamer state it moved to.
 */
namespace Renmevik.Component.Media
{
    public delegate void NetworkStreamerStateChangedHandler(object sender, NetworkStreamerState newState);
}
