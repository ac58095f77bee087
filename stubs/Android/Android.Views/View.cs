// Stands in for Android.Views.View, ViewGroup and ViewGroup.LayoutParams (Mono.Android,
// android.view): the view tree kept as objects (parent, children, layout box, visibility); nothing
// is measured, drawn or shown, as there is no window here.
using System.Collections.Generic;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public partial class View : Java.Lang.Object
    {
        private readonly Android.Content.Context m_context;

        public View(Android.Content.Context context)
        {
            m_context = context;
        }

        public Android.Content.Context Context
        {
            get { return m_context; }
        }

        public IViewParent Parent { get; internal set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public ViewStates Visibility { get; set; }

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Right { get; private set; }

        public int Bottom { get; private set; }

        public int Width
        {
            get { return Right - Left; }
        }

        public int Height
        {
            get { return Bottom - Top; }
        }

        public float TranslationZ { get; set; }

        /// <summary>
        /// Only stores the box: unlike Android, a change of box calls neither OnSizeChanged nor
        /// OnLayout, and LayoutChange is not raised.
        /// </summary>
        public void Layout(int l, int t, int r, int b)
        {
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
        }

        /// <summary>
        /// No redraw is scheduled, so OnDraw does not follow as it does on Android.
        /// </summary>
        public void Invalidate()
        {
        }

        public void PostInvalidate()
        {
        }
    }

    public partial class ViewGroup : View, IViewParent
    {
        private readonly List<View> m_children = new List<View>();

        public ViewGroup(Android.Content.Context context)
            : base(context)
        {
        }

        public int ChildCount
        {
            get { return m_children.Count; }
        }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < m_children.Count ? m_children[index] : null;
        }

        public int IndexOfChild(View child)
        {
            return m_children.IndexOf(child);
        }

        /// <summary>
        /// A child without LayoutParameters keeps null here, whereas Android gives it the group's
        /// default layout parameters.
        /// </summary>
        public void AddView(View child)
        {
            AddView(child, -1);
        }

        public void AddView(View child, int index)
        {
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent.");
            if (index < 0)
                m_children.Add(child);
            else
                m_children.Insert(index, child);
            child.Parent = this;
        }

        public void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child);
        }

        public void RemoveView(View view)
        {
            if (m_children.Remove(view))
                view.Parent = null;
        }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public int Width;
            public int Height;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }
        }
    }
}
