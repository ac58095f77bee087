// Stands in for Mono.Android's Android.Resource (the framework's resource ids, framework-res values):
// the ids 046 names only.
namespace Android
{
    public partial class Resource
    {
        public partial class Animation
        {
            public const int FadeIn = 17432576;
            public const int FadeOut = 17432577;
            public const int SlideInLeft = 17432578;
            public const int SlideOutRight = 17432579;
        }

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
