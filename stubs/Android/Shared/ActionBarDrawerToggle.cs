// Stands in for AndroidX.AppCompat.App.ActionBarDrawerToggle (Xamarin.AndroidX.AppCompat): ties the action
// bar's home button to a DrawerLayout; nothing is drawn here.
// Stands in for AndroidX.AppCompat.App.ActionBarDrawerToggle (Xamarin.AndroidX.AppCompat): the drawer it
// serves is kept; the hamburger icon is not drawn.
using System;

namespace AndroidX.AppCompat.App
{
    public partial class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {

    }
}

namespace AndroidX.AppCompat.App
{
    public partial class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {

    }
}
