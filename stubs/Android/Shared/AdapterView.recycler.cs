// Stands in for Android.Widget.AdapterView with its ItemClick and ItemSelected events (Mono.Android): a view
// whose children come from an adapter; the events are raised by the caller (no touch here).
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public abstract partial class AdapterView : Android.Views.ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected AdapterView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, Android.Views.View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }
            public Android.Views.View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public partial class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, Android.Views.View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }
            public Android.Views.View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }
    }
}
