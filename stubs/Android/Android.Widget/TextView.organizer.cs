// Stands in for more of Android.Widget.TextView and EditText (Mono.Android): width, text colour, single
// line and select-all-on-focus, kept as values; and Android.Text.Method.ScrollingMovementMethod.
namespace Android.Widget
{
    public partial class TextView
    {
        public int RequestedWidth { get; private set; }

        public int CurrentTextColor { get; private set; }

        public void SetWidth(int pixels)
        {
            RequestedWidth = pixels;
        }

        public void SetTextColor(Android.Graphics.Color color)
        {
            CurrentTextColor = color.ToArgb();
        }
    }

    public partial class EditText
    {
        public bool SingleLine { get; private set; }

        public bool SelectAllOnFocus { get; private set; }

        public void SetSingleLine(bool singleLine)
        {
            SingleLine = singleLine;
        }

        public void SetSelectAllOnFocus(bool selectAllOnFocus)
        {
            SelectAllOnFocus = selectAllOnFocus;
        }
    }
}

namespace Android.Text.Method
{
    public partial class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }
}
