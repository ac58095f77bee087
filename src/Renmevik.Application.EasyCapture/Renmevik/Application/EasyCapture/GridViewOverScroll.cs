/*
 * A grid view that registers itself as its own scroll listener and, while OverScrollDetectEnabled
 * is true, raises OverScrollCanceled whenever the list scrolls or its scroll state becomes idle or
 * fling. OnOverScrolled is overridden with an empty body that does not call the base
 * implementation.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Renmevik.Application.EasyCapture
{

    public class GridViewOverScroll : GridView, AbsListView.IOnScrollListener
    {
        public GridViewOverScroll(Context context) : base(context)
        {
            // Each constructor attaches this instance as the scroll listener, so the two listener
            // callbacks below run on every construction path, including inflation from XML
            // layouts.
            SetOnScrollListener(this);
        }

        public GridViewOverScroll(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetOnScrollListener(this);
        }


        public GridViewOverScroll(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            SetOnScrollListener(this);
        }

        public event Action OverScrollCanceled;

        public event Action OverScrollTop;

        public event Action OverScrollBottom;

        public bool OverScrollDetectEnabled { get; set; }

        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            if (OverScrollDetectEnabled)
            {
                if (OverScrollCanceled != null)
                {
                    OverScrollCanceled();
                }
            }
        }

        public void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
        {
            if (OverScrollDetectEnabled)
            {
                if (OverScrollCanceled != null)
                {
                    // TouchScroll is excluded, so a drag in progress does not cancel; only a
                    // settled or flung list does.
                    if (scrollState == ScrollState.Idle || scrollState == ScrollState.Fling)
                    {
                        OverScrollCanceled();
                    }
                }
            }
        }

        protected override void OnOverScrolled(int scrollX, int scrollY, bool clampedX, bool clampedY)
        {
        }
    }
}
