// Stands in for Android.Text.Style.StyleSpan and Android.Graphics.TypefaceStyle (Mono.Android): the
// style is kept; nothing is drawn.
namespace Android.Text.Style
{
    public partial class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(Android.Graphics.TypefaceStyle style)
        {
            Style = style;
        }

        public Android.Graphics.TypefaceStyle Style { get; private set; }
    }
}
