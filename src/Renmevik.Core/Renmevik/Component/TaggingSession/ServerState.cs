/*
 * Describes where a tagging session server was found: the port and the local endpoints that
 * answered on it. IsRunning is computed from the endpoint list rather than stored, so both the
 * parameterless not-running state (port 0, null list) and a state built with an empty list read as
 * not running.
 */
using System.Collections.Generic;

namespace Renmevik.Component.TaggingSession
{
    public enum NetworkInterfaceType
    {
        Loopback,
        Ethernet,
        Wireless,
        Other,
    }

    public class EndPointInfo
    {
        public string IPAddress {get;set;}

        public string Name { get; set; }

        public NetworkInterfaceType NetworkInterfaceType { get; set; }
    };

    public class ServerState
    {
        public static ServerState CreateServerNotRunningState()
        {
            return new ServerState();
        }

        public ServerState()
        {
            Port = 0;
            EndPointInfos = null;
        }

        public ServerState(int port, List<EndPointInfo> endPointInfos)
        {
            Port= port;
            EndPointInfos = endPointInfos;
        }

        public int Port { get; private set; }

        public List<EndPointInfo> EndPointInfos { get; private set; }

        public bool IsRunning
        {
            get
            {
                return EndPointInfos != null && EndPointInfos.Count > 0;
            }
        }
    }
}
