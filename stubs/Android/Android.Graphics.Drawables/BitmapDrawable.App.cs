// Stands in for Android.Graphics.Drawables.BitmapDrawable(Resources, Bitmap) (Mono.Android).
namespace Android.Graphics.Drawables
{
    public partial class BitmapDrawable
    {
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap)
            : this(bitmap)
        {
        }
    }
}
