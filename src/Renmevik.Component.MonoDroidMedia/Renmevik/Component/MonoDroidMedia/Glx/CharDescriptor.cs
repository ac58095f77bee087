/*
 * Holds per-character glyph data for a font atlas: the character and its codepoint, the atlas
 * format it belongs in, the atlas and texture it was placed in, and its rectangles at the size it
 * was rendered, which are rescaled to any requested text size.
 */
using System;
using Renmevik.Model.Drawing;

namespace Renmevik.Component.MonoDroidMedia.Glx
{

	public class CharDescriptor
	{

		public string Char;
		public int CharLength = 0;
		public bool HasZeroWidth = false;

		public FontAtlasType AtlasType;

		public int AtlasId = -1;
		public int TextureId = -1;

		private int m_codepoint = 0;

		/// <summary>
		/// Setting the codepoint also recomputes AtlasType, so the two always stay consistent.
		/// </summary>
		public int Codepoint
		{
			get { return m_codepoint; }
			set
			{
				m_codepoint = value;
				AtlasType = GetAtlasType(m_codepoint);
			}
		}

		public bool IsPrintable
		{
			get { return Codepoint >= 0x20; }
		}

		public bool IsNewline
		{
			get { return Codepoint == 0x0a; }
		}

		/// <summary>
		/// Five codepoint ranges, each with an inclusive start and an exclusive end, select
		/// RGBA8888, and every other codepoint selects Alpha8; for example, 0x2600 gives RGBA8888
		/// and 0x41 gives Alpha8.
		/// </summary>
		static FontAtlasType GetAtlasType(int codepoint)
		{
			if ((codepoint >= 0x2300) && (codepoint < 0x2460))
			{
				return FontAtlasType.RGBA8888;
			}
			if ((codepoint >= 0x2600) && (codepoint < 0x27C0))
			{
				return FontAtlasType.RGBA8888;
			}
			if ((codepoint >= 0x2B00) && (codepoint < 0x2c00))
			{
				return FontAtlasType.RGBA8888;
			}
			if ((codepoint >= 0xe000) && (codepoint < 0xf900))
			{
				return FontAtlasType.RGBA8888;
			}
			if ((codepoint >= 0x10000) && (codepoint < 0x110000))
			{
				return FontAtlasType.RGBA8888;
			}
			return FontAtlasType.Alpha8;
		}

		public Renmevik.Math.Rect2 BitmapRect;
		public Renmevik.Math.Rect2 LayoutBitmapRect;
		public double BitmapTextSize;
		public Renmevik.Math.Rect2 UVRect;

		/// <summary>
		/// An invalid rect means the glyph has no texture yet. The bitmap rect is shifted so it is
		/// relative to the layout origin, then scaled; for example, BitmapTextSize 32 and textSize
		/// 16 give a factor of 0.5.
		/// </summary>
		public Renmevik.Math.Rect2 GetBitmapRect(double textSize)
		{
			if (TextureId < 0)
			{
				return Renmevik.Math.Rect2.Invalid();
			}
			double s = textSize / BitmapTextSize;

			return BitmapRect.Shift(-LayoutBitmapRect.P00).Scale(s, s);
		}

		public Renmevik.Math.Rect2 GetLayoutRect(double textSize)
		{
			if (TextureId < 0)
			{
				return Renmevik.Math.Rect2.Invalid();
			}

			double s = textSize / BitmapTextSize;

			return LayoutBitmapRect.Shift(-LayoutBitmapRect.P00).Scale(s, s);
		}
	}
}
