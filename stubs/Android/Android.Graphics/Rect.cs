// Stands in for Android.Graphics.Rect and RectF (Mono.Android): integer and float rectangles by
// their edges.
namespace Android.Graphics
{
    public partial class Rect : Java.Lang.Object
    {
        /// <summary>
        /// Keeps rectangles as four edge fields; Width() is Right - Left and Height() is Bottom -
        /// Top.
        /// </summary>
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Width()
        {
            return Right - Left;
        }

        public int Height()
        {
            return Bottom - Top;
        }
    }

    public partial class RectF : Java.Lang.Object
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
