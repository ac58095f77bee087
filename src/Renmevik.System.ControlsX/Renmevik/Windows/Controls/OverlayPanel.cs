using System.Windows.Controls;

namespace Renmevik.Windows.Controls
{
	/// <summary>
	/// Lays its children over one another, each filling the panel: a grid with no rows or
	/// columns. Views use it as a layer above the video (OSD, timeline, messages) whose opacity
	/// they animate.
	/// </summary>
	public class OverlayPanel : Grid
	{
	}
}
