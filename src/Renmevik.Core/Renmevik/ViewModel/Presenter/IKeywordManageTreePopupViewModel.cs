/*
 * Contract for an activatable popup that holds a replaceable keyword-manage tree.
 */
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Presenter
{
	public interface IKeywordManageTreePopupViewModel : IActivatableViewModel
	{
		IKeywordManageTreeViewModel KeywordManageTreeViewModel { get; set; }
	}
}
