// Stands in for AndroidX.AppCompat.Widget.PopupMenu (Xamarin.AndroidX.AppCompat): a menu anchored to a view,
// with its item-click and dismiss events; no menu is shown here, the caller raises the events.
using System;

namespace AndroidX.AppCompat.Widget
{
    public partial class PopupMenu : Java.Lang.Object
    {
        private readonly Android.Views.View m_anchor;

        public PopupMenu(Android.Content.Context context, Android.Views.View anchor)
        {
            m_anchor = anchor;
        }

        public Android.Views.IMenu Menu { get; private set; }

        public event EventHandler<DismissEventArgs> DismissEvent;

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public virtual void Show()
        {
        }

        public partial class DismissEventArgs : EventArgs
        {
            public DismissEventArgs(PopupMenu menu)
            {
                Menu = menu;
            }

            public PopupMenu Menu { get; private set; }
        }

        public partial class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, Android.Views.IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }

            public Android.Views.IMenuItem Item { get; private set; }
        }
    }
}
