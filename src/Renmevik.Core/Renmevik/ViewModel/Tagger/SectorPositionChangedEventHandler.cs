/*
 * Delegate passing both the old and the new sector position as SectorEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void SectorPositionChangedEventHandler(object sender, SectorEventArgs oldPos, SectorEventArgs newPos);
}
