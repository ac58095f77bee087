// Stands in for more of Android.App.Activity (Mono.Android): view lookup (no layout is inflated
// here, so nothing is found), the starting intent, the base context and the window.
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

namespace Android.Widget
{
    public partial class TextView
    {
        public bool IsSingleLine { get; private set; }

        public void SetSingleLine(bool singleLine)
        {
            IsSingleLine = singleLine;
        }
    }
}
