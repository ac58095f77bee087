/*
 * Delegate reporting a deleted sector through a sender and SectorEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void SectorDeletedEventHandler(object sender, SectorEventArgs e);
}
