// Stands in for Android.App.Activity (Mono.Android, android.app.Activity): a screen of the app,
// with its window manager (the screen stand-in of Android.Views.Display).
namespace Android.App
{
    public partial class Activity : Android.Content.Context
    {
        private readonly DefaultWindowManager m_windowManager = new DefaultWindowManager();

        public virtual Android.Views.IWindowManager WindowManager
        {
            get { return m_windowManager; }
        }

        private class DefaultWindowManager : Java.Lang.Object, Android.Views.IWindowManager
        {
            private readonly Android.Views.Display m_display = new Android.Views.Display();

            public Android.Views.Display DefaultDisplay
            {
                get { return m_display; }
            }
        }
    }
}
