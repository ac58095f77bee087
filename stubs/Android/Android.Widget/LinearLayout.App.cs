// Stands in for more of Android.Widget.LinearLayout and Android.Widget.Orientation (Mono.Android): the
// constructors a layout-inflated subclass calls, the orientation and the horizontal gravity, kept as
// values.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{

    public partial class LinearLayout
    {
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected LinearLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Android.Views.GravityFlags HorizontalGravity { get; private set; }

        public void SetHorizontalGravity(Android.Views.GravityFlags horizontalGravity)
        {
            HorizontalGravity = horizontalGravity;
        }
    }
}
