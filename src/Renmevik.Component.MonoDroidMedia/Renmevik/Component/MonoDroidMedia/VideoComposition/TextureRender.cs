/*
 * Draws one decoded video frame from an external texture as a quad and blends a freshly painted
 * overlay bitmap over it. Create builds the shader program, looks up its handles and makes two
 * textures: the external video texture on unit 0 and a 2D overlay texture on unit 1. DrawFrame
 * asks the ICanvasRenderer for the geometry of m_index, rebuilds the quad, bitmap and canvas
 * transform only when that geometry changes, lets DrawDrawings paint the bitmap for the current
 * video time, uploads it and draws four vertices as a triangle strip. Create must run before
 * DrawFrame, and both need a current GL context.
 */
using System;

using Renmevik.Math;

using Android.Opengl;
using Android.Util;
using Android.Graphics;
using Java.Lang;

namespace Renmevik.Component.MonoDroidMedia.VideoComposition
{
	public class TextureRender
	{
		/// <summary>
		/// Five floats per vertex, position XYZ then texture UV; the four corners in strip order
		/// cover clip space from -1 to 1 with the whole texture. Used for any index other than 0 or
		/// 1.
		/// </summary>
		float[] mTriangleVerticesDataOrg = {
			// X, Y, Z, U, V
			-1.0f, -1.0f, 0, 0.0f, 0.0f,
			 1.0f, -1.0f, 0, 1.0f, 0.0f,
			-1.0f,  1.0f, 0, 0.0f, 1.0f,
			 1.0f,  1.0f, 0, 1.0f, 1.0f,
		};
		
		/// <summary>
		/// Shifts the U coordinates of the arrays that add it by 0.1, so 0.0 to 0.5 becomes 0.1 to
		/// 0.6.
		/// </summary>
		static float x0 = 0.1f;
		float[] mTriangleVerticesDataLeft2 = {
			// X, Y, Z, U, V
			-1.0f, -1.0f, 0, 0.0f + x0, 0.0f,
			 0.0f, -1.0f, 0, 0.5f + x0, 0.0f,
			-1.0f,  1.0f, 0, 0.0f + x0, 1.0f,
			 0.0f,  1.0f, 0, 0.5f + x0, 1.0f,
		};
		
		/// <summary>
		/// Index 0 starts with this quad: x from -1 to 0.2, y from -1 to 0.3, with the whole
		/// texture.
		/// </summary>
		float[] mTriangleVerticesDataLeft = {
			// X, Y, Z, U, V
			-1.0f, -1.0f, 0, 0.0f, 0.0f,
			 0.2f, -1.0f, 0, 1.0f, 0.0f,
			-1.0f,  0.3f, 0, 0.0f, 1.0f,
			 0.2f,  0.3f, 0, 1.0f, 1.0f,
		};
		
		float[] mTriangleVerticesDataRight2 = {
			// X, Y, Z, U, V
			 0.0f, -1.0f, 0, 0.0f + x0, 0.0f,
			 1.0f, -1.0f, 0, 0.5f + x0, 0.0f,
			 0.0f,  1.0f, 0, 0.0f + x0, 1.0f,
			 1.0f,  1.0f, 0, 0.5f + x0, 1.0f,
		};
		
		/// <summary>
		/// Index 1 starts with this quad: x from 0.6 to 1, sampling U from 0.1 to 0.6.
		/// </summary>
		float[] mTriangleVerticesDataRight = {
			// X, Y, Z, U, V
			 0.6f, -1.0f, 0, 0.0f + x0, 0.0f,
			 1.0f, -1.0f, 0, 0.5f + x0, 0.0f,
			 0.6f,  1.0f, 0, 0.0f + x0, 1.0f,
			 1.0f,  1.0f, 0, 0.5f + x0, 1.0f,
		};
		
		Java.Nio.FloatBuffer mTriangleVertices;

		static string TAG = "TextureRender";

