/*
 * Delegate for page changes, carrying a sender and PageChangedEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void PageChangedEventHandler(object sender, PageChangedEventArgs e);
}
