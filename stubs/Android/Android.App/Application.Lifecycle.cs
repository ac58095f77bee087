// Stands in for Android.App.Application.IActivityLifecycleCallbacks and
// RegisterActivityLifecycleCallbacks (Mono.Android): the registered listeners are kept; the system
// that would call them does not run here.
using System.Collections.Generic;

namespace Android.App
{
    public partial class Application
    {
        private readonly List<IActivityLifecycleCallbacks> m_activityLifecycleCallbacks = new List<IActivityLifecycleCallbacks>();

        public IList<IActivityLifecycleCallbacks> ActivityLifecycleCallbacks
        {
            get { return m_activityLifecycleCallbacks; }
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            m_activityLifecycleCallbacks.Add(callback);
        }

        public partial interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Android.OS.Bundle savedInstanceState);

            void OnActivityDestroyed(Activity activity);

            void OnActivityPaused(Activity activity);

            void OnActivityResumed(Activity activity);

            void OnActivitySaveInstanceState(Activity activity, Android.OS.Bundle outState);

            void OnActivityStarted(Activity activity);

            void OnActivityStopped(Activity activity);
        }
    }
}
