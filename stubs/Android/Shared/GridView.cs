// Stands in for Android.Widget.GridView's column count (Mono.Android), kept as a value.
namespace Android.Widget
{
    public partial class GridView
    {
        public int NumColumns { get; set; }
    }
}