		static int FLOAT_SIZE_BYTES = 4;
		static int TRIANGLE_VERTICES_DATA_STRIDE_BYTES = 5 * FLOAT_SIZE_BYTES;
		static int TRIANGLE_VERTICES_DATA_POS_OFFSET = 0;
		/// <summary>
		/// Offsets are in floats because they are applied with FloatBuffer.Position; 3 floats is 12
		/// bytes into each 20-byte vertex.
		/// </summary>
		static int TRIANGLE_VERTICES_DATA_UV_OFFSET = 3;
		float[] mMVPMatrix = new float[16];
		/// <summary>
		/// Filled from SurfaceTexture.GetTransformMatrix each frame; identity until then.
		/// </summary>
		float[] mSTMatrix = new float[16];

		int mProgram;
		int mTextureID = -12345;
		int mTextureID2 = -12345;
		/// <summary>
		/// Positions go through uMVPMatrix, which DrawFrame sets to identity, and texture
		/// coordinates through uSTMatrix, the SurfaceTexture's transform for the current frame.
		/// </summary>
		static string VERTEX_SHADER =
				  "uniform mat4 uMVPMatrix;\n" +
				  "uniform mat4 uSTMatrix;\n" +
				  "attribute vec4 aPosition;\n" +
				  "attribute vec4 aTextureCoord;\n" +
				  "varying vec2 vTextureCoord;\n" +
				  "void main() {\n" +
				  "  gl_Position = uMVPMatrix * aPosition;\n" +
				  "  vTextureCoord = (uSTMatrix * aTextureCoord).xy;\n" +
				  "}\n";

		/// <summary>
		/// Samples video and overlay at the same coordinate and mixes each colour channel as (1 -
		/// a) * video + a * overlay, using the overlay's alpha and keeping the video's alpha; with
		/// a = 0.25, overlay red 1 and video red 0 give 0.25.
		/// </summary>
		static string FRAGMENT_SHADER =
				  "#extension GL_OES_EGL_image_external : require\n" +
				  "precision mediump float;\n" +
				  "varying vec2 vTextureCoord;\n" +
				  "uniform samplerExternalOES sTexture;\n" +
				  "uniform sampler2D oTexture;\n" +
				  "void main() {\n" +
				  "  vec4 bg_color = texture2D(sTexture, vTextureCoord);\n" +
				  "  vec4 fg_color = texture2D(oTexture, vTextureCoord);\n" +
				  "  float colorR = (1.0 - fg_color.a) * bg_color.r + fg_color.a * fg_color.r;\n" +
				  "  float colorG = (1.0 - fg_color.a) * bg_color.g + fg_color.a * fg_color.g;\n" +
				  "  float colorB = (1.0 - fg_color.a) * bg_color.b + fg_color.a * fg_color.b;\n" +
				  "  gl_FragColor = vec4(colorR, colorG, colorB, bg_color.a);\n" +

				  "}\n";

		int muMVPMatrixHandle;
		int muSTMatrixHandle;
		int maPositionHandle;
		int maTextureHandle;
		int moTextureHandle;

		int m_index;
		ICanvasRenderer m_canvasRenderer;
		int m_videoRotationDeg;
		
		/// <summary>
		/// When false, Create skips program setup and the shader helpers return 0.
		/// </summary>
		bool USE_PROGRAM = true;
		
		/// <summary>
		/// Geometry from the last rebuild; DrawFrame compares the first four with fresh values to
		/// decide whether to rebuild.
		/// </summary>
		Rect2 m_imageSize = Rect2.Invalid();
		Rect2 m_viewPort = Rect2.Invalid();
		Rect2 m_viewBox = Rect2.Invalid();
		Rect2 m_videoDestRect = Rect2.Invalid();
		Rect2 m_bitmapViewPort = Rect2.Invalid();
		Rect2 m_bitmapViewBox = Rect2.Invalid();
		
		/// <summary>
		/// Applied to the overlay Canvas through Concat before DrawDrawings paints into it.
		/// </summary>
		Matrix3 m_drawingCanvasTransform;
		
		Bitmap m_bitmap;

		int m_glTextureMode = GLES20.GlTexture2d;
		
