namespace Renmevik.Component.MonoDroidMedia.Glx
{
	using System.Threading;

	using Android.Graphics;
	using Android.Opengl;
	using Android.Views;

	using Renmevik.Component.Media;
	using Renmevik.Component.MediaCore;
	using Renmevik.Math;

	/// <summary>
	/// Shows the frames of one GlVideoElement: the element's player decodes into a Surface on an
	/// external texture made here, and Draw maps the latest frame onto the destination rectangle.
	/// Visual objects are created by the drawing visitor inside GlFillBuffer, on the render thread,
	/// so the texture is made in the constructor, before the timeline object gives the element its
	/// source.
	/// </summary>
	public class GlVideoVisualObject : GlVisualObjectBase, IVideoVisualObject, IFrameAvailableCallback
	{
		private GlVideoElement m_videoElement;
		private VideoOrientationEnum m_videoOrientation = VideoOrientationEnum.None;
		private int m_textureId = -1;
		private SurfaceTexture m_surfaceTexture;
		private Surface m_surface;
		private FrameAvailableObserver m_frameAvailableObserver;
		private AutoResetEvent m_textureUpdatedEvent = new AutoResetEvent(false);
		private volatile bool m_isFrameAvailable;
		private float[] m_texMatrix = new float[16];
		private Texture2dProgram m_program;
		private Drawable2d m_drawable;
		private Sprite2d m_sprite;

		public GlVideoVisualObject(string id, GlVideoElement videoElement, IGlObjectManager glObjectManager) : base(id, glObjectManager)
		{
			m_videoElement = videoElement;

			m_textureId = GlUtil.createTexture(GLES11Ext.GlTextureExternalOes, GLES20.GlLinear, GLES20.GlLinear);
			m_surfaceTexture = new SurfaceTexture(m_textureId);
			m_frameAvailableObserver = new FrameAvailableObserver(this, m_surfaceTexture);
			m_surface = new Surface(m_surfaceTexture);

			// The player waits on the event before releasing its next frame, so a frame is not
			// overwritten before Draw has latched it.
			m_videoElement.SetDecodingSurface(new SurfaceWrapper(m_surface, m_textureUpdatedEvent));
		}

		protected override void DisposeDerived()
		{
			m_videoElement = null;
			base.DisposeDerived();
		}

		protected override void Invalidate()
		{
		}

		public VideoOrientationEnum VideoOrientation
		{
			get { return m_videoOrientation; }
			set { m_videoOrientation = value; }
		}

		public void OnFrameAvailable(SurfaceTexture surfaceTexture)
		{
			m_isFrameAvailable = true;
		}

		/// <summary>
		/// Runs on the render thread: latches the newest decoded frame, if one came, and draws the
		/// current frame on destRect with the device's matrix.
		/// </summary>
		public void Draw(Rect2 destRect, float[] glMatrix)
		{
			if (m_surfaceTexture == null)
			{
				return;
			}

			if (m_isFrameAvailable)
			{
				m_isFrameAvailable = false;
				m_surfaceTexture.UpdateTexImage();
				m_textureUpdatedEvent.Set();
			}
			m_surfaceTexture.GetTransformMatrix(m_texMatrix);

			if (m_program == null)
			{
				m_program = new Texture2dProgram();
				m_drawable = new Drawable2d(Drawable2d.Prefab.RECT);
				m_sprite = new Sprite2d(m_drawable);
				m_sprite.setTexture(m_textureId);
			}
			m_drawable.setRect(destRect);
			m_sprite.draw(m_program, glMatrix, m_texMatrix);
		}

		/// <summary>
		/// Must run on the render thread; the player stops getting frames through the surface.
		/// </summary>
		public override void ReleaseGlObjects()
		{
			if (m_frameAvailableObserver != null)
			{
				m_frameAvailableObserver.Destroy();
				m_frameAvailableObserver = null;
			}
			if (m_surface != null)
			{
				m_surface.Release();
				m_surface = null;
			}
			if (m_surfaceTexture != null)
			{
				m_surfaceTexture.Release();
				m_surfaceTexture = null;
			}
			if (m_textureId >= 0)
			{
				GlUtil.deleteTexture(m_textureId);
				m_textureId = -1;
			}
			if (m_program != null)
			{
				m_program.release();
				m_program = null;
			}
			// A player still waiting for the texture update is let go.
			m_textureUpdatedEvent.Set();
		}
	}
}
