// Stands in for Android.Util.Log (Mono.Android, android.util.Log): logcat. Here the messages go
// to System.Diagnostics.Trace with their level and tag; the return value is the message length,
// as Android gives the number of bytes written.
using System.Diagnostics;

namespace Android.Util
{
    public static partial class Log
    {
        public static int Error(string tag, string msg)
        {
            return Write("E", tag, msg);
        }

        public static int Warn(string tag, string msg)
        {
            return Write("W", tag, msg);
        }

        public static int Info(string tag, string msg)
        {
            return Write("I", tag, msg);
        }

        public static int Debug(string tag, string msg)
        {
            return Write("D", tag, msg);
        }

        private static int Write(string level, string tag, string msg)
        {
            Trace.WriteLine(level + "/" + tag + ": " + msg);
            return msg == null ? 0 : msg.Length;
        }
    }
}
