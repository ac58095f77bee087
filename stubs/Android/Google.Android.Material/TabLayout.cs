// Stands in for Google.Android.Material.Tabs.TabLayout and its Tab (Xamarin.Google.Android.Material):
// the tabs kept in order with their text; selecting a tab raises TabSelected.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;

namespace Google.Android.Material.Tabs
{
    public partial class TabLayout : global::Android.Widget.FrameLayout
    {
        private readonly List<Tab> m_tabs = new List<Tab>();

        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TabLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public TabLayout(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public Tab NewTab()
        {
            return new Tab(this);
        }

        public void AddTab(Tab tab)
        {
            // Adding the first tab selects nothing and raises no TabSelected here, unlike the
            // Material TabLayout, which selects the first tab added.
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
                // TabSelected is raised even for the tab already selected; the Material class
                // raises TabReselected for that case.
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