		public TextureRender(int index, ICanvasRenderer canvasRenderer, int videoRotationDeg)
		{
			m_index = index;
			m_canvasRenderer = canvasRenderer;
			m_videoRotationDeg = videoRotationDeg;
			
			// Index 0 gets the left array, 1 the right one, anything else the full-screen one.
			var mTriangleVerticesData = mTriangleVerticesDataOrg;
			if (index == 0) mTriangleVerticesData = mTriangleVerticesDataLeft;
			else if (index == 1) mTriangleVerticesData = mTriangleVerticesDataRight;
			// GL reads vertex data from a direct buffer in native byte order; 20 floats take 80
			// bytes. Position(0) after Put rewinds so reads start at the first float.
			mTriangleVertices = Java.Nio.ByteBuffer.AllocateDirect(mTriangleVerticesData.Length * FLOAT_SIZE_BYTES).
					Order(Java.Nio.ByteOrder.NativeOrder()).AsFloatBuffer();
			mTriangleVertices.Put(mTriangleVerticesData);
			mTriangleVertices.Position(0);

			Android.Opengl.Matrix.SetIdentityM(mSTMatrix, 0);
		}
		
		public int TextureId { get { return mTextureID; } }
		
		void PutVector2(float[] dest, int index, Vector2 v)
		{
			dest[index] = (float)v.X;
			dest[index + 1] = (float)v.Y;
		}
		
		/// <summary>
		/// Takes a 2D point and writes X, Y and a Z of 0, filling the position part of one vertex.
		/// </summary>
		void PutVector3(float[] dest, int index, Vector2 v)
		{
			dest[index] = (float)v.X;
			dest[index + 1] = (float)v.Y;
			dest[index + 2] = 0;
		}
		
		/// <summary>
		/// Builds a map from viewBox to viewPort out of a translation by the negated viewBox[0], a
		/// scale of viewPort size over viewBox size and a translation by viewPort[0]; a viewBox 200
		/// wide and a viewPort 100 wide give sx = 0.5.
		/// </summary>
		Matrix3 GetTransform(Rect2 viewBox, Rect2 viewPort)
		{
			double sx = viewPort.Width / viewBox.Width;
			double sy = viewPort.Height / viewBox.Height;
			
			Matrix3 T0 = Matrix3.Translate(viewPort[0]);
			Matrix3 S0 = Matrix3.Scale(sx, sy);
			Matrix3 T1 = Matrix3.Translate(-viewBox[0]);
			
			return T1 * S0 * T0;
		}
		
