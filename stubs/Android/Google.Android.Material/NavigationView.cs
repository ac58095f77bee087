// Stands in for Google.Android.Material.Navigation.NavigationView (Xamarin.Google.Android.Material): the
// drawer's menu, its header view and the item-selected event (no touch selects an item here).
using System;
using Android.Content;
using Android.Util;

namespace Google.Android.Material.Navigation
{
    public partial class NavigationView : global::Android.Widget.FrameLayout
    {
        public NavigationView(Context context) : base(context) { }
        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NavigationView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public NavigationView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public global::Android.Views.IMenu Menu { get; private set; }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        /// <summary>
        /// The header inflated from the layout's headerLayout; none here, as no layout is inflated.
        /// </summary>
        public virtual global::Android.Views.View GetHeaderView(int index)
        {
            return null;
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
