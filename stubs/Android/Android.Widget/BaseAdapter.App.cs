// Stands in for Android.Widget.BaseAdapter as a list and spinner adapter (Mono.Android): its drop-down
// row is its row unless a subclass says otherwise; its JNI constructor.
// Stands in for Android.Widget.BaseAdapter's constructors (Mono.Android).
using System;

namespace Android.Widget
{
    public abstract partial class BaseAdapter : IListAdapter, ISpinnerAdapter
    {
        protected BaseAdapter()
        {
        }

        protected BaseAdapter(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public virtual Android.Views.View GetDropDownView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }
    }
}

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
