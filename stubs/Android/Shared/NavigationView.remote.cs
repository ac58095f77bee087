// Stands in for Google.Android.Material.Navigation.NavigationView (Xamarin.Google.Android.Material): the
// header views and the menu are kept; the caller raises NavigationItemSelected.
using System;
using System.Collections.Generic;

namespace Google.Android.Material.Navigation
{
    public partial class NavigationView : global::Android.Widget.FrameLayout
    {
        private readonly List<global::Android.Views.View> m_headers = new List<global::Android.Views.View>();

        public NavigationView(global::Android.Content.Context context) : base(context) { }
        public NavigationView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public global::Android.Views.IMenu Menu { get; set; }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public global::Android.Views.View GetHeaderView(int index)
        {
            return index >= 0 && index < m_headers.Count ? m_headers[index] : null;
        }

        public partial class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, global::Android.Views.IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }

            public bool Handled { get; set; }

            public global::Android.Views.IMenuItem MenuItem { get; private set; }
        }
    }
}
