// Stands in for more of Android.Views.View and ViewGroup (Mono.Android): background colour, generated
// ids, bring-to-front (moves the view last among its siblings), the X position, long-clickable and
// descendant focusability, kept as values; Android.Views.DescendantFocusability.
using System.Threading;

namespace Android.Views
{
    public enum DescendantFocusability
    {
        BeforeDescendants = 131072,
        AfterDescendants = 262144,
        BlockDescendants = 393216,
    }

    public partial class View
    {
        private static int s_nextGeneratedId = 1;

        public Android.Graphics.Color BackgroundColor { get; private set; }

        public bool LongClickable { get; set; }

        public float TranslationX { get; set; }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
            BackgroundColor = color;
        }

        public static int GenerateViewId()
        {
            return Interlocked.Increment(ref s_nextGeneratedId) - 1;
        }

        public virtual void BringToFront()
        {
            var parent = Parent as ViewGroup;
            if (parent != null)
            {
                parent.RemoveView(this);
                parent.AddView(this);
            }
        }

        public float GetX()
        {
            return Left + TranslationX;
        }
    }

    public partial class ViewGroup
    {
        public DescendantFocusability DescendantFocusability { get; set; }
    }
}
