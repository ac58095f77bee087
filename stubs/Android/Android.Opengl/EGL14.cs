// Stands in for Android.Opengl.EGL14, EGLExt and the EGL handles EGLDisplay, EGLContext,
// EGLSurface, EGLConfig (Mono.Android, android.opengl). This machine has no Android GPU: the
// default display is given, but it never initialises (EGL_NOT_INITIALIZED), so no config, context
// or surface is ever made and nothing becomes current. EglGetError gives the last error once and
// then EglSuccess, as EGL does.
namespace Android.Opengl
{
    public abstract partial class EGLObjectHandle : Java.Lang.Object
    {
    }

    public partial class EGLDisplay : EGLObjectHandle
    {
    }

    public partial class EGLContext : EGLObjectHandle
    {
    }

    public partial class EGLSurface : EGLObjectHandle
    {
    }

    public partial class EGLConfig : EGLObjectHandle
    {
    }

    public partial class EGL14 : Java.Lang.Object
    {
        public const int EglDefaultDisplay = 0;

        public const int EglSuccess = 0x3000;
        public const int EglNotInitialized = 0x3001;

        public const int EglAlphaSize = 0x3021;
        public const int EglBlueSize = 0x3022;
        public const int EglGreenSize = 0x3023;
        public const int EglRedSize = 0x3024;
        public const int EglDepthSize = 0x3025;
        public const int EglStencilSize = 0x3026;
        public const int EglSurfaceType = 0x3033;
        public const int EglNone = 0x3038;
        public const int EglRenderableType = 0x3040;
        public const int EglHeight = 0x3056;
        public const int EglWidth = 0x3057;
        public const int EglDraw = 0x3059;
        public const int EglRead = 0x305A;
        public const int EglContextClientVersion = 0x3098;

        public const int EglPbufferBit = 0x0001;
        public const int EglWindowBit = 0x0004;
        public const int EglOpenglEs2Bit = 0x0004;

        public static readonly EGLDisplay EglNoDisplay = new EGLDisplay();
        public static readonly EGLContext EglNoContext = new EGLContext();
        public static readonly EGLSurface EglNoSurface = new EGLSurface();

        private static readonly EGLDisplay s_defaultDisplay = new EGLDisplay();

        [System.ThreadStatic]
        private static int s_lastError;

        /// <summary>
        /// Every failing call records EGL_NOT_INITIALIZED, even when it is given EglNoDisplay or
        /// any other handle. EGL would report EGL_BAD_DISPLAY for a handle that is not a display,
        /// so an error read through EglGetError here never names a bad argument.
        /// </summary>
        private static bool Fail()
        {
            s_lastError = EglNotInitialized;
            return false;
        }

        public static int EglGetError()
        {
            int error = s_lastError == 0 ? EglSuccess : s_lastError;
            s_lastError = 0;
            return error;
        }

        public static EGLDisplay EglGetDisplay(int displayId)
        {
            return displayId == EglDefaultDisplay ? s_defaultDisplay : EglNoDisplay;
        }

        public static bool EglInitialize(EGLDisplay dpy, int[] major, int majorOffset, int[] minor, int minorOffset)
        {
            return Fail();
        }

        public static bool EglChooseConfig(EGLDisplay dpy, int[] attribList, int attribListOffset, EGLConfig[] configs, int configsOffset, int configSize, int[] numConfig, int numConfigOffset)
        {
            return Fail();
        }

        public static EGLContext EglCreateContext(EGLDisplay dpy, EGLConfig config, EGLContext shareContext, int[] attribList, int offset)
        {
            Fail();
            return EglNoContext;
        }

        public static EGLSurface EglCreateWindowSurface(EGLDisplay dpy, EGLConfig config, Java.Lang.Object win, int[] attribList, int offset)
        {
            Fail();
            return EglNoSurface;
        }

        public static EGLSurface EglCreatePbufferSurface(EGLDisplay dpy, EGLConfig config, int[] attribList, int offset)
        {
            Fail();
            return EglNoSurface;
        }

        public static bool EglQueryContext(EGLDisplay dpy, EGLContext ctx, int attribute, int[] value, int offset)
        {
            return Fail();
        }

        public static bool EglQuerySurface(EGLDisplay dpy, EGLSurface surface, int attribute, int[] value, int offset)
        {
            return Fail();
        }

        public static bool EglMakeCurrent(EGLDisplay dpy, EGLSurface draw, EGLSurface read, EGLContext ctx)
        {
            // Releasing the current context (no surfaces, no context) always succeeds.
            if (draw == EglNoSurface && read == EglNoSurface && ctx == EglNoContext)
                return true;
            return Fail();
        }

        public static bool EglSwapBuffers(EGLDisplay dpy, EGLSurface surface)
        {
            return Fail();
        }

        public static bool EglDestroySurface(EGLDisplay dpy, EGLSurface surface)
        {
            return Fail();
        }

        public static bool EglDestroyContext(EGLDisplay dpy, EGLContext ctx)
        {
            return Fail();
        }

        public static bool EglReleaseThread()
        {
            return true;
        }

        public static bool EglTerminate(EGLDisplay dpy)
        {
            return true;
        }

        public static EGLContext EglGetCurrentContext()
        {
            return EglNoContext;
        }

        public static EGLSurface EglGetCurrentSurface(int readdraw)
        {
            return EglNoSurface;
        }
    }

    public partial class EGLExt : Java.Lang.Object
    {
        public const int EglOpenglEs3BitKhr = 0x0040;
        public const int EglRecordableAndroid = 0x3142;

        /// <summary>
        /// Fails without recording any error, so EglGetError afterwards gives the previous failure
        /// or EglSuccess. EGL sets an error code whenever a call fails.
        /// </summary>
        public static bool EglPresentationTimeANDROID(EGLDisplay dpy, EGLSurface sur, long time)
        {
            return false;
        }
    }
}
