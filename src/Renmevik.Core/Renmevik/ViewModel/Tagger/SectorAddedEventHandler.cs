/*
 * Delegate reporting an added sector through a sender and SectorAddedEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void SectorAddedEventHandler(object sender, SectorAddedEventArgs e);
}
