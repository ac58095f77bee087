/*
 * Finds the local addresses where a tagging session server answers on a given port.
 * GetServerStateAsync lists the IPv4 addresses of interfaces that are up, can narrow them to one
 * address, and probes each in turn. When CheckPort is set, each probe starts with a plain TCP
 * connect and then does a broker connect and disconnect limited to five seconds. Addresses that
 * pass are collected into a ServerState. Logger and CheckPort are static settings shared by every
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;

using TaggingSessionService;

namespace Renmevik.Component.TaggingSession
{
    public static class ServerHelper
    {
        /// <summary>
        /// Shared by all methods here and handed to each broker created; null silences logging,
        /// because every call is null-conditional.
        /// </summary>
        public static ILogger Logger { get; set; } = null;

        /// <summary>
        /// Read by GetServerStateAsync; when false, the TCP pre-check is skipped and only the
        /// broker handshake decides.
        /// </summary>
        public static bool CheckPort { get; set; } = true;

        static ServerHelper()
        {
        }

        public static string GetEndPoint(string ipAddress, int port)
        {
            string endpoint = string.Format(@"{0}:{1}", ipAddress, port);
            return endpoint;
        }

        /// <summary>
        /// A successful synchronous TCP connect counts as occupied, and any exception counts as
        /// free. Disposing the client closes the probe connection either way.
        /// </summary>
        private static bool IsPortOccupied(string ipAddress, int port)
        {
            string endpoint = string.Format(@"{0}:{1}", ipAddress, port);

            using (TcpClient client = new TcpClient())
            {
                try
                {
                    client.Connect(ipAddress, port);
                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        public static Task<bool> IsPortOccupiedAsync(string ipAddress, int port)
        {
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            // Runs the blocking connect on the thread pool; IsPortOccupied catches its own
            // exceptions, so SetResult is reached on every path.
            Task.Run(() =>
            {
                bool ans = IsPortOccupied(ipAddress, port);
                tcs.SetResult(ans);
            });
            return tcs.Task;
        }

        /// <summary>
        /// Returns one entry for each IPv4 unicast address on each interface that is up, so an
        /// interface with two IPv4 addresses yields two entries with the same Name. If enumeration
        /// throws, the entries collected so far are returned and the error is logged.
        /// </summary>
        public static List<EndPointInfo> GetLocalEndPointInfos()
        {
            List<EndPointInfo> ans = new List<EndPointInfo>();
            List<UnicastIPAddressInformation> nicInfos = new List<UnicastIPAddressInformation>();
            try
            {
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface nic in nics)
                {
                    if (nic.OperationalStatus == OperationalStatus.Up)
                    {
                        IPInterfaceProperties p = nic.GetIPProperties();
                        UnicastIPAddressInformationCollection ips = p.UnicastAddresses;
                        foreach (UnicastIPAddressInformation ip in ips)
                        {
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                string IPAddress = ip.Address.ToString();
                                EndPointInfo endPointInfo = new EndPointInfo()
                                {
                                    IPAddress = IPAddress,
                                    Name = nic.Name,
                                    NetworkInterfaceType = GetNetworkInterfaceType(nic.NetworkInterfaceType),
                                };
                                ans.Add(endPointInfo);
                                nicInfos.Add(ip);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(string.Format(@"GetLocalEndPointInfos FAILED ex={0}", ex.ToString()));
            }

            return ans;
        }

        /// <summary>
        /// True means the broker connected to address:port within 5000 ms. A failed or cancelled
        /// connect ends in the outer catch and yields false.
        /// </summary>
        public static async Task<bool> IsServerRunningAsync(string ipAddress, int port)
        {
            ITaggingSessionBroker broker = new TaggingSessionBroker();
            broker.Logger = Logger;

            try
            {
                string endpoint = GetEndPoint(ipAddress, port);
                Logger?.LogInfo(string.Format(@"***************** IsServerRunning before ConnectAsync {0}", endpoint));
                CancellationTokenSource cts = new CancellationTokenSource(5000);
                await broker.ConnectAsync(endpoint, cts.Token);
                Logger?.LogInfo(string.Format(@"***************** IsServerRunning before DisconnectAsync {0}", endpoint));
                // A failed disconnect is only logged; the server has already answered, so the
                // result stays true.
                try
                {
                    await broker.DisconnectAsync(new CancellationToken());
                    Logger?.LogInfo(string.Format(@"***************** IsServerRunning after DisconnectAsync {0}", endpoint));
                }
                catch (Exception ex)
                {
                    Logger?.LogInfo(string.Format(@"***************** IsServerRunning inner catch {0}", ex));
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger?.LogInfo(string.Format(@"***************** IsServerRunning outer catch {0}", ex));
                return false;
            }
        }

        public static async Task<bool> IsServerRunningAsync(string ipAddress, int port, bool checkPort)
        {
            // The cheap TCP probe comes first, so an address with nothing listening skips the
            // broker attempt and its wait of up to 5 seconds.
            if (checkPort)
            {
                bool hasPortInUse = await IsPortOccupiedAsync(ipAddress, port);
                if (!hasPortInUse)
                {
                    return false;
                }
            }

            bool isConnected = await IsServerRunningAsync(ipAddress, port);
            if (isConnected)
            {
                return true;
            }

            return false;
        }

        public static async Task<ServerState> GetServerStateAsync(string ipAddress, int port)
        {
            List<EndPointInfo> localEndPointInfos = GetLocalEndPointInfos();
            List<EndPointInfo> runningEndPointInfos = new List<EndPointInfo>();

            foreach (var endPointInfo in localEndPointInfos)
            {
                if (string.IsNullOrEmpty(ipAddress) || endPointInfo.IPAddress == ipAddress)
                {
                    bool running  = await ServerHelper.IsServerRunningAsync(endPointInfo.IPAddress, port, ServerHelper.CheckPort);
                    if (running == true)
                    {
                        runningEndPointInfos.Add(endPointInfo);
                    }
                }
            }

            if (runningEndPointInfos.Count > 0)
            {
                return new ServerState(port, runningEndPointInfos);
            }
            return ServerState.CreateServerNotRunningState();
        }

        /// <summary>
        /// Maps the framework interface type onto the local four-value enum: the five Ethernet
        /// variants become Ethernet, and every type not listed, such as Tunnel or Ppp, becomes
        /// Other.
        /// </summary>
        static NetworkInterfaceType GetNetworkInterfaceType(System.Net.NetworkInformation.NetworkInterfaceType t)
        {
            switch (t)
            {
                case System.Net.NetworkInformation.NetworkInterfaceType.Ethernet:
                case System.Net.NetworkInformation.NetworkInterfaceType.Ethernet3Megabit:
                case System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetT:
                case System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetFx:
                case System.Net.NetworkInformation.NetworkInterfaceType.GigabitEthernet:
                    return NetworkInterfaceType.Ethernet;
                case System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211:
                    return NetworkInterfaceType.Wireless;
                case System.Net.NetworkInformation.NetworkInterfaceType.Loopback:
                    return NetworkInterfaceType.Loopback;
                default:
                    return NetworkInterfaceType.Other;
            }
        }
    }
}
