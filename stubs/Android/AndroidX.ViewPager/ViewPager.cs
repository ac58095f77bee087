// Stands in for AndroidX.ViewPager.Widget (Xamarin.AndroidX.ViewPager): ViewPager with its adapter,
// current page and PageSelected event, and the abstract PagerAdapter. Nothing is drawn or swiped.
using System;

namespace AndroidX.ViewPager.Widget
{
    public partial class ViewPager : Android.Views.ViewGroup
    {
        private int m_currentItem;

        public ViewPager(Android.Content.Context context)
            : base(context)
        {
        }

        public PagerAdapter Adapter { get; set; }

        public int CurrentItem
        {
            get { return m_currentItem; }
            set { SetCurrentItem(value, false); }
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (m_currentItem == item)
            {
                return;
            }
            // Any value is kept as given, unlike AndroidX, which clamps it to 0 through Count − 1
            // and ignores the call when there is no adapter or no page.
            m_currentItem = item;
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        public partial class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; private set; }
        }
    }

    public abstract partial class PagerAdapter : Java.Lang.Object
    {
        protected PagerAdapter()
        {
        }

        protected PagerAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue);

        public virtual Java.Lang.Object InstantiateItem(Android.Views.ViewGroup container, int position)
        {
            throw new NotSupportedException();
        }

        public virtual void DestroyItem(Android.Views.ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            throw new NotSupportedException();
        }
    }
}
