/*
 * Contract for unassigning keywords from a presenter item, through a command or a Can check and
 * method pair that take the concrete KeywordManageViewModel.
 */
using System.Windows.Input;

namespace Renmevik.ViewModel.Presenter
{
	public interface IPresenterItemEditionViewModel
	{
		ICommand UnassignKeywordCommand { get; }

		bool IsEditingAllowed { get; }
		bool IsUpdatingItem { get; }

		bool CanUnassignKeyword(KeywordManageViewModel keywordManageViewModel);

		void UnassignKeyword(KeywordManageViewModel keywordManageViewModel);
	}
}
