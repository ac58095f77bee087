// Stands in for Android.Graphics.Paint (Mono.Android, android.graphics.Paint), PathEffect and
// DashPathEffect: the drawing attributes. There are no fonts here: text measures 0 wide with empty
// bounds.
namespace Android.Graphics
{
    public partial class Paint : Java.Lang.Object
    {
        /// <summary>
        /// Keeps paint attributes as plain values; nothing here draws or measures.
        /// </summary>
        public enum Style
        {
            Fill = 0,
            Stroke = 1,
            FillAndStroke = 2,
        }

        public enum Align
        {
            Left = 0,
            Center = 1,
            Right = 2,
        }

        private Style m_style = Style.Fill;

        public Paint()
        {
        }

        public bool AntiAlias { get; set; }

        public Color Color { get; set; }

        public float StrokeWidth { get; set; }

        public float TextSize { get; set; }

        public Align TextAlign { get; set; }

        public PathEffect PathEffect { get; private set; }

        public void SetARGB(int a, int r, int g, int b)
        {
            Color = Color.Argb(a, r, g, b);
        }

        public void SetStyle(Style style)
        {
            m_style = style;
        }

        public Style GetStyle()
        {
            return m_style;
        }

        public PathEffect SetPathEffect(PathEffect effect)
        {
            PathEffect = effect;
            return effect;
        }

        /// <summary>
        /// Gives 0 here; Android measures the text's advance width in the paint's font and size.
        /// </summary>
        public float MeasureText(string text)
        {
            return 0f;
        }

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            bounds.Left = bounds.Top = bounds.Right = bounds.Bottom = 0;
        }
    }

    public partial class PathEffect : Java.Lang.Object
    {
    }

    public partial class DashPathEffect : PathEffect
    {
        public DashPathEffect(float[] intervals, float phase)
        {
        }
    }
}
