/*
 * Two modes for the sector editor button: add a sector or edit one.
 */
namespace Renmevik.ViewModel.Tagger
{
	public enum SectorEditorButtonDisplayMode
	{
		AddSector,
		EditSector
	}
}
