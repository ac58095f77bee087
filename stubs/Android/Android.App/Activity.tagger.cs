// Stands in for Android.App.Activity.RequestPermissions (Mono.Android): no user is asked here, so
// no answer comes back.
namespace Android.App
{
    public partial class Activity
    {
        public void RequestPermissions(string[] permissions, int requestCode)
        {
        }
    }
}
