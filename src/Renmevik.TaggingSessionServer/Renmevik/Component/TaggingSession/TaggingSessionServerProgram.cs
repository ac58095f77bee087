using System;
using System.Net;
using System.Threading;

using Grpc.Core;

using TaggingSessionService;

namespace Renmevik.Component.TaggingSession
{
    /// <summary>
    /// The program of the tagging-session service, the one that TaggingSessionServiceServer starts
    /// as "RenmevikBenchTechService" with its arguments: it serves TaggingSessionServiceImp on
    /// -ipaddress and -port (by default every address and the recommended port), creates the
    /// default session that -sessionid, -sessionname and -sessiondescription name, and serves
    /// until it is stopped (Ctrl+C).
    /// </summary>
    public class TaggingSessionServerProgram
    {
        private readonly TaggingSessionServiceImp m_service = new TaggingSessionServiceImp();
        private Server m_server;

        public static int Main(string[] args)
        {
            TaggingSessionServerProgram program = new TaggingSessionServerProgram();
            ManualResetEvent stopRequested = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopRequested.Set(); };
            try
            {
                program.Start(args);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"The tagging-session server could not start: {ex.Message}");
                return 1;
            }
            stopRequested.WaitOne();
            program.Stop();
            return 0;
        }

        public void Start(string[] args)
        {
            string ipAddress = IPAddress.Any.ToString();
            int port = TaggingSessionServiceImp.RecommendedPort;
            rpcSessionInformation defaultSession = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string value = args[i + 1];
                switch (args[i])
                {
                    case TaggingSessionServiceServer.IPAddressArgId: ipAddress = value; break;
                    case TaggingSessionServiceServer.PortArgId: port = int.Parse(value); break;
                    case TaggingSessionServiceServer.DefaultSessionIdArgId: (defaultSession = defaultSession ?? new rpcSessionInformation()).SessionId = value; break;
                    case TaggingSessionServiceServer.DefaultSessionTitleArgId: (defaultSession = defaultSession ?? new rpcSessionInformation()).Name = value; break;
                    case TaggingSessionServiceServer.DefaultSessionDescriptionArgId: (defaultSession = defaultSession ?? new rpcSessionInformation()).Description = value; break;
                }
            }

            // As TaggingSessionEmbeddedServer: no second server may share the port.
            m_server = new Server(new[] { new ChannelOption("grpc.so_reuseport", 0) })
            {
                Services = { rpcTaggingSessionService.BindService(m_service) },
                Ports = { new ServerPort(ipAddress, port, ServerCredentials.Insecure) }
            };
            m_server.Start();
            m_service.Logger?.LogInfo($"The tagging-session server serves on {ServerHelper.GetEndPoint(ipAddress, port)}");

            if (defaultSession != null)
            {
                m_service.CreateTaggingSession(defaultSession, null).Wait();
            }
        }

        /// <summary>
        /// As TaggingSessionEmbeddedServer: ends every member's and broker's notification stream
        /// with an error, as when the server is lost, then kills the server.
        /// </summary>
        public void Stop()
        {
            m_service.PrepareForShutdown();
            m_server.KillAsync().Wait();
        }
    }
}
