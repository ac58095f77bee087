using System;
using Android.Opengl;
using Android.Util;
using Renmevik.Math;
using Java.Nio;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	/// <summary>
	/// Base class for stuff we like to draw.  In an earlier design this was part of
	/// a Drawable hierarchy, but it wasn't useful to expose the Drawable interface
	/// itself, so we just have this class now.
	/// </summary>
	public class Drawable2d
	{
		/// <summary>
		/// For every prefab but RECT this points at a static buffer shared by all instances of that
		/// shape; RECT swaps in its own buffer in setRect.
		/// </summary>
		private FloatBuffer mVertexArray;
		private FloatBuffer mTexCoordArray;
		private int mVertexCount;
		private int mCoordsPerVertex;
		private int mVertexStride;
		private int mTexCoordStride;
		private Prefab mPrefab;
		private Rect2 m_rect;

		/// <summary>
		/// Enum values for constructor.
		/// </summary>
		public enum Prefab
		{
			/// <summary>
			/// RECTANGLE and RECT start with the same positions, but RECTANGLE's texture
			/// coordinates have v = 1 at the bottom while RECT's and FULL_RECTANGLE's have v = 0 at
			/// the bottom. Only RECT accepts new positions through setRect.
			/// </summary>
			TRIANGLE, RECTANGLE, FULL_RECTANGLE, RECT
		}

		/// <summary>
		/// Base size of floating-point primitive, in bytes.
		/// </summary>
		private static int SIZEOF_FLOAT = 4;

		/// <summary>
		/// Simple equilateral triangle (1.0 per side).  Centered on (0,0).
		/// </summary>
		private static float[] TRIANGLE_COORDS =
		{
			     0f,  0.577350269f,
			-0.5f, -0.288675135f,
			 0.5f, -0.288675135f
		};

		/// <summary>
		/// The triangle_tex_coords.
		/// </summary>
		private static float[] TRIANGLE_TEX_COORDS =
		{
			0.5f, 0.0f, // 0 top center
			0.0f, 1.0f, // 1 bottom left
			1.0f, 1.0f, // 2 bottom right
		};

		/// <summary>
		/// The triangl e_ buf.
		/// </summary>
		private static FloatBuffer TRIANGLE_BUF = GlUtil.createFloatBuffer (TRIANGLE_COORDS);
		/// <summary>
		/// The triangl e_ te x_ buf.
		/// </summary>
		private static FloatBuffer TRIANGLE_TEX_BUF = GlUtil.createFloatBuffer (TRIANGLE_TEX_COORDS);

		/// <summary>
		/// The rectangl e_ coords.
		/// </summary>
		private static float[] RECTANGLE_COORDS =
		{
			-0.5f, -0.5f,   // 0 bottom left
			0.5f, -0.5f,   // 1 bottom right
			-0.5f,  0.5f,   // 2 top left
			0.5f,  0.5f,   // 3 top right
		};

		/// <summary>
		/// The rectangl e_ te x_ coords.
		/// </summary>
		private static float[] RECTANGLE_TEX_COORDS =
		{
		        0.0f, 1.0f,     // 0 bottom left
		        1.0f, 1.0f,     // 1 bottom right
		        0.0f, 0.0f,     // 2 top left
		        1.0f, 0.0f      // 3 top right
		};

		/// <summary>
		/// The rectangl e_ buf.
		/// </summary>
		private static FloatBuffer RECTANGLE_BUF = GlUtil.createFloatBuffer (RECTANGLE_COORDS);
		/// <summary>
		/// The rectangl e_ te x_ buf.
		/// </summary>
		private static FloatBuffer RECTANGLE_TEX_BUF = GlUtil.createFloatBuffer (RECTANGLE_TEX_COORDS);

		/// <summary>
		/// Rectangle covering entire screen.  Coordinates are in clip space.
		/// </summary>
		private static float[] FULL_RECTANGLE_COORDS =
		{
			-1.0f, -1.0f,   // 0 bottom left
		         1.0f, -1.0f,   // 1 bottom right
		        -1.0f,  1.0f,   // 2 top left
		         1.0f,  1.0f,   // 3 top right
		};

		/// <summary>
		/// The ful l_ rectangl e_ te x_ coords.
		/// </summary>
		private static float[] FULL_RECTANGLE_TEX_COORDS =
		{
		        0.0f, 0.0f,     // 0 bottom left
		        1.0f, 0.0f,     // 1 bottom right
		        0.0f, 1.0f,     // 2 top left
		        1.0f, 1.0f      // 3 top right
		};

		/// <summary>
		/// The ful l_ rectangl e_ buf.
		/// </summary>
		private static FloatBuffer FULL_RECTANGLE_BUF = GlUtil.createFloatBuffer (FULL_RECTANGLE_COORDS);
		/// <summary>
		/// The ful l_ rectangl e_ te x_ buf.
		/// </summary>
		private static FloatBuffer FULL_RECTANGLE_TEX_BUF = GlUtil.createFloatBuffer (FULL_RECTANGLE_TEX_COORDS);

		/// <summary>
		/// The rec t_ coords.
		/// </summary>
		private static float[] RECT_COORDS =
		{
			-0.5f, -0.5f,   // 0 bottom left
			0.5f, -0.5f,   // 1 bottom right
			-0.5f,  0.5f,   // 2 top left
			0.5f,  0.5f,   // 3 top right
		};

		/// <summary>
		/// The rec t_ te x_ coords.
		/// </summary>
		private static float[] RECT_TEX_COORDS =
		{
		        0.0f, 0.0f,     // 0 bottom left
		        1.0f, 0.0f,     // 1 bottom right
		        0.0f, 1.0f,     // 2 top left
		        1.0f, 1.0f      // 3 top right
		};

		/// <summary>
		/// The rec t_ buf.
		/// </summary>
		private static FloatBuffer RECT_BUF = GlUtil.createFloatBuffer (RECT_COORDS);
		/// <summary>
		/// The rec t_ te x_ buf.
		/// </summary>
		private static FloatBuffer RECT_TEX_BUF = GlUtil.createFloatBuffer (RECT_TEX_COORDS);


		/// <summary>
		/// All-args constructor.  This is the only way the fields in this class can be set.
		/// </summary>
		/// <param name="shape">Shape id.</param>
		public Drawable2d (Prefab shape)
		{
			// Every shape uses two floats (x, y) per vertex, so the stride is 2 × 4 = 8 bytes.
			// RECTANGLE, for example, has 8 floats / 2 = 4 vertices, and TRIANGLE has 6 / 2 = 3.
			switch (shape) {
			case Prefab.TRIANGLE:
				mVertexArray = TRIANGLE_BUF;
				mTexCoordArray = TRIANGLE_TEX_BUF;
				mCoordsPerVertex = 2;
				mVertexStride = mCoordsPerVertex * SIZEOF_FLOAT;
				mVertexCount = TRIANGLE_COORDS.Length / mCoordsPerVertex;
				break;
			case Prefab.RECTANGLE:
				mVertexArray = RECTANGLE_BUF;
				mTexCoordArray = RECTANGLE_TEX_BUF;
				mCoordsPerVertex = 2;
				mVertexStride = mCoordsPerVertex * SIZEOF_FLOAT;
				mVertexCount = RECTANGLE_COORDS.Length / mCoordsPerVertex;
				break;
			case Prefab.FULL_RECTANGLE:
				mVertexArray = FULL_RECTANGLE_BUF;
				mTexCoordArray = FULL_RECTANGLE_TEX_BUF;
				mCoordsPerVertex = 2;
				mVertexStride = mCoordsPerVertex * SIZEOF_FLOAT;
				mVertexCount = FULL_RECTANGLE_COORDS.Length / mCoordsPerVertex;
				break;
			case Prefab.RECT:
				mVertexArray = RECT_BUF;
				mTexCoordArray = RECT_TEX_BUF;
				mCoordsPerVertex = 2;
				mVertexStride = mCoordsPerVertex * SIZEOF_FLOAT;
				mVertexCount = RECT_COORDS.Length / mCoordsPerVertex;
				break;
			default:
				throw new Java.Lang.RuntimeException ("Unknown shape " + shape);
			}
			// Texture coordinates are always (s, t) pairs, so this stride is 8 bytes for every
			// shape.
			mTexCoordStride = 2 * SIZEOF_FLOAT;
			mPrefab = shape;
		}

		/// <summary>
		/// Replaces RECT's positions with the corners of rect, and any other prefab throws. The
		/// vertex count stays 4.
		/// </summary>
		public void setRect(Rect2 rect)
		{
			if (mPrefab != Prefab.RECT) {
				throw new Exception ();
			}
			// When rect equals the last one set, the current buffer is kept, so calling this every
			// frame with an unchanged rect allocates nothing.
			if (rect == m_rect) {
				return;
			}

			// Corners go in the order P01, P11, P00, P10, matched by index to the bottom-left,
			// bottom-right, top-left, top-right entries of RECT_TEX_COORDS. Reordering them would
			// remap the texture.
			var coords = new float[] {
				(float)rect.P01.X, (float)rect.P01.Y,
				(float)rect.P11.X, (float)rect.P11.Y,
				(float)rect.P00.X, (float)rect.P00.Y,
				(float)rect.P10.X, (float)rect.P10.Y,
			};
			// A new buffer is built rather than writing into RECT_BUF, which every RECT instance
			// shares until its own setRect.
			mVertexArray = GlUtil.createFloatBuffer (coords);
			m_rect = rect;
		}

		/// <summary>
		/// Returns the array of vertices.
		/// 
		/// To avoid allocations, this returns internal state.  The caller must not modify it.
		/// </summary>
		/// <returns>The vertex array.</returns>
		public FloatBuffer getVertexArray ()
		{
			// Except for a RECT after setRect, this is a static buffer shared by every instance of
			// the shape, so changes would show up in all of them.
			return mVertexArray;
		}

		/// <summary>
		/// Returns the array of texture coordinates.
		/// 
		/// To avoid allocations, this returns internal state.  The caller must not modify it.
		/// </summary>
		/// <returns>The tex coord array.</returns>
		public FloatBuffer getTexCoordArray ()
		{
			return mTexCoordArray;
		}

		/// <summary>
		/// Returns the number of vertices stored in the vertex array.
		/// </summary>
		/// <returns>The vertex count.</returns>
		public int getVertexCount ()
		{
			return mVertexCount;
		}

		/// <summary>
		/// Returns the width, in bytes, of the data for each vertex.
		/// </summary>
		/// <returns>The vertex stride.</returns>
		public int getVertexStride ()
		{
			return mVertexStride;
		}

		/// <summary>
		/// Returns the width, in bytes, of the data for each texture coordinate.
		/// </summary>
		/// <returns>The tex coord stride.</returns>
		public int getTexCoordStride ()
		{
			return mTexCoordStride;
		}

		/// <summary>
		/// Returns the number of position coordinates per vertex.  This will be 2 or 3.
		/// </summary>
		/// <returns>The coords per vertex.</returns>
		public int getCoordsPerVertex ()
		{
			// Every prefab here sets 2.
			return mCoordsPerVertex;
		}

		public override string ToString ()
		{
			return "[Drawable2d: " + mPrefab + "]";
		}
	}
}
