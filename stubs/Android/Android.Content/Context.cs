// Stands in for Android.Content.Context (Mono.Android): the running program seen as an Android
// application; its package is the program's entry assembly, its system services are read from this
// machine.
using System.Reflection;
using Android.Content.PM;
using Android.Net;
using Android.OS;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";

        public virtual Context ApplicationContext
        {
            get { return Android.App.Application.Context; }
        }

        public virtual string PackageName
        {
            get { return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name; }
        }

        public virtual ApplicationInfo ApplicationInfo
        {
            get { return new ApplicationInfo(Build.VERSION.SdkInt); }
        }

        /// <summary>
        /// The app's cache directory on external storage: here a folder named after the package
        /// in this machine's temporary directory.
        /// </summary>
        public virtual Java.IO.File ExternalCacheDir
        {
            get { return new Java.IO.File(System.IO.Path.Combine(System.IO.Path.GetTempPath(), PackageName, "cache")); }
        }

        /// <summary>
        /// Broadcasts the intent to the receivers registered for it; no other app runs here, so
        /// none receives it.
        /// </summary>
        public virtual void SendBroadcast(Intent intent)
        {
        }

        public virtual PackageManager PackageManager
        {
            get { return new PackageManager(); }
        }

        /// <summary>
        /// The system service of that name, or null for a name this machine has no service for.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == ConnectivityService)
                return new ConnectivityManager();
            if (name == LayoutInflaterService)
                return new Android.Views.LayoutInflater(this);
            if (name == InputMethodService)
                return new Android.Views.InputMethods.InputMethodManager();
            if (name == SearchService)
                return new Android.App.SearchManager();
            return null;
        }
    }
}
