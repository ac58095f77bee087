using Renmevik.Model.Data;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Settings of the drawing tools.
	/// </summary>
	public interface IDrawingSettings : ISettings
	{
		double AnchorSize { get; set; }
		double AnchorTouchSizeInPixels { get; set; }
		LengthUnit LengthMeasureUnit { get; set; }
	}
}
