/*
 * Holds the OpenGL ES 2.0 shader programs that draw flat-colored geometry, two-color dashed strips
 * and textured quads. FlatShadedProgramBase compiles its program in the constructor and looks up
 * aPosition and uMVPMatrix. Its draw method then runs a fixed sequence: select program, upload
 * matrix, call the subclass Begin hook, bind positions, draw, call End, disable and unselect.
 * Subclasses add their own uniforms and attributes in Begin and undo them in End.
 * Texture2dColorProgram stands alone and follows the same sequence inline. Every method issues GL
 * calls, so it needs a current GL context.
 */
using System;
using Android.OS;
using Android.Util;
using Java.Nio;
using Android.Opengl;
using Renmevik.Component.MonoDroidMedia.Glx;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	/// <summary>
	/// Shared shell for programs whose vertex shader takes aPosition and uMVPMatrix; subclasses
	/// supply the fragment shader and any extra per-draw state.
	/// </summary>
	public abstract class FlatShadedProgramBase
	{
		private static string TAG = GlUtil.TAG;

		/// <summary>
		/// Stays -1 until the base constructor succeeds. Subclass constructors run after the base
		/// constructor, so they can already use this handle to look up their own locations.
		/// </summary>
		protected int mProgramHandle = -1;
		protected int muMVPMatrixLoc = -1;
		protected int maPositionLoc = -1;

		/// <summary>
		/// Called after the program is selected and the matrix is uploaded, so uniforms set here go
		/// to this program. It runs before the position attribute is bound and the draw is issued.
		/// </summary>
		protected abstract void Begin (float[] color0, float[] color1, float dashCount);

		protected abstract void End ();

		/// <summary>
		/// A zero handle from createProgram is treated as failure and throws, so a constructed
		/// instance always holds a nonzero program.
		/// </summary>
		protected FlatShadedProgramBase (string vertexShader, string fragmentShader)
		{
			mProgramHandle = GlUtil.createProgram (vertexShader, fragmentShader);
			if (mProgramHandle == 0) {
				throw new Java.Lang.RuntimeException ("Unable to create program");
			}

			Log.Debug (TAG, "Created program " + mProgramHandle);

			// get locations of attributes and uniforms
			maPositionLoc = GLES20.GlGetAttribLocation (mProgramHandle, "aPosition");
			GlUtil.checkLocation (maPositionLoc, "aPosition");

			muMVPMatrixLoc = GLES20.GlGetUniformLocation (mProgramHandle, "uMVPMatrix");
			GlUtil.checkLocation (muMVPMatrixLoc, "uMVPMatrix");
		}
			
		/// <summary>
		/// Overrides must call this base version to delete the GL program.
		/// </summary>
		public virtual void release ()
		{
			GLES20.GlDeleteProgram (mProgramHandle);
			mProgramHandle = -1;
		}

		/// <summary>
		/// color1 and dashCount reach the shader only through Begin; FlatShadedProgram ignores
		/// both. vertexStride is in bytes; for example, two floats per vertex at 4 bytes each gives
		/// 8.
		/// </summary>
		public void draw(float[] mvpMatrix, float[] color0, float[] color1, float dashCount,
			FloatBuffer vertexBuffer, int firstVertex, int vertexCount,
			int coordsPerVertex, int vertexStride, TriangleMode triangleMode)
		{
			GlUtil.checkGlError ("draw start");

			GLES20.GlUseProgram (mProgramHandle);
			GlUtil.checkGlError ("glUseProgram");

			GLES20.GlUniformMatrix4fv (muMVPMatrixLoc, 1, false, mvpMatrix, 0);
			GlUtil.checkGlError ("glUniformMatrix4fv");

			Begin(color0, color1, dashCount);

			GLES20.GlEnableVertexAttribArray (maPositionLoc);
			GlUtil.checkGlError ("glEnableVertexAttribArray");
			GLES20.GlVertexAttribPointer (maPositionLoc, coordsPerVertex,
				GLES20.GlFloat, false, vertexStride, vertexBuffer);
			GlUtil.checkGlError ("glVertexAttribPointer");

			// A triangleMode matching none of these three branches issues no draw call, but the
			// error check below still runs.
			if (triangleMode == TriangleMode.Fan) {
				GLES20.GlDrawArrays (GLES20.GlTriangleFan, firstVertex, vertexCount);
			} else if (triangleMode == TriangleMode.Strip) {
				GLES20.GlDrawArrays (GLES20.GlTriangleStrip, firstVertex, vertexCount);
			} else if (triangleMode == TriangleMode.Normral) {
				GLES20.GlDrawArrays (GLES20.GlTriangles, firstVertex, vertexCount);
			}
			GlUtil.checkGlError ("glDrawArrays");

			// End runs before the position attribute is disabled, so subclass cleanup happens
			// while the program is still selected.
			End ();

			GLES20.GlDisableVertexAttribArray (maPositionLoc);

			// done -- disable vertex array, program
			GLES20.GlUseProgram (0);
		}
	}

	public class FlatShadedProgram : FlatShadedProgramBase
	{
		private static string VERTEX_SHADER =
			"uniform mat4 uMVPMatrix;attribute vec4 aPosition;void main() {    gl_Position = uMVPMatrix * aPosition;}";

		private static string FRAGMENT_SHADER =
			"precision mediump float;" +
		"uniform vec4 uColor;" +
		"void main() {" +
		"    gl_FragColor = uColor;" +
		"}";
		private int muColorLoc = -1;

		public FlatShadedProgram() : base(VERTEX_SHADER, FRAGMENT_SHADER)
		{
			muColorLoc = GLES20.GlGetUniformLocation (mProgramHandle, "uColor");
			GlUtil.checkLocation (muColorLoc, "uColor");
		}

		/// <summary>
		/// Only color0 is used; it fills the single uColor uniform for every fragment.
		/// </summary>
		protected override void Begin (float[] color0, float[] color1, float dashCount)
		{
			GLES20.GlUniform4fv (muColorLoc, 1, color0, 0);
			GlUtil.checkGlError ("glUniform4fv ");
		}

		protected override void End ()
		{
		}
	}


    /// <summary>
    /// The fragment shader chooses a color from the texture x coordinate: mod(x * uDashCount, 2)
    /// &lt; 1 picks uColor0, otherwise uColor1. With dashCount 4, x runs 0 to 4 across the strip,
    /// giving four equal segments alternating color0, color1, color0, color1.
    /// </summary>
    public class DashedLineProgram : FlatShadedProgramBase
	{
		
		private static string VERTEX_SHADER =
			 "uniform mat4 uMVPMatrix;\n"+
			"attribute vec4 aPosition;\n" +
			"attribute vec4 aTextureCoord;\n" +
			"varying vec2 vTextureCoord;\n" +
			"void main() {\n" +
			"    gl_Position = uMVPMatrix * aPosition;\n" +
			"    vTextureCoord = aTextureCoord.xy;\n" +
			"}\n";

		private static string FRAGMENT_SHADER =
			"precision mediump float;" +
			"varying vec2 vTextureCoord;" +
			"uniform vec4 uColor0;" +
			"uniform vec4 uColor1;" +
			"uniform float uDashCount;" +
			"void main() {" +
			"    if (mod(vTextureCoord.x * uDashCount, 2.0) < 1.0) {" +
			"        gl_FragColor = uColor0;" +
				       "    } else {" +
			"        gl_FragColor = uColor1;" +
			"    }" +
			"}";

		/// <summary>
		/// Fixed texture coordinates are paired by index with the first four position vertices. x
		/// goes from 0 to 1 between the first and second vertex, so dashes run along that edge.
		/// </summary>
		private static float[] TEX_COORDS = {
			0.0f,  0.0f,
			1.0f,  0.0f,
			0.0f,  1.0f,
			1.0f,  1.0f,
		};

		private int muColor0Loc = -1;
		private int muColor1Loc = -1;
		private int muDashCountLoc = -1;

		private int maTextureCoordLoc;
		private FloatBuffer m_texCoordsBuffer;
		private int m_texCoordStride;

		public DashedLineProgram() : base(VERTEX_SHADER, FRAGMENT_SHADER)
		{
			m_texCoordsBuffer = GlUtil.createFloatBuffer(TEX_COORDS);
			// Two floats per texture coordinate at 4 bytes each.
			m_texCoordStride = 8;

			muColor0Loc = GLES20.GlGetUniformLocation (mProgramHandle, "uColor0");
			GlUtil.checkLocation (muColor0Loc, "uColor0");

			muColor1Loc = GLES20.GlGetUniformLocation (mProgramHandle, "uColor1");
			GlUtil.checkLocation (muColor1Loc, "uColor1");

			muDashCountLoc = GLES20.GlGetUniformLocation (mProgramHandle, "uDashCount");
			GlUtil.checkLocation (muDashCountLoc, "uDashCount");

			maTextureCoordLoc = GLES20.GlGetAttribLocation (mProgramHandle, "aTextureCoord");
			GlUtil.checkLocation (maTextureCoordLoc, "aTextureCoord");
		}

		/// <summary>
		/// Disposes the program's own texture coordinate buffer, then lets the base delete the GL
		/// program.
		/// </summary>
		public override void release ()
		{
			m_texCoordsBuffer.Dispose ();
			m_texCoordsBuffer = null;
			base.release ();
		}

		/// <summary>
		/// The base binds only positions, so the texture coordinate attribute is enabled and
		/// pointed at the fixed buffer here, before the base issues the draw.
		/// </summary>
		protected override void Begin (float[] color0, float[] color1, float dashCount)
		{
			GLES20.GlUniform4fv (muColor0Loc, 1, color0, 0);
			GlUtil.checkGlError ("glUniform4fv ");
			GLES20.GlUniform4fv (muColor1Loc, 1, color1, 0);
			GlUtil.checkGlError ("glUniform4fv ");
			GLES20.GlUniform1f (muDashCountLoc, dashCount);
			GlUtil.checkGlError ("glUniform1f ");

			GLES20.GlEnableVertexAttribArray (maTextureCoordLoc);
			GlUtil.checkGlError ("glEnableVertexAttribArray");
			GLES20.GlVertexAttribPointer (maTextureCoordLoc, 2,
				GLES20.GlFloat, false, m_texCoordStride, m_texCoordsBuffer);
			GlUtil.checkGlError ("glVertexAttribPointer");
		}

		/// <summary>
		/// Disables the attribute enabled in Begin so it does not stay on for later programs.
		/// </summary>
		protected override void End ()
		{
			GLES20.GlDisableVertexAttribArray (maTextureCoordLoc);
		}
	}



	/// <summary>
	/// Draws a texture with the same call sequence as FlatShadedProgramBase.draw, but it does not
	/// derive from that class. The constructor flag selects the fragment shader for the object's
	/// whole life.
	/// </summary>
	public class Texture2dColorProgram
	{
		private static string VERTEX_SHADER =
			"uniform mat4 uMVPMatrix;" +
			"attribute vec4 aPosition;" +
			"attribute vec4 aTextureCoord;" +
			"varying vec2 vTextureCoord;" +
			"void main() {" +
			"    gl_Position = uMVPMatrix * aPosition;" +
					      "    vTextureCoord = aTextureCoord.xy;" +
			"}";

		// Simple fragment shader for use with "normal" 2D textures.
		private static string FRAGMENT_SHADER_NARROW_CHARS =
			"precision mediump float;" +
			"varying vec2 vTextureCoord;" +
			"uniform sampler2D sTexture;" +
			"uniform vec4 uColor0;" +
			"void main() {" +
					      "    gl_FragColor = uColor0 * texture2D(sTexture, vTextureCoord);" +
			"}";

		/// <summary>
		/// Takes only the texel alpha and tints with uColor0. For example, texel alpha 0.5 with
		/// uColor0 (1,0,0,1) gives (1,0,0,0.5).
		/// </summary>
		private static string FRAGMENT_SHADER_MONOCHROME =
			"precision mediump float;" +
			"varying vec2 vTextureCoord;" +
			"uniform sampler2D sTexture;" +
			"uniform vec4 uColor0;" +
			"void main() {" +
			"    vec4 texel = texture2D(sTexture, vTextureCoord);" +
			"    gl_FragColor = uColor0 * vec4(1,1,1,texel.a);" +
			"}";

		/// <summary>
		/// Outputs the texel unchanged and declares no uColor0, so color0 has no effect for this
		/// shader.
		/// </summary>
		private static string FRAGMENT_SHADER_COLOR =
			"precision mediump float;" +
			"varying vec2 vTextureCoord;" +
			"uniform sampler2D sTexture;" +
			"void main() {" +
			"    gl_FragColor = texture2D(sTexture, vTextureCoord);" +
			"}";


		private static string TAG = GlUtil.TAG;

		private int mProgramHandle = -1;
		private int muMVPMatrixLoc = -1;
		private int maTextureCoordLoc;
		private int muColor0Loc = -1;

		private bool m_isMono;

		int maPositionLoc = -1;

		/**
		 * Prepares the program in the current EGL context.
		 */

		public Texture2dColorProgram (bool mono)
		{
			// m_isMono decides both the shader chosen here and whether draw uploads color0.
			m_isMono = mono;
			if (m_isMono) {
				mProgramHandle = GlUtil.createProgram (VERTEX_SHADER, FRAGMENT_SHADER_MONOCHROME);
			} else {
				mProgramHandle = GlUtil.createProgram (VERTEX_SHADER, FRAGMENT_SHADER_COLOR);
			}

			if (mProgramHandle == 0) {
				throw new Java.Lang.RuntimeException ("Unable to create program");
			}
			Log.Debug (TAG, "Created program " + mProgramHandle);

			// get locations of attributes and uniforms
			maPositionLoc = GLES20.GlGetAttribLocation (mProgramHandle, "aPosition");
			GlUtil.checkLocation (maPositionLoc, "aPosition");

			maTextureCoordLoc = GLES20.GlGetAttribLocation (mProgramHandle, "aTextureCoord");
			GlUtil.checkLocation (maTextureCoordLoc, "aTextureCoord");

			muMVPMatrixLoc = GLES20.GlGetUniformLocation (mProgramHandle, "uMVPMatrix");
			GlUtil.checkLocation (muMVPMatrixLoc, "uMVPMatrix");

			// uColor0 is looked up only for the mono shader; the color shader does not declare it,
			// so a lookup there would get -1.
			if (m_isMono) {
				muColor0Loc = GLES20.GlGetUniformLocation (mProgramHandle, "uColor0");
				GlUtil.checkLocation (muColor0Loc, "uColor0");
			}
		}

		/**
		 * Releases the program.
		 * <p>
		 * The appropriate EGL context must be current (i.e. the one that was used to create
		 * the program).
		 */
		public virtual void release ()
		{
			GLES20.GlDeleteProgram (mProgramHandle);
			mProgramHandle = -1;
		}

		/**
		 * Issues the draw call.  Does the full setup on every call.
		 *
		 * @param mvpMatrix The 4x4 projection matrix.
		 * @param vertexBuffer Buffer with vertex position data.
		 * @param firstVertex Index of first vertex to use in vertexBuffer.
		 * @param vertexCount Number of vertices in vertexBuffer.
		 * @param coordsPerVertex The number of coordinates per vertex (e.g. x,y is 2).
		 * @param vertexStride Width, in bytes, of the position data for each vertex (often
		 *        vertexCount * sizeof(float)).
		 * @param texCoordBuffer Buffer with texture coordinate data.
		 * @param texCoordStride Width, in bytes, of the texture coordinate data.
		 */
		public void draw(float[] mvpMatrix, int textureId, float[] color0,
			FloatBuffer vertexBuffer, int coordsPerVertex, 
			int vertexStride, FloatBuffer texCoordBuffer, 
			int texCoordStride, TriangleMode triangleMode,
			int firstVertex, int vertexCount)
		{
			GlUtil.checkGlError ("draw start");

			// Select the program.
			GLES20.GlUseProgram (mProgramHandle);
			GlUtil.checkGlError ("glUseProgram");

			// Set the texture.
			GLES20.GlActiveTexture (GLES20.GlTexture0);
			GLES20.GlBindTexture (GLES20.GlTexture2d, textureId);

			// Copy the model / view / projection matrix over.
			GLES20.GlUniformMatrix4fv (muMVPMatrixLoc, 1, false, mvpMatrix, 0);
			GlUtil.checkGlError ("glUniformMatrix4fv");

			if (m_isMono) {
				GLES20.GlUniform4fv (muColor0Loc, 1, color0, 0);
				GlUtil.checkGlError ("glUniform4fv ");
			}

			// Enable the "aPosition" vertex attribute.
			GLES20.GlEnableVertexAttribArray (maPositionLoc);
			GlUtil.checkGlError ("glEnableVertexAttribArray");

			// Connect vertexBuffer to "aPosition".
			GLES20.GlVertexAttribPointer (maPositionLoc, coordsPerVertex,
				GLES20.GlFloat, false, vertexStride, vertexBuffer);
			GlUtil.checkGlError ("glVertexAttribPointer");

			// Enable the "aTextureCoord" vertex attribute.
			GLES20.GlEnableVertexAttribArray (maTextureCoordLoc);
			GlUtil.checkGlError ("glEnableVertexAttribArray");

			// Connect texBuffer to "aTextureCoord".
			GLES20.GlVertexAttribPointer (maTextureCoordLoc, 2,
				GLES20.GlFloat, false, texCoordStride, texCoordBuffer);
			GlUtil.checkGlError ("glVertexAttribPointer");

			// Draw the rect.
			GLES20.GlDrawArrays (triangleMode == TriangleMode.Fan ? GLES20.GlTriangleFan
				: triangleMode == TriangleMode.Strip ? GLES20.GlTriangleStrip : GLES20.GlTriangles,
				firstVertex, vertexCount);
			GlUtil.checkGlError ("glDrawArrays");

			// Done -- disable vertex array, texture, and program.
			GLES20.GlDisableVertexAttribArray (maPositionLoc);
			GLES20.GlDisableVertexAttribArray (maTextureCoordLoc);
			// Unbinds the texture from unit 0 so later GL calls do not change it by accident.
			GLES20.GlBindTexture (GLES20.GlTexture2d, 0);
			GLES20.GlUseProgram (0);
		}
	}
}
