// Stands in for Android.Widget.AdapterView and its ItemClickEventArgs (Mono.Android), and the ItemClick
// event of AbsListView (ListView, GridView): a click comes from the caller (PerformItemClick).
// Stands in for Android.Widget.AdapterView with its ItemClick and ItemSelected events (Mono.Android): a view
// whose children come from an adapter; the events are raised by the caller (no touch here).
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public abstract partial class AdapterView : Android.Views.ViewGroup
    {

        public partial class ItemClickEventArgs : EventArgs
        {

        }
    }

    public partial class AbsListView
    {
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public bool PerformItemClick(Android.Views.View view, int position, long id)
        {
            var handler = ItemClick;
            if (handler == null)
                return false;
            handler(this, new AdapterView.ItemClickEventArgs(null, view, position, id));
            return true;
        }
    }
}

namespace Android.Widget
{
    public abstract partial class AdapterView : Android.Views.ViewGroup
    {

        public partial class ItemClickEventArgs : EventArgs
        {

        }

        public partial class ItemSelectedEventArgs : EventArgs
        {

        }
    }
}
