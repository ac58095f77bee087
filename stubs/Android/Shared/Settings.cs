// Stands in for Android.Provider.Settings (Mono.Android, android.provider), whose namespace 046's
// screen recorder bar imports.
namespace Android.Provider
{
    public partial class Settings : Java.Lang.Object
    {
    }
}
