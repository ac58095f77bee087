// Stands in for Activity's action-mode hooks (Mono.Android): the caller calls them.
namespace Android.App
{
    public partial class Activity
    {
        public virtual void OnActionModeStarted(Android.Views.ActionMode mode)
        {
        }

        public virtual void OnActionModeFinished(Android.Views.ActionMode mode)
        {
        }
    }
}
