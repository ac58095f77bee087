using System.Threading.Tasks;

namespace Renmevik.Component.TaggingSession
{
    /// <summary>
    /// A tagging-session server that can be started and stopped: in this process
    /// (TaggingSessionEmbeddedServer) or as the Windows service (TaggingSessionServiceServer).
    /// </summary>
    public interface ITaggingSessionServer
    {
        ILogger Logger { get; set; }

        /// <summary>
        /// Serves on ipAddress:port; a non-null defaultSessionInformation also creates that session.
        /// </summary>
        Task StartServerAsync(string ipAddress, int port, TaggingSessionInformation defaultSessionInformation);

        Task StopServerAsync();

        Task<ServerState> GetServerStateAsync(string ipAddress, int port);
    }
}
