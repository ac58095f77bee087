/*
 * Parameterless delegate for a stillshot that was taken; it carries no data.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void StillshotTakenHandler();
}
