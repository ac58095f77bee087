// Stands in for more of AndroidX.Fragment.App.Fragment and DialogFragment's life cycle: create, start, stop,
// destroy, saved state, the options menu, and a dialog's dismiss and cancel. The caller calls them.
namespace AndroidX.Fragment.App
{
    public partial class Fragment
    {
        public virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnSaveInstanceState(Android.OS.Bundle outState) { }
        public virtual void OnCreateOptionsMenu(Android.Views.IMenu menu, Android.Views.MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(Android.Views.IMenuItem item) { return false; }
    }

    public partial class DialogFragment
    {
        public virtual void OnDismiss(Android.Content.IDialogInterface dialog) { }
        public virtual void OnCancel(Android.Content.IDialogInterface dialog) { }
    }
}
