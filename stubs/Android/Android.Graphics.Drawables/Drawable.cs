// Stands in for Android.Graphics.Drawables.Drawable, BitmapDrawable and ShapeDrawable
// (Mono.Android, android.graphics.drawable): something that draws itself on a Canvas within its
// bounds, shown or hidden.
namespace Android.Graphics.Drawables
{
    public abstract partial class Drawable : Java.Lang.Object
    {
        private bool m_isVisible = true;

        public abstract void Draw(Canvas canvas);

        public abstract int Opacity { get; }

        public abstract void SetAlpha(int alpha);

        public abstract void SetColorFilter(ColorFilter colorFilter);

        public bool IsVisible
        {
            get { return m_isVisible; }
        }

        /// <summary>
        /// Shows or hides the drawable; true when that changed its visibility.
        /// </summary>
        public virtual bool SetVisible(bool visible, bool restart)
        {
            bool changed = m_isVisible != visible;
            m_isVisible = visible;
            if (changed)
                InvalidateSelf();
            return changed;
        }

        public Rect Bounds { get; set; } = new Rect();

        public void SetBounds(int left, int top, int right, int bottom)
        {
            Bounds = new Rect(left, top, right, bottom);
        }

        /// <summary>
        /// Empty here; on Android it asks the drawable's callback, such as its view, to redraw.
        /// </summary>
        public void InvalidateSelf()
        {
        }
    }

    public partial class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; private set; }

        public override void Draw(Canvas canvas)
        {
            if (Bitmap != null)
                canvas.DrawBitmap(Bitmap, null, Bounds, null);
        }

        public override int Opacity
        {
            get { return (int)Format.Translucent; }
        }

        /// <summary>
        /// Ignored here; Android's BitmapDrawable applies the alpha to its paint.
        /// </summary>
        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }
    }

    public partial class ShapeDrawable : Drawable
    {
        public ShapeDrawable()
        {
            Paint = new Paint();
        }

        public Paint Paint { get; private set; }

        /// <summary>
        /// Draws nothing here, unlike Android, which fills its shape with Paint.
        /// </summary>
        public override void Draw(Canvas canvas)
        {
        }

        public override int Opacity
        {
            get { return (int)Format.Translucent; }
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }
    }
}
