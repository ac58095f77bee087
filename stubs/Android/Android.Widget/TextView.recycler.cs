// Stands in for Android.Widget.TextView's colour and typeface, EditText's select-all-on-focus, ImageView's
// colour filter and ListView's visible positions (Mono.Android): values kept; no list is laid out here.
namespace Android.Widget
{
    public partial class TextView
    {
        public Android.Graphics.Color TextColor { get; private set; }

        public Android.Graphics.Typeface Typeface { get; private set; }

        public Android.Graphics.TypefaceStyle TypefaceStyle { get; private set; }

        public virtual void SetTextColor(Android.Graphics.Color color)
        {
            TextColor = color;
        }

        public virtual void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style)
        {
            Typeface = tf;
            TypefaceStyle = style;
        }
    }

    public partial class EditText
    {
        public bool SelectAllOnFocus { get; private set; }

        public void SetSelectAllOnFocus(bool selectAllOnFocus)
        {
            SelectAllOnFocus = selectAllOnFocus;
        }
    }

    public partial class ImageView
    {
        public Android.Graphics.ColorFilter ColorFilter { get; private set; }

        public void SetColorFilter(Android.Graphics.ColorFilter cf)
        {
            ColorFilter = cf;
        }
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
