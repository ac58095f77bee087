/*
 * Runs the tagging session server as an installed Windows service rather than in-process. Start
 * passes the address, port and any default session fields as service start arguments and waits for
 * Running; stop waits for Stopped. Both block, so the async wrappers run them on the thread pool
 * and report failures through the returned task. A state query first asks the service manager and
 * probes the network only when the service reports Running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Renmevik.Component.TaggingSession
{
    public class TaggingSessionServiceServer : ITaggingSessionServer
    {
        /// <summary>
        /// StartServer puts each flag in the start argument array directly before its value.
        /// </summary>
        public const string IPAddressArgId   = "-ipaddress";
        public const string PortArgId        = "-port";

        public const string DefaultSessionIdArgId = "-sessionid";
        public const string DefaultSessionTitleArgId = "-sessionname";
        public const string DefaultSessionDescriptionArgId = "-sessiondescription";

        public const string LoggingArgId = "-logging";

        /// <summary>
        /// The service name and the wait limit, in milliseconds (60000 = 60 s), used by both start
        /// and stop.
        /// </summary>
        private string ServiceName = "RenmevikBenchTechService";
        private int TimeOut = 60000;

        public TaggingSessionServiceServer()
        {
            Logger = new ConsoleLogger();
        }

        public ILogger Logger { get; set; }


        public Task StartServerAsync(string ipAddress, int port,  TaggingSessionInformation defaultSessionInformation)
        {
            Logger?.LogInfo(string.Format(@"***************** ServiceServer.StartServerAsync START"));
            // The TaskCompletionSource lets the blocking start run on the thread pool while its
            // exception, already wrapped in TaggingSessionServerException by
            // WindowsServiceUtilities, reaches the caller through the task.
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            Task.Run(() =>
            {
                try
                {
                    Logger?.LogInfo(string.Format(@"***************** ServiceServer.StartServerAsync before StartServer"));
                    StartServer(ipAddress, port, defaultSessionInformation);
                    Logger?.LogInfo(string.Format(@"***************** ServiceServer.StartServerAsync after StartServer. SUCCESS"));
                    tcs.SetResult(true);
                }

                catch (Exception ex)
                {
                    Logger?.LogError(string.Format(@"***************** ServiceServer.StartServerAsync ERROR={0}", ex));
                    tcs.SetException(ex);
                }
            });
            return tcs.Task;
        }

        public Task StopServerAsync()
        {
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            Task.Run(() =>
            {
                try
                {
                    StopServer();
                    tcs.SetResult(true);
                }

                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            });
            return tcs.Task;
        }

        /// <summary>
        /// Unlike start and stop, the status lookup runs on the caller's thread, and its failure is
        /// thrown directly rather than placed in a task. Any status other than Running, including
        /// StartPending, yields the not-running state without probing the network.
        /// </summary>
        public Task<ServerState> GetServerStateAsync(string ipAddress, int port)
        {
            System.ServiceProcess.ServiceControllerStatus status;
            try
            {
                status = WindowsServiceUtilities.GetServiceStatus(ServiceName);
            }
            catch(Exception ex)
            {
                throw new TaggingSessionServerException(ex);
            }
            if (status == System.ServiceProcess.ServiceControllerStatus.Running)
            {
                return ServerHelper.GetServerStateAsync(ipAddress, port);
            }
            else
            {
                return Task.FromResult<ServerState>(ServerState.CreateServerNotRunningState());
            }
        }

        private void StartServer(string ipAddress, int port, TaggingSessionInformation defaultSessionInformation)
        {
            List<string> args = new List<string>();
            args.Add(IPAddressArgId);
            args.Add(ipAddress);
            args.Add(PortArgId);
            args.Add(port.ToString());
            if(defaultSessionInformation != null)
            {
                if (!string.IsNullOrEmpty(defaultSessionInformation.Id))
                {
                    args.Add(DefaultSessionIdArgId);
                    args.Add(defaultSessionInformation.Id);
                }
                if (!string.IsNullOrEmpty(defaultSessionInformation.Title))
                {
                    args.Add(DefaultSessionTitleArgId);
                    args.Add(defaultSessionInformation.Title);
                }
                if (!string.IsNullOrEmpty(defaultSessionInformation.Description))
                {
                    args.Add(DefaultSessionDescriptionArgId);
                    args.Add(defaultSessionInformation.Description);
                }
            }
            WindowsServiceUtilities.StartService(ServiceName, Logger, TimeOut, args.ToArray());
        }

        private void StopServer()
        {
            WindowsServiceUtilities.StopService(ServiceName, Logger, TimeOut);
        }
    }
}
