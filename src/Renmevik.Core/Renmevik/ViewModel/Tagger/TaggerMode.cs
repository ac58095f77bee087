/*
 * Tagger modes: none, playback, or sector editing. None is the zero default.
 */
namespace Renmevik.ViewModel.Tagger
{
	public enum TaggerMode
	{
		None,
		Playback,
		SectorEditor
	}
}
