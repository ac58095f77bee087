/*
 * Reports network state to bound UI as a lazily created singleton. IsNetworkAvailable and
 * IsWifiNetworkAvailable query the ConnectivityManager of ActivityContext on every read, and they
 * report true when no context is set or the query throws. Setting ActivityContext the first time
 * on API level 21 or later registers a NetworkCallback. Its OnAvailable and OnLost calls make the
 * instance raise PropertyChanged for all properties, so bindings read them again. Static helpers
 * list local IPv4 addresses and format the wlan0 hardware address, and IsRenmevikTvReachableAsync
 * probes a fixed server with an HTTP HEAD request.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

// Common
using Renmevik.Common;

// Networking
using System.Net;
using System.IO;
using System.Threading;
using System.Net.NetworkInformation;

// Android Networking
using Android.Net;
using Android.OS;
using Android.Content;
using Java.Net;
using Java.Util;
using Java.Lang;

namespace Renmevik.Common
{
    /// <summary>
    /// NetworkInformation is a singleton, it wraps different network checkers and offer a unique API based on INotifyPropertyChanged
    /// to know general network status.
    /// 
    /// Other network utilities are also offered.
    /// </summary>
    public sealed class NetworkInformation : BindableObject
    {
        private NetworkInformation() 
        {
        }

        private class Nested
        {
            static Nested() { }
            internal static readonly NetworkInformation s_instance = new NetworkInformation();
        }

        public static NetworkInformation Instance
        {
            get
            {
                return Nested.s_instance;
            }
        }

        public bool IsNetworkAvailable
        {
            get 
            { 
                // With no context, or when the lookup throws, the getter falls through and reports
                // true, so missing information reads as connected.
                if (ActivityContext != null)
                {
                    try 
                    {
                        ConnectivityManager connectivityManager = (ConnectivityManager)ActivityContext.GetSystemService(Context.ConnectivityService);
                        // Any active network counts as available; its connection state is not
                        // checked further.
                        return connectivityManager.ActiveNetworkInfo != null;
                    }
                    catch(System.Exception e)
                    {
                    }
                }
                return true;
            }
        }

        public bool IsWifiNetworkAvailable
        {
            get {
                if (ActivityContext != null)
                {
                    try 
                    {
                        ConnectivityManager connectivityManager = (ConnectivityManager)ActivityContext.GetSystemService(Context.ConnectivityService);
                        // A null result from GetNetworkInfo would raise NullReferenceException
                        // here. That is caught like any other exception and falls through to the
                        // fallback below.
                        return connectivityManager.GetNetworkInfo(ConnectivityType.Wifi).IsConnected;
                    }
                    catch(System.Exception e)
                    {
                    }
                }
                // Falls back to general availability. With no context this chain ends at true, so
                // Wi-Fi is reported as available too.
                return IsNetworkAvailable;
            }
        }

        public bool IsInitialized
        {
            get { return m_isInitialized; }
            private set { m_isInitialized = value; }
        }

        /// <summary>
        /// Starts true. IsRenmevikTvReachableAsync returns its result without storing it here.
        /// </summary>
        private bool m_isRenmevikTvAvailable = true;

        public bool IsRenmevikTvReachable
        {
            get { return m_isRenmevikTvAvailable; }
            private set { m_isRenmevikTvAvailable = value; }
        }

        /// <summary>
        /// Sends a HEAD request with the proxy disabled and a 2000 ms Timeout, and returns true
        /// only for status 200. HttpWebRequest raises WebException for error statuses, so those,
        /// like DNS or connection failures, land in the catch and give false; for example, a 503
        /// reply returns false.
        /// </summary>
        public async Task<bool> IsRenmevikTvReachableAsync()
        {
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();

            HttpWebRequest aliveServerRequest = (HttpWebRequest)System.Net.WebRequest.Create("https://www.video-portal.example/IsAlive");
            aliveServerRequest.Proxy = null;
            aliveServerRequest.Timeout = 2000;
            aliveServerRequest.Method = "HEAD";

            try {
                HttpWebResponse response = (HttpWebResponse)await aliveServerRequest.GetResponseAsync();
                tcs.SetResult((int)response.StatusCode == 200);
				return (int)response.StatusCode == 200;
            } catch (System.Exception ex) {
				Console.WriteLine ("NetworkInformation: Can not reach video-portal.example");
                tcs.SetResult(false);
				return false;
            }

        }

        /// <summary>
        /// Walks every interface whose OperationalStatus is Up and collects its unicast IPv4
        /// addresses in enumeration order, skipping IPv6. Example: with a loopback and a Wi-Fi
        /// interface both up, true returns only the Wi-Fi address and false returns both. An empty
        /// array is returned when nothing matches.
        /// </summary>
        public static System.Net.IPAddress[] GetAllLocalIPv4(bool removeLoopbackAddress)
        {
            List<System.Net.IPAddress> ipAddrList = new List<System.Net.IPAddress>();
            foreach (System.Net.NetworkInformation.NetworkInterface item in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                if (item.OperationalStatus == OperationalStatus.Up)
                {
                    foreach (UnicastIPAddressInformation ip in item.GetIPProperties().UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            if (!removeLoopbackAddress || !System.Net.IPAddress.IsLoopback(ip.Address))
                            {
                                ipAddrList.Add(ip.Address);
                            }
                        }
                    }
                }
            }
            return ipAddrList.ToArray();
        }
        
        /// <summary>
        /// Returns MAC address of the wlan0 interface.
        /// </summary>
        /// <returns>mac address or empty string</returns>
        public static string GetMacAddr()
        {
            // Currently stubbed for Android > 6.0 because of unsuported feature, we always return a dummy value
            // AndroidManifest.xml is containing android:targetSdkVersion=17. If that change, this code need to be fixed!
            // Reference: https://developer.android.com/reference/android/net/wifi/WifiInfo.html#getMacAddress()
            try {
                // Scans the Java network interface list for one whose lower-cased name is wlan0.
                // If none matches or anything throws, the fixed fallback string at the end is
                // returned.
                foreach (Java.Net.NetworkInterface intf in Collections.List(Java.Net.NetworkInterface.NetworkInterfaces)) {
                    if (intf.Name.ToLower() == "wlan0") { //hard-coded interface name for android...
                        byte[] mac = intf.GetHardwareAddress();
                        if (mac == null) {
                            // An interface with no readable hardware address yields an empty
                            // string, not the fallback.
                            return "";
                        }

                        System.Text.StringBuilder buf = new System.Text.StringBuilder();
                        foreach (byte aMac in mac) {
                            // Each byte becomes two upper-case hex digits plus a colon, and the
                            // trailing colon is removed below; for example, bytes 0x0A and 0xFF
                            // give "0A:FF:" and then "0A:FF". A zero-length address leaves the
                            // buffer empty, so the removal is skipped.
                            buf.Append(aMac.ToString("X2"));
                            buf.Append(":");
                        }
                        if (buf.Length > 0) {
                            buf.Remove(buf.Length - 1, 1);
                        }
                        return buf.ToString();
                    }
                }
            } catch (System.Exception ex) {           
            }

            return "02:00:00:00:00:00";
        }

        public Context ActivityContext 
        {
            get 
            {
                return m_activityContext;
            }
            set
            {
                if (m_activityContext == value)
                    return;
                m_activityContext = value;

                // The callback is registered once, only for a non-null context on API 21 or later.
                // After m_isRegistered is set, later context changes, including setting null,
                // leave the first registration in place.
                if (m_activityContext != null && !m_isRegistered && (int)Build.VERSION.SdkInt >= 21) // Callbacks introduce in 21 - Android 5.0
                {
                    //register network state change
                    ConnectivityManager connectivityManager = (ConnectivityManager)ActivityContext.GetSystemService(Context.ConnectivityService);

                    // The callback keeps a reference to this instance so that it can raise the
                    // notifications.
                    m_builder = new NetworkRequest.Builder();

                    m_networkInformationCallback = new NetworkInformationCallback(this);

                    connectivityManager.RegisterNetworkCallback(m_builder.Build(), m_networkInformationCallback);

                    m_isRegistered = true;
                }
            }
        }

        /// <summary>
        /// Both overrides ignore which Network changed and simply announce every property again.
        /// </summary>
        private class NetworkInformationCallback : ConnectivityManager.NetworkCallback
        {
            NetworkInformation m_networkInformation;

            internal NetworkInformationCallback(NetworkInformation networkInformation)
            {
                m_networkInformation = networkInformation;
            }

            public override void OnAvailable(Android.Net.Network network)
            {
                m_networkInformation.RaiseAllPropertyChanged();
            }

            public override void OnLost(global::Android.Net.Network network)
            {
                m_networkInformation.RaiseAllPropertyChanged();
            }
        }

        /// <summary>
        /// IsRenmevikTvReachable and IsInitialized are raised as well, even though connectivity
        /// events do not change their stored values.
        /// </summary>
        private void RaiseAllPropertyChanged()
        {
            // Bindings that read IsNetworkAvailable and IsWifiNetworkAvailable again get fresh
            // ConnectivityManager answers, since those getters compute on each read.
            RaisePropertyChanged("IsNetworkAvailable");
            RaisePropertyChanged("IsWifiNetworkAvailable");
            RaisePropertyChanged("IsRenmevikTvReachable");
            RaisePropertyChanged("IsInitialized");
        }

        private bool m_isInitialized;
        private bool m_isRegistered;
        private Context m_activityContext;
        private NetworkInformationCallback m_networkInformationCallback;
        private NetworkRequest.Builder m_builder;
    }
}
