/*
 * Delegate signalling that a segment image has started, with SegmentImageEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void SegmentImageCreationStartedEventHandler(object sender, SegmentImageEventArgs e);
}
