// Stands in for AndroidX.DrawerLayout.Widget.DrawerLayout (Xamarin.AndroidX.DrawerLayout): the lock mode
// and the listeners are kept; no drawer slides here.
using System;
using System.Collections.Generic;

namespace AndroidX.DrawerLayout.Widget
{
    public partial class DrawerLayout : Android.Views.ViewGroup
    {
        public const int LockModeUnlocked = 0;
        public const int LockModeLockedClosed = 1;

        private readonly List<IDrawerListener> m_listeners = new List<IDrawerListener>();

        public DrawerLayout(Android.Content.Context context) : base(context) { }
        public DrawerLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int DrawerLockMode { get; private set; }

        public void SetDrawerLockMode(int lockMode)
        {
            DrawerLockMode = lockMode;
        }

        public void AddDrawerListener(IDrawerListener listener)
        {
            m_listeners.Add(listener);
        }

        public void CloseDrawers()
        {
        }

        public partial interface IDrawerListener
        {
        }
    }
}
