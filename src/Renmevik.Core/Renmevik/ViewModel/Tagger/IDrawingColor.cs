using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// One colour of the drawing palette: the colour given to the shapes drawn after it is picked.
	/// </summary>
	public interface IDrawingColor
	{
		Color Color { get; }
	}

	/// <summary>
	/// A palette colour.
	/// </summary>
	public class DrawingColor : IDrawingColor
	{
		public DrawingColor(double r, double g, double b)
		{
			Color = new Color(r, g, b, 1);
		}

		public Color Color { get; private set; }
	}
}
