namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Receives the app's foreground (OnResume) and background (OnPause) transitions relayed by
    /// LifecycleObserver.
    /// </summary>
    public interface ILifecycleCallback
    {
        void OnResume();

        void OnPause();
    }
}
