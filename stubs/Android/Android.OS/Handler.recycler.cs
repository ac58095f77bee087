// Stands in for Android.OS.Handler's looper constructor and Looper.MainLooper (Mono.Android): a handler bound
// to the main thread's looper.
namespace Android.OS
{
    public partial class Handler
    {
        public Handler(Looper looper)
        {
            Looper = looper;
        }
    }

    public sealed partial class Looper
    {
        private static readonly Looper s_mainLooper = new Looper();

        public static Looper MainLooper
        {
            get { return s_mainLooper; }
        }
    }
}
