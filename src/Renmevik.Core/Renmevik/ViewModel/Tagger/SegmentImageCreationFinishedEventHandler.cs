/*
 * Delegate signalling that a segment image has finished, with SegmentImageEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void SegmentImageCreationFinishedEventHandler(object sender, SegmentImageEventArgs e);
}
