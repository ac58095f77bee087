using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Draws a straight arrow from the press point to the pointer, its head at the pointer.
	/// </summary>
	public class ArrowDrawingTool : DragShapeDrawingToolBase
	{
		public ArrowDrawingTool()
			: base(DrawingToolIdsEnum.Arrow)
		{
		}

		protected override Shape CreateShape(Vector2 position)
		{
			Line line = new Line(position, position);
			line.EndArrowAttribute.ArrowType = ArrowTypeEnum.Filled;
			return line;
		}

		protected override void UpdateShape(Shape shape, Vector2 startPosition, Vector2 position, DataTime time)
		{
			((Line)shape).P1.SetValue(time, position);
		}
	}
}
