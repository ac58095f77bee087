// Stands in for Google.Android.Material.Navigation.NavigationView (Xamarin.Google.Android.Material): the
// drawer's menu and header views kept as objects; a selection comes from the caller
// (SelectItem raises NavigationItemSelected, as a tap would).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Google.Android.Material.Navigation
{
    public partial class NavigationView : global::Android.Widget.FrameLayout
    {
        /// <summary>
        /// Negative indexes throw ArgumentOutOfRangeException from the list, and headers are kept
        /// in this list rather than added as child views.
        /// </summary>
        private readonly IMenu m_menu = new global::Android.Views.MenuStandIn();
        private readonly List<View> m_headers = new List<View>();

        public NavigationView(Context context) : base(context) { }
        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NavigationView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected NavigationView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public virtual IMenu Menu
        {
            get { return m_menu; }
        }

        public int HeaderCount
        {
            get { return m_headers.Count; }
        }

        public View GetHeaderView(int index)
        {
            // An index below zero throws here, while Android's header layout gives null for any
            // index outside its children.
            return index < m_headers.Count ? m_headers[index] : null;
        }

        public void AddHeaderView(View view)
        {
            m_headers.Add(view);
        }

        public void RemoveHeaderView(View view)
        {
            m_headers.Remove(view);
        }

        public View InflateHeaderView(int res)
        {
            var view = global::Android.Views.LayoutInflater.From(Context).Inflate(res, this, false);
            m_headers.Add(view);
            return view;
        }

        public bool SelectItem(IMenuItem menuItem)
        {
            var args = new NavigationItemSelectedEventArgs(true, menuItem);
            NavigationItemSelected?.Invoke(this, args);
            return args.Handled;
        }

        public partial class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }

            public bool Handled { get; set; }

            public IMenuItem MenuItem { get; private set; }
        }
    }
}
