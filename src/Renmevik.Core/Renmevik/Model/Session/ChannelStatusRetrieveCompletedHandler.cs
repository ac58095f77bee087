/*
 * Delegate type for handlers receiving a sender and a retrieved ChannelStatus.
 */
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session
{
    public delegate void ChannelStatusRetrieveCompletedHandler(object sender, ChannelStatus status);
}
