// Stands in for Android.Graphics.Canvas, SaveFlags, PorterDuff, ColorFilter and Format (Mono.Android,
// android.graphics): the 2D drawing surface of a Bitmap or a view. There is no rasteriser here: the
// draw calls draw nothing and the clip is not kept; Save/Restore give Android's save counts.
namespace Android.Graphics
{
    public partial class Canvas : Java.Lang.Object
    {
        private int m_saveCount = 1;

        public Canvas()
        {
        }

        public Canvas(Bitmap bitmap)
        {
            Width = bitmap.Width;
            Height = bitmap.Height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int Save()
        {
            return m_saveCount++;
        }

        public int Save(SaveFlags saveFlags)
        {
            return Save();
        }

        public void Restore()
        {
            if (m_saveCount <= 1)
                throw new Java.Lang.IllegalStateException("Underflow in restore");
            m_saveCount--;
        }

        public void Concat(Matrix matrix)
        {
        }

        public void Translate(float dx, float dy)
        {
        }

        public void Scale(float sx, float sy)
        {
        }

        public bool ClipRect(float left, float top, float right, float bottom)
        {
            return true;
        }

        public void DrawColor(Color color, PorterDuff.Mode mode)
        {
        }

        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint)
        {
        }

        public void DrawRect(float left, float top, float right, float bottom, Paint paint)
        {
        }

        public void DrawOval(RectF oval, Paint paint)
        {
        }

        public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint)
        {
        }

        public void DrawPath(Path path, Paint paint)
        {
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        {
        }
    }

    public partial class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            Clear = 0,
            Src = 1,
            Dst = 2,
            SrcOver = 3,
            SrcAtop = 9,
        }
    }

    [System.Flags]
    public enum SaveFlags
    {
        Matrix = 1,
        Clip = 2,
        All = 31,
    }

    public partial class ColorFilter : Java.Lang.Object
    {
    }

    /// <summary>
    /// Stands in for Android.Graphics.Format (Mono.Android's enum of android.graphics.PixelFormat).
    /// </summary>
    public enum Format
    {
        Unknown = 0,
        Translucent = -3,
        Transparent = -2,
        Opaque = -1,
        Rgba8888 = 1,
    }
}