		public void DrawFrame(SurfaceTexture st, long videoPositionUs, bool clear)
		{
			CheckGlError("onDrawFrame start");
			// Must follow UpdateTexImage so the matrix matches the frame just latched.
			st.GetTransformMatrix(mSTMatrix);

			// Without clear the framebuffer keeps its content and this quad is drawn over it.
			if (clear) {
				GLES20.GlClearColor(0.0f, 0.0f, 0.0f, 1.0f);
				GLES20.GlClear(GLES20.GlColorBufferBit | GLES20.GlDepthBufferBit);
			}

			Rect2  imageSize = m_canvasRenderer.GetFullImageSize();
			Rect2  viewPort = m_canvasRenderer.GetViewPort(m_index);
			Rect2  viewBox = m_canvasRenderer.GetViewBox(m_index);
			
			Rect2  videoFrameViewPort = m_canvasRenderer.GetVideoFrameViewPort(m_index);
			Rect2  videoFrameViewBox = m_canvasRenderer.GetVideoFrameViewBox(m_index);
			Rect2  videoDestRect = m_canvasRenderer.GetVideoDestRect(m_index);
			
			// videoDestRect goes through two Transform steps, first with the video frame box and
			// port, then with the canvas box and port; the result is what the cache compares.
			Rect2  videoDestCanvasBox = videoDestRect.Transform(videoFrameViewBox, videoFrameViewPort);
			Rect2  destCanvasBox = videoDestCanvasBox.Transform(viewBox, viewPort);

			// If nothing changed, the vertex buffer, bitmap and canvas transform from an earlier
			// call are reused, so each frame only repaints and uploads the overlay.
			if (imageSize != m_imageSize || viewPort != m_viewPort || viewBox != m_viewBox || destCanvasBox != m_videoDestRect)
			{
				// re-create new data
				if (mTriangleVertices != null) {
					// The old vertex buffer and bitmap are disposed before their replacements are
					// made.
					mTriangleVertices.Dispose();
					mTriangleVertices = null;
				}
				if (m_bitmap != null) {
					m_bitmap.Dispose();
					m_bitmap = null;
				}
				
				Rect2  videoCanvasRectInVideoBox = new Rect2(0, 0, 1, 1);
				Rect2  downCanvasBox = new Rect2(-1, -1, 2, 2).MirrorVertical();
				Rect2  inDownscaledVideoRect = viewPort.Transform(imageSize, downCanvasBox);
				Rect2  downVideoDestCanvasBox = videoDestCanvasBox.Transform(viewBox, inDownscaledVideoRect);
				Rect2  viewrectInVideo = destCanvasBox.Transform(viewPort, inDownscaledVideoRect);

				{
					// The quad covers only the Intersection of downVideoDestCanvasBox and
					// inDownscaledVideoRect; its texture coordinates are that region passed
					// through Transform with downVideoDestCanvasBox and the unit box.
					Rect2  videoCanvasImpairingRegion = Rect2.Intersection(downVideoDestCanvasBox, inDownscaledVideoRect);
					Rect2  videoCanvasRectInImpairingRegion = videoCanvasImpairingRegion.Transform(downVideoDestCanvasBox, videoCanvasRectInVideoBox);
					// Y is replaced with 1 - Y at both corners, so a V of 0.2 becomes 0.8, turning
					// the texture coordinates upside down.
					videoCanvasRectInImpairingRegion = new Rect2(new Vector2(videoCanvasRectInImpairingRegion.P00.X, 1 - videoCanvasRectInImpairingRegion.P00.Y), new Vector2(videoCanvasRectInImpairingRegion.P11.X, 1 - videoCanvasRectInImpairingRegion.P11.Y));

					Rect2  viewrectInImpairingRegion = videoCanvasImpairingRegion.Transform(inDownscaledVideoRect, viewPort);
					Rect2  viewrect2 = destCanvasBox.Shift(-viewrectInImpairingRegion.P00);
					Rect2  videorect2 = viewrectInImpairingRegion.Shift(-viewrectInImpairingRegion.P00);

					// T is GetTransform from viewrect2 to videorect2, both shifted by the negated
					// P00 of viewrectInImpairingRegion, and forms the start of the canvas
					// transform.
					Matrix3  T = GetTransform(viewrect2, videorect2);
					
					// Per vertex, XYZ goes at 0, 5, 10 and 15 and UV at 3, 8, 13 and 18, with
					// corners in the order P00, P10, P01, P11 that the four-vertex strip draws.
					float[] mTriangleVerticesData = new float[5*4];
					PutVector3(mTriangleVerticesData, 0, videoCanvasImpairingRegion.P00);
					PutVector3(mTriangleVerticesData, 5, videoCanvasImpairingRegion.P10);
					PutVector3(mTriangleVerticesData, 10, videoCanvasImpairingRegion.P01);
					PutVector3(mTriangleVerticesData, 15, videoCanvasImpairingRegion.P11);
					PutVector2(mTriangleVerticesData, 3, videoCanvasRectInImpairingRegion.P00);
					PutVector2(mTriangleVerticesData, 8, videoCanvasRectInImpairingRegion.P10);
					PutVector2(mTriangleVerticesData, 13, videoCanvasRectInImpairingRegion.P01);
					PutVector2(mTriangleVerticesData, 18, videoCanvasRectInImpairingRegion.P11);
					
					mTriangleVertices = Java.Nio.ByteBuffer.AllocateDirect(mTriangleVerticesData.Length * FLOAT_SIZE_BYTES).
						Order(Java.Nio.ByteOrder.NativeOrder()).AsFloatBuffer();
					mTriangleVertices.Put(mTriangleVerticesData);
					mTriangleVertices.Position(0);
					
					// A region under half a pixel in width or height rounds to 0, and CreateBitmap
					// rejects a zero size, so each side is kept at 1 or more.
					int  width = System.Math.Max(1, (int)System.Math.Round(viewrectInImpairingRegion.Width));
					int  height = System.Math.Max(1, (int)System.Math.Round(viewrectInImpairingRegion.Height));
					
					// ARGB_8888 keeps an alpha channel, which the shader uses to let the video
					// show where the overlay is transparent.
					m_bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);

					var pivot = new Vector2(width * 0.5, height * 0.5);
					// For 90 or 270 degrees the drawing is rotated by 360 minus the angle, so 90
					// becomes 270, and scaled about the centre by width/height and its inverse; a
					// 200 by 100 bitmap gives S = (2, 0.5). Other angles only rotate by the angle
					// itself.
					if (m_videoRotationDeg == 90 || m_videoRotationDeg == 270) {
						var R = Matrix3.Rotate(pivot, Renmevik.Math.Util.Rad(360 - m_videoRotationDeg));
						var scale = (double)width/height;
						var S = new Vector2(scale, 1/scale);
						var S0 = Matrix3.Scale(pivot, S);
						m_drawingCanvasTransform = T * R * S0;
					} else {
						var R = Matrix3.Rotate(pivot, Renmevik.Math.Util.Rad(m_videoRotationDeg));
						m_drawingCanvasTransform = T * R;
					}
					
					m_imageSize = imageSize;
					m_viewPort = viewPort;
					m_viewBox = viewBox;
					m_videoDestRect = destCanvasBox;
					// Shifted by the region's negated first corner so drawings are placed relative
					// to the bitmap's origin.
					m_bitmapViewPort = viewPort.Shift(-viewrectInImpairingRegion.P00);
					m_bitmapViewBox = viewBox;
				}
			}
			
