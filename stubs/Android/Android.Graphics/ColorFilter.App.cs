// Stands in for Android.Graphics.PorterDuffColorFilter, RectF's empty constructor, Canvas.DrawRect(RectF),
// Typeface and TypefaceStyle (Mono.Android): values kept, nothing is drawn.
namespace Android.Graphics
{
    public partial class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; private set; }

        public PorterDuff.Mode Mode { get; private set; }
    }

    public partial class RectF
    {
        public RectF()
        {
        }
    }

    public partial class Typeface : Java.Lang.Object
    {
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }
}
