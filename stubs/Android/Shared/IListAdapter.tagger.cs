// Stands in for Android.Widget.IListAdapter (Mono.Android, android.widget.ListAdapter): what a
// list or grid view takes as its adapter; every BaseAdapter is one.
namespace Android.Widget
{
    public partial interface IListAdapter
    {
    }

    public abstract partial class BaseAdapter : IListAdapter
    {
    }
}
