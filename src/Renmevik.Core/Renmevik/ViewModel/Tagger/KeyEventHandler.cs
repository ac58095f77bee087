/*
 * Delegate signature for key events, carrying a sender and KeyEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}
