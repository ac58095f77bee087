/*
 * Delegate type for handlers receiving a sender and a channel-info retrieval exception.
 */
using System;

namespace Renmevik.Model.Session
{
    public delegate void ChannelInfoRetrievedFailedHandler(object sender, Exception exception);
}
