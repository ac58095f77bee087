// Stands in for Android.Widget.HorizontalScrollView (Mono.Android): nothing scrolls here.
using System;

namespace Android.Widget
{
    public partial class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Android.Content.Context context) : base(context) { }
        public HorizontalScrollView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