			// Unit 0 gets the video texture; the sTexture sampler is never set, so it keeps its
			// default of unit 0.
			GLES20.GlUseProgram(mProgram);
			CheckGlError("glUseProgram");

			GLES20.GlActiveTexture(GLES20.GlTexture0);
			CheckGlError("GlActiveTexture");

			GLES20.GlBindTexture(GLES11Ext.GlTextureExternalOes, mTextureID);
			CheckGlError("GlBindTexture");

			// GlVertexAttribPointer reads from the buffer's current position, so positioning at 0
			// and then at 3 floats with a 20-byte stride interleaves position and UV.
			mTriangleVertices.Position(TRIANGLE_VERTICES_DATA_POS_OFFSET);
			GLES20.GlVertexAttribPointer(maPositionHandle, 3, GLES20.GlFloat, false,
					TRIANGLE_VERTICES_DATA_STRIDE_BYTES, mTriangleVertices);
			CheckGlError("glVertexAttribPointer maPosition");

			GLES20.GlEnableVertexAttribArray(maPositionHandle);
			CheckGlError("glEnableVertexAttribArray maPositionHandle");

			mTriangleVertices.Position(TRIANGLE_VERTICES_DATA_UV_OFFSET);
			GLES20.GlVertexAttribPointer(maTextureHandle, 2, GLES20.GlFloat, false,
					TRIANGLE_VERTICES_DATA_STRIDE_BYTES, mTriangleVertices);
			CheckGlError("glVertexAttribPointer maTextureHandle");

			GLES20.GlEnableVertexAttribArray(maTextureHandle);
			CheckGlError("glEnableVertexAttribArray maTextureHandle");

			// An identity MVP matrix means the vertex positions are used as clip coordinates.
			Android.Opengl.Matrix.SetIdentityM(mMVPMatrix, 0);
			GLES20.GlUniformMatrix4fv(muMVPMatrixHandle, 1, false, mMVPMatrix, 0);
			GLES20.GlUniformMatrix4fv(muSTMatrixHandle, 1, false, mSTMatrix, 0);

