// Stands in for Android.Widget.HorizontalScrollView (Mono.Android, android.widget): a frame whose
// content scrolls sideways; the scroll position is kept (View.ScrollX), nothing is drawn.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public partial class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected HorizontalScrollView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
