// Stands in for Android.Net.Network (Mono.Android): a network named to a NetworkCallback.
namespace Android.Net
{
    public partial class Network : Java.Lang.Object
    {
        internal Network()
        {
        }
    }
}
