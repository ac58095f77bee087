/*
 * Delegate called with a document that was opened without media.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void MedialessDocumentOpenedHandler(Renmevik.Model.Presenter.IPresenterItemDocument document);
}
