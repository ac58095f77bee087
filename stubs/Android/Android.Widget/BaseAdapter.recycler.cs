// Stands in for Android.Widget.BaseAdapter's constructors (Mono.Android), the JNI one included.
using System;

namespace Android.Widget
{
    public abstract partial class BaseAdapter
    {
    }
}
