/*
 * Returns a resource string for a given id, for the tagger view model.
 */
namespace Renmevik.ViewModel.Tagger
{
	public interface ITaggerViewModelStringProvider
	{
		string GetResourceString(string id);
	}
}
