// Stands in for AndroidX.AppCompat.App.AppCompatActivity.StartSupportActionMode (Xamarin.AndroidX.AppCompat):
// the mode hands itself to the callback's create hook, and Finish to its destroy hook. No action bar
// stands here, so the mode's menu is none.
namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity
    {
        public AndroidX.AppCompat.View.ActionMode StartSupportActionMode(AndroidX.AppCompat.View.ActionMode.ICallback callback)
        {
            SupportActionMode mode = new SupportActionMode(callback);
            if (!callback.OnCreateActionMode(mode, mode.Menu))
                return null;
            callback.OnPrepareActionMode(mode, mode.Menu);
            return mode;
        }

        private sealed class SupportActionMode : AndroidX.AppCompat.View.ActionMode
        {
            private readonly AndroidX.AppCompat.View.ActionMode.ICallback m_callback;

            public SupportActionMode(AndroidX.AppCompat.View.ActionMode.ICallback callback)
            {
                m_callback = callback;
            }

            public override string Title { get; set; }

            public override Android.Views.IMenu Menu
            {
                get { return null; }
            }

            public override void Invalidate()
            {
                m_callback.OnPrepareActionMode(this, Menu);
            }

            public override void Finish()
            {
                m_callback.OnDestroyActionMode(this);
            }
        }
    }
}
