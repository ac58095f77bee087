/*
 * Delegate reporting several created segments at once through SegmentsCreatedEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void SegmentsCreatedEventHandler(object sender, SegmentsCreatedEventArgs e);
}
