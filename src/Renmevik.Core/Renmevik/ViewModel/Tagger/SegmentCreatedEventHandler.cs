/*
 * Delegate reporting a single created segment through SegmentCreatedEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void SegmentCreatedEventHandler(object sender, SegmentCreatedEventArgs e);
}
