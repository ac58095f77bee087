/*
 * Delegate for presenter item context changes, carrying PresenterItemContextChangedEventArgs.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void PresenterItemContextChangedEventHandler(object sender, PresenterItemContextChangedEventArgs e);
}
