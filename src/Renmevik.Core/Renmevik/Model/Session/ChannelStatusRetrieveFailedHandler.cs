/*
 * Delegate type for handlers receiving a sender and a channel-status retrieval exception.
 */
using System;

namespace Renmevik.Model.Session
{
    public delegate void ChannelStatusRetrieveFailedHandler(object sender, Exception exception);
}
