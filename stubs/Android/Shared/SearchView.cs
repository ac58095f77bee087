// Stands in for AndroidX.AppCompat.Widget.SearchView (Xamarin.AndroidX.AppCompat), Android.App.SearchManager's
// searchable info, Android.Content.ComponentName, Context.SearchService, Activity.ComponentName and
// Fragment.OnOptionsMenuClosed (Mono.Android, Xamarin.AndroidX.Fragment): the searchable configuration is
// kept as a value; no search runs here.
using System;

namespace AndroidX.AppCompat.Widget
{
    public partial class SearchView : Android.Widget.LinearLayout
    {
        public SearchView(Android.Content.Context context) : base(context) { }

        public Android.App.SearchableInfo SearchableInfo { get; private set; }

        public void SetSearchableInfo(Android.App.SearchableInfo searchable)
        {
            SearchableInfo = searchable;
        }
    }
}

namespace Android.App
{
    public sealed partial class SearchableInfo : Java.Lang.Object
    {
        internal SearchableInfo(Android.Content.ComponentName searchActivity)
        {
            SearchActivity = searchActivity;
        }

        public Android.Content.ComponentName SearchActivity { get; private set; }
    }

    public partial class SearchManager : Java.Lang.Object
    {
        /// <summary>
        /// This always gives a new SearchableInfo; Android's SearchManager returns null when the
        /// activity declares no searchable metadata.
        /// </summary>
        public SearchableInfo GetSearchableInfo(Android.Content.ComponentName componentName)
        {
            return new SearchableInfo(componentName);
        }
    }

    public partial class Activity
    {
        public Android.Content.ComponentName ComponentName
        {
            get { return new Android.Content.ComponentName(this, GetType()); }
        }
    }
}

namespace Android.Content
{
    public sealed partial class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, Type type)
        {
            PackageName = context.PackageName;
            // This is the .NET full type name, whereas Mono.Android's ComponentName(Context, Type)
            // uses the Java class name that the type is registered under.
            ClassName = type.FullName;
        }

        public string PackageName { get; private set; }

    }

    public abstract partial class Context
    {
        public const string SearchService = "search";
    }
}

namespace AndroidX.Fragment.App
{
    public partial class Fragment
    {
        public virtual void OnOptionsMenuClosed(Android.Views.IMenu menu) { }
    }
}
