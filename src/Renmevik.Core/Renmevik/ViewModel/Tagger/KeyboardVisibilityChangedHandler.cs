/*
 * Delegate for on-screen keyboard visibility changes, carrying KeyboardEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void KeyboardVisibilityChangedHandler(object sender, KeyboardEventArgs e);
}
