/*
 * Delegate type for handlers receiving a ContentPoolShortInfo sequence, with no sender argument.
 */
using System.Collections.Generic;
using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Model.Session
{
    public delegate void ChannelListRetrievedHandler(IEnumerable<ContentPoolShortInfo> channelInfoList);
}
