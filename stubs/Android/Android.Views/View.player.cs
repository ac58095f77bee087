// Stands in for Android.Views.View's scrolling, touch listener and draw flags
// (Mono.Android): values are kept; scrolling calls the view's OnScrollChanged hook as Android does.
namespace Android.Views
{
    public partial class View
    {
        private IOnTouchListener m_onTouchListener;
        private int m_scrollX;
        private int m_scrollY;
        private bool m_willNotDraw;

        public partial interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public void SetOnTouchListener(IOnTouchListener l)
        {
            m_onTouchListener = l;
        }

        public int ScrollX
        {
            get { return m_scrollX; }
            set { ScrollTo(value, m_scrollY); }
        }

        public int ScrollY
        {
            get { return m_scrollY; }
            set { ScrollTo(m_scrollX, value); }
        }

        public virtual void ScrollTo(int x, int y)
        {
            if (x == m_scrollX && y == m_scrollY)
                return;
            int oldX = m_scrollX;
            int oldY = m_scrollY;
            m_scrollX = x;
            m_scrollY = y;
            OnScrollChanged(x, y, oldX, oldY);
        }

        protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
        }

        public bool HorizontalScrollBarEnabled { get; set; } = true;

        public bool Clickable { get; set; }

        public void SetWillNotDraw(bool willNotDraw)
        {
            m_willNotDraw = willNotDraw;
        }

        public bool WillNotDraw()
        {
            return m_willNotDraw;
        }
    }
}

namespace Android.Views
{
    public partial class View
    {

        public float TranslationY { get; set; }

        public float Elevation { get; set; }
    }

    public partial class ViewGroup
    {
        public void RemoveViewAt(int index)
        {
            RemoveView(GetChildAt(index));
        }

        public void RemoveAllViews()
        {
            while (ChildCount > 0)
                RemoveViewAt(ChildCount - 1);
        }
    }

    public enum TextAlignment
    {
        Inherit = 0,
        Gravity = 1,
        TextStart = 2,
        TextEnd = 3,
        Center = 4,
    }
}
