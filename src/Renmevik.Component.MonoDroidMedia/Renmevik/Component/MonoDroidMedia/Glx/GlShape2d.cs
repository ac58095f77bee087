/*
 * Wraps 2D shapes as GL vertex data. Each subclass computes its outline as Vector2 points, and
 * GlShape2d copies them into a float array and a FloatBuffer. Draw later hands that buffer to a
 * flat-shaded or a textured program. Setters remember their last input and skip rebuilding when it
 * is unchanged and a buffer exists, so Invalidate is what forces the next setter call to
 * recompute. Line width is read only while vertices are built, so SetAttributes should come before
 * the setter. GlMultiTextureQuadListMap groups quads per texture id: it counts them, sizes the
 * buffers, fills them, uploads and then draws each group.
 */
using System;
using System.Collections.Generic;
using Android.Opengl;
using Java.Nio;

using Renmevik.Math;
using Renmevik.Model.Drawing;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	public abstract class GlShape2d
	{
		/// <summary>
		/// Stays -1 unless a subclass assigns it; in this file only GlQuadList2d does.
		/// </summary>
		protected int m_textureId = -1;
		protected int m_vertexCount, m_texCount;
		protected float[] m_vertexCoords;
		protected FloatBuffer m_vertexBuffer;
		protected float[] m_texCoords;
		protected FloatBuffer m_texBuffer;
		protected float m_lineWidth = 1.0f;
		protected float m_dashLength;
		protected float m_shapeLength;
		/// <summary>
		/// The stride passed in Draw is m_coordsPerVertex * 4 bytes, so the default of two floats
		/// gives 8.
		/// </summary>
		protected int m_coordsPerVertex = 2;
		protected TriangleMode m_triangleMode = TriangleMode.Strip;
		protected float[] m_color0, m_color1;

		protected GlShape2d()
		{
			m_color0 = new float[4];
			m_color1 = new float[4];
		}

		public abstract void Invalidate();

		/// <summary>
		/// After Destroy, the color arrays are null, so SetAttributes can no longer be called on
		/// this object.
		/// </summary>
		public void Destroy()
		{
			DisposeVertexBuffer();
			DisposeTexBuffer();
			m_color0 = null;
			m_color1 = null;
		}

		protected void DisposeVertexBuffer()
		{
			if (m_vertexBuffer != null)
			{
				m_vertexBuffer.Dispose();
				m_vertexBuffer = null;
			}

			m_vertexCoords = null;
		}

		protected void DisposeTexBuffer()
		{
			if (m_texBuffer != null)
			{
				m_texBuffer.Dispose();
				m_texBuffer = null;
			}

			m_texCoords = null;
		}

		public void SetAttributes(ColorDouble c0, ColorDouble c1, double lineWidth, double dashLength)
		{
			m_color0[0] = (float)c0.R;
			m_color0[1] = (float)c0.G;
			m_color0[2] = (float)c0.B;
			m_color0[3] = (float)c0.A;

			m_color1[0] = (float)c1.R;
			m_color1[1] = (float)c1.G;
			m_color1[2] = (float)c1.B;
			m_color1[3] = (float)c1.A;

			m_lineWidth = (float)lineWidth;
			m_dashLength = (float)dashLength;
		}

		public void Draw(FlatShadedProgramBase program, float[] projectionMatrix)
		{
			if (m_vertexBuffer == null)
				return;

			// Worked example: a 100-unit line with a dash length of 10 gives a periodicity of 10.
			// Any shape whose m_shapeLength stays 0 (every one except GlLine2d here) draws with 1.
			float dashPeriodicity = 1.0f;
			if (m_dashLength > 0.0f && m_shapeLength > 0.0f)
				dashPeriodicity = m_shapeLength / m_dashLength;

			program.draw(projectionMatrix, m_color0, m_color1, dashPeriodicity, m_vertexBuffer, 0, m_vertexCount, m_coordsPerVertex, m_coordsPerVertex * 4, m_triangleMode);

			GlUtil.checkGlError("GlShape2d.Draw");
		}


		public void Draw(Texture2dColorProgram program, float[] projectionMatrix)
		{
			if (m_vertexBuffer == null)
				return;

			// The texture-coordinate stride of 8 bytes matches the two floats per vertex written
			// by CreateTexBuffer and UpdateTexBuffer.
			program.draw(projectionMatrix, m_textureId, m_color0,
				m_vertexBuffer, m_coordsPerVertex, m_coordsPerVertex * 4,
				m_texBuffer, 8,
				m_triangleMode,
				0, m_vertexCount);

			GlUtil.checkGlError("GlShape2d.Draw");
		}

		/// <summary>
		/// Flattens each point to X, Y floats, so n points yield 2n floats and m_vertexCount = n.
		/// </summary>
		protected void CreateVertexBuffer(Vector2[] vertexCoords)
		{
			DisposeVertexBuffer();

			m_vertexCoords = new float[vertexCoords.Length*2];
			int j = 0;
			for (int i = 0; i < vertexCoords.Length; i++)
			{
				m_vertexCoords[j++] = (float)vertexCoords[i].X;
				m_vertexCoords[j++] = (float)vertexCoords[i].Y;
			}

			m_vertexCount = vertexCoords.Length;
			m_vertexBuffer = GlUtil.createFloatBuffer(m_vertexCoords);
		}

		/// <summary>
		/// Keeps the existing buffer and its contents when the count is unchanged. Otherwise it
		/// allocates a zero-filled array of vertexCount * 2 floats.
		/// </summary>
		protected void ResizeVertexBuffer(int vertexCount)
		{
			if (m_vertexBuffer != null && vertexCount == m_vertexCount)
				return;

			DisposeVertexBuffer();

			m_vertexCoords = new float[vertexCount*2];

			m_vertexCount = vertexCount;
			m_vertexBuffer = GlUtil.createFloatBuffer(m_vertexCoords);
		}

		/// <summary>
		/// Silently does nothing when no buffer exists or the point count differs from the
		/// allocated size, so ResizeVertexBuffer with the same count must run first.
		/// </summary>
		protected void UpdateVertexBuffer(Vector2[] vertexCoords)
		{
			if (m_vertexBuffer == null)
				return;

			if (vertexCoords.Length * 2 != m_vertexCoords.Length)
				return;

			int j = 0;
			for (int i = 0; i < vertexCoords.Length; i++)
			{
				m_vertexCoords[j++] = (float)vertexCoords[i].X;
				m_vertexCoords[j++] = (float)vertexCoords[i].Y;
			}

			// Put writes at the current position, and the rewind to 0 lets the next update
			// overwrite from the start and lets the draw read from the first vertex.
			m_vertexBuffer.Put(m_vertexCoords);
			m_vertexBuffer.Position(0);
		}

		protected void UpdateVertexBuffer()
		{
			if (m_vertexBuffer == null)
				return;

			// This overload re-uploads m_vertexCoords after a caller edits the array directly. It
			// is skipped when the buffer limit no longer matches the array length.
			if (m_vertexBuffer.Limit() != m_vertexCoords.Length)
				return;

			m_vertexBuffer.Put(m_vertexCoords);
			m_vertexBuffer.Position(0);
		}

		/// <summary>
		/// Texture-coordinate counterpart of CreateVertexBuffer; ResizeTexBuffer and both
		/// UpdateTexBuffer overloads follow the same rules as their vertex versions.
		/// </summary>
		protected void CreateTexBuffer(Vector2[] texCoords)
		{
			DisposeTexBuffer();

			m_texCoords = new float[texCoords.Length * 2];
			int j = 0;
			for (int i = 0; i < texCoords.Length; i++)
			{
				m_texCoords[j++] = (float)texCoords[i].X;
				m_texCoords[j++] = (float)texCoords[i].Y;
			}

			m_texCount = texCoords.Length;
			m_texBuffer = GlUtil.createFloatBuffer(m_texCoords);
		}

		protected void ResizeTexBuffer(int texCount)
		{
			if (m_texBuffer!=null && texCount == m_texCount)
				return;

			DisposeTexBuffer();

			m_texCoords = new float [texCount*2];

			m_texCount = texCount;
			m_texBuffer = GlUtil.createFloatBuffer(m_texCoords);
		}

		protected void UpdateTexBuffer()
		{
			if (m_texBuffer == null)
				return;

			if (m_texBuffer.Limit() != m_texCoords.Length)
				return;

			m_texBuffer.Put(m_texCoords);
			m_texBuffer.Position(0);
		}

		protected void UpdateTexBuffer(Vector2[] texCoords)
		{
			if (m_texBuffer == null)
				return;

			if (texCoords.Length * 2 != m_texCoords.Length)
				return;

			int j = 0;
			for (int i = 0; i < texCoords.Length; i++)
			{
				m_texCoords[j++] = (float)texCoords[i].X;
				m_texCoords[j++] = (float)texCoords[i].Y;
			}

			m_texBuffer.Put(m_texCoords);
			m_texBuffer.Position(0);
		}
	}


	public class GlLine2d : GlShape2d
	{
		private Vector2 m_p0, m_p1;
		private Vector2[] m_points = new Vector2[4];

		public GlLine2d()
		{
		}

		public override void Invalidate()
		{
			m_p0 = Vector2.Invalid();
			m_p1 = Vector2.Invalid();
		}

		public void SetLine(Vector2 p0, Vector2 p1)
		{
			// The cached endpoints are the only change check, so a new line width takes effect
			// only after the endpoints change or Invalidate resets them.
			if (p0 == m_p0 && p1 == m_p1 && m_vertexBuffer != null)
				return;

			ResizeVertexBuffer(m_points.Length);

			// Worked example: p0 (0,0), p1 (10,0) and width 2 give u (1,0) and v (0,-1). The strip
			// is then (0,-1), (10,-1), (0,1), (10,1), which forms two triangles covering the line.
			Vector2 u = (p1 - p0).Normalized();
			Vector2 v = new Vector2(u[1], -u[0]) * (0.5 * m_lineWidth);

			m_points[2] = p0 - v;
			m_points[0] = p0 + v;

			m_points[3] = p1 - v;
			m_points[1] = p1 + v;

			UpdateVertexBuffer(m_points);

			m_p0 = p0;
			m_p1 = p1;
			m_shapeLength = (float)(m_p1-m_p0).Length();
		}
	}


	public class GlRect2d : GlShape2d
	{
		private Rect2 m_rect;
		private Vector2[] m_points = new Vector2[10];

		public GlRect2d()
		{
		}

		public override void Invalidate()
		{
			m_rect = Rect2.Invalid();
		}

		public void SetRect(Rect2 rect0)
		{
			// The cache compares the caller's rectangle before UnMirror, so the same input is
			// recognised again even if UnMirror reorders its corners.
			if (rect0 == m_rect && m_vertexBuffer != null)
				return;

			ResizeVertexBuffer(m_points.Length);

			Rect2 rect = rect0.UnMirror();

			Vector2 p00 = rect.P00;
			Vector2 p01 = rect.P01;
			Vector2 p10 = rect.P10;
			Vector2 p11 = rect.P11;

			float w2 = m_lineWidth / 2.0f;
			Vector2 wh = new Vector2(w2, w2);
			Vector2 dwi = new Vector2(w2, -w2);

			// Builds a frame as a 10-vertex strip. At each corner, visited as P00, P01, P11, P10,
			// two vertices sit half the line width away along a diagonal.
			m_points[0] = p00 - wh;
			m_points[1] = p00 + wh;

			m_points[2] = p01 - dwi;
			m_points[3] = p01 + dwi;

			m_points[4] = p11 + wh;
			m_points[5] = p11 - wh;

			m_points[6] = p10 + dwi;
			m_points[7] = p10 - dwi;

			// Repeating the first pair closes the frame back at P00.
			m_points[8] = m_points[0];
			m_points[9] = m_points[1];

			UpdateVertexBuffer(m_points);

			m_rect = rect0;
		}
	}

	public class GlFilledRect2d : GlShape2d
	{
		private Rect2 m_rect;
		private Vector2[] m_points = new Vector2[4];

		public GlFilledRect2d()
		{
		}

		public override void Invalidate()
		{
			m_rect = Rect2.Invalid();
		}

		public void SetRect(Rect2 rect0)
		{
			if (rect0 == m_rect && m_vertexBuffer != null)
				return;

			ResizeVertexBuffer(m_points.Length);
			Rect2 rect = rect0.UnMirror();
			// The order P00, P10, P01, P11 makes the strip's two triangles cover the whole
			// rectangle.
			m_points[0] = rect.P00;
			m_points[1] = rect.P10;
			m_points[2] = rect.P01;
			m_points[3] = rect.P11;
			UpdateVertexBuffer(m_points);

			m_rect = rect0;
		}
	}

	/// <summary>
	/// Draws textured quads as a plain triangle list, six vertices and six texture coordinates per
	/// quad.
	/// </summary>
	public class GlQuadList2d : GlShape2d
	{
		private Vector2[] m_vertexCoords2;
		private Vector2[] m_texCoords2;

		public GlQuadList2d(int textureId)
		{
			m_textureId = textureId;
			m_triangleMode = TriangleMode.List;
		}

		public override void Invalidate() {}

		public void ResizeBuffers(int quadCount)
		{
			// Worked example: 3 quads need 18 points, and quad i starts at index 6i.
			int pointCount = quadCount * 6;
			if (m_vertexCoords2 != null && m_vertexCoords2.Length == pointCount)
				return;

			m_vertexCoords2 = new Vector2[pointCount];
			m_texCoords2 = new Vector2[pointCount];

			ResizeVertexBuffer(pointCount);
			ResizeTexBuffer(pointCount);
		}

		/// <summary>
		/// Fills only the first quad's six slots; any further quads keep their previous contents.
		/// </summary>
		public void UpdateBuffers(Rect2 rect, Rect2 texRect)
		{
			FillTrianglePairFromRect(m_vertexCoords2, 0, rect);
			FillTrianglePairFromRect(m_texCoords2, 0, texRect);

			UpdateVertexBuffer(m_vertexCoords2);
			UpdateTexBuffer(m_texCoords2);
		}

		/// <summary>
		/// rects and texRects are read in parallel. rects must not have more entries than the quad
		/// count given to ResizeBuffers, and texRects needs at least as many entries as rects.
		/// </summary>
		public void UpdateBuffers(Rect2[] rects, Rect2[] texRects)
		{
			int n = rects.Length;

			int index = 0;

			for (int i = 0; i < n; i++)
			{
				Rect2 rect = rects[i];
				Rect2 texRect = texRects[i];

				FillTrianglePairFromRect(m_vertexCoords2, index, rect);
				FillTrianglePairFromRect(m_texCoords2, index, texRect);

				index += 6;
			}

			UpdateVertexBuffer(m_vertexCoords2);
			UpdateTexBuffer(m_texCoords2);
		}

		/// <summary>
		/// Splits the rectangle into triangles (P00, P10, P01) and (P10, P11, P01).
		/// </summary>
		private static void FillTrianglePairFromRect(Vector2[] points, int baseIndex, Rect2 rect)
		{
			points[baseIndex+0] = rect.P00;
			points[baseIndex+1] = rect.P10;
			points[baseIndex+2] = rect.P01;

			points[baseIndex+3] = rect.P10;
			points[baseIndex+4] = rect.P11;
			points[baseIndex+5] = rect.P01;
		}
	}

	/// <summary>
	/// Collects rectangles for one texture. QuadCount is set first, ResizeBuffers sizes the arrays
	/// and rewinds the insert position, then AddRect fills them in order and UpdateBuffers uploads
	/// them.
	/// </summary>
	public class MultiTextureQuadListWrapper
	{
		public bool IsTextureMono;
		public int QuadCount;

		Rect2[] Rects;
		Rect2[] TexRects;
		int TextureId;
		GlQuadList2d GlQuadList2d;
		int AddIndex;

		public MultiTextureQuadListWrapper(bool isTextureMono, int textureId)
		{
			IsTextureMono = isTextureMono;
			TextureId = textureId;
			GlQuadList2d = new GlQuadList2d(textureId);
			QuadCount = 0;
		}

		public void Destroy()
		{
			GlQuadList2d.Destroy();
		}

		public void Invalidate()
		{
			GlQuadList2d.Invalidate();
		}

		/// <summary>
		/// Valid only after ResizeBuffers, and at most QuadCount times before the next
		/// ResizeBuffers.
		/// </summary>
		public void AddRect(Rect2 rect, Rect2 texRect)
		{
			Rects[AddIndex] = rect;
			TexRects[AddIndex] = texRect;
			AddIndex++;
		}

		public void ResizeBuffers()
		{
			// With an unchanged count, the arrays and GL buffers are reused and only the insert
			// position is reset.
			if (Rects != null && Rects.Length == QuadCount)
			{
				AddIndex = 0;
				return;
			}

			Rects = new Rect2[QuadCount];
			TexRects = new Rect2[QuadCount];
			AddIndex = 0;

			GlQuadList2d.ResizeBuffers(QuadCount);
		}

		public void UpdateBuffers()
		{
			GlQuadList2d.UpdateBuffers(Rects, TexRects);
		}

		public void Draw(Texture2dColorProgram program, float[] projectionMatrix)
		{
			GlQuadList2d.Draw(program, projectionMatrix);
		}

		public void SetAttributes(ColorDouble c0, ColorDouble c1, double lineWidth, double dashLength)
		{
			GlQuadList2d.SetAttributes(c0, c1, lineWidth, dashLength);
		}
	}

	/// <summary>
	/// Keeps one quad list per texture id. Each pass runs ResetCount, IncrementQuadCount per quad,
	/// ResizeBuffers, AddRect per quad, then UpdateBuffers and Draw. Entries are never removed
	/// except by Destroy.
	/// </summary>
	public class GlMultiTextureQuadListMap
	{
		Dictionary<int, MultiTextureQuadListWrapper> m_shapes = new Dictionary<int, MultiTextureQuadListWrapper>();

		public GlMultiTextureQuadListMap() {}

		public void Destroy()
		{
			foreach (KeyValuePair<int, MultiTextureQuadListWrapper> entry in m_shapes)
			{
				int textureId = entry.Key;
				MultiTextureQuadListWrapper glMultiTextureQuadList = entry.Value;
				glMultiTextureQuadList.Destroy();
			}

			m_shapes.Clear();
		}

		public void Invalidate()
		{
			foreach (KeyValuePair<int, MultiTextureQuadListWrapper> entry in m_shapes)
			{
				int textureId = entry.Key;
				MultiTextureQuadListWrapper glMultiTextureQuadList = entry.Value;
				glMultiTextureQuadList.Invalidate();
			}
		}

		public void ResetCount()
		{
			foreach (KeyValuePair<int, MultiTextureQuadListWrapper> entry in m_shapes)
			{
				int textureId = entry.Key;
				MultiTextureQuadListWrapper glMultiTextureQuadList = entry.Value;
				glMultiTextureQuadList.QuadCount = 0;
			}
		}

		/// <summary>
		/// The first call for a texture id creates its wrapper. Its mono flag is fixed then, and a
		/// later different isTextureMono for that id is ignored.
		/// </summary>
		public void IncrementQuadCount(bool isTextureMono, int textureId)
		{
			MultiTextureQuadListWrapper wrapper;
			if (!m_shapes.TryGetValue(textureId, out wrapper))
			{
				wrapper = new MultiTextureQuadListWrapper(isTextureMono, textureId);
				m_shapes.Add(textureId, wrapper);
			}

			wrapper.QuadCount += 1;
		}

		public void ResizeBuffers()
		{
			foreach (KeyValuePair<int, MultiTextureQuadListWrapper> entry in m_shapes)
			{
				int textureId = entry.Key;
				MultiTextureQuadListWrapper wrapper = entry.Value;
				wrapper.ResizeBuffers();
			}
		}

		public void AddRect(bool isTextureMono, int textureId, Rect2 rect, Rect2 texRect)
		{
			MultiTextureQuadListWrapper wrapper;
			if (!m_shapes.TryGetValue(textureId, out wrapper))
			{
				wrapper = new MultiTextureQuadListWrapper(isTextureMono, textureId);
				m_shapes.Add(textureId, wrapper);
			}

			wrapper.AddRect(rect, texRect);
		}

		/// <summary>
		/// Every wrapper gets the same c0, a fixed second color, and zero line width and dash
		/// length.
		/// </summary>
		public void SetAttributes(ColorDouble c0)
		{
			ColorDouble c1 = new ColorDouble(0.0, 0.0, 0.0, -1.0);

			foreach (KeyValuePair<int, MultiTextureQuadListWrapper> entry in m_shapes)
			{
				int textureId = entry.Key;
				MultiTextureQuadListWrapper glMultiTextureQuadList = entry.Value;
				glMultiTextureQuadList.SetAttributes(c0, c1, 0.0, 0.0);
			}
		}

		public void UpdateBuffers()
		{
			foreach (KeyValuePair<int, MultiTextureQuadListWrapper> entry in m_shapes)
			{
				int textureId = entry.Key;
				MultiTextureQuadListWrapper wrapper = entry.Value;
				wrapper.UpdateBuffers();
			}
		}

		public void Draw(Texture2dColorProgram monoProgram, Texture2dColorProgram colorProgram, float[] projectionMatrix)
		{
			foreach (KeyValuePair<int, MultiTextureQuadListWrapper> entry in m_shapes)
			{
				int textureId = entry.Key;
				MultiTextureQuadListWrapper wrapper = entry.Value;

				// Mono textures go through monoProgram and all others through colorProgram.
				Texture2dColorProgram program = wrapper.IsTextureMono ? monoProgram : colorProgram;
				wrapper.Draw(program, projectionMatrix);
			}
		}
	}

	public class GlPolyline2d : GlShape2d
	{
		Vector2[] m_points;
		bool m_isValid = true;

		public GlPolyline2d()
		{
		}

		public override void Invalidate()
		{
			m_isValid = false;
		}

		public void SetPoints(List<Vector2> polyPoints)
		{
			// m_isValid starts true, so the first call builds only because no buffer exists yet.
			// Later calls are ignored until Invalidate.
			if (m_isValid && m_vertexBuffer!=null)
				return;

			int count = polyPoints.Count;
			// With fewer than two points nothing changes and m_isValid stays as it was.
			if (count < 2) return;

			int pointCount = count * 2;

			if (m_points == null || m_points.Length != pointCount)
				m_points = new Vector2[pointCount];
			ResizeVertexBuffer(pointCount);

			float w2 = m_lineWidth / 2.0f;

			int j = 0;
			for (int i = 0; i < count; i++)
			{
				Vector2 p = polyPoints[i];
				Vector2 v;
				// The tangent is the difference of the neighbouring points, one-sided at the two
				// ends.
				if (i == 0)
					v = polyPoints[1] - p;
				else if (i == count-1)
					v = p - polyPoints[i-1];
				else
					v = polyPoints[i + 1] - polyPoints[i - 1];
				
				// Worked example: for (0,0), (10,0), (10,10) and width 2, the middle point has v
				// (10,10) and offset about (0.707,-0.707), giving vertices about (9.29,0.71) and
				// (10.71,-0.71).
				Vector2 w = new Vector2(v[1], -v[0]);
				w = w.Normalized() * w2;

				m_points[j++] = p - w;
				m_points[j++] = p + w;
			}

			UpdateVertexBuffer(m_points);
			m_isValid = true;
		}
	}

	public class GlConvexPolygon2d : GlShape2d
	{
		Vector2[] m_points;
		bool m_isValid = true;

		public GlConvexPolygon2d()
		{
			// A fan draws every vertex joined to the first one, which covers a convex polygon.
			m_triangleMode = TriangleMode.Fan;
		}

		public override void Invalidate()
		{
			m_isValid = false;
		}

		public void SetPoints(List<Vector2> polyPoints)
		{
			if (m_isValid && m_vertexBuffer != null)
				return;

			int count = polyPoints.Count;
			// A closing point equal to the first is dropped. For example, 4 points with the last
			// equal to the first become a 3-point triangle.
			if (count > 0 && polyPoints[0] == polyPoints[count - 1]) count--;
			if (count < 3) return;

			if (m_points == null || m_points.Length != count)
				m_points = new Vector2[count];
			ResizeVertexBuffer(count);

			for (int i = 0; i < count; i++)
				m_points[i] = polyPoints[i];

			UpdateVertexBuffer(m_points);
			m_isValid = true;
		}
	}

	public class GlEllipse2d : GlShape2d
	{
		Vector2 m_center;
		double m_rx, m_ry;
		Vector2[] m_points;

		public GlEllipse2d()
		{
		}

		public override void Invalidate()
		{
			m_center = Vector2.Invalid();
		}

		public void SetEllipse(Vector2 center, double rx0, double ry0)
		{
			// The cache stores the signed radii while the geometry uses their absolute values.
			if (center == m_center && rx0 == m_rx && ry0 == m_ry && m_vertexBuffer != null)
				return;

			double rx1 = System.Math.Abs(rx0);
			double ry1 = System.Math.Abs(ry0);
			float w2 = m_lineWidth / 2.0f;

			// construct triangle pairs around circumference.
			 int nTriangles = 100;                                  
			// Each of the 101 angle steps from 0 to 2π gives an inner and an outer vertex, so 100
			// segments need 202 points.
			int nCoords = nTriangles * 2 + 2;                   

			if (m_points == null || m_points.Length != nCoords)
				m_points = new Vector2[nCoords];
			ResizeVertexBuffer(nCoords);

			double dTheta = 2.0 * System.Math.PI / nTriangles;
			double theta = 0.0;

			int k = 0;
			double rxi = rx1 - w2;
			double rxo = rx1 + w2;
			double ryi = ry1 - w2;
			double ryo = ry1 + w2;

			// The loop is inclusive, so the last pair repeats the angle 2π and closes the ring.
			for (int i = 0; i <= nTriangles; i++)
			{
				double cos = System.Math.Cos((double)theta);
				double sin = System.Math.Sin((double)theta);

				m_points[k++] = new Vector2(center.X + rxi * cos, center.Y + ryi * sin);
				m_points[k++] = new Vector2(center.X + rxo * cos, center.Y + ryo * sin);

				theta += dTheta;
			}

			UpdateVertexBuffer(m_points);

			m_center = center;
			m_rx = rx0;
			m_ry = ry0;
		}
	}

	public class GlFilledArc2d : GlShape2d
	{
		Vector2[] m_points;
		bool m_isValid = true;

		public GlFilledArc2d()
		{
			m_triangleMode = TriangleMode.Fan;
		}

		public override void Invalidate()
		{
			m_isValid = false;
		}

		public void SetArc(Vector2 center, double radius, double startAngle0, double endAngle0)
		{
			if (m_isValid && m_vertexBuffer != null)
				return;

			double startAngle = startAngle0;
			double endAngle = endAngle0;

			// Worked example: a full circle gives 3 + 100 = 103 triangles and 105 points, while a
			// quarter circle gives 28 triangles and 30 points.
			int nTriangles = 3 + (int)(100.0 * System.Math.Abs(endAngle - startAngle) / (2.0 * System.Math.PI));
			int nCoords = 1 + nTriangles + 1;

			if (m_points == null || m_points.Length != nCoords)
				m_points = new Vector2[nCoords];
			ResizeVertexBuffer(nCoords);

			// starting (first) and ending (last) angles, in radians.
			double dTheta = (endAngle-startAngle) / nTriangles;
			double theta = startAngle;

			int k = 0;

			// The fan's first vertex is the centre, and the rim points follow from startAngle to
			// endAngle.
			m_points[k++] = center;

			for (int i = 0; i <= nTriangles; i++)
			{
				double cos = System.Math.Cos((double)theta);
				double sin = System.Math.Sin((double)theta);
				// Y is subtracted, so increasing angles move toward smaller y. A negative sweep
				// (endAngle < startAngle) steps backwards.
				m_points[k++] = new Vector2(center.X + radius * cos, center.Y - radius * sin);
				theta += dTheta;
			}

			UpdateVertexBuffer(m_points);
			m_isValid = true;
		}
	}
}
