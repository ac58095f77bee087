// Stands in for AndroidX.AppCompat.App.ActionBarDrawerToggle (Xamarin.AndroidX.AppCompat): ties the action
// bar's home button to a DrawerLayout; nothing is drawn here.
using System;

namespace AndroidX.AppCompat.App
{
    public partial class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        private readonly AndroidX.DrawerLayout.Widget.DrawerLayout m_drawerLayout;

        public ActionBarDrawerToggle(Android.App.Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            m_drawerLayout = drawerLayout;
        }

        public virtual void SyncState()
        {
        }

        /// <summary>
        /// True when the item is the home button, which toggles the drawer.
        /// </summary>
        public virtual bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            return item != null && item.ItemId == Android.Resource.Id.Home;
        }
    }
}
