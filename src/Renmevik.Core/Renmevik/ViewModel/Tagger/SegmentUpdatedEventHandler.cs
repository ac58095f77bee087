/*
 * Delegate reporting an updated segment through a sender and SegmentUpdatedEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void SegmentUpdatedEventHandler(object sender, SegmentUpdatedEventArgs e);
}
