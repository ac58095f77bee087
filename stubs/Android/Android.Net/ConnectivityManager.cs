// Stands in for Android.Net.ConnectivityManager and its NetworkCallback (Mono.Android): this
// machine's own network state, read through System.Net.NetworkInformation. The default network is
// an interface that is up, not loopback, and has a gateway; network changes are those
// NetworkChange reports.
using System.Net.NetworkInformation;
using System.Threading;

namespace Android.Net
{
    public partial class ConnectivityManager : Java.Lang.Object
    {
        /// <summary>
        /// The default network, or null when there is none.
        /// </summary>
        public virtual NetworkInfo ActiveNetworkInfo
        {
            get
            {
                foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (item.OperationalStatus == OperationalStatus.Up
                        && item.NetworkInterfaceType != NetworkInterfaceType.Loopback
                        && item.GetIPProperties().GatewayAddresses.Count > 0)
                    {
                        return new NetworkInfo(item);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The first network of that type, or null when this machine has none.
        /// </summary>
        public virtual NetworkInfo GetNetworkInfo(ConnectivityType networkType)
        {
            foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkType == ConnectivityType.Wifi && item.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    return new NetworkInfo(item);
                }
            }
            return null;
        }

        /// <summary>
        /// Like Android, the callback hears at once (on another thread) of a network already
        /// available, then of each network gained or lost.
        /// </summary>
        public virtual void RegisterNetworkCallback(NetworkRequest request, NetworkCallback networkCallback)
        {
            NetworkChange.NetworkAvailabilityChanged += delegate(object sender, NetworkAvailabilityEventArgs e)
            {
                if (e.IsAvailable)
                    networkCallback.OnAvailable(new Network());
                else
                    networkCallback.OnLost(new Network());
            };
            if (ActiveNetworkInfo != null)
            {
                ThreadPool.QueueUserWorkItem(delegate { networkCallback.OnAvailable(new Network()); });
            }
        }

        public partial class NetworkCallback : Java.Lang.Object
        {
            public virtual void OnAvailable(Network network)
            {
            }

            public virtual void OnLost(Network network)
            {
            }
        }
    }
}
