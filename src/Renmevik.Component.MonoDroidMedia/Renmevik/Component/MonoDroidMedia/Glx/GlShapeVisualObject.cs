/*
 * Holds the GL outline shape and the GL filled shape for a vector drawing, and maps line and fill
 * attributes onto their colors, thickness and dash length. Callers assign the shapes through the
 * properties. Invalidate only marks them for rebuild. ReleaseGlObjects destroys them and nulls the
 * references, so new shapes must be assigned before attribute calls have any effect again.
 */
namespace Renmevik.Component.MonoDroidMedia.Glx
{
	using System;
	using Renmevik.Component.MediaCore;
	using Renmevik.Model.Data;
	using Renmevik.Model.Drawing;

	public class GlShapeVisualObject : GlVisualObjectBase, IShapeVisualObject
	{
		private GlShape2d m_shape2d;
		private GlShape2d m_filledShape2d;
		
		public GlShapeVisualObject(String id, IGlObjectManager glObjectManager) : base (id, glObjectManager)
		{
		}
		
		public GlShape2d Shape2d
		{
			get { return this.m_shape2d; }
			set { this.m_shape2d = value; }
		}
		
		public GlShape2d FilledShape2d
		{
			get { return this.m_filledShape2d; }
			set { this.m_filledShape2d = value; }
		}
		
		protected override void DisposeDerived()
		{
			base.DisposeDerived();
		}
		
		protected override void Invalidate()
		{
			// Flag them as needing update
			if (m_shape2d != null)
				m_shape2d.Invalidate();

			if (m_filledShape2d != null)
				m_filledShape2d.Invalidate();
		}
		
		public override void ReleaseGlObjects()
		{
			if (this.m_shape2d != null)
			{
				this.m_shape2d.Destroy();
				this.m_shape2d = null;
			}
			if (this.m_filledShape2d != null)
			{
				this.m_filledShape2d.Destroy();
				this.m_filledShape2d = null;
			}
		}			
		
		/// <summary>
		/// Returns how many stroke color slots were applied, or 0 when there is no outline shape or
		/// the stroke has no color slots. With two or more slots, stroke1 is read from slot 1 and
		/// the result is that slot count. With one slot, stroke1 keeps the (0,0,0,-1) value below.
		/// </summary>
		public int SetLineAttribute(LineAttribute lineAttribute)
		{
			if (this.m_shape2d == null)
			{
				return 0;
			}
			int nStrokeSlots = ColorHelper.GetColorSlotCount(lineAttribute.Stroke);
			if (nStrokeSlots == 0)
			{
				return 0;
			}
			ColorDouble stroke0 = ColorHelper.GetColorDouble(lineAttribute.Stroke, 0, DataTime.Zero);
			ColorDouble stroke1 = new ColorDouble(0, 0, 0, -1);
			if (nStrokeSlots > 1)
			{
				stroke1 = ColorHelper.GetColorDouble(lineAttribute.Stroke, 1, DataTime.Zero);
			}
			// The pattern length is 5 for a DashColorBrush stroke and 0 for any other brush.
			double strokePatternLength = 0;
			if (lineAttribute.Stroke is DashColorBrush)
			{
				strokePatternLength = 5;
			}
			this.m_shape2d.SetAttributes(stroke0, stroke1, lineAttribute.StrokeThickness, strokePatternLength);
			return nStrokeSlots;
		}
		
		/// <summary>
		/// Does nothing without a filled shape. The fill brush is read at DataTime.Zero, and
		/// thickness and pattern length are passed as 0.
		/// </summary>
		public void SetFillAttribute(FillAttribute fillAttribute)
		{
			if (this.m_filledShape2d == null)
			{
				return;
			}
			ColorDouble color0 = ColorHelper.GetColorDouble(fillAttribute.FillBrush, DataTime.Zero);
			ColorDouble color1 = new ColorDouble(0, 0, 0, -1);
			this.m_filledShape2d.SetAttributes(color0, color1, 0.0, 0.0);
		}
	}
}
