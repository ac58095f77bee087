// Stands in for Android.App.Activity's view lookup and options-menu refresh (Mono.Android): no layout is
// inflated here, so the content view holds no views to find.
namespace Android.App
{
    public partial class Activity
    {
        public T FindViewById<T>(int id) where T : Android.Views.View
        {
            return FindViewById(id) as T;
        }

        public Android.Views.View FindViewById(int id)
        {
            return null;
        }

        public virtual void InvalidateOptionsMenu()
        {
        }
    }
}