			GLES20.GlActiveTexture(GLES20.GlTexture1);
			CheckGlError("GlActiveTexture");

			GLES20.GlBindTexture(m_glTextureMode, mTextureID2);
			CheckGlError("GlBindTexture");
			
			if (m_bitmap != null) { // this check here is very important due to time critical threaded access
				// The bitmap is cleared to transparent and repainted every frame at the reference
				// time derived from videoPositionUs, so the overlay follows the video clock.
				m_bitmap.EraseColor(Android.Graphics.Color.Transparent);
				m_bitmap.HasAlpha = true;
				
				Canvas  canvas = new Canvas(m_bitmap);
				
				var matrix = Classic.DrawingDevice.Matrix3ToMatrix(m_drawingCanvasTransform);
				canvas.Concat(matrix);
				
				var refTimeUs = Util.UsToReferenceTime(videoPositionUs);
				m_canvasRenderer.DrawDrawings(m_index, canvas, m_bitmapViewPort, m_bitmapViewBox, refTimeUs);
				
				// Blending is switched on here and stays on after the call.
				GLES20.GlEnable(GLES20.GlBlend);
				GLES20.GlBlendFunc(GLES20.GlSrcAlpha, GLES20.GlOneMinusSrcAlpha);
				
				// Uploads the bitmap into the overlay texture bound on unit 1, respecifying its
				// storage at the bitmap's size each frame.
				GLUtils.TexImage2D((int)GLES20.GlTexture2d, /*level*/0, m_bitmap, /*border*/0);
				CheckGlError("TexImage2D");
			}

			// Points the oTexture sampler at unit 1, where the overlay is bound.
			GLES20.GlUniform1i(moTextureHandle, 1);
			CheckGlError("oTextureHandle - glUniform1i");
			
			GLES20.GlDrawArrays(GLES20.GlTriangleStrip, 0, 4);
			CheckGlError("glDrawArrays");

			// IMPORTANT: On AdrenoTM GPU family WE MUST use the GL thread
			//   for disposing of textures and other GL objects
			//
			// http://stackoverflow.com/questions/8764468/how-are-android-gl-contexts-managed
			// 
			// [Making the Context Current]
			//   As long as a GIven Context remains “current” to at most one thread at a time
			//   this does not violate the core API’s rule that a context can be bound to
			//   “only one thread at a time”.
			// 
			GLES20.GlFinish();
		}

