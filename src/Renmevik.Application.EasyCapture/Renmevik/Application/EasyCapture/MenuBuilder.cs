/*
 * Fills Android menus from lists of MenuDesc values: as plain items, as a replaceable group, or as
 * a group inside a submenu. It also tints items to show them as enabled or disabled. Each builder
 * adds items in list order with order 0, sets an icon only when one is given, and applies each
 * item's ShowAsAction.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;

using Resource = Renmevik.Application.EasyCapture.Resource;

namespace Renmevik.Application.EasyCapture
{
    public static class MenuBuilder
    {
        /// <summary>
        /// Describes one menu item; an Icon of 0 means no icon. The channel constructor uses the
        /// RSS channel icon and stores the logo URL and channel id, while the other two
        /// constructors leave those empty and 0.
        /// </summary>
        public struct MenuDesc
        {
            public int Id;
            public string Title;
            public ShowAsAction ShowAsAction;
            public int Icon;
            public long ChannelId;
            public string ChannelLogoUrl;

            public MenuDesc(int id, string title, int iconRes)
            {
                this.Id = id;
                this.Title = title;
                this.Icon = iconRes;
                this.ShowAsAction = ShowAsAction.Never;
                this.ChannelLogoUrl = string.Empty;
                this.ChannelId = 0;
            }

            public MenuDesc(int id, string title, int iconRes, ShowAsAction showAsAction)
            {
                this.Id = id;
                this.Title = title;
                this.Icon = iconRes;
                this.ShowAsAction = showAsAction;
                this.ChannelLogoUrl = string.Empty;
                this.ChannelId = 0;
            }

            public MenuDesc(int id, string title, string channelLogoUrl, long channelId)
            {
                this.Id = id;
                this.Title = title;
                this.Icon = Resource.Drawable.rssChannelIcon;
                this.ShowAsAction = ShowAsAction.Never;
                this.ChannelLogoUrl = channelLogoUrl;
                this.ChannelId = channelId;
            }
        }

        /// <summary>
        /// Adds to group 0 without removing anything first, so calling it twice on the same menu
        /// adds the items twice.
        /// </summary>
        public static void Build(Context context, IMenu menu, IEnumerable<MenuDesc> menuDescs)
        {
            foreach (var item in menuDescs)
            {
                var menuItem = menu.Add(0, item.Id, 0, item.Title);
                if (item.Icon != 0)
                    menuItem.SetIcon(UIHelper.GetDrawable(context, item.Icon));
                menuItem.SetShowAsAction(item.ShowAsAction);
            }
        }

        public static void BuildWithGroup(Context context, int groupid, IMenu menu, IEnumerable<MenuDesc> menuDescs)
        {
            // Removing the group first lets the same menu be rebuilt without duplicate items.
            menu.RemoveGroup(groupid);
            foreach (var item in menuDescs)
            {
                var menuItem = menu.Add(groupid, item.Id, 0, item.Title);
                if (item.Icon != 0)
                    menuItem.SetIcon(UIHelper.GetDrawable(context, item.Icon));
                menuItem.SetCheckable(true);
                menuItem.SetShowAsAction(item.ShowAsAction);
            }
            // Items are made checkable individually, then the group is made non-checkable, so no
            // drawer item stays checked (NavigationHelpers unchecks the tapped item too).
            menu.SetGroupCheckable(groupid, false, true);
        }

        public static void BuildWithGroupInSubMenu(Context context, int groupid, IMenu menu, IEnumerable<MenuDesc> menuDescs, string subMenuLabel)
        {
            menu.RemoveGroup(groupid);
            // The submenu entry itself belongs to groupid with item id 0, so RemoveGroup on the
            // next build removes it together with its items.
            var subMenu = menu.AddSubMenu(groupid, 0, 0, subMenuLabel);
            foreach (var item in menuDescs)
            {
                var menuItem = subMenu.Add(groupid, item.Id, 0, item.Title);
                if (item.Icon != 0)
                    menuItem.SetIcon(UIHelper.GetDrawable(context, item.Icon));
                menuItem.SetShowAsAction(item.ShowAsAction);
            }
        }
        /// <summary>
        /// Unknown ids are ignored. Only vector icons are tinted: an enabled icon is fully opaque
        /// (alpha 255), and a disabled one keeps 26 of 255, about 10%.
        /// </summary>
        public static void EnableAndGreyMenuItem(IMenu menu, int itemId, bool enabled, Color tintColor)
        {
            // The using blocks release the managed wrappers for the item and its drawable once the
            // changes are applied.
            using (var menuitem = menu.FindItem(itemId))
            {
                if (menuitem != null)
                {
                    menuitem.SetEnabled(enabled);

                    using (var iconDrawable = menuitem.Icon as Android.Graphics.Drawables.VectorDrawable)
                    {
                        if (iconDrawable != null)
                        {
                            iconDrawable.SetColorFilter(new PorterDuffColorFilter(tintColor, PorterDuff.Mode.SrcAtop));
                            iconDrawable.Alpha = enabled ? 255 : 26;
                        }
                    }
                }
            }
        }
    }
}
