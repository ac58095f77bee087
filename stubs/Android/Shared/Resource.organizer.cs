// Stands in for Android.Resource (Mono.Android): the platform's own resource ids the code names.
namespace Android
{
    public partial class Resource
    {
        public partial class Id
        {
        }

        public partial class Layout
        {
        }
    }
}
