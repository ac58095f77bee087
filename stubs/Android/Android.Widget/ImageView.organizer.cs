// Stands in for Android.Widget.ImageView.SetColorFilter (Mono.Android): the filter is kept.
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
