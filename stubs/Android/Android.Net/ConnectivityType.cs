// Stands in for Android.Net.ConnectivityType (Mono.Android): the network types asked for.
namespace Android.Net
{
    public enum ConnectivityType
    {
        Wifi = 1
    }
}