		/// <summary>
		/// Compiles the program and looks up every handle DrawFrame uses, throwing if any is -1,
		/// then makes the two textures DrawFrame binds.
		/// </summary>
		public void Create()
		{
			if (USE_PROGRAM)
			{
				mProgram = CreateProgram(VERTEX_SHADER, FRAGMENT_SHADER);
				// CreateProgram returns 0 when compiling or linking fails; the cause is in the
				// log.
				if (mProgram == 0) {
					throw new RuntimeException("failed creating program");
				}
				maPositionHandle = GLES20.GlGetAttribLocation(mProgram, "aPosition");
				CheckGlError("glGetAttribLocation aPosition");
				if (maPositionHandle == -1) {
					throw new RuntimeException("Could not get attrib location for aPosition");
				}
				maTextureHandle = GLES20.GlGetAttribLocation(mProgram, "aTextureCoord");
				CheckGlError("glGetAttribLocation aTextureCoord");
				if (maTextureHandle == -1) {
					throw new RuntimeException("Could not get attrib location for aTextureCoord");
				}
				moTextureHandle = GLES20.GlGetUniformLocation(mProgram, "oTexture");
				CheckGlError("glGetUniformLocation oTexture");
				if (moTextureHandle == -1) {
					throw new RuntimeException("Could not get attrib location for oTexture");
				}

				muMVPMatrixHandle = GLES20.GlGetUniformLocation(mProgram, "uMVPMatrix");
				CheckGlError("glGetUniformLocation uMVPMatrix");
				if (muMVPMatrixHandle == -1) {
					throw new RuntimeException("Could not get attrib location for uMVPMatrix");
				}

				muSTMatrixHandle = GLES20.GlGetUniformLocation(mProgram, "uSTMatrix");
				CheckGlError("glGetUniformLocation uSTMatrix");
				if (muSTMatrixHandle == -1) {
					throw new RuntimeException("Could not get attrib location for uSTMatrix");
				}
			}

			int[] textures = new int[1];
			GLES20.GlGenTextures(1, textures, 0);

			mTextureID = textures[0];
			GLES20.GlBindTexture(GLES11Ext.GlTextureExternalOes, mTextureID);
			CheckGlError("glBindTexture mTextureID");

			// External textures allow only clamp-to-edge wrapping and no mipmaps, which these
			// parameters respect.
			GLES20.GlTexParameterf(GLES11Ext.GlTextureExternalOes, GLES20.GlTextureMinFilter,
					GLES20.GlNearest);
			GLES20.GlTexParameterf(GLES11Ext.GlTextureExternalOes, GLES20.GlTextureMagFilter,
					GLES20.GlLinear);
			GLES20.GlTexParameteri(GLES11Ext.GlTextureExternalOes, GLES20.GlTextureWrapS,
					GLES20.GlClampToEdge);
			GLES20.GlTexParameteri(GLES11Ext.GlTextureExternalOes, GLES20.GlTextureWrapT,
					GLES20.GlClampToEdge);
			CheckGlError("glTexParameter");
			
			textures = new int[1];
			GLES20.GlGenTextures(1, textures, 0);

			mTextureID2 = textures[0];
			GLES20.GlBindTexture(m_glTextureMode, mTextureID2);
			CheckGlError("glBindTexture mTextureID2");

			// Bitmap sizes are arbitrary, and in OpenGL ES 2.0 a texture whose sides are not
			// powers of two is complete only with clamp-to-edge and non-mipmap filters, as set
			// here.
			GLES20.GlTexParameterf(m_glTextureMode, GLES20.GlTextureMinFilter, GLES20.GlNearest);
			GLES20.GlTexParameterf(m_glTextureMode, GLES20.GlTextureMagFilter, GLES20.GlLinear);
			GLES20.GlTexParameteri(m_glTextureMode, GLES20.GlTextureWrapS, GLES20.GlClampToEdge);
			GLES20.GlTexParameteri(m_glTextureMode, GLES20.GlTextureWrapT, GLES20.GlClampToEdge);
			CheckGlError("glTexParameter");
		}

		public void ChangeFragmentShader(string fragmentShader)
		{
			// The old program is deleted before the new one is built, so if building fails
			// mProgram is 0 when the exception is thrown.
			if (!USE_PROGRAM) return;
			
			GLES20.GlDeleteProgram(mProgram);
			mProgram = CreateProgram(VERTEX_SHADER, fragmentShader);
			if (mProgram == 0) {
				throw new RuntimeException("failed creating program");
			}
		}

		int LoadShader(int shaderType, string source)
		{
			if (!USE_PROGRAM) return 0;
			
			// Returns the shader name, or 0 after logging the info log and deleting the shader
			// when compilation fails.
			int shader = GLES20.GlCreateShader(shaderType);
			CheckGlError("glCreateShader type=" + shaderType);
			GLES20.GlShaderSource(shader, source);
			GLES20.GlCompileShader(shader);
			int[] compiled = new int[1];
			GLES20.GlGetShaderiv(shader, GLES20.GlCompileStatus, compiled, /*offset*/0);
			if (compiled[0] == 0) {
				Log.Error(TAG, "Could not compile shader " + shaderType + ":");
				Log.Error(TAG, " " + GLES20.GlGetShaderInfoLog(shader));
				GLES20.GlDeleteShader(shader);
				shader = 0;
			}
			return shader;
		}

