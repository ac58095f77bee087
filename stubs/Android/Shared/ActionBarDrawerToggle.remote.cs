// Stands in for AndroidX.AppCompat.App.ActionBarDrawerToggle (Xamarin.AndroidX.AppCompat): the drawer it
// serves is kept; the hamburger icon is not drawn.
namespace AndroidX.AppCompat.App
{
    public partial class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {

    }
}
