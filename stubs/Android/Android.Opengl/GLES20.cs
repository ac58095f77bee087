// Stands in for Android.Opengl.GLES20 and GLES11Ext (Mono.Android, android.opengl): OpenGL ES 2.0.
// There is no GPU here and no context is ever current (EGL14 never initialises), so the calls draw
// nothing: creating a shader or program gives 0, generated names stay 0, queries give 0 and
// GlGetError gives GlNoError. The constants have OpenGL's values.
using Java.Nio;

namespace Android.Opengl
{
    public partial class GLES20 : Java.Lang.Object
    {
        public const int GlNoError = 0;
        public const int GlTrue = 1;
        public const int GlFalse = 0;

        public const int GlDepthBufferBit = 0x0100;
        public const int GlColorBufferBit = 0x4000;

        public const int GlTriangles = 0x0004;
        public const int GlTriangleStrip = 0x0005;
        public const int GlTriangleFan = 0x0006;

        public const int GlSrcAlpha = 0x0302;
        public const int GlOneMinusSrcAlpha = 0x0303;

        public const int GlBlend = 0x0BE2;
        public const int GlDepthTest = 0x0B71;
        public const int GlScissorTest = 0x0C11;

        public const int GlSampleBuffers = 0x80A8;
        public const int GlSamples = 0x80A9;

        public const int GlTexture2d = 0x0DE1;
        public const int GlMaxTextureSize = 0x0D33;
        public const int GlTexture0 = 0x84C0;
        public const int GlTexture1 = 0x84C1;
        public const int GlTextureMagFilter = 0x2800;
        public const int GlTextureMinFilter = 0x2801;
        public const int GlTextureWrapS = 0x2802;
        public const int GlTextureWrapT = 0x2803;
        public const int GlNearest = 0x2600;
        public const int GlLinear = 0x2601;
        public const int GlLinearMipmapNearest = 0x2701;
        public const int GlClampToEdge = 0x812F;

        public const int GlUnsignedByte = 0x1401;
        public const int GlFloat = 0x1406;
        public const int GlAlpha = 0x1906;
        public const int GlRgba = 0x1908;

        public const int GlFragmentShader = 0x8B30;
        public const int GlVertexShader = 0x8B31;
        public const int GlCompileStatus = 0x8B81;
        public const int GlLinkStatus = 0x8B82;

        public static void GlActiveTexture(int texture) { }
        public static void GlAttachShader(int program, int shader) { }
        public static void GlBindTexture(int target, int texture) { }
        public static void GlBlendFunc(int sfactor, int dfactor) { }
        public static void GlClear(int mask) { }
        public static void GlClearColor(float red, float green, float blue, float alpha) { }
        public static void GlCompileShader(int shader) { }
        public static int GlCreateProgram() { return 0; }
        public static int GlCreateShader(int type) { return 0; }
        public static void GlDeleteProgram(int program) { }
        public static void GlDeleteShader(int shader) { }
        public static void GlDeleteTextures(int n, int[] textures, int offset) { }
        public static void GlDisable(int cap) { }
        public static void GlDisableVertexAttribArray(int index) { }
        public static void GlDrawArrays(int mode, int first, int count) { }
        public static void GlEnable(int cap) { }
        public static void GlEnableVertexAttribArray(int index) { }
        public static void GlFinish() { }
        public static void GlGenerateMipmap(int target) { }
        /// <summary>
        /// Writes no names into textures, unlike GL, which fills n names starting at offset. The
        /// entries keep what the caller put there, which is 0 in a new array, and 0 is the name GL
        /// keeps for the default texture.
        /// </summary>
        public static void GlGenTextures(int n, int[] textures, int offset) { }
        public static int GlGetAttribLocation(int program, string name) { return -1; }
        public static int GlGetError() { return GlNoError; }
        /// <summary>
        /// Writes nothing, so params keeps its earlier contents. Asking for GlMaxTextureSize with a
        /// new int[1] reads 0, where any OpenGL ES 2.0 context gives at least 64.
        /// </summary>
        public static void GlGetIntegerv(int pname, int[] @params, int offset) { }
        public static string GlGetProgramInfoLog(int program) { return string.Empty; }
        public static void GlGetProgramiv(int program, int pname, int[] @params, int offset) { }
        public static string GlGetShaderInfoLog(int shader) { return string.Empty; }
        /// <summary>
        /// Leaves params as it was, so GlCompileStatus read into a new array comes out as 0, which
        /// is GlFalse. GlGetProgramiv does the same for GlLinkStatus.
        /// </summary>
        public static void GlGetShaderiv(int shader, int pname, int[] @params, int offset) { }
        public static int GlGetUniformLocation(int program, string name) { return -1; }
        public static void GlLinkProgram(int program) { }
        public static void GlPixelStorei(int pname, int param) { }
        public static void GlReadPixels(int x, int y, int width, int height, int format, int type, Buffer pixels) { }
        public static void GlScissor(int x, int y, int width, int height) { }
        public static void GlShaderSource(int shader, string @string) { }
        public static void GlTexImage2D(int target, int level, int internalformat, int width, int height, int border, int format, int type, Buffer pixels) { }
        public static void GlTexSubImage2D(int target, int level, int xoffset, int yoffset, int width, int height, int format, int type, Buffer pixels) { }
        public static void GlTexParameterf(int target, int pname, float param) { }
        public static void GlTexParameteri(int target, int pname, int param) { }
        public static void GlUniform1f(int location, float x) { }
        public static void GlUniform1i(int location, int x) { }
        public static void GlUniform4fv(int location, int count, float[] v, int offset) { }
        public static void GlUniformMatrix4fv(int location, int count, bool transpose, float[] value, int offset) { }
        public static void GlUseProgram(int program) { }
        public static void GlVertexAttribPointer(int indx, int size, int type, bool normalized, int stride, Buffer ptr) { }
        public static void GlViewport(int x, int y, int width, int height) { }
    }

    public partial class GLES11Ext : Java.Lang.Object
    {
        public const int GlTextureExternalOes = 0x8D65;
    }
}
