// Stands in for Android.Widget.TextView's line counts, width, text colour and ellipsizing, CheckedTextView,
// TextUtils.TruncateAt and ScrollingMovementMethod (Mono.Android): kept as values.
namespace Android.Widget
{
    public partial class TextView
    {
        public int Lines { get; private set; }

        public int MaxLines { get; private set; }

        public int TextWidth { get; private set; }

        public void SetLines(int lines)
        {
            Lines = lines;
        }

        public void SetMaxLines(int maxLines)
        {
            MaxLines = maxLines;
        }

        public void SetWidth(int pixels)
        {
            TextWidth = pixels;
        }

    }
}

namespace Android.Text.Method
{
    public partial class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }
}

namespace Android.Widget
{
    public partial class TextView
    {
        public Android.Text.TextUtils.TruncateAt Ellipsize { get; set; }
    }

    public partial class CheckedTextView : TextView
    {
        public CheckedTextView(Android.Content.Context context) : base(context) { }
    }
}

namespace Android.Text
{
    public static partial class TextUtils
    {
        public sealed partial class TruncateAt : Java.Lang.Object
        {
            public static readonly TruncateAt Start = new TruncateAt();
            public static readonly TruncateAt Middle = new TruncateAt();
            public static readonly TruncateAt End = new TruncateAt();
            public static readonly TruncateAt Marquee = new TruncateAt();
        }
    }
}
