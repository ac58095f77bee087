// Stands in for Java.Net.NetworkInterface (Mono.Android, java.net.NetworkInterface): this machine's
// network interfaces, read through System.Net.NetworkInformation.
using System.Collections.Generic;
using Java.Util;

namespace Java.Net
{
    public sealed partial class NetworkInterface : Java.Lang.Object
    {
        private readonly System.Net.NetworkInformation.NetworkInterface m_interface;

        private NetworkInterface(System.Net.NetworkInformation.NetworkInterface networkInterface)
        {
            m_interface = networkInterface;
        }

        /// <summary>
        /// All the interfaces of this machine, up or down.
        /// </summary>
        public static IEnumeration NetworkInterfaces
        {
            get
            {
                List<Java.Lang.Object> interfaces = new List<Java.Lang.Object>();
                foreach (System.Net.NetworkInformation.NetworkInterface item in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    interfaces.Add(new NetworkInterface(item));
                }
                return new Enumeration(interfaces);
            }
        }

        public string Name
        {
            get { return m_interface.Name; }
        }

        /// <summary>
        /// The hardware (MAC) address, or null when the interface has none (as Java gives for an
        /// empty or all-zero address, e.g. loopback).
        /// </summary>
        public byte[] GetHardwareAddress()
        {
            byte[] address = m_interface.GetPhysicalAddress().GetAddressBytes();
            foreach (byte b in address)
            {
                if (b != 0)
                    return address;
            }
            return null;
        }

        private class Enumeration : Java.Lang.Object, IEnumeration
        {
            private readonly List<Java.Lang.Object> m_items;
            private int m_next;

            internal Enumeration(List<Java.Lang.Object> items)
            {
                m_items = items;
            }

            public bool HasMoreElements
            {
                get { return m_next < m_items.Count; }
            }

            public Java.Lang.Object NextElement()
            {
                return m_items[m_next++];
            }
        }
    }
}
