// Stands in for Android.Graphics.PorterDuffColorFilter, Color.Red and ImageView.SetColorFilter
// (Mono.Android): the tint is kept as a value; nothing is drawn here.
namespace Android.Graphics
{
    public partial class PorterDuffColorFilter : ColorFilter
    {

    }

    public partial struct Color
    {
        public static Color Red
        {
            get { return new Color(255, 0, 0); }
        }
    }
}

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
