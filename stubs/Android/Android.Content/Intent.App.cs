// Stands in for the members of Android.Content.Intent and Context (Mono.Android) that 046's manifest
// attributes and services name: intent categories and the notification service name.
// Stands in for more of Android.Content.Intent (Mono.Android): the search and get-content actions, the
// clip data of a multiple pick, categories, data with type, and ResolveActivity (an intent for a class
// resolves; an implicit one finds no activity here).
// Stands in for Android.Content.Intent.ActionSearch, SearchManager.Query and Context.DownloadService
// (Mono.Android).
using System.Collections.Generic;

namespace Android.Content
{
    public partial class Intent
    {
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
    }

    public abstract partial class Context
    {
        public const string NotificationService = "notification";
    }
}

namespace Android.Content
{
    public partial class Intent
    {
        public const string ActionSearch = "android.intent.action.SEARCH";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE";

        private readonly List<string> m_categories = new List<string>();

        public ClipData ClipData { get; set; }

        public IList<string> Categories
        {
            get { return m_categories; }
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent AddCategory(string category)
        {
            m_categories.Add(category);
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            SetData(data);
            SetType(type);
            return this;
        }

        public ComponentName ResolveActivity(Android.Content.PM.PackageManager pm)
        {
            return ComponentType != null ? new ComponentName(ComponentType.FullName) : null;
        }
    }

    public partial class ComponentName : Java.Lang.Object
    {
        public ComponentName(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; private set; }
    }

    public partial class ClipData : Java.Lang.Object
    {
        private readonly List<Item> m_items = new List<Item>();

        public int ItemCount
        {
            get { return m_items.Count; }
        }

        public Item GetItemAt(int index)
        {
            return m_items[index];
        }

        public void AddItem(Item item)
        {
            m_items.Add(item);
        }

        public partial class Item : Java.Lang.Object
        {
            public Item(Android.Net.Uri uri)
            {
                Uri = uri;
            }

            public Android.Net.Uri Uri { get; private set; }
        }
    }
}

namespace Android.Content
{

    public abstract partial class Context
    {
        public const string DownloadService = "download";
    }
}

namespace Android.App
{
    public partial class SearchManager : Java.Lang.Object
    {
        public const string Query = "query";
    }
}
