// Stands in for AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout (Xamarin.AndroidX.SwipeRefreshLayout):
// the refreshing flag and the listener are kept; the caller calls OnRefresh.
using System;

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public partial class SwipeRefreshLayout : Android.Views.ViewGroup
    {

        public IOnRefreshListener OnRefreshListener { get; private set; }

    }
}
