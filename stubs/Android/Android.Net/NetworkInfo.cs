// Stands in for Android.Net.NetworkInfo (Mono.Android): whether one of this machine's interfaces
// is connected.
using System.Net.NetworkInformation;

namespace Android.Net
{
    public partial class NetworkInfo : Java.Lang.Object
    {
        private readonly NetworkInterface m_interface;

        internal NetworkInfo(NetworkInterface networkInterface)
        {
            m_interface = networkInterface;
        }

        public bool IsConnected
        {
            get { return m_interface.OperationalStatus == OperationalStatus.Up; }
        }
    }
}
