/*
 * Creates the EGL14 default display, a config and a context in the constructor. It tries OpenGL ES
 * 3 when that flag is set and falls back to ES 2 when ES 3 is not asked for or gives no config or
 * context. Window and pbuffer surfaces are made on the same display and config, so makeCurrent can
 * bind any of them to the context on the calling thread. release unbinds and tears everything down
 * and resets the fields to the EGL no-values.
 */
using Android.Opengl;
using Android.Util;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	/// <summary>
	/// The EGL display, config and context of the render thread, and the window and off-screen
	/// surfaces made on them. FLAG_RECORDABLE asks for a config a video encoder's input surface
	/// accepts; FLAG_TRY_GLES3 tries an OpenGL ES 3 context before falling back to 2.
	/// </summary>
	public class EglCore
	{
		public const int FLAG_RECORDABLE = 0x01;
		public const int FLAG_TRY_GLES3 = 0x02;

		private EGLDisplay mEGLDisplay = EGL14.EglNoDisplay;
		private EGLContext mEGLContext = EGL14.EglNoContext;
		private EGLConfig mEGLConfig;

		public EglCore(EGLContext sharedContext, int flags)
		{
			// A null shared context becomes EglNoContext, which means the new context shares
			// nothing.
			if (sharedContext == null)
			{
				sharedContext = EGL14.EglNoContext;
			}

			mEGLDisplay = EGL14.EglGetDisplay(EGL14.EglDefaultDisplay);
			if (mEGLDisplay == EGL14.EglNoDisplay)
			{
				throw new Java.Lang.RuntimeException("unable to get EGL14 display");
			}
			int[] version = new int[2];
			// EGL writes the major version into index 0 and the minor into index 1.
			if (!EGL14.EglInitialize(mEGLDisplay, version, 0, version, 1))
			{
				mEGLDisplay = EGL14.EglNoDisplay;
				throw new Java.Lang.RuntimeException("unable to initialize EGL14");
			}

			if ((flags & FLAG_TRY_GLES3) != 0)
			{
				mEGLConfig = getConfig(flags, 3);
				if (mEGLConfig != null)
				{
					mEGLContext = createContext(sharedContext, 3);
				}
			}
			// Still EglNoContext when ES 3 was not asked for, had no config, or failed to create,
			// so ES 2 is tried.
			if (mEGLContext == EGL14.EglNoContext)
			{
				mEGLConfig = getConfig(flags, 2);
				if (mEGLConfig == null)
				{
					throw new Java.Lang.RuntimeException("Unable to find a suitable EGLConfig");
				}
				mEGLContext = createContext(sharedContext, 2);
				checkEglError("eglCreateContext");
			}
		}

		private EGLConfig getConfig(int flags, int version)
		{
			int renderableType = version >= 3 ? EGLExt.EglOpenglEs3BitKhr : EGL14.EglOpenglEs2Bit;
			// The EglNone, 0 pair before the final EglNone is a spare slot: left as it is, it ends
			// the list there; the recordable flag fills it in.
			int[] attribList = {
				EGL14.EglRedSize, 8,
				EGL14.EglGreenSize, 8,
				EGL14.EglBlueSize, 8,
				EGL14.EglAlphaSize, 8,
				EGL14.EglRenderableType, renderableType,
				EGL14.EglNone, 0,
				EGL14.EglNone
			};
			if ((flags & FLAG_RECORDABLE) != 0)
			{
				// Length-3 and Length-2 are the spare pair, which becomes EglRecordableAndroid =
				// 1; the final EglNone still ends the list.
				attribList[attribList.Length - 3] = EGLExt.EglRecordableAndroid;
				attribList[attribList.Length - 2] = 1;
			}
			EGLConfig[] configs = new EGLConfig[1];
			int[] numConfigs = new int[1];
			if (!EGL14.EglChooseConfig(mEGLDisplay, attribList, 0, configs, 0, configs.Length, numConfigs, 0))
			{
				Log.Warn(GlUtil.TAG, "unable to find RGB8888 / " + version + " EGLConfig");
				return null;
			}
			return configs[0];
		}

		private EGLContext createContext(EGLContext sharedContext, int version)
		{
			int[] attribList = { EGL14.EglContextClientVersion, version, EGL14.EglNone };
			EGLContext context = EGL14.EglCreateContext(mEGLDisplay, mEGLConfig, sharedContext, attribList, 0);
			// The error is read right after the call, and any EGL error gives EglNoContext, which
			// makes the constructor fall back or throw.
			return EGL14.EglGetError() == EGL14.EglSuccess ? context : EGL14.EglNoContext;
		}

		/// <summary>
		/// Releases the context and the display; the object is unusable afterwards.
		/// </summary>
		public void release()
		{
			if (mEGLDisplay != EGL14.EglNoDisplay)
			{
				// The context is unbound from every surface before it is destroyed, then the
				// thread's EGL state is released and the display is terminated.
				EGL14.EglMakeCurrent(mEGLDisplay, EGL14.EglNoSurface, EGL14.EglNoSurface, EGL14.EglNoContext);
				EGL14.EglDestroyContext(mEGLDisplay, mEGLContext);
				EGL14.EglReleaseThread();
				EGL14.EglTerminate(mEGLDisplay);
			}
			// Reset even when nothing was initialized, so a second release skips the EGL calls.
			mEGLDisplay = EGL14.EglNoDisplay;
			mEGLContext = EGL14.EglNoContext;
			mEGLConfig = null;
		}

		public void releaseSurface(EGLSurface eglSurface)
		{
			EGL14.EglDestroySurface(mEGLDisplay, eglSurface);
		}

		/// <summary>
		/// A window surface on surface (a Surface or SurfaceTexture).
		/// </summary>
		public EGLSurface createWindowSurface(Java.Lang.Object surface)
		{
			int[] surfaceAttribs = { EGL14.EglNone };
			EGLSurface eglSurface = EGL14.EglCreateWindowSurface(mEGLDisplay, mEGLConfig, surface, surfaceAttribs, 0);
			checkEglError("eglCreateWindowSurface");
			if (eglSurface == null || eglSurface == EGL14.EglNoSurface)
			{
				throw new Java.Lang.RuntimeException("surface was null");
			}
			return eglSurface;
		}

		public EGLSurface createOffscreenSurface(int width, int height)
		{
			// A pbuffer of width × height pixels that is never shown, for rendering without a
			// window.
			int[] surfaceAttribs = { EGL14.EglWidth, width, EGL14.EglHeight, height, EGL14.EglNone };
			EGLSurface eglSurface = EGL14.EglCreatePbufferSurface(mEGLDisplay, mEGLConfig, surfaceAttribs, 0);
			checkEglError("eglCreatePbufferSurface");
			if (eglSurface == null || eglSurface == EGL14.EglNoSurface)
			{
				throw new Java.Lang.RuntimeException("surface was null");
			}
			return eglSurface;
		}

		public void makeCurrent(EGLSurface eglSurface)
		{
			if (!EGL14.EglMakeCurrent(mEGLDisplay, eglSurface, eglSurface, mEGLContext))
			{
				throw new Java.Lang.RuntimeException("eglMakeCurrent failed");
			}
		}

		public void makeNothingCurrent()
		{
			if (!EGL14.EglMakeCurrent(mEGLDisplay, EGL14.EglNoSurface, EGL14.EglNoSurface, EGL14.EglNoContext))
			{
				throw new Java.Lang.RuntimeException("eglMakeCurrent failed");
			}
		}

		public bool swapBuffers(EGLSurface eglSurface)
		{
			return EGL14.EglSwapBuffers(mEGLDisplay, eglSurface);
		}

		/// <summary>
		/// The presentation time of the next frame swapped on eglSurface, for an encoder surface.
		/// </summary>
		public void setPresentationTime(EGLSurface eglSurface, long nsecs)
		{
			// nsecs is in nanoseconds.
			EGLExt.EglPresentationTimeANDROID(mEGLDisplay, eglSurface, nsecs);
		}

		public int querySurface(EGLSurface eglSurface, int what)
		{
			int[] value = new int[1];
			EGL14.EglQuerySurface(mEGLDisplay, eglSurface, what, value, 0);
			// The result of the query is not checked, so a failed query returns 0, the array's
			// initial value.
			return value[0];
		}

		private void checkEglError(string msg)
		{
			int error = EGL14.EglGetError();
			if (error != EGL14.EglSuccess)
			{
				// The code is written in lowercase hex without padding, so 255 appears as "0xff".
				throw new Java.Lang.RuntimeException(msg + ": EGL error: 0x" + error.ToString("x"));
			}
		}
	}
}
