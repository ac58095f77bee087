// Stands in for Android.Graphics.PorterDuffColorFilter and Android.Graphics.Drawables.VectorDrawable
// (Mono.Android): a colour filter kept as its colour and mode; a vector drawable that draws nothing here.
namespace Android.Graphics
{
    public partial class PorterDuffColorFilter : ColorFilter
    {

    }
}

namespace Android.Graphics.Drawables
{
    public partial class VectorDrawable : Drawable
    {
        public int Alpha { get; set; } = 255;

        public ColorFilter ColorFilter { get; private set; }

        public override int Opacity
        {
            get { return -3; }
        }

        public override void Draw(Canvas canvas)
        {
        }

        public override void SetAlpha(int alpha)
        {
            Alpha = alpha;
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
            ColorFilter = colorFilter;
        }
    }
}
