/*
 * Compiles and links its shader pair once in the constructor, then resolves the two attribute and
 * two uniform locations, throwing if any is missing, so a constructed instance can draw at once.
 * draw sets up the whole pipeline on every call from buffers and matrices the caller owns, issues
 * one triangle-strip draw, then unbinds the program, the texture and the attribute arrays, so
 * nothing it set carries over to the next GL user. release deletes the program, and all three
 * calls need the creating context current.
 */
using Android.Opengl;
using Java.Nio;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	/// <summary>
	/// Draws an external (decoder) texture: positions through uMVPMatrix, texture coordinates
	/// through the SurfaceTexture's uTexMatrix.
	/// </summary>
	public class Texture2dProgram
	{
		/// <summary>
		/// draw gives aTextureCoord only two floats per vertex, and GL fills the rest with z 0 and
		/// w 1, so (1, 0) becomes (1, 0, 0, 1) and the translation column of uTexMatrix still
		/// applies.
		/// </summary>
		private const string VERTEX_SHADER =
			"uniform mat4 uMVPMatrix;" +
			"uniform mat4 uTexMatrix;" +
			"attribute vec4 aPosition;" +
			"attribute vec4 aTextureCoord;" +
			"varying vec2 vTextureCoord;" +
			"void main() {" +
			"    gl_Position = uMVPMatrix * aPosition;" +
			"    vTextureCoord = (uTexMatrix * aTextureCoord).xy;" +
			"}";

		/// <summary>
		/// The newline after the directive is needed: the other lines are joined without breaks, so
		/// without it the whole shader would sit on the directive's line.
		/// </summary>
		private const string FRAGMENT_SHADER_EXT =
			"#extension GL_OES_EGL_image_external : require\n" +
			"precision mediump float;" +
			"varying vec2 vTextureCoord;" +
			"uniform samplerExternalOES sTexture;" +
			"void main() {" +
			"    gl_FragColor = texture2D(sTexture, vTextureCoord);" +
			"}";

		private int mProgramHandle;
		private int muMVPMatrixLoc;
		private int muTexMatrixLoc;
		private int maPositionLoc;
		private int maTextureCoordLoc;

		public Texture2dProgram()
		{
			mProgramHandle = GlUtil.createProgram(VERTEX_SHADER, FRAGMENT_SHADER_EXT);
			if (mProgramHandle == 0)
			{
				throw new Java.Lang.RuntimeException("Unable to create program");
			}

			maPositionLoc = GLES20.GlGetAttribLocation(mProgramHandle, "aPosition");
			GlUtil.checkLocation(maPositionLoc, "aPosition");
			maTextureCoordLoc = GLES20.GlGetAttribLocation(mProgramHandle, "aTextureCoord");
			GlUtil.checkLocation(maTextureCoordLoc, "aTextureCoord");
			muMVPMatrixLoc = GLES20.GlGetUniformLocation(mProgramHandle, "uMVPMatrix");
			GlUtil.checkLocation(muMVPMatrixLoc, "uMVPMatrix");
			muTexMatrixLoc = GLES20.GlGetUniformLocation(mProgramHandle, "uTexMatrix");
			GlUtil.checkLocation(muTexMatrixLoc, "uTexMatrix");
		}

		/// <summary>
		/// Must run with the context that created the program current.
		/// </summary>
		public void release()
		{
			GLES20.GlDeleteProgram(mProgramHandle);
			mProgramHandle = -1;
		}

		public void draw(float[] mvpMatrix, FloatBuffer vertexBuffer, int firstVertex,
			int vertexCount, int coordsPerVertex, int vertexStride,
			float[] texMatrix, FloatBuffer texBuffer, int textureId, int texStride)
		{
			GlUtil.checkGlError("draw start");

			GLES20.GlUseProgram(mProgramHandle);
			GlUtil.checkGlError("glUseProgram");

			// sTexture is never set, so it keeps its default of unit 0, which is why the texture
			// is bound on unit 0.
			GLES20.GlActiveTexture(GLES20.GlTexture0);
			GLES20.GlBindTexture(GLES11Ext.GlTextureExternalOes, textureId);

			GLES20.GlUniformMatrix4fv(muMVPMatrixLoc, 1, false, mvpMatrix, 0);
			GLES20.GlUniformMatrix4fv(muTexMatrixLoc, 1, false, texMatrix, 0);
			GlUtil.checkGlError("glUniformMatrix4fv");

			GLES20.GlEnableVertexAttribArray(maPositionLoc);
			GLES20.GlVertexAttribPointer(maPositionLoc, coordsPerVertex, GLES20.GlFloat, false, vertexStride, vertexBuffer);
			GlUtil.checkGlError("glVertexAttribPointer");

			GLES20.GlEnableVertexAttribArray(maTextureCoordLoc);
			GLES20.GlVertexAttribPointer(maTextureCoordLoc, 2, GLES20.GlFloat, false, texStride, texBuffer);
			GlUtil.checkGlError("glVertexAttribPointer");

			GLES20.GlDrawArrays(GLES20.GlTriangleStrip, firstVertex, vertexCount);
			GlUtil.checkGlError("glDrawArrays");

			GLES20.GlDisableVertexAttribArray(maPositionLoc);
			GLES20.GlDisableVertexAttribArray(maTextureCoordLoc);
			GLES20.GlBindTexture(GLES11Ext.GlTextureExternalOes, 0);
			GLES20.GlUseProgram(0);
		}
	}
}
