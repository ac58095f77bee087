// Stands in for Android.Graphics.Shader, BitmapShader and Paint.SetShader (Mono.Android): the shader a
// paint fills with, kept as a value; nothing is drawn here.
namespace Android.Graphics
{
    public partial class Shader : Java.Lang.Object
    {
        public enum TileMode
        {
            Clamp = 0,
            Repeat = 1,
            Mirror = 2,
        }
    }

    public partial class BitmapShader : Shader
    {
        public BitmapShader(Bitmap bitmap, Shader.TileMode tileX, Shader.TileMode tileY)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; private set; }
    }

    public partial class Paint
    {
        public Shader Shader { get; private set; }

        public Shader SetShader(Shader shader)
        {
            Shader = shader;
            return shader;
        }
    }
}
