// Stands in for Android.Resource (Mono.Android, android.R): the platform's own resource ids the app names.
namespace Android
{
    public partial class Resource
    {
        public partial class Id
        {
        }
    }
}
