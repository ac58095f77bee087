// Stands in for Android.Widget.BaseAdapter's constructors (Mono.Android).
using System;

namespace Android.Widget
{

    public abstract partial class BaseAdapter<T>
    {
        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
