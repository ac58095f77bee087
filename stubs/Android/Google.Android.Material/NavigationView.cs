// Stands in for Google.Android.Material.Navigation.NavigationView (Xamarin.Google.Android.Material): the
// drawer's menu, its header view and the item-selected event (no touch selects an item here).
using System;
using Android.Content;
using Android.Util;

namespace Google.Android.Material.Navigation
{
    public partial class NavigationView : global::Android.Widget.FrameLayout
    {

        public partial class NavigationItemSelectedEventArgs : EventArgs
        {

        }
    }
}
