/*
 * Rasterizes glyphs into a single Android bitmap, packing them left to right in rows of fixed
 * height and wrapping when a glyph does not fit, and records each glyph's pixel and UV rectangles
 * on its descriptor. DrawCharsToBitmap only marks the bitmap dirty. UpdateTexture must run where a
 * GL context is current; it uploads the bitmap to a GL texture and stamps the texture id on every
 * glyph stored here. ReleaseGlObjects drops the texture so that the next UpdateTexture recreates
 * it from the bitmap.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Renmevik.Common;
using Renmevik.Component.MonoDroidMedia.Classic;
using Renmevik.Math;
using Exception = System.Exception;
using Math = System.Math;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	public class GlFontAtlas : DisposableObject
	{
		int m_id;
		int m_textureId;
		bool m_isTextureDirty;
		int m_width;
		int m_height;
		double m_textSize;
		double m_canvasTextSize;
		double m_canvasScale;
		double m_lineHeight;
		double m_leftBorder;
		double m_rightBorder;
		Android.Graphics.Bitmap m_bitmap;
		Android.Graphics.Canvas m_canvas;
		Android.Graphics.Paint m_paint;
		FontAtlasType m_type;
		Vector2 m_pos;
		List<CharDescriptor> m_charDescriptors;

		public GlFontAtlas(FontAtlasType type, int id, int width, int height, double textSize, double canvasTextSize)
		{
			m_type = type;
			m_id = id;
			m_width = width;
			m_height = height;
			m_textSize = textSize;
			m_canvasTextSize = canvasTextSize;
			// The scale maps the paint's drawing size to atlas text size. For example, textSize
			// 100 with canvasTextSize 50 gives 2, so glyphs drawn at 50 are enlarged twice.
			m_canvasScale = m_textSize / m_canvasTextSize;

			// A value of -1 means no GL texture exists yet; the first dirty UpdateTexture creates
			// one.
			m_textureId = -1;

			// Use default line height factor.
			// The drawing logic used on the desktop depends on corresponding CharDescriptor.BitmapRectScale factor
			// that is not used here. The result is that for certain fonts the lines overlap.
			// CharDescriptor.BitmapRect is calculated with line height equal to row height and single built-in
			// CharDescriptor.BitmapRectScale which cannot be updated.
			m_lineHeight = textSize * DrawingCanvas.RowHeightFactor;

			// Each side is padded by 5% of the text size. At textSize 100 this is 5 pixels per
			// side, so a glyph 40 wide occupies 50.
			m_leftBorder = 0.05 * m_textSize;
			m_rightBorder = 0.05 * m_textSize;

			if (m_type == FontAtlasType.Alpha8)
				m_bitmap = Android.Graphics.Bitmap.CreateBitmap(m_width, m_height, Android.Graphics.Bitmap.Config.Alpha8);
			else
				m_bitmap = Android.Graphics.Bitmap.CreateBitmap(m_width, m_height, Android.Graphics.Bitmap.Config.Argb8888);

			m_canvas = new Android.Graphics.Canvas(m_bitmap);

			m_paint = new Android.Graphics.Paint
			{
				TextSize = (float)m_canvasTextSize,
				AntiAlias = true,
				Color = Android.Graphics.Color.White,
			};
			m_paint.SetStyle(Android.Graphics.Paint.Style.Fill);
			m_paint.TextAlign = Android.Graphics.Paint.Align.Left;

			m_pos = new Vector2(0, 0);
			m_charDescriptors = new List<CharDescriptor>();
		}

		public int TextureId
		{
			get { return m_textureId; }
		}

		protected override void DisposeDerived()
		{
			m_paint.Dispose();
			m_paint = null;
			m_canvas.Dispose();
			m_canvas = null;
			m_bitmap.Dispose();
			m_bitmap = null;
		}

		public void ReleaseGlObjects()
		{
			if (m_textureId >= 0)
			{
				GlUtil.deleteTexture(m_textureId);
				m_textureId = -1;
				// The bitmap still holds every glyph, so flagging it dirty makes the next
				// UpdateTexture rebuild the texture in full.
				m_isTextureDirty = true;
			}
		}

		/// <summary>
		/// Returns successes plus zero-width glyphs and stops at the first rejected or full result.
		/// For example, with A drawn, B zero-width, C and D drawn and E full, it returns 4, and the
		/// caller compares this against its list size.
		/// </summary>
		public int DrawCharsToBitmap(List<CharDescriptor> charDescriptors)
		{
			var ret = 0;
			var retry = 0;
			foreach (var desc in charDescriptors)
			{
				var result = DrawCharToBitmap(desc, m_pos, m_textSize);
				if (result == DrawCharToBitmapResult.CharHasZeroWidth)
				{
					++retry;
				}
				else if (result == DrawCharToBitmapResult.Success)
				{
					m_charDescriptors.Add(desc);

					// Only a successful draw moves the cursor, so the next glyph starts from the
					// P10 point of this rectangle.
					m_pos = desc.BitmapRect.P10;
					ret = ret + 1;
				}
				else
				{
					break;
				}
			}
			if (ret > 0)
				m_isTextureDirty = true;

			return ret + retry;
		}

		DrawCharToBitmapResult DrawCharToBitmap(CharDescriptor desc, Vector2 pos, double textSize)
		{
			double width = m_paint.MeasureText(desc.Char);
			
			// This glyph is not supported by the font
			if (width == 0)
			{
				// A zero-width glyph exits before the type check and never gets an AtlasId.
				desc.HasZeroWidth = true;
				desc.BitmapRect = new Rect2(0, 0, 0, 0);
				desc.LayoutBitmapRect = new Rect2(0, 0, 0, 0);
				desc.UVRect = new Rect2(0, 0, 0, 0);
				return DrawCharToBitmapResult.CharHasZeroWidth;
			}

			// Check that this atlas hosts only the right type of characters.
			if (desc.AtlasType != m_type)
				return DrawCharToBitmapResult.CharRejected;

			// MeasureText gives the width at canvas text size; multiplying by the scale converts
			// it to atlas pixels.
			width *= m_canvasScale;
			var charWidth = m_leftBorder + width + m_rightBorder;

			// If the glyph overflows the row, it wraps to the next one. When that row would pass
			// the bottom edge, nothing is drawn and the glyph is left for another atlas.
			if (pos.X + charWidth > m_width)
			{
				pos.X = 0;
				pos.Y = pos.Y + m_lineHeight;

				// The bitmap is full, request a retry later to store this char in the next atlas.
				if (pos.Y + m_lineHeight > m_height)
					return DrawCharToBitmapResult.BitmapFull;
			}

			// AtlasId is set only once the glyph will really be drawn, so rejected and full glyphs
			// keep their previous value.
			desc.AtlasId = m_id;

			var baselineOffset = m_textSize * DrawingCanvas.BaselineOffsetFactor;
			var renderX = (float)(pos.X + m_leftBorder);
			var renderY = (float)(pos.Y + baselineOffset);

			// Scaling about the render point enlarges the glyph while keeping its origin in place.
			// Save and Restore stop this transform from carrying over to the next glyph.
			m_canvas.Save();
			m_canvas.Translate(renderX, renderY);
			m_canvas.Scale((float)m_canvasScale, (float)m_canvasScale);
			m_canvas.Translate(-renderX, -renderY);
			m_canvas.DrawText(desc.Char, renderX, renderY, m_paint);
			m_canvas.Restore();

			// BitmapRect is the total area of a single glyph on the Atlas bitmap.
			desc.BitmapRect = new Rect2(pos.X, pos.Y, charWidth, m_lineHeight);
			// Unlike BitmapRect, this rectangle leaves out the side borders.
			desc.LayoutBitmapRect = new Rect2(pos.X + m_leftBorder, pos.Y, width, m_lineHeight);
			desc.BitmapTextSize = m_textSize;

			// desc.BitmapRect is in pixel units, we transform it into UV float units (range 0..1)
			var oneToOneRect = new Rect2(0, 0, (double)m_width, (double)m_height);
			var uvOneRect = new Rect2(0, 0, 1, 1);
			// For example, in a 1024-wide atlas a rectangle starting at x 512 with width 51.2 maps
			// to U values 0.5 to 0.55.
			var uvRect = desc.BitmapRect.Transform(oneToOneRect, uvOneRect);
			desc.UVRect = uvRect;
			return DrawCharToBitmapResult.Success;
		}

		public bool UpdateTexture()
		{
			// When nothing new has been drawn, the method makes no GL calls.
			if (!m_isTextureDirty) return false;

			if (m_textureId < 0)
			{
				m_textureId = GlUtil.createTexture(Android.Opengl.GLES20.GlTexture2d,
					Android.Opengl.GLES20.GlLinearMipmapNearest,
					Android.Opengl.GLES20.GlLinear);
			}
			else
			{
				// Rebinding the existing texture makes the upload below replace its contents.
				Android.Opengl.GLES20.GlBindTexture(Android.Opengl.GLES20.GlTexture2d, m_textureId);
				GlUtil.checkGlError("GlBindTexture");
			}

			// Alpha8 bitmaps go up as GL_ALPHA bytes, matching the coverage-only bitmap format.
			if (m_type == FontAtlasType.Alpha8)
				Android.Opengl.GLUtils.TexImage2D(Android.Opengl.GLES20.GlTexture2d, 0, Android.Opengl.GLES20.GlAlpha, m_bitmap, Android.Opengl.GLES20.GlUnsignedByte, 0);
			else
				Android.Opengl.GLUtils.TexImage2D(Android.Opengl.GLES20.GlTexture2d, 0, m_bitmap, 0);
			GlUtil.checkGlError("TexImage2D");

			// The mipmap minification filter needs mipmaps regenerated after every upload.
			Android.Opengl.GLES20.GlGenerateMipmap(Android.Opengl.GLES20.GlTexture2d);

			// A TextureId of -1 is what makes the font manager's request treat a glyph as still
			// pending, so stamping the id here marks these glyphs ready.
			for (var i = 0; i < m_charDescriptors.Count; i++)
				m_charDescriptors[i].TextureId = m_textureId;

			m_isTextureDirty = false;
			return true;
		}
	}
}
