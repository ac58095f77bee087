// Stands in for Android.Manifest.Permission (the permission names) and
// Android.Content.PM.Permission (a grant's result) of Mono.Android, as 046's screen recorder bar
// checks the microphone permission.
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
