using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Draws a measure from the press point to the pointer; MeasureDrawn then gives its length
	/// from the reference measure, or makes it the reference.
	/// </summary>
	public class MeasureDrawingTool : DragShapeDrawingToolBase
	{
		public MeasureDrawingTool()
			: base(DrawingToolIdsEnum.Measure)
		{
		}

		public event EditReferenceMeasureRequestedHandler MeasureDrawn;

		protected override Shape CreateShape(Vector2 position)
		{
			return new Measure(position, position);
		}

		protected override void UpdateShape(Shape shape, Vector2 startPosition, Vector2 position, DataTime time)
		{
			((Measure)shape).P1.SetValue(time, position);
		}

		protected override void OnShapeCommitted(Shape shape)
		{
			if (MeasureDrawn != null)
				MeasureDrawn((Measure)shape);
		}
	}
}
