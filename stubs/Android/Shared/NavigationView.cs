// Stands in for Google.Android.Material.Navigation.NavigationView (Xamarin.Google.Android.Material): the
// header views and the menu are kept; the caller raises NavigationItemSelected.
using System.Collections.Generic;
using System;

namespace Google.Android.Material.Navigation
{
    public partial class NavigationView : global::Android.Widget.FrameLayout
    {


        public partial class NavigationItemSelectedEventArgs : EventArgs
        {

        }
    }
}
