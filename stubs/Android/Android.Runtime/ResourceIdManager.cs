// Stand-in for Mono.Android's Android.Runtime.ResourceIdManager (called members only).
namespace Android.Runtime
{
    public static partial class ResourceIdManager
    {
        // On a device this rewrites library resource ids to the app's; the stand-in has no resources to rewrite.
        public static void UpdateIdValues()
        {
        }
    }
}
