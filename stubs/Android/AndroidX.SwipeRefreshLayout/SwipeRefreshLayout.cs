// Stands in for AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout (Xamarin.AndroidX.SwipeRefreshLayout):
// the refreshing state and the listener are kept; no pull gesture happens here.
using System;
using Android.Content;
using Android.Util;

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public partial class SwipeRefreshLayout : Android.Views.ViewGroup
    {
        private IOnRefreshListener m_listener;

        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SwipeRefreshLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Refreshing { get; set; }

        public virtual void SetOnRefreshListener(IOnRefreshListener listener)
        {
            // The listener is only stored, so nothing here ever calls its OnRefresh, unlike a pull
            // on a device.
            m_listener = listener;
        }

        public partial interface IOnRefreshListener
        {
            void OnRefresh();
        }
    }
}
