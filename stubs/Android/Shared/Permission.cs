// Stands in for Android.Content.PM.Permission, Android.Manifest.Permission, ContextCompat.CheckSelfPermission
// and Activity.RequestPermissions / OnRequestPermissionsResult (Mono.Android, Xamarin.AndroidX.Core): no
// permission is granted here; a request is kept, the answer comes from the caller.
// Stands in for Android.Manifest.Permission (the permission names) and
// Android.Content.PM.Permission (a grant's result) of Mono.Android, as 046's screen recorder bar
// checks the microphone permission.
namespace Android
{
    public sealed partial class Manifest
    {
        public sealed partial class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.App
{
    public partial class Activity
    {
        public string[] RequestedPermissions { get; private set; }

        public int RequestedPermissionsCode { get; private set; }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}

namespace Android
{
    public sealed partial class Manifest : Java.Lang.Object
    {
        public sealed partial class Permission : Java.Lang.Object
        {
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }
}
