/*
 * Two states for a notebook import: still importing or finished.
 */
namespace Renmevik.ViewModel.Tagger
{
	public enum ImportNotebookState
	{
		Importing,
		Finished
	}
}
