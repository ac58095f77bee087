// Stands in for Android.OS.Looper (Mono.Android, android.os.Looper): a thread's message loop. Loop
// blocks the thread until Quit is called on its looper (from any thread).
using System.Threading;

namespace Android.OS
{
    public sealed partial class Looper : Java.Lang.Object
    {
        [System.ThreadStatic]
        private static Looper s_myLooper;

        private readonly ManualResetEvent m_quit = new ManualResetEvent(false);

        private Looper()
        {
        }

        public static void Prepare()
        {
            if (s_myLooper != null)
                throw new System.Exception("Only one Looper may be created per thread");
            s_myLooper = new Looper();
        }

        public static Looper MyLooper()
        {
            return s_myLooper;
        }

        public static void Loop()
        {
            Looper me = s_myLooper;
            if (me == null)
                throw new System.Exception("No Looper; Looper.prepare() wasn't called on this thread.");
            me.m_quit.WaitOne();
            me.m_quit.Reset();
        }

        public void Quit()
        {
            m_quit.Set();
        }
    }
}
