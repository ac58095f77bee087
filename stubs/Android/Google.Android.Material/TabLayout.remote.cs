// Stands in for Google.Android.Material.Tabs.TabLayout (Xamarin.Google.Android.Material): the tabs are
// kept in order; selecting one raises TabSelected, nothing is drawn.
using System;
using System.Collections.Generic;

namespace Google.Android.Material.Tabs
{
    public partial class TabLayout : global::Android.Widget.HorizontalScrollView
    {
        private readonly List<Tab> m_tabs = new List<Tab>();

        public TabLayout(global::Android.Content.Context context) : base(context) { }
        public TabLayout(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public Tab NewTab()
        {
            return new Tab(this);
        }

        public void AddTab(Tab tab)
        {
            m_tabs.Add(tab);
        }

        public void RemoveAllTabs()
        {
            m_tabs.Clear();
        }

        public Tab GetTabAt(int index)
        {
            return index >= 0 && index < m_tabs.Count ? m_tabs[index] : null;
        }

        public partial class Tab : Java.Lang.Object
        {
            private readonly TabLayout m_parent;

            internal Tab(TabLayout parent)
            {
                m_parent = parent;
            }

            public string Text { get; private set; }

            public int Position
            {
                get { return m_parent.m_tabs.IndexOf(this); }
            }

            public Tab SetText(string text)
            {
                Text = text;
                return this;
            }

            public void Select()
            {
                m_parent.TabSelected?.Invoke(m_parent, new TabSelectedEventArgs(this));
            }
        }

        public partial class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; private set; }
        }
    }
}
