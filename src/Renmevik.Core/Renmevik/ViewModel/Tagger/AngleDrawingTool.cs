using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Draws the angle at the press point between the horizontal and the ray to the pointer.
	/// </summary>
	public class AngleDrawingTool : DragShapeDrawingToolBase
	{
		public AngleDrawingTool()
			: base(DrawingToolIdsEnum.Angle)
		{
		}

		protected override Shape CreateShape(Vector2 position)
		{
			return new Angle(position, position, position);
		}

		/// <summary>
		/// P0 is the vertex; the start ray P1 is horizontal and as long as the ray to the pointer, P2.
		/// </summary>
		protected override void UpdateShape(Shape shape, Vector2 startPosition, Vector2 position, DataTime time)
		{
			Angle angle = (Angle)shape;
			angle.P1.SetValue(time, startPosition + new Vector2((position - startPosition).Length(), 0));
			angle.P2.SetValue(time, position);
		}
	}
}
