// Stands in for Android.Graphics.Canvas's float-rectangle draw calls (Mono.Android): nothing is
// drawn here.
// Stands in for Android.Graphics.Canvas.DrawColor(Color) (Mono.Android), which 046's colour
// filter button calls: the colour fills the canvas as DrawColor with the source-over mode.
namespace Android.Graphics
{
    public partial class Canvas
    {
        public void DrawRect(RectF rect, Paint paint)
        {
        }
    }
}

namespace Android.Graphics
{
    public partial class Canvas
    {
        public void DrawColor(Color color)
        {
            DrawColor(color, PorterDuff.Mode.SrcOver);
        }
    }
}
