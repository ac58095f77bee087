/*
 * Contract for a keyword-manage tree that filters and refreshes. Unlike the define tree, its Init
 * also takes a data updater factory, and IsAssignOnly is settable.
 */
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Presenter
{
	public interface IKeywordManageTreeViewModel : IFilterTreeViewModel, IRefreshableViewModel
	{
		FilterEditSetEnum FilterEditSet { get; }
		bool IsKeywordManagerTypeDocument { get; }
		bool IsAssignOnly { get; set; }

		void Init(FilterEditSetEnum filterEditSet, IPresenterContext presenterContext, IKeywordManagerHolder keywordManagerHolder, KeywordManagerType keywordManagerType, IDataUpdaterFactory dataUpdaterFactory);
		void Filter();
	}
}
