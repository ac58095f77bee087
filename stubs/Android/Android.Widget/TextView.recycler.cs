// Stands in for Android.Widget.TextView's colour and typeface, EditText's select-all-on-focus, ImageView's
// colour filter and ListView's visible positions (Mono.Android): values kept; no list is laid out here.
namespace Android.Widget
{
    public partial class TextView
    {
        public Android.Graphics.Color TextColor { get; private set; }

        public Android.Graphics.TypefaceStyle TypefaceStyle { get; private set; }

    }

    public partial class ListView
    {
        public int FirstVisiblePosition
        {
            get { return 0; }
        }

        public int LastVisiblePosition
        {
            get { return ChildCount - 1; }
        }
    }
}
