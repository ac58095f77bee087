// Stands in for Android.Widget.Spinner (Mono.Android): a drop-down list; its adapter, prompt and selected
// position are kept as values.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public partial class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public Spinner(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public BaseAdapter Adapter { get; set; }

        public string Prompt { get; set; }

        public int SelectedItemPosition { get; private set; }

        public virtual void SetSelection(int position)
        {
            SelectedItemPosition = position;
        }
    }
}
