/*
 * Delegate carrying the parameters of a request to open the info editor.
 */
namespace Renmevik.ViewModel.Tagger
{
	public delegate void OpenPresenterItemInfoEditorRequestedHandler(OpenPresenterItemInfoEditorParams p);
}
