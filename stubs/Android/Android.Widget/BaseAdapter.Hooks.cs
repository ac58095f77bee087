// Stands in for Android.Widget.BaseAdapter's view types and enabled items (Mono.Android).
namespace Android.Widget
{
    public abstract partial class BaseAdapter
    {
        public virtual int ViewTypeCount { get { return 1; } }
        public virtual int GetItemViewType(int position) { return 0; }
        public virtual bool AreAllItemsEnabled() { return true; }
        public virtual bool IsEnabled(int position) { return true; }
    }
}
