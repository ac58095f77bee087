namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Identifies a drawing tool.
	/// </summary>
	public enum DrawingToolIdsEnum
	{
		Line,
		Rectangle,
		Ellipse,
		Scribble,
		Arrow,
		Angle,
		SmartArrow,
		SmartSight,
		Text,
		Measure,
		Selection
	}
}
