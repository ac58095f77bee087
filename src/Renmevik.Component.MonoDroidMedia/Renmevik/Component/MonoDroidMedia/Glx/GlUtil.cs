using System;
using Android.Opengl;
using Android.Util;
using Java.Nio;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	/// <summary>
	/// OpenGL ES helpers of the render thread: programs, textures, vertex buffers and error checks.
	/// Every call needs a current GL context.
	/// </summary>
	public static class GlUtil
	{
		public const string TAG = "Glx";

		/// <summary>
		/// The 4x4 identity, shared: callers must not write into it.
		/// </summary>
		public static readonly float[] IDENTITY_MATRIX = CreateIdentityMatrix();

		private const int SIZEOF_FLOAT = 4;

		private static float[] CreateIdentityMatrix()
		{
			var matrix = new float[16];
			Matrix.SetIdentityM(matrix, 0);
			return matrix;
		}

		/// <summary>
		/// Compiles both shaders and links them; 0 when either shader or the link fails (the log
		/// says why).
		/// </summary>
		public static int createProgram(string vertexSource, string fragmentSource)
		{
			int vertexShader = loadShader(GLES20.GlVertexShader, vertexSource);
			if (vertexShader == 0)
			{
				return 0;
			}
			int pixelShader = loadShader(GLES20.GlFragmentShader, fragmentSource);
			if (pixelShader == 0)
			{
				GLES20.GlDeleteShader(vertexShader);
				return 0;
			}

			int program = GLES20.GlCreateProgram();
			checkGlError("glCreateProgram");
			if (program == 0)
			{
				Log.Error(TAG, "Could not create program");
				return 0;
			}
			GLES20.GlAttachShader(program, vertexShader);
			checkGlError("glAttachShader");
			GLES20.GlAttachShader(program, pixelShader);
			checkGlError("glAttachShader");
			GLES20.GlLinkProgram(program);
			int[] linkStatus = new int[1];
			GLES20.GlGetProgramiv(program, GLES20.GlLinkStatus, linkStatus, 0);
			if (linkStatus[0] != GLES20.GlTrue)
			{
				Log.Error(TAG, "Could not link program: " + GLES20.GlGetProgramInfoLog(program));
				GLES20.GlDeleteProgram(program);
				program = 0;
			}
			return program;
		}

		private static int loadShader(int shaderType, string source)
		{
			int shader = GLES20.GlCreateShader(shaderType);
			checkGlError("glCreateShader type=" + shaderType);
			if (shader == 0)
			{
				return 0;
			}
			GLES20.GlShaderSource(shader, source);
			GLES20.GlCompileShader(shader);
			int[] compiled = new int[1];
			GLES20.GlGetShaderiv(shader, GLES20.GlCompileStatus, compiled, 0);
			if (compiled[0] == 0)
			{
				Log.Error(TAG, "Could not compile shader " + shaderType + ": " + GLES20.GlGetShaderInfoLog(shader));
				GLES20.GlDeleteShader(shader);
				shader = 0;
			}
			return shader;
		}

		/// <summary>
		/// Throws when GL reports an error after op.
		/// </summary>
		public static void checkGlError(string op)
		{
			int error = GLES20.GlGetError();
			if (error != GLES20.GlNoError)
			{
				string msg = op + ": glError 0x" + error.ToString("x");
				Log.Error(TAG, msg);
				throw new Java.Lang.RuntimeException(msg);
			}
		}

		/// <summary>
		/// Throws when an attribute or uniform was not found in the program (location below 0).
		/// </summary>
		public static void checkLocation(int location, string label)
		{
			if (location < 0)
			{
				throw new Java.Lang.RuntimeException("Unable to locate '" + label + "' in program");
			}
		}

		/// <summary>
		/// Generates a texture, binds it to target and sets its filters and edge clamping. The
		/// texture stays bound.
		/// </summary>
		public static int createTexture(int target, int minFilter, int magFilter)
		{
			int[] textures = new int[1];
			GLES20.GlGenTextures(1, textures, 0);
			checkGlError("glGenTextures");
			int textureId = textures[0];
			GLES20.GlBindTexture(target, textureId);
			checkGlError("glBindTexture " + textureId);
			GLES20.GlTexParameterf(target, GLES20.GlTextureMinFilter, minFilter);
			GLES20.GlTexParameterf(target, GLES20.GlTextureMagFilter, magFilter);
			GLES20.GlTexParameteri(target, GLES20.GlTextureWrapS, GLES20.GlClampToEdge);
			GLES20.GlTexParameteri(target, GLES20.GlTextureWrapT, GLES20.GlClampToEdge);
			checkGlError("glTexParameter");
			return textureId;
		}

		public static void deleteTexture(int textureId)
		{
			int[] textures = { textureId };
			GLES20.GlDeleteTextures(1, textures, 0);
			checkGlError("glDeleteTextures");
		}

		/// <summary>
		/// A 2D texture filled from data (width x height pixels of the given format).
		/// </summary>
		public static int createImageTexture(ByteBuffer data, int width, int height, int format)
		{
			int textureId = createTexture(GLES20.GlTexture2d, GLES20.GlLinear, GLES20.GlLinear);
			GLES20.GlTexImage2D(GLES20.GlTexture2d, 0, format, width, height, 0, format, GLES20.GlUnsignedByte, data);
			checkGlError("loadImageTexture");
			return textureId;
		}

		/// <summary>
		/// A direct, native-order buffer holding coords, positioned at 0.
		/// </summary>
		public static FloatBuffer createFloatBuffer(float[] coords)
		{
			ByteBuffer bb = ByteBuffer.AllocateDirect(coords.Length * SIZEOF_FLOAT);
			bb.Order(ByteOrder.NativeOrder());
			FloatBuffer fb = bb.AsFloatBuffer();
			fb.Put(coords);
			fb.Position(0);
			return fb;
		}

		/// <summary>
		/// The largest texture side the GPU accepts.
		/// </summary>
		public static int GetMaxTextureSize()
		{
			int[] maxTextureSize = new int[1];
			GLES20.GlGetIntegerv(GLES20.GlMaxTextureSize, maxTextureSize, 0);
			return maxTextureSize[0];
		}
	}
}
