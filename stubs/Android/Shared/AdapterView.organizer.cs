// Stands in for Android.Widget.AdapterView and its ItemClickEventArgs (Mono.Android), and the ItemClick
// event of AbsListView (ListView, GridView): a click comes from the caller (PerformItemClick).
using System;

namespace Android.Widget
{
    public abstract partial class AdapterView : Android.Views.ViewGroup
    {
        protected AdapterView(Android.Content.Context context) : base(context) { }

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, Android.Views.View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }
            public Android.Views.View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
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
