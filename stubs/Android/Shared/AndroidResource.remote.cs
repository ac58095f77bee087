// Stands in for Android.Resource (Mono.Android): the framework ids the app compares with.
namespace Android
{
    public sealed partial class Resource
    {
        public sealed partial class Id
        {
            public const int Home = 16908332;
        }
    }
}
