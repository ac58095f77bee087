// Stands in for AndroidX.AppCompat.Widget.Toolbar (Xamarin.AndroidX.AppCompat): a view holding its
// title colour; nothing is drawn.
namespace AndroidX.AppCompat.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Android.Content.Context context)
            : base(context)
        {
        }

        public int TitleTextColor { get; private set; }

        public void SetTitleTextColor(int color)
        {
            TitleTextColor = color;
        }
    }
}
