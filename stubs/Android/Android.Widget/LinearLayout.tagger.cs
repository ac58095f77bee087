// Stands in for the inflation and JNI constructors of Android.Widget.LinearLayout (Mono.Android)
// that 046's tagger views call.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public partial class LinearLayout
    {
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public LinearLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
