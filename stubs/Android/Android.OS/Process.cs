// Stands in for Android.OS.Process and ThreadPriority (Mono.Android, android.os.Process): the
// Linux priority of the calling thread. The .NET thread keeps its priority here.
namespace Android.OS
{
    public enum ThreadPriority
    {
        Default = 0,
        Audio = -16,
        UrgentAudio = -19,
    }

    public partial class Process : Java.Lang.Object
    {
        public static void SetThreadPriority(ThreadPriority priority)
        {
        }
    }
}
