// Stands in for Android.Provider.Settings.Secure and MediaStore (Mono.Android, android.provider): the
// constant names the app uses; no secure setting is stored here, so each reads null.
namespace Android.Provider
{
    public partial class Settings : Java.Lang.Object
    {
        public partial class Secure : Java.Lang.Object
        {
            public const string AndroidId = "android_id";

            public static string GetString(Android.Content.ContentResolver resolver, string name)
            {
                return null;
            }
        }
    }

    public sealed partial class MediaStore : Java.Lang.Object
    {
        public const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";
        public const string ExtraOutput = "output";
        public const string ExtraVideoQuality = "android.intent.extra.videoQuality";
    }
}
