using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Draws a sight: a circle centred on the press point, through the pointer.
	/// </summary>
	public class SmartSightDrawingTool : DragShapeDrawingToolBase
	{
		public SmartSightDrawingTool()
			: base(DrawingToolIdsEnum.SmartSight)
		{
		}

		protected override Shape CreateShape(Vector2 position)
		{
			return new Ellipse(position, new Vector2(0, 0));
		}

		protected override void UpdateShape(Shape shape, Vector2 startPosition, Vector2 position, DataTime time)
		{
			double radius = (position - startPosition).Length();
			((Ellipse)shape).Radius.SetValue(time, new Vector2(radius, radius));
		}
	}
}
