/*
 * Hosts the tagging session gRPC service inside the current process. StartServerAsync refuses to
 * start when any local address already answers on the port. It then binds the service to the
 * requested address, polls every two seconds for about a minute until the server answers, and
 * finally creates an optional default session directly on the service object. StopServerAsync
 * prepares the service for shutdown before killing the gRPC server. StartServerAsync sets m_server
 * and m_service and StopServerAsync uses them, so a stop before any start does nothing.
 */
using System;
using System.Net;
using System.Threading.Tasks;

using Grpc.Core;

using TaggingSessionService;

namespace Renmevik.Component.TaggingSession
{
    public class TaggingSessionEmbeddedServer : ITaggingSessionServer
    {
        /// <summary>
        /// Created by StartServerAsync; StopServerAsync skips everything while this is null.
        /// </summary>
        private Server m_server = null;
        private TaggingSessionServiceImp m_service = null;

        public TaggingSessionEmbeddedServer()
        {
            // Defaults to console output; assigning null silences logging, because every call is
            // null-conditional.
            Logger = new ConsoleLogger();
        }

        public ILogger Logger { get; set; }

        public async Task StartServerAsync(string ipAddress, int port, TaggingSessionInformation defaultSessionInformation)
        {
            string testAddress = ipAddress;
            if (ipAddress == IPAddress.Any.ToString())
            {
                testAddress = IPAddress.Loopback.ToString();
            }
            string endpoint = ServerHelper.GetEndPoint(ipAddress, port);

            Logger?.LogVerbose(string.Format(@"***************** EmbeddedServer.StartServerAsync START {0}", endpoint));
            
            // Null makes the check cover every local address, not just the requested one, so a
            // server answering on this port on any interface blocks the start.
            ServerState state = await ServerHelper.GetServerStateAsync(null, port);
            Logger?.LogVerbose(string.Format(@"***************** EmbeddedServer.StartServerAsync after GetServerStateAsync"));
            if (state.IsRunning)
            {
                foreach (var epInfo in state.EndPointInfos)
                {
                    Logger?.LogError(string.Format(@"The Live Collaboration service is already running on {0}:{1} [{2}] ({3})",
                        epInfo.IPAddress, state.Port, epInfo.NetworkInterfaceType, epInfo.Name));
                }

                Logger?.LogError(string.Format(@"The Live Collaboration service is already running on the requested end point {0}.",
                         endpoint));

                throw new TaggingSessionServerException(
                    string.Format(@"The Live Collaboration service is already running on {0}", endpoint),
                    ServerErrorCode.InvalidOperation);
            }

            // Kept so the default session can be created on it directly and so StopServerAsync can
            // call PrepareForShutdown.
            m_service = new TaggingSessionServiceImp();
            try
            {
                if (Logger != null)
                {
                    // The service's logger is replaced only when one is set here.
                    m_service.Logger = Logger;
                }

                // With SO_REUSEPORT off, gRPC does not let this server share the port with another
                // listener on platforms that support that option.
                ChannelOption option = new ChannelOption("grpc.so_reuseport", 0);

                ChannelOption[] options = new ChannelOption[] { option };
                this.m_server = new Server(options)
                {
                    Services = { rpcTaggingSessionService.BindService(m_service) },
                    Ports = { new ServerPort(ipAddress, port, ServerCredentials.Insecure) }
                };

                Logger?.LogVerbose(string.Format(@"***************** EmbeddedServer.StartServerAsync BEFORE m_server.Start() on {0}:{1}", ipAddress, port));
                m_server.Start();
                Logger?.LogVerbose(string.Format(@"***************** EmbeddedServer.StartServerAsync AFTER m_server.Start() on {0}:{1}", ipAddress, port));
            }
            catch (Exception ex)
            {
                TaggingSessionServerException.Dump(ex, @"    ");
                Logger?.LogError(
                    string.Format(@"Failed to start the Live Collaboration service on {0}\n{1}",
                    endpoint, ex));
                // The error code of the new exception is derived from the type of ex; see
                // ErrorCodeForException.
                throw new TaggingSessionServerException(string.Format(@"Failed to start the service on {0}", endpoint), ex);
            }

            DateTime startTime = DateTime.UtcNow;
            int k = 0;
            //loop for a max of 1 minute
            while (true)
            {

                // Each round probes testAddress. The timeout is checked only after a failed probe,
                // and a probe can take up to 5 s plus the 2 s delay, so the total wait can run
                // past 60 s by up to about one round.
                bool serviceIsRunning = await ServerHelper.IsServerRunningAsync(testAddress, port, ServerHelper.CheckPort);
                if (serviceIsRunning)
                {
                    //log some info just for debugging
                    ServerState serviceState = await ServerHelper.GetServerStateAsync(null, port);
                    foreach (var epInfo in serviceState.EndPointInfos)
                    {
                        Logger?.LogInfo(string.Format(@"The Live Collaboration service is now available on {0}:{1} [{2}] ({3})",
                            epInfo.IPAddress, serviceState.Port, epInfo.NetworkInterfaceType, epInfo.Name));
                    }
                    Logger?.LogVerbose(string.Format(@"***************** EmbeddedServer.StartServerAsync on {0} SUCCESS", endpoint));
                    break;
                }

                TimeSpan dt = DateTime.UtcNow - startTime;
                const double maxTime = 60;
                if (dt.TotalSeconds > maxTime)
                {
                    Logger?.LogError(
                        string.Format(@"***************** EmbeddedServer.StartServerAsync ERROR Starting the service on {0} timed out",
                             endpoint));
                    throw new TaggingSessionServerException(
                        string.Format(@"Starting the service on {0} timed out", endpoint),
                        ServerErrorCode.StartTimedOut);
                }
                Logger?.LogVerbose(
                    string.Format(@"***************** EmbeddedServer.StartServerAsync server not yet ready on {0}", endpoint));

                await Task.Delay(2000);
                ++k;
            }

            // The default session is created only after the server answers, by calling the service
            // method directly with no call context instead of going over gRPC. If this fails the
            // exception is thrown, but the server started above keeps running.
            if (defaultSessionInformation != null)
            {
                Logger?.LogVerbose(string.Format(@"***************** EmbeddedServer.StartServerAsync: Creating default tagging session"));
                rpcSessionInformation rpcinfo = new rpcSessionInformation()
                {
                    Name = defaultSessionInformation.Title,
                    SessionId = defaultSessionInformation.Id,
                    Description = defaultSessionInformation.Description
                };
                try
                {
                    await m_service.CreateTaggingSession(rpcinfo, null);
                }
                catch (Exception ex)
                {
                    Logger?.LogInfo(string.Format(@"***************** EmbeddedServer.StartServerAsync CreateTaggingSession FAIL"));
                    Logger?.LogError(string.Format(@"Failed to create the default session"));
                    throw new TaggingSessionServerException(string.Format(@"Failed to create the default session"), ex);
                }
            }
        }

        /// <summary>
        /// PrepareForShutdown runs before KillAsync, which in Grpc.Core cancels calls still in
        /// progress instead of waiting for them to finish.
        /// </summary>
        public async Task StopServerAsync()
        {
            try
            {
                if (m_server != null)
                {
                    Logger?.LogVerbose("******************* StopServerAsync before m_server.ShutdownAsync()");
                    if (m_service != null)
                    {
                        m_service.PrepareForShutdown();
                    }

                    await m_server.KillAsync();
                    Logger?.LogVerbose("******************* StopServerAsync after m_server.ShutdownAsync()");
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError("Failed to stop the server", ex);
                // Rethrows the original exception after logging it, keeping its stack trace.
                throw;
            };
        }

        /// <summary>
        /// Delegates to the shared network probe and reads no state of this instance, so it also
        /// reports servers that this object did not start.
        /// </summary>
        public Task<ServerState> GetServerStateAsync(string ipAddress, int port)
        {
            return ServerHelper.GetServerStateAsync(ipAddress, port);
        }
    }
}
