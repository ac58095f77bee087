/*
 * Contract for a keyword node in manage mode. It carries an item count, a settable IsCheckedNot
 * state and an unassign flag, and it assigns or unassigns its keyword across a whole list of
 * presenter items in one call.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using System.Collections.Generic;

namespace Renmevik.ViewModel.Presenter
{
	public interface IKeywordManageViewModel : IFilterViewModel
	{
		Keyword Keyword { get; }

		int TotalItemCount { get; set; }
		bool ShowTotalItemCount { get; }

		bool IsCheckedNot { get; set; }
		bool IsCheckableNot { get; }
		bool ShowUnassignKeyword { get; }

		bool IsUnassignable { get; }

		IKeywordManageViewModel AddChild(string keywordName, FilterTypeEnum filterType);

		void AssignKeyword(List<IPresenterItem> presenterItemList);
		void UnassignKeyword(List<IPresenterItem> presenterItemList);
	}
}
