// Stands in for AndroidX.DrawerLayout.Widget.DrawerLayout (Xamarin.AndroidX.DrawerLayout): a layout with a
// side drawer kept as an object (open or closed, lock mode); opening and closing tell the drawer
// listeners, nothing slides.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.DrawerLayout.Widget
{
    public partial class DrawerLayout : ViewGroup
    {
        public const int LockModeUnlocked = 0;
        public const int LockModeLockedClosed = 1;
        public const int LockModeLockedOpen = 2;

        private readonly List<IDrawerListener> m_listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public DrawerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected DrawerLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int DrawerLockMode { get; private set; }

        public bool IsOpen { get; private set; }

        public void AddDrawerListener(IDrawerListener listener)
        {
            m_listeners.Add(listener);
        }

        public void RemoveDrawerListener(IDrawerListener listener)
        {
            m_listeners.Remove(listener);
        }

        public void SetDrawerLockMode(int lockMode)
        {
            DrawerLockMode = lockMode;
            if (lockMode == LockModeLockedClosed)
                CloseDrawers();
            else if (lockMode == LockModeLockedOpen)
                OpenDrawer((int)GravityFlags.Start);
        }

        /// <summary>
        /// The gravity is ignored and the one open flag is returned, unlike AndroidX, which checks
        /// the drawer at that gravity.
        /// </summary>
        public bool IsDrawerOpen(int drawerGravity)
        {
            return IsOpen;
        }

        public void OpenDrawer(int gravity)
        {
            // A drawer locked closed is not opened here, though AndroidX still opens it on this
            // call; listeners get OnDrawerOpened at once, with no slide or state-change calls.
            if (IsOpen || DrawerLockMode == LockModeLockedClosed)
                return;
            IsOpen = true;
            foreach (var listener in m_listeners.ToArray())
                listener.OnDrawerOpened(this);
        }

        public void CloseDrawer(int gravity)
        {
            CloseDrawers();
        }

        public void CloseDrawers()
        {
            if (!IsOpen || DrawerLockMode == LockModeLockedOpen)
                return;
            IsOpen = false;
            foreach (var listener in m_listeners.ToArray())
                listener.OnDrawerClosed(this);
        }

        public partial interface IDrawerListener
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }
    }
}
