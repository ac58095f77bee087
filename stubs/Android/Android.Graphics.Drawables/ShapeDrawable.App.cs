// Stands in for the members of Android.Graphics.Drawables.ShapeDrawable (Mono.Android) that 046's
// match navigator uses: the shape it fills and its intrinsic size.
namespace Android.Graphics.Drawables
{
    public partial class ShapeDrawable
    {
        public ShapeDrawable(Android.Graphics.Drawables.Shapes.Shape shape) : this()
        {
            Shape = shape;
        }

        public Android.Graphics.Drawables.Shapes.Shape Shape { get; set; }

        private int m_intrinsicWidth = -1;

        private int m_intrinsicHeight = -1;

        public void SetIntrinsicWidth(int width)
        {
            m_intrinsicWidth = width;
        }

        public void SetIntrinsicHeight(int height)
        {
            m_intrinsicHeight = height;
        }
    }
}
