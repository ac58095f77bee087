// Stands in for the Android.Transitions namespace (Mono.Android, android.transition), which 046's
// match navigator views import; none of its members is called, so the class stands empty.
namespace Android.Transitions
{
    public partial class TransitionManager : Java.Lang.Object
    {
    }
}
