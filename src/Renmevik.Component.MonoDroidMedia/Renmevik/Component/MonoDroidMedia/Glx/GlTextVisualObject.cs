/*
 * Keeps the GL text quads for one text item, together with the text and top-left position they
 * were built from, so that IsDirty can tell the caller when to rebuild. Invalidate marks the quads
 * dirty and clears the stored text, which makes the next IsDirty call return true.
 * ReleaseGlObjects destroys the quads and nulls them, which has the same effect.
 */
namespace Renmevik.Component.MonoDroidMedia.Glx
{
	using System;
	using Renmevik.Component.MediaCore;
	using Renmevik.Math;
	using Renmevik.Model.Data;
	using Renmevik.Model.Drawing;

	public class GlTextVisualObject : GlVisualObjectBase, ITextVisualObject
	{
		private String m_text;
		private GlMultiTextureQuadListMap m_shape2d;
		private TextRectDescriptor m_textRectDescriptor = invalidTextRectDescriptor;
		/// <summary>
		/// A single shared default instance that every object starts with until a caller assigns
		/// its own descriptor.
		/// </summary>
		private static TextRectDescriptor invalidTextRectDescriptor = new TextRectDescriptor();
		private Vector2 m_pos; // refers to topleft
		private Rect2 m_boundingBoxForDraw;
		
		public GlTextVisualObject(String id, IGlObjectManager glObjectManager) : base (id, glObjectManager)
		{
		}
		
		public GlMultiTextureQuadListMap Shape2d
		{
			get { return this.m_shape2d; }
			set { this.m_shape2d = value; }
		}
		
		protected override void DisposeDerived()
		{
			base.DisposeDerived();
		}
		
		protected override void Invalidate()
		{
			// mark as dirty
			if (m_shape2d != null)
				m_shape2d.Invalidate();

			this.m_text = null;
		}
		
		public override void ReleaseGlObjects()
		{
			if (this.m_shape2d != null)
			{
				this.m_shape2d.Destroy();
				this.m_shape2d = null;
			}
		}
		
		public String Text
		{
			get { return this.m_text; }
			set { this.m_text = value; }
		}
		
		public TextRectDescriptor TextRectDescriptor
		{
			get { return this.m_textRectDescriptor; }
			set { this.m_textRectDescriptor = value; }
		}
		
		public Vector2 Pos
		{
			get { return this.m_pos; }
			set { this.m_pos = value; }
		}
		
		/// <summary>
		/// Does nothing until quads exist. The color comes from the stroke brush at DataTime.Zero.
		/// </summary>
		public void SetTextAttribute(TextAttribute textAttribute)
		{
			if (this.m_shape2d == null)
			{
				return;
			}
			// Text setting
			ColorDouble textColor = ColorHelper.GetColorDouble(textAttribute.Stroke, DataTime.Zero);
			this.m_shape2d.SetAttributes(textColor);
		}
		
		/// <summary>
		/// Text is compared by string value, and position by Vector2 inequality. textAttribute is
		/// not compared, so a change to the attribute alone returns false.
		/// </summary>
		public bool IsDirty(String text, Vector2 pos, TextAttribute textAttribute)
		{
			if (this.m_shape2d == null || text != this.m_text || pos != this.m_pos)
			{
				return true;
			}
			return false;
		}

	}
}
