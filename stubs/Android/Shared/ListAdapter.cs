// Stands in for Android.Widget.IListAdapter, the adapters of ListView and GridView, ListView's choice
// mode and selection, GridView's columns and item clicks, ChoiceMode, and Spinner (Mono.Android): kept as
// values; an item click comes from the caller (PerformItemClick).
using System;

namespace Android.Widget
{

    public partial interface IListAdapter
    {
        int Count { get; }
    }

    public abstract partial class BaseAdapter : IListAdapter
    {
    }

    public partial class ListView
    {

        public int SelectedItemPosition { get; private set; } = -1;

        public void SetSelection(int position)
        {
            SelectedItemPosition = position;
        }
    }

    public partial class GridView
    {

        public int NumColumns { get; set; }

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
