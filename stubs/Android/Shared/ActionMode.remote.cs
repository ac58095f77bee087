// Stands in for Android.Views.ActionMode and AndroidX.AppCompat.View.ActionMode with their ICallback
// (Mono.Android, Xamarin.AndroidX.AppCompat), and Activity's action-mode hooks: the title and the menu
// are kept; the caller raises the callbacks.
namespace Android.Views
{
    public abstract partial class ActionMode : Java.Lang.Object
    {
        public abstract string Title { get; set; }

        public abstract IMenu Menu { get; }

        public abstract void Finish();

        public abstract void Invalidate();

        public partial interface ICallback
        {
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }
    }
}

namespace AndroidX.AppCompat.View
{
    public abstract partial class ActionMode : Java.Lang.Object
    {
        public abstract string Title { get; set; }

        public abstract Android.Views.IMenu Menu { get; }

        public abstract void Finish();

        public abstract void Invalidate();

        public partial interface ICallback
        {
            bool OnActionItemClicked(ActionMode mode, Android.Views.IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, Android.Views.IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, Android.Views.IMenu menu);
        }
    }
}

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
