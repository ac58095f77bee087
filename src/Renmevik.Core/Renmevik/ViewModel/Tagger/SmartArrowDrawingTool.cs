using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Draws an arrow along the path of the pointer, its head at the release point.
	/// </summary>
	public class SmartArrowDrawingTool : DragShapeDrawingToolBase
	{
		public SmartArrowDrawingTool()
			: base(DrawingToolIdsEnum.SmartArrow)
		{
		}

		protected override Shape CreateShape(Vector2 position)
		{
			Polyline polyline = new Polyline();
			polyline.Points.Add(new Vector2ConstData(position));
			polyline.EndArrowAttribute.ArrowType = ArrowTypeEnum.Filled;
			return polyline;
		}

		/// <summary>
		/// Each pointer position adds a point, unless it is where the path already ends.
		/// </summary>
		protected override void UpdateShape(Shape shape, Vector2 startPosition, Vector2 position, DataTime time)
		{
			Polyline polyline = (Polyline)shape;
			if (polyline.Points[polyline.Points.Count - 1].GetValue(time) != position)
				polyline.Points.Add(new Vector2ConstData(position));
		}
	}
}
