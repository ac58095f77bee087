// Stands in for AndroidX.AppCompat.Widget.Toolbar (Xamarin.AndroidX.AppCompat): the title colour is kept.
using System;

namespace AndroidX.AppCompat.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Android.Content.Context context) : base(context) { }
        public Toolbar(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int TitleTextColor { get; private set; }

        public void SetTitleTextColor(int color)
        {
            TitleTextColor = color;
        }
    }
}
