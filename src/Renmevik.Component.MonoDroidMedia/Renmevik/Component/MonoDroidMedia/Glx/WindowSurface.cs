using Android.Views;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	/// <summary>
	/// An EGL window surface on an Android Surface (the display surface view, or a video encoder's
	/// input surface). With releaseSurface, release also releases the Surface.
	/// </summary>
	public class WindowSurface : EglSurfaceBase
	{
		private Surface mSurface;
		private bool mReleaseSurface;

		public WindowSurface(EglCore eglCore, Surface surface, bool releaseSurface) : base(eglCore)
		{
			createWindowSurface(surface);
			mSurface = surface;
			mReleaseSurface = releaseSurface;
		}

		public void release()
		{
			releaseEglSurface();
			if (mSurface != null)
			{
				if (mReleaseSurface)
				{
					mSurface.Release();
				}
				mSurface = null;
			}
		}
	}
}
