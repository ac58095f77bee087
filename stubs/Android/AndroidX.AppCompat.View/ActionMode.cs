// Stands in for AndroidX.AppCompat.View.ActionMode and ActionMode.ICallback (Xamarin.AndroidX.AppCompat):
// the support contextual action bar, started by AppCompatActivity.StartSupportActionMode; kept as an
// object (title, menu). Finish calls the callback's OnDestroyActionMode and the activity's
// OnSupportActionModeFinished, as AppCompat does.
using Android.Views;

namespace AndroidX.AppCompat.View
{
    public partial class ActionMode : Java.Lang.Object
    {
        private readonly ICallback m_callback;
        private readonly AndroidX.AppCompat.App.AppCompatActivity m_activity;
        private readonly IMenu m_menu = new Android.Views.MenuStandIn();
        private bool m_finished;

        internal ActionMode(AndroidX.AppCompat.App.AppCompatActivity activity, ICallback callback)
        {
            m_activity = activity;
            m_callback = callback;
        }

        public virtual string Title { get; set; }

        public virtual string Subtitle { get; set; }

        public virtual IMenu Menu
        {
            get { return m_menu; }
        }

        public virtual void Invalidate()
        {
            m_callback.OnPrepareActionMode(this, m_menu);
        }

        public virtual void Finish()
        {
            if (m_finished)
                return;
            m_finished = true;
            m_callback.OnDestroyActionMode(this);
            m_activity.SupportActionModeFinished(this);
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
