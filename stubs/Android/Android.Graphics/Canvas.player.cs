// Stands in for Android.Graphics.Canvas's float-rectangle draw calls (Mono.Android): nothing is
// drawn here.
namespace Android.Graphics
{
    public partial class Canvas
    {
        public void DrawRect(RectF rect, Paint paint)
        {
        }
    }
}
