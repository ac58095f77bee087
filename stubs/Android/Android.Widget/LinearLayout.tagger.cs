// Stands in for the inflation and JNI constructors of Android.Widget.LinearLayout (Mono.Android)
// that 046's tagger views call.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public partial class LinearLayout
    {
    }
}
