// Stands in for Android.Net.NetworkRequest and its Builder (Mono.Android): a request for any
// network.
namespace Android.Net
{
    public partial class NetworkRequest : Java.Lang.Object
    {
        internal NetworkRequest()
        {
        }

        public partial class Builder : Java.Lang.Object
        {
            public virtual NetworkRequest Build()
            {
                return new NetworkRequest();
            }
        }
    }
}
