// Stands in for Android.Widget.ImageView.SetColorFilter and Android.Graphics.PorterDuffColorFilter
// (Mono.Android): the filter is kept.

namespace Android.Graphics
{
    public partial class PorterDuffColorFilter : ColorFilter
    {

    }
}
