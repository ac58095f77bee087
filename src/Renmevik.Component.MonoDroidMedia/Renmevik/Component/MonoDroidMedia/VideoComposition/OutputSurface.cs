/*
 * Gives a decoder a Surface whose frames land in TextureRender's external texture, and hands each
 * frame on for drawing. Setup creates the TextureRender first, because the SurfaceTexture needs
 * its texture id, then wraps that SurfaceTexture in the Surface. OnFrameAvailable sets an
 * AutoResetEvent that AwaitNewImage blocks on, after which DrawImage latches the frame and calls
 * TextureRender.DrawFrame; these GL calls need a context current on the calling thread. The width
 * and height constructor calls EglSetup, which always throws.
 */
using System;
using System.Threading;

using Java.Lang;

using Android.Graphics;
using Android.Media;
using Android.Opengl;
using Android.Util;
using Android.Views;

namespace Renmevik.Component.MonoDroidMedia.VideoComposition
{
	public class OutputSurface: Java.Lang.Object, SurfaceTexture.IOnFrameAvailableListener
	{
		static string TAG = "OutputSurface";
		static bool VERBOSE = false;
		
		EGLDisplay  mEGLDisplay;
		EGLContext  mEGLContext;
		EGLSurface  mEGLSurface;
		SurfaceTexture mSurfaceTexture;
		Surface mSurface;
		TextureRender mTextureRender;
		
		/// <summary>
		/// An AutoResetEvent releases one waiter per Set: a frame signalled before AwaitNewImage is
		/// not lost, but two signals before one wait count as one.
		/// </summary>
		AutoResetEvent m_syncEvent = new AutoResetEvent(false);
		
		public OutputSurface(int width, int height)
		{
			if (width <= 0 || height <= 0) { throw new IllegalArgumentException(); }
			EglSetup(width, height);
			MakeCurrent();
			Setup(-1, null, 0);
		}
		
		public OutputSurface(int index)
		{
			Setup(index, null, 0);
		}
		
		public OutputSurface(int index, ICanvasRenderer canvasRenderer, int videoRotationDeg)
		{
			Setup(index, canvasRenderer, videoRotationDeg);
		}
		
		public TextureRender TextureRender { get { return mTextureRender; } }
		
		void Setup(int index, ICanvasRenderer canvasRenderer, int videoRotationDeg)
		{
			mTextureRender = new TextureRender(index, canvasRenderer, videoRotationDeg);
			mTextureRender.Create();

			if (VERBOSE) Log.Debug(TAG, "textureID=" + mTextureRender.TextureId);

			// Even if we don't access the SurfaceTexture after the constructor returns, we
			// still need to keep a reference to it.  The Surface doesn't retain a reference
			// at the Java level, so if we don't either then the object can get GCed, which
			// causes the native finalizer to run.
			
			mSurfaceTexture = new SurfaceTexture(mTextureRender.TextureId);
			mSurfaceTexture.SetOnFrameAvailableListener(this);
			
			mSurface = new Surface(mSurfaceTexture);
		}
		
		void EglSetup(int width, int height)
		{
			// not used in the context of video decoding
			throw new System.Exception("not used in the context of video decoding");
		}
		
		public void Release ()
		{
			if ((EGL14.EglGetCurrentContext()).Equals(mEGLContext)) {
				EGL14.EglMakeCurrent(mEGLDisplay, EGL14.EglNoSurface, EGL14.EglNoSurface, EGL14.EglNoContext);
			}
			if (mEGLDisplay != null || mEGLSurface != null) {
				EGL14.EglDestroySurface(mEGLDisplay, mEGLSurface);
				EGL14.EglDestroyContext(mEGLDisplay, mEGLContext);
			}
			// After this GetSurface returns null and TextureRender is null, so the object cannot
			// draw again.
			mSurface.Release();
			mSurfaceTexture.Release();
			mEGLDisplay = null;
			mEGLContext = null;
			mEGLSurface = null;
			mTextureRender = null;
			mSurface = null;
			mSurfaceTexture = null;
		}

		void MakeCurrent()
		{
			CheckEglError("before makeCurrent");
			if (!EGL14.EglMakeCurrent(mEGLDisplay, mEGLSurface, mEGLSurface, mEGLContext)) {
				throw new RuntimeException("eglMakeCurrent failed");
			}
		}
		
		public Surface GetSurface()
		{
			return mSurface;
		}
		
		public void ChangeFragmentShader(string fragmentShader)
		{
			mTextureRender.ChangeFragmentShader(fragmentShader);
		}
		
		/// <summary>
		/// Waits with no timeout; if no frame arrives the caller stays blocked.
		/// </summary>
		public void AwaitNewImage()
		{
			m_syncEvent.WaitOne();
		}
		
		public void DrawImage(long videoPositionUs, bool clear)
		{
			mTextureRender.CheckGlError("before updateTexImage");
			// UpdateTexImage latches the newest frame and refreshes the transform matrix that
			// DrawFrame reads with GetTransformMatrix, so it must come first.
			mSurfaceTexture.UpdateTexImage();
			mTextureRender.DrawFrame(mSurfaceTexture, videoPositionUs, clear);
		}

		public void OnFrameAvailable(SurfaceTexture st) 
		{
			if (VERBOSE) Log.Debug(TAG, "new frame available");
			m_syncEvent.Set();
		}
		
		void CheckEglError(string msg)
		{
			bool error = false;
			int eglError; 
			// Reads and logs errors until EglSuccess comes back, then throws once if any were
			// seen.
			while ((eglError = EGL14.EglGetError()) != EGL14.EglSuccess) {
				Log.Error(TAG, msg + ": EGL error: " + eglError);
				error = true;
			}
			if (error) {
				throw new RuntimeException("EGL error encountered (see log)");
			}
		}
	}
}
