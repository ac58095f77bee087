using System;
using System.Threading;
using Android.Graphics;
using Android.Opengl;
using Android.Views;
using Java.Nio;
using Renmevik.Component.MonoDroidMedia.Glx;

namespace Renmevik.Component.MonoDroidMedia.Implementations.AndroidComponents
{
	/// <summary>
	/// The Surface a video decoder renders into, on an external texture: AwaitNewImage latches the
	/// next decoded frame and DrawImage draws it over the current surface. Built with a size, it
	/// has an off-screen EGL surface of its own, from which CreateBitmap reads the frame back;
	/// built without, it draws with the context already current (the encoder's input surface).
	/// </summary>
	public class OutputSurface : Java.Lang.Object, SurfaceTexture.IOnFrameAvailableListener
	{
		/// <summary>
		/// Raised on the thread that delivers the frame, before AwaitNewImage returns for it.
		/// </summary>
		public event Action<OutputSurface> FrameAvailable;

		private EglCore mEglCore;
		private OffscreenSurface mOffscreenSurface;
		private int mWidth;
		private int mHeight;

		private int mTextureId = -1;
		private SurfaceTexture mSurfaceTexture;
		private Surface mSurface;
		private Texture2dProgram mProgram;
		private Sprite2d mSprite;
		private float[] mTexMatrix = new float[16];
		private float[] mInvertMatrix = new float[16];
		private AutoResetEvent mFrameAvailableEvent = new AutoResetEvent(false);

		public OutputSurface()
		{
			Setup();
		}

		public OutputSurface(int width, int height)
		{
			if (width <= 0 || height <= 0)
			{
				throw new Java.Lang.IllegalArgumentException();
			}
			mWidth = width;
			mHeight = height;
			mEglCore = new EglCore(null, 0);
			mOffscreenSurface = new OffscreenSurface(mEglCore, width, height);
			mOffscreenSurface.makeCurrent();
			Setup();
		}

		private void Setup()
		{
			mTextureId = GlUtil.createTexture(GLES11Ext.GlTextureExternalOes, GLES20.GlLinear, GLES20.GlLinear);
			mProgram = new Texture2dProgram();
			mSprite = new Sprite2d(new Drawable2d(Drawable2d.Prefab.FULL_RECTANGLE));
			mSprite.setTexture(mTextureId);

			// DrawImage(true) flips vertically, so rows read back by CreateBitmap come top first.
			Android.Opengl.Matrix.SetIdentityM(mInvertMatrix, 0);
			Android.Opengl.Matrix.ScaleM(mInvertMatrix, 0, 1f, -1f, 1f);

			mSurfaceTexture = new SurfaceTexture(mTextureId);
			mSurfaceTexture.SetOnFrameAvailableListener(this);
			mSurface = new Surface(mSurfaceTexture);
		}

		public Surface GetSurface()
		{
			return mSurface;
		}

		public void OnFrameAvailable(SurfaceTexture surfaceTexture)
		{
			mFrameAvailableEvent.Set();
			var handler = FrameAvailable;
			if (handler != null)
			{
				handler(this);
			}
		}

		/// <summary>
		/// Waits for the next decoded frame and latches it into the texture; must run on the thread
		/// whose context owns the texture.
		/// </summary>
		public void AwaitNewImage()
		{
			mFrameAvailableEvent.WaitOne();
			mSurfaceTexture.UpdateTexImage();
		}

		public void DrawImage(bool invert)
		{
			mSurfaceTexture.GetTransformMatrix(mTexMatrix);
			mSprite.draw(mProgram, invert ? mInvertMatrix : GlUtil.IDENTITY_MATRIX, mTexMatrix);
		}

		/// <summary>
		/// The off-screen surface's pixels as an ARGB bitmap.
		/// </summary>
		public Bitmap CreateBitmap()
		{
			ByteBuffer pixels = ByteBuffer.AllocateDirect(mWidth * mHeight * 4);
			pixels.Order(ByteOrder.LittleEndian);
			GLES20.GlReadPixels(0, 0, mWidth, mHeight, GLES20.GlRgba, GLES20.GlUnsignedByte, pixels);
			GlUtil.checkGlError("glReadPixels");
			pixels.Rewind();

			Bitmap bitmap = Bitmap.CreateBitmap(mWidth, mHeight, Bitmap.Config.Argb8888);
			bitmap.CopyPixelsFromBuffer(pixels);
			return bitmap;
		}

		public void Release()
		{
			if (mSurface != null)
			{
				mSurface.Release();
				mSurface = null;
			}
			if (mSurfaceTexture != null)
			{
				mSurfaceTexture.SetOnFrameAvailableListener(null);
				mSurfaceTexture.Release();
				mSurfaceTexture = null;
			}
			if (mProgram != null)
			{
				mProgram.release();
				mProgram = null;
			}
			if (mTextureId >= 0)
			{
				GlUtil.deleteTexture(mTextureId);
				mTextureId = -1;
			}
			if (mOffscreenSurface != null)
			{
				mOffscreenSurface.release();
				mOffscreenSurface = null;
			}
			if (mEglCore != null)
			{
				mEglCore.release();
				mEglCore = null;
			}
		}
	}
}
