// Stands in for AndroidX.DrawerLayout.Widget.DrawerLayout (Xamarin.AndroidX.DrawerLayout): the lock mode
// and the listeners are kept; no drawer slides here.
using System;
using System.Collections.Generic;

namespace AndroidX.DrawerLayout.Widget
{
    public partial class DrawerLayout : Android.Views.ViewGroup
    {

    }
}
