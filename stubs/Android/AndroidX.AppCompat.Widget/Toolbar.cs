// Stands in for AndroidX.AppCompat.Widget.Toolbar (Xamarin.AndroidX.AppCompat): the action bar view of an
// AppCompatActivity, kept as an object (title, subtitle, colours); nothing is drawn.
using System;
using Android.Content;
using Android.Util;

namespace AndroidX.AppCompat.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Toolbar(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public int TitleTextColor { get; private set; }

        public int SubtitleTextColor { get; private set; }

        public void SetTitleTextColor(int color)
        {
            TitleTextColor = color;
        }

        public void SetSubtitleTextColor(int color)
        {
            SubtitleTextColor = color;
        }
    }
}
