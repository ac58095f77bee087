// Stands in for Android.OS.IBinder (Mono.Android): a window token.
namespace Android.OS
{
    public partial interface IBinder
    {
    }
}
