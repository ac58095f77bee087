// Stands in for AndroidX.AppCompat.App.AppCompatActivity's support action bar and support action mode
// (Xamarin.AndroidX.AppCompat): SetSupportActionBar keeps the toolbar; StartSupportActionMode calls the
// callback's OnCreateActionMode and OnPrepareActionMode, then OnSupportActionModeStarted.
namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity
    {
        private ActionBar m_supportActionBar;

        public ActionBar SupportActionBar
        {
            get { return m_supportActionBar; }
        }

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            m_supportActionBar = toolbar != null ? new ToolbarActionBar(toolbar) : null;
        }

        public AndroidX.AppCompat.View.ActionMode StartSupportActionMode(AndroidX.AppCompat.View.ActionMode.ICallback callback)
        {
            var mode = new AndroidX.AppCompat.View.ActionMode(this, callback);
            if (!callback.OnCreateActionMode(mode, mode.Menu))
                return null;
            callback.OnPrepareActionMode(mode, mode.Menu);
            OnSupportActionModeStarted(mode);
            return mode;
        }

        internal void SupportActionModeFinished(AndroidX.AppCompat.View.ActionMode mode)
        {
            OnSupportActionModeFinished(mode);
        }

        public virtual void OnSupportActionModeStarted(AndroidX.AppCompat.View.ActionMode mode)
        {
        }

        public virtual void OnSupportActionModeFinished(AndroidX.AppCompat.View.ActionMode mode)
        {
        }

        public virtual bool OnSupportNavigateUp()
        {
            return false;
        }

        /// <summary>
        /// Does nothing here; in AppCompat it makes the options menu be prepared again.
        /// </summary>
        public virtual void SupportInvalidateOptionsMenu()
        {
        }
    }
}
