/*
 * Describes a keyword-definition tree that extends the filter tree and can be refreshed. Each
 * keyword action is offered three ways: a command for binding, a Can flag for enabling, and a
 * method to run it.
 */
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;
using System.Windows.Input;

namespace Renmevik.ViewModel.Presenter
{
	public interface IKeywordDefineTreeViewModel : IFilterTreeViewModel, IRefreshableViewModel
	{
		ICommand CreateKeywordCommand { get; }
		ICommand EditKeywordCommand { get; }
		ICommand DeleteKeywordCommand { get; }
		ICommand MoveKeywordToRootCommand { get; }
		ICommand SwitchKeywordAsPartOfTemplateCommand { get; }
		/// <summary>
		/// Unlike the other commands, this one has no matching Can flag or method in this
		/// interface.
		/// </summary>
		ICommand DeleteUnassignedKeywordsCommand { get; }

		FilterEditSetEnum FilterEditSet { get; }
		bool IsKeywordManagerTypeDocument { get; }
		bool IsSwitchKeywordAsPartOfTemplateVisible { get; }

		bool CanCreateKeyword { get; }
		bool CanEditKeyword { get; }
		bool CanDeleteKeyword { get; }
		bool CanMoveKeywordToRoot { get; }
		bool CanSwitchKeywordAsPartOfTemplate { get; }

		/// <summary>
		/// Receives the edit set, presenter context, keyword manager holder and manager type; it is
		/// the only setup member this interface declares.
		/// </summary>
		void Init(FilterEditSetEnum filterEditSet, IPresenterContext presenterContext, IKeywordManagerHolder keywordManagerHolder, KeywordManagerType keywordManagerType);
		void CreateKeyword();
		void EditKeyword();
		void DeleteKeyword();
		void MoveKeywordToRoot();
		void SwitchKeywordAsPartOfTemplate();
	}
}
