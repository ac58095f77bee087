// Stands in for Android.Widget.ImageView.SetColorFilter and Android.Graphics.PorterDuffColorFilter
// (Mono.Android): the filter is kept.
namespace Android.Widget
{
    public partial class ImageView
    {
        public Android.Graphics.ColorFilter ColorFilter { get; private set; }

        public void SetColorFilter(Android.Graphics.ColorFilter cf)
        {
            ColorFilter = cf;
        }
    }
}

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
}
