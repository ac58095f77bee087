// Stands in for Android.OS.Handler's looper constructor and Looper.MainLooper (Mono.Android): a handler bound
// to the main thread's looper.
namespace Android.OS
{
    public partial class Handler
    {
    }

    public sealed partial class Looper
    {

    }
}
