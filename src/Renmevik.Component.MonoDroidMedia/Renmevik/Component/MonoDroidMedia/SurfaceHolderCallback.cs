/*
 * A SurfaceHolder callback that Android can call, since it derives from Java.Lang.Object, and that
 * forwards each surface event unchanged to an IInternalSurfaceHolderCallback receiver. Destroy
 * drops that receiver, which the forwarding methods use without a check.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace Renmevik.Component.MonoDroidMedia
{
	public class SurfaceHolderCallback : Java.Lang.Object, ISurfaceHolderCallback
	{
		private IInternalSurfaceHolderCallback m_callback;

		public SurfaceHolderCallback(IInternalSurfaceHolderCallback callback)
		{
			m_callback = callback;
		}

		public void Destroy()
		{
			m_callback = null;
		}

		public void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height)
		{
			m_callback.SurfaceChanged(holder, format, width, height);
		}

		public void SurfaceCreated(ISurfaceHolder holder)
		{
			m_callback.SurfaceCreated(holder);
		}

		public void SurfaceDestroyed(ISurfaceHolder holder)
		{
			m_callback.SurfaceDestroyed(holder);
		}


	}

}
