// Stands in for Android.Resource (Mono.Android): the platform's own resource ids the code names.
namespace Android
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int Home = 16908332;
            public const int Icon = 16908294;
            public const int Text1 = 16908308;
        }

        public partial class Layout
        {
            public const int ActivityListItem = 17367040;
        }
    }
}
