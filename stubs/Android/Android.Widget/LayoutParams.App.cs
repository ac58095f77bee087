// Stands in for Android.Views.ViewGroup.MarginLayoutParams and the LayoutParams of FrameLayout and
// RelativeLayout (Mono.Android): a child's size and margins kept as values.
namespace Android.Views
{
    public partial class ViewGroup
    {
        public partial class MarginLayoutParams : LayoutParams
        {
            public int LeftMargin;
            public int TopMargin;
            public int RightMargin;
            public int BottomMargin;

            public MarginLayoutParams(int width, int height) : base(width, height) { }
        }
    }
}

namespace Android.Widget
{
    public partial class FrameLayout
    {
        public new partial class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public partial class RelativeLayout
    {
        public new partial class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }
}
