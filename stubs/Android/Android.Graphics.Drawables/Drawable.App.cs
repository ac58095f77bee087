// Stands in for Android.Graphics.Drawables.Drawable's intrinsic size (Mono.Android): a drawable
// without a bitmap has none (-1), as on Android.
namespace Android.Graphics.Drawables
{
    public abstract partial class Drawable
    {
        public virtual int IntrinsicWidth
        {
            get { return -1; }
        }

        public virtual int IntrinsicHeight
        {
            get { return -1; }
        }
    }
}
