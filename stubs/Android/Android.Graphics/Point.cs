// Stands in for Android.Graphics.Point, the Color(r, g, b) constructor and its int conversion, and
// Canvas.DrawCircle (Mono.Android, android.graphics).
namespace Android.Graphics
{
    public partial class Point : Java.Lang.Object
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public partial struct Color
    {
        public Color(int r, int g, int b)
            : this(unchecked((int)0xFF000000) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff))
        {
        }

        public static implicit operator int(Color color)
        {
            return color.m_argb;
        }
    }

    public partial class Canvas
    {
        public void DrawCircle(float cx, float cy, float radius, Paint paint)
        {
        }
    }
}
