// Stands in for the members of Android.Widget.ListView (Mono.Android) that 046's match navigator
// uses: its adapter, the item-click event and scrolling to a row (nothing scrolls here).
using System;

namespace Android.Widget
{
    public partial class ListView
    {
        public IListAdapter Adapter { get; set; }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public void SmoothScrollToPosition(int position)
        {
        }
    }
}
