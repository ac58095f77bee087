// Stands in for more of Android.App.Activity (Mono.Android): the starting intent, the content view and
// the lookup of its views, the action-mode hooks, activities started for a result (kept), the result
// set for the caller, and InvalidateOptionsMenu (no menu is drawn here).
// Stands in for more of Android.App.Activity (Mono.Android): view lookup (no layout is inflated
// here, so nothing is found), the starting intent, the base context and the window.
// Stands in for Android.App.Activity.RequestPermissions (Mono.Android): no user is asked here, so
// no answer comes back.
namespace Android.App
{
    public partial class Activity
    {
        public Android.Content.Intent Intent { get; set; }

        public Android.Views.View ContentView { get; private set; }

        public Android.Content.Context BaseContext
        {
            get { return this; }
        }

        public Result ResultCode { get; private set; }

        public Android.Content.Intent ResultData { get; private set; }

        public int LastRequestCode { get; private set; }

        public virtual void SetContentView(Android.Views.View view)
        {
            ContentView = view;
        }

        public Android.Views.View FindViewById(int id)
        {
            return ContentView != null ? ContentView.FindViewById(id) : null;
        }

        public T FindViewById<T>(int id) where T : Android.Views.View
        {
            return FindViewById(id) as T;
        }

        public void StartActivityForResult(Android.Content.Intent intent, int requestCode)
        {
            LastRequestCode = requestCode;
            StartActivity(intent);
        }

        public void SetResult(Result resultCode)
        {
            ResultCode = resultCode;
        }

        public void SetResult(Result resultCode, Android.Content.Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void OnActionModeStarted(Android.Views.ActionMode mode)
        {
        }

        public virtual void OnActionModeFinished(Android.Views.ActionMode mode)
        {
        }

        public virtual void InvalidateOptionsMenu()
        {
        }
    }
}

namespace Android.App
{
    public partial class Activity
    {
        private Android.Views.Window m_window;

        public Android.Views.Window Window
        {
            get { return m_window ?? (m_window = new Android.Views.Window()); }
        }

    }

    public partial class Dialog
    {
        public Android.Views.View FindViewById(int id)
        {
            return null;
        }

        public T FindViewById<T>(int id) where T : Android.Views.View
        {
            return null;
        }
    }

    public partial class Application
    {
        public Application()
        {
        }

        protected Application(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }
    }
}

namespace Android.Content
{
    public abstract partial class Context
    {
        public const string LayoutInflaterService = "layout_inflater";

        private ContentResolver m_contentResolver;

        public virtual ContentResolver ContentResolver
        {
            get { return m_contentResolver ?? (m_contentResolver = new ContentResolver()); }
        }

        public virtual Context CreateConfigurationContext(Android.Content.Res.Configuration overrideConfiguration)
        {
            return this;
        }
    }

    public partial class Intent
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryAppBrowser = "android.intent.category.APP_BROWSER";

        public Intent(string action, Android.Net.Uri uri)
            : this(action)
        {
            SetData(uri);
        }

        public static Intent MakeMainSelectorActivity(string selectorAction, string selectorCategory)
        {
            return new Intent(selectorAction);
        }
    }
}

namespace Android.Content.Res
{
    public partial class Configuration
    {
        public int DensityDpi;
    }
}

namespace Android.Util
{
    public partial class DisplayMetrics
    {
        public float Xdpi;
    }
}

namespace Android.Views
{
    public partial class Window
    {
        private WindowManagerLayoutParams m_attributes = new WindowManagerLayoutParams();

        public WindowManagerLayoutParams Attributes
        {
            get { return m_attributes; }
            set { m_attributes = value; }
        }
    }

    public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams()
            : base(MatchParent, MatchParent)
        {
        }
    }
}

namespace Android.App
{
    public partial class Activity
    {
        public void RequestPermissions(string[] permissions, int requestCode)
        {
        }
    }
}
