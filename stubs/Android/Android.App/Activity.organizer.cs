// Stands in for more of Android.App.Activity (Mono.Android): the starting intent, the content view and
// the lookup of its views, the action-mode hooks, activities started for a result (kept), the result
// set for the caller, and InvalidateOptionsMenu (no menu is drawn here).
namespace Android.App
{
    public partial class Activity
    {
        public Android.Content.Intent Intent { get; set; }

        public Android.Views.View ContentView { get; private set; }

        public Android.Content.Context BaseContext
        {
            get { return this; }
        }

        public Result ResultCode { get; private set; }

        public Android.Content.Intent ResultData { get; private set; }

        public int LastRequestCode { get; private set; }

        public virtual void SetContentView(Android.Views.View view)
        {
            ContentView = view;
        }

        public Android.Views.View FindViewById(int id)
        {
            return ContentView != null ? ContentView.FindViewById(id) : null;
        }

        public T FindViewById<T>(int id) where T : Android.Views.View
        {
            return FindViewById(id) as T;
        }

        public void StartActivityForResult(Android.Content.Intent intent, int requestCode)
        {
            LastRequestCode = requestCode;
            StartActivity(intent);
        }

        public void SetResult(Result resultCode)
        {
            ResultCode = resultCode;
        }

        public void SetResult(Result resultCode, Android.Content.Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void OnActionModeStarted(Android.Views.ActionMode mode)
        {
        }

        public virtual void OnActionModeFinished(Android.Views.ActionMode mode)
        {
        }

        public virtual void InvalidateOptionsMenu()
        {
        }
    }
}
