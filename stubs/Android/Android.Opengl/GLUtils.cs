// Stands in for Android.Opengl.GLUtils (Mono.Android, android.opengl.GLUtils): uploading a Bitmap
// into the bound texture. There is no GPU here, so nothing is uploaded.
namespace Android.Opengl
{
    public static partial class GLUtils
    {
        public static void TexImage2D(int target, int level, Android.Graphics.Bitmap bitmap, int border)
        {
        }

        public static void TexImage2D(int target, int level, int internalformat, Android.Graphics.Bitmap bitmap, int type, int border)
        {
        }

        public static void TexSubImage2D(int target, int level, int xoffset, int yoffset, Android.Graphics.Bitmap bitmap)
        {
        }
    }
}
