/*
 * Three ways to show sector markers: hidden, as a line, or as an icon.
 */
namespace Renmevik.ViewModel.Tagger
{
	public enum SectorMarkerDisplayMode
	{
		Hidden,
		Line,
		Icon
	}
}
