// Stands in for Android.Widget.GridView.Adapter (Mono.Android), which 046's match navigator rows
// set.
namespace Android.Widget
{
    public partial class GridView
    {
        public IListAdapter Adapter { get; set; }
    }
}
