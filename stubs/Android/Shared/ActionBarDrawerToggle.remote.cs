// Stands in for AndroidX.AppCompat.App.ActionBarDrawerToggle (Xamarin.AndroidX.AppCompat): the drawer it
// serves is kept; the hamburger icon is not drawn.
namespace AndroidX.AppCompat.App
{
    public partial class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        private readonly AndroidX.DrawerLayout.Widget.DrawerLayout m_drawerLayout;

        public ActionBarDrawerToggle(Android.App.Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            m_drawerLayout = drawerLayout;
        }

        public void SyncState()
        {
        }

        public bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            return false;
        }
    }
}
