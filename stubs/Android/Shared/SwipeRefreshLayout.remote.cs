// Stands in for AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout (Xamarin.AndroidX.SwipeRefreshLayout):
// the refreshing flag and the listener are kept; the caller calls OnRefresh.
using System;

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public partial class SwipeRefreshLayout : Android.Views.ViewGroup
    {
        public SwipeRefreshLayout(Android.Content.Context context) : base(context) { }
        public SwipeRefreshLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Refreshing { get; set; }

        public IOnRefreshListener OnRefreshListener { get; private set; }

        public void SetOnRefreshListener(IOnRefreshListener listener)
        {
            OnRefreshListener = listener;
        }

        public partial interface IOnRefreshListener
        {
            void OnRefresh();
        }
    }
}
