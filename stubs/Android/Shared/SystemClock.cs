// Stands in for Android.OS.SystemClock (Mono.Android): the milliseconds since the program started,
// as 046's match navigator list stamps the touch events it makes.
namespace Android.OS
{
    public sealed partial class SystemClock : Java.Lang.Object
    {
        private static readonly System.Diagnostics.Stopwatch g_uptime = System.Diagnostics.Stopwatch.StartNew();

        public static long UptimeMillis()
        {
            return g_uptime.ElapsedMilliseconds;
        }
    }
}
