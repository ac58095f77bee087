// Stands in for Android.Widget.ImageView.SetColorFilter (Mono.Android): the filter is kept.
namespace Android.Widget
{
    public partial class ImageView
    {

    }
}
