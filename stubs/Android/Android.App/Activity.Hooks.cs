// Stands in for more of Android.App.Activity's life cycle (Mono.Android): start, stop, saved state, new
// intents, configuration changes, the options menu and touch dispatch. The caller calls them.
namespace Android.App
{
    public partial class Activity
    {
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        protected virtual void OnSaveInstanceState(Android.OS.Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Android.OS.Bundle savedInstanceState) { }
        protected virtual void OnNewIntent(Android.Content.Intent intent) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual bool OnCreateOptionsMenu(Android.Views.IMenu menu) { return false; }
        public virtual bool OnOptionsItemSelected(Android.Views.IMenuItem item) { return false; }
        public virtual void OnOptionsMenuClosed(Android.Views.IMenu menu) { }
        public virtual bool OnTouchEvent(Android.Views.MotionEvent e) { return false; }
        public virtual bool DispatchTouchEvent(Android.Views.MotionEvent ev) { return OnTouchEvent(ev); }
    }
}
