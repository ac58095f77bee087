// Stands in for AndroidX.AppCompat.View.ActionMode (Xamarin.AndroidX.AppCompat): a contextual action bar
// with a title and a menu; Finish hands the mode back to its callback's OnDestroyActionMode hook.
namespace AndroidX.AppCompat.View
{
    public abstract partial class ActionMode : Java.Lang.Object
    {
        public virtual string Title { get; set; }

        public virtual string Subtitle { get; set; }

        public abstract Android.Views.IMenu Menu { get; }

        public abstract void Finish();

        public virtual void Invalidate()
        {
        }

        public partial interface ICallback
        {
            bool OnActionItemClicked(ActionMode mode, Android.Views.IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, Android.Views.IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, Android.Views.IMenu menu);
        }
    }
}
