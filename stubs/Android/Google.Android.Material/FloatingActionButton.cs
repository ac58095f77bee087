// Stands in for Google.Android.Material.FloatingActionButton.FloatingActionButton
// (Xamarin.Google.Android.Material): a round image button; its click and enabled state are the View's.
using System;
using Android.Content;
using Android.Util;

namespace Google.Android.Material.FloatingActionButton
{
    public partial class FloatingActionButton : global::Android.Widget.ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FloatingActionButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public FloatingActionButton(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
