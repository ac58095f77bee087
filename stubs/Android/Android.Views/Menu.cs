// Stands in for Android.Views.IMenu, IMenuItem, ISubMenu and ShowAsAction (Mono.Android): a menu kept as
// a list of items (group, id, order, title, icon, checked and enabled state); nothing is drawn.
// MenuStandIn (internal) is the menu the stand-in's navigation view and action modes hand to the code.
using System;
using System.Collections.Generic;

namespace Android.Views
{
    /// <summary>
    /// A menu here is a flat list of item objects, each able to hold a nested submenu; nothing is
    /// drawn or inflated. Items stay in the order they were added, where Android places them by
    /// their order value, and Add with only a title gives group, id and order 0.
    /// </summary>
    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
        WithText = 4,
        CollapseActionView = 8,
    }

    public partial interface IMenu : IDisposable
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        ISubMenu AddSubMenu(string title);
        ISubMenu AddSubMenu(int groupId, int itemId, int order, string title);
        void RemoveItem(int id);
        void RemoveGroup(int groupId);
        void SetGroupCheckable(int group, bool checkable, bool exclusive);
        void SetGroupVisible(int group, bool visible);
        void SetGroupEnabled(int group, bool enabled);
        void Clear();
    }

    public partial interface IMenuItem : IDisposable
    {
        int GroupId { get; }
        int Order { get; }
        string TitleFormatted { get; }
        Android.Graphics.Drawables.Drawable Icon { get; }
        bool IsCheckable { get; }
        bool IsChecked { get; }
        bool IsEnabled { get; }
        bool IsVisible { get; }
        bool HasSubMenu { get; }
        ISubMenu SubMenu { get; }
        View ActionView { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Android.Graphics.Drawables.Drawable icon);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetActionView(View view);
        void SetShowAsAction(ShowAsAction actionEnum);
    }

    public partial interface ISubMenu : IMenu
    {
        IMenuItem Item { get; }
        ISubMenu SetHeaderTitle(string title);
    }

    internal class MenuStandIn : Java.Lang.Object, IMenu
    {
        private readonly List<MenuItemStandIn> m_items = new List<MenuItemStandIn>();

        public int Size() { return m_items.Count; }

        public IMenuItem GetItem(int index) { return m_items[index]; }

        public IMenuItem FindItem(int id)
        {
            foreach (var item in m_items)
            {
                if (item.ItemId == id)
                    return item;
                if (item.SubMenu != null)
                {
                    var found = item.SubMenu.FindItem(id);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        public IMenuItem Add(string title) { return Add(0, 0, 0, title); }

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItemStandIn(groupId, itemId, order, title);
            m_items.Add(item);
            return item;
        }

        public ISubMenu AddSubMenu(string title) { return AddSubMenu(0, 0, 0, title); }

        public ISubMenu AddSubMenu(int groupId, int itemId, int order, string title)
        {
            var item = (MenuItemStandIn)Add(groupId, itemId, order, title);
            var subMenu = new SubMenuStandIn(item);
            item.SubMenuValue = subMenu;
            return subMenu;
        }

        public void RemoveItem(int id) { m_items.RemoveAll(i => i.ItemId == id); }

        public void RemoveGroup(int groupId) { m_items.RemoveAll(i => i.GroupId == groupId); }

        /// <summary>
        /// The exclusive flag is dropped: Android makes such a group single-choice, so checking one
        /// item unchecks the rest, but here SetChecked touches only its own item.
        /// </summary>
        public void SetGroupCheckable(int group, bool checkable, bool exclusive)
        {
            foreach (var item in m_items.FindAll(i => i.GroupId == group))
                item.SetCheckable(checkable);
        }

        public void SetGroupVisible(int group, bool visible)
        {
            foreach (var item in m_items.FindAll(i => i.GroupId == group))
                item.SetVisible(visible);
        }

        public void SetGroupEnabled(int group, bool enabled)
        {
            foreach (var item in m_items.FindAll(i => i.GroupId == group))
                item.SetEnabled(enabled);
        }

        public void Clear() { m_items.Clear(); }
    }

    internal class SubMenuStandIn : MenuStandIn, ISubMenu
    {
        internal SubMenuStandIn(IMenuItem item) { Item = item; }

        public IMenuItem Item { get; private set; }

        /// <summary>
        /// Renames the parent item, where Android sets a header shown over the submenu and leaves
        /// the item's title as it is.
        /// </summary>
        public ISubMenu SetHeaderTitle(string title)
        {
            Item.SetTitle(title);
            return this;
        }
    }

    internal class MenuItemStandIn : Java.Lang.Object, IMenuItem
    {
        internal MenuItemStandIn(int groupId, int itemId, int order, string title)
        {
            GroupId = groupId;
            ItemId = itemId;
            Order = order;
            TitleFormatted = title;
        }

        internal SubMenuStandIn SubMenuValue;

        public int ItemId { get; private set; }
        public int GroupId { get; private set; }
        public int Order { get; private set; }
        public string TitleFormatted { get; private set; }
        public Android.Graphics.Drawables.Drawable Icon { get; private set; }
        public int IconResource { get; private set; }
        public bool IsCheckable { get; private set; }
        public bool IsChecked { get; private set; }
        public bool IsEnabled { get; private set; } = true;
        public bool IsVisible { get; private set; } = true;
        public bool HasSubMenu { get { return SubMenuValue != null; } }
        public ISubMenu SubMenu { get { return SubMenuValue; } }
        public View ActionView { get; private set; }
        public ShowAsAction ShowAsAction { get; private set; }

        public IMenuItem SetTitle(string title) { TitleFormatted = title; return this; }
        /// <summary>
        /// Icon reads null after this, where Android loads the drawable from the resource id.
        /// </summary>
        public IMenuItem SetIcon(int iconRes) { IconResource = iconRes; Icon = null; return this; }
        public IMenuItem SetIcon(Android.Graphics.Drawables.Drawable icon) { Icon = icon; IconResource = 0; return this; }
        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }
        public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public void SetShowAsAction(ShowAsAction actionEnum) { ShowAsAction = actionEnum; }
    }
}
