// Stands in for Android.Views.ActionMode and ActionMode.ICallback (Mono.Android): a contextual action bar
// kept as an object (title, menu); Finish calls the callback's OnDestroyActionMode, as Android does.
namespace Android.Views
{
    public abstract partial class ActionMode : Java.Lang.Object
    {
        public virtual string Title { get; set; }

        public virtual string Subtitle { get; set; }

        public abstract IMenu Menu { get; }

        public abstract void Finish();

        public virtual void Invalidate()
        {
        }

        public partial interface ICallback
        {
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }
    }
}