		int CreateProgram(string vertexSource, string fragmentSource)
		{
			if (!USE_PROGRAM) return 0;

			int vertexShader = LoadShader(GLES20.GlVertexShader, vertexSource);
			// Either shader failing ends the call with 0; a failed link logs, deletes the program
			// and also returns 0, while a 0 from GlCreateProgram is only logged.
			if (vertexShader == 0) {
				return 0;
			}
			int pixelShader = LoadShader(GLES20.GlFragmentShader, fragmentSource);
			if (pixelShader == 0) {
				return 0;
			}

			int program = GLES20.GlCreateProgram();
			CheckGlError("glCreateProgram");
			if (program == 0) {
				Log.Error(TAG, "Could not create program");
			}
			GLES20.GlAttachShader(program, vertexShader);
			CheckGlError("glAttachShader");
			GLES20.GlAttachShader(program, pixelShader);
			CheckGlError("glAttachShader");
			GLES20.GlLinkProgram(program);
			int[] linkStatus = new int[1];
			GLES20.GlGetProgramiv(program, GLES20.GlLinkStatus, linkStatus, 0);
			if (linkStatus[0] != GLES20.GlTrue) {
				Log.Error(TAG, "Could not link program: ");
				Log.Error(TAG, GLES20.GlGetProgramInfoLog(program));
				GLES20.GlDeleteProgram(program);
				program = 0;
			}
			return program;
		}

		public void CheckGlError(string op)
		{
			int error;
			// Throws on the first error it reads, so the loop body runs at most once and any later
			// queued errors stay queued.
			while ((error = GLES20.GlGetError()) != GLES20.GlNoError) {
				Log.Error (TAG, op + ": glError " + error);
				throw new RuntimeException(op + ": glError " + error);
			}
		}
		
		int cc = 0;
		/// <summary>
		/// Counts calls to DrawTestGraphicsToBitmap and is printed next to the time.
		/// </summary>
		int cc2 = 0;
		
		/// <summary>
		/// Paints test marks: white text with the time in seconds to three decimals and the call
		/// count, a border inset 5 * scale, and lines; scale 2 gives text size 64, stroke 6 and
		/// inset 10, while the y values 50, 80, 150 and 180 are not scaled. The last line uses a
		/// non-antialiased paint.
		/// </summary>
		void DrawTestGraphicsToBitmap(Bitmap bitmap, float scale, long videoPositionUs)
		{
			Canvas  canvas = new Canvas(bitmap);

			float width = (float)bitmap.Width;
			float height = (float)bitmap.Height;
			
			var txtPaint = new Paint();
			txtPaint.TextSize = 32 * scale;
			txtPaint.AntiAlias = true;
			txtPaint.TextAlign = Paint.Align.Center;
			txtPaint.SetARGB(255, 255, 255, 255);
			canvas.DrawText(string.Format("{0:0.000} {1}", Util.UsToSecs(videoPositionUs), cc2), width*0.65f, height/2, txtPaint);

			var paint = new Paint();
			paint.AntiAlias = true;
			paint.StrokeWidth = 3 * scale;

			paint.SetARGB(255, 127, 255, 0);
			canvas.DrawLine(0, cc, width, height - cc, paint);
			paint.SetARGB(255, 255, 127, 0);
			canvas.DrawLine(0, height, width, 0, paint);

			paint.SetARGB(255, 255, 255, 255);
			canvas.DrawLine(0, 50, width, 80, paint);

			paint.SetARGB(255, 255, 191, 0);
			float lineOff = 5 * scale;
			canvas.DrawLine(lineOff, lineOff, width - lineOff, lineOff, paint);
			canvas.DrawLine(lineOff, lineOff, lineOff, height - lineOff, paint);
			canvas.DrawLine(lineOff, height - lineOff, width - lineOff, height - lineOff, paint);
			canvas.DrawLine(width - lineOff, lineOff, width - lineOff, height - lineOff, paint);
			
			var paintunaa = new Paint();
			paintunaa.AntiAlias = false;
			paintunaa.StrokeWidth = 3 * scale;
			paintunaa.SetARGB(255, 255, 255, 255);
			canvas.DrawLine(0, 150, width, 180, paintunaa);
			
			++cc2;
		}
	}
}
