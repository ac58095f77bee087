using System.Threading.Tasks;

using Grpc.Core;

using TaggingSessionService;

namespace Renmevik.Component.TaggingSession
{
    /// <summary>
    /// The generated service client on its own channel; ShutdownAsync closes that channel.
    /// </summary>
    internal class TaggingSessionClientProxy : rpcTaggingSessionService.rpcTaggingSessionServiceClient
    {
        private readonly Channel m_channel;

        internal TaggingSessionClientProxy(Channel channel) : base(channel)
        {
            m_channel = channel;
        }

        internal Task ShutdownAsync()
        {
            return m_channel.ShutdownAsync();
        }
    }
}
