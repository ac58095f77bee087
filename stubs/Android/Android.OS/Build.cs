// Stands in for Android.OS.Build and Android.OS.BuildVersionCodes (Mono.Android): the device
// description. This machine is no Android device: it gives its own name as the device, "unknown"
// (Android's Build.UNKNOWN) for the hardware it cannot name, and API level 28 as its version.
using System;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        P = 28
    }

    public partial class Build : Java.Lang.Object
    {
        private const string Unknown = "unknown";

        public static string Manufacturer
        {
            get { return Unknown; }
        }

        public static string Model
        {
            get { return Unknown; }
        }

        public static string Product
        {
            get { return Unknown; }
        }

        public static string Device
        {
            get { return System.Environment.MachineName; }
        }

        public partial class VERSION : Java.Lang.Object
        {
            public static string Release
            {
                get { return "9"; }
            }

            public static BuildVersionCodes SdkInt
            {
                get { return BuildVersionCodes.P; }
            }
        }
    }
}
