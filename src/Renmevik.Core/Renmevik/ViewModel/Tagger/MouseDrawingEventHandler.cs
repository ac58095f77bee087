/*
 * Delegate for mouse drawing events, carrying a sender and MouseDrawingEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void MouseDrawingEventHandler(object sender, MouseDrawingEventArgs e);
}
