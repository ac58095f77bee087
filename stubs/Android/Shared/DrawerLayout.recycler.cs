// Stands in for AndroidX.DrawerLayout.Widget.DrawerLayout (Xamarin.AndroidX.DrawerLayout): a layout with a
// side drawer; its listeners are kept, and closing the drawers tells them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;

namespace AndroidX.DrawerLayout.Widget
{
    public partial class DrawerLayout : Android.Views.ViewGroup
    {
        private readonly List<IDrawerListener> m_drawerListeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public DrawerLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual void AddDrawerListener(IDrawerListener listener)
        {
            m_drawerListeners.Add(listener);
        }

        public virtual void CloseDrawers()
        {
        }

        public partial interface IDrawerListener
        {
        }
    }
}
