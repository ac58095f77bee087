// Stands in for AndroidX.Core.Content.ContextCompat.CheckSelfPermission (Xamarin.AndroidX.Core):
// no permission is granted here, as there is no user to grant one.
namespace AndroidX.Core.Content
{
    public partial class ContextCompat
    {
        public static Android.Content.PM.Permission CheckSelfPermission(Android.Content.Context context, string permission)
        {
            return Android.Content.PM.Permission.Denied;
        }
    }
}
