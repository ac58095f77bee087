// Stands in for Android.Content.PM.ApplicationInfo (Mono.Android): the SDK level the application
// targets.
using Android.OS;

namespace Android.Content.PM
{
    public partial class ApplicationInfo : Java.Lang.Object
    {
        internal ApplicationInfo(BuildVersionCodes targetSdkVersion)
        {
            TargetSdkVersion = targetSdkVersion;
        }

        public BuildVersionCodes TargetSdkVersion { get; private set; }
    }
}
