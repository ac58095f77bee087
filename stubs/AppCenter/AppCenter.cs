// Stands in for Microsoft.AppCenter.AppCenter, Microsoft.AppCenter.Analytics.Analytics and
// Microsoft.AppCenter.Crashes.Crashes: starting the services records which were asked for; nothing is
// sent anywhere.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static partial class AppCenter
    {
        private static readonly List<Type> g_started = new List<Type>();

        public static void Start(string appSecret, params Type[] services)
        {
            g_started.AddRange(services);
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public partial class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public partial class Crashes
    {
    }
}
