// Stands in for AndroidX.DrawerLayout.Widget.DrawerLayout (Xamarin.AndroidX.DrawerLayout): a layout with a
// side drawer; its listeners are kept, and closing the drawers tells them.
// Stands in for AndroidX.DrawerLayout.Widget.DrawerLayout (Xamarin.AndroidX.DrawerLayout): the lock mode
// and the listeners are kept; no drawer slides here.
using System.Collections.Generic;
using System;
using Android.Content;
using Android.Util;

namespace AndroidX.DrawerLayout.Widget
{
    public partial class DrawerLayout : Android.Views.ViewGroup
    {
        private readonly List<IDrawerListener> m_drawerListeners = new List<IDrawerListener>();

    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public partial class DrawerLayout : Android.Views.ViewGroup
    {

    }
}
