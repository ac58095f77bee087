namespace Renmevik.Application.EasyCapture
{
    using Android.App;
    using Android.OS;

    using Renmevik.Control.MonoDroid.Presenter;

    /// <summary>
    /// Keeps the PresenterUIHandler's ActivityContext on the activity in the foreground: each
    /// resumed activity becomes the context the controller routes from and shows dialogs on.
    /// </summary>
    public class ActivityResumedCallback : Java.Lang.Object, Android.App.Application.IActivityLifecycleCallbacks
    {
        private readonly PresenterUIHandler m_uiHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityResumedCallback"/> class.
        /// </summary>
        /// <param name="uiHandler">The handler whose ActivityContext follows the resumed activity.</param>
        public ActivityResumedCallback(PresenterUIHandler uiHandler)
        {
            m_uiHandler = uiHandler;
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
        }

        public void OnActivityDestroyed(Activity activity)
        {
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityStarted(Activity activity)
        {
        }

        public void OnActivityStopped(Activity activity)
        {
        }

        /// <summary>
        /// Called when the activity is resumed: it is now the one in front.
        /// </summary>
        /// <param name="activity">Activity.</param>
        public void OnActivityResumed(Activity activity)
        {
            m_uiHandler.ActivityContext = activity;
        }
    }
}
