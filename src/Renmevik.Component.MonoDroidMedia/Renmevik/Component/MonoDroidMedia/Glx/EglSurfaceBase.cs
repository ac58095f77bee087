using Android.Opengl;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	/// <summary>
	/// One EGL surface (window or off-screen) made on an EglCore.
	/// </summary>
	public class EglSurfaceBase
	{
		protected EglCore mEglCore;

		private EGLSurface mEGLSurface = EGL14.EglNoSurface;

		protected EglSurfaceBase(EglCore eglCore)
		{
			mEglCore = eglCore;
		}

		public void createWindowSurface(Java.Lang.Object surface)
		{
			if (mEGLSurface != EGL14.EglNoSurface)
			{
				throw new Java.Lang.IllegalStateException("surface already created");
			}
			mEGLSurface = mEglCore.createWindowSurface(surface);
		}

		public void createOffscreenSurface(int width, int height)
		{
			if (mEGLSurface != EGL14.EglNoSurface)
			{
				throw new Java.Lang.IllegalStateException("surface already created");
			}
			mEGLSurface = mEglCore.createOffscreenSurface(width, height);
		}

		public void releaseEglSurface()
		{
			mEglCore.releaseSurface(mEGLSurface);
			mEGLSurface = EGL14.EglNoSurface;
		}

		public void makeCurrent()
		{
			mEglCore.makeCurrent(mEGLSurface);
		}

		/// <summary>
		/// Shows (or sends to the encoder) what was drawn; false on failure.
		/// </summary>
		public bool swapBuffers()
		{
			return mEglCore.swapBuffers(mEGLSurface);
		}

		public void setPresentationTime(long nsecs)
		{
			mEglCore.setPresentationTime(mEGLSurface, nsecs);
		}
	}
}
