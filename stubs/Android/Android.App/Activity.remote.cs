// Stands in for Android.App.Activity's Intent, view lookup and options-menu invalidation (Mono.Android).
// No view tree is inflated from the layout here, so a lookup finds nothing.
namespace Android.App
{
    public partial class Activity
    {
        public virtual Android.Content.Intent Intent { get; set; }

        public Android.Views.View FindViewById(int id)
        {
            return null;
        }

        public T FindViewById<T>(int id) where T : Android.Views.View
        {
            return null;
        }

        public virtual void InvalidateOptionsMenu()
        {
        }
    }
}
