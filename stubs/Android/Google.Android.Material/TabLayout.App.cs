// Stands in for Google.Android.Material.Tabs.TabLayout (Xamarin.Google.Android.Material): the tabs are
// kept in order; selecting one raises TabSelected, nothing is drawn.
using System.Collections.Generic;
using System;

namespace Google.Android.Material.Tabs
{
    public partial class TabLayout
    {


        public partial class Tab : Java.Lang.Object
        {

        }

        public partial class TabSelectedEventArgs : EventArgs
        {

        }
    }
}
