// Stands in for Android.Graphics.Drawables.Shapes.Shape and OvalShape (Mono.Android,
// android.graphics.drawable.shapes): the outline a ShapeDrawable fills.
namespace Android.Graphics.Drawables.Shapes
{
    public abstract partial class Shape : Java.Lang.Object
    {
    }

    public partial class OvalShape : Shape
    {
        public OvalShape()
        {
        }
    }
}
