// Stands in for Android.App.Activity's Intent, view lookup and options-menu invalidation (Mono.Android).
// No view tree is inflated from the layout here, so a lookup finds nothing.
namespace Android.App
{
    public partial class Activity
    {

    }
}
