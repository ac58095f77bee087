// Stands in for AndroidX.AppCompat.Widget.Toolbar (Xamarin.AndroidX.AppCompat): the activity's action bar
// view; its title colour is kept as a value.
using System;
using Android.Content;
using Android.Util;

namespace AndroidX.AppCompat.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Toolbar(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int TitleTextColor { get; private set; }

        public virtual void SetTitleTextColor(int color)
        {
            TitleTextColor = color;
        }
    }
}
