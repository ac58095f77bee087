// Stands in for Google.Android.Material.Tabs.TabLayout (Xamarin.Google.Android.Material): the tabs are
// kept in order; selecting one raises TabSelected, nothing is drawn.
using System;
using System.Collections.Generic;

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
