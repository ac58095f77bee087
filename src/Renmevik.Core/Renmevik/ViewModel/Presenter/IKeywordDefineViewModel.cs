/*
 * Contract for one node in a keyword-definition tree. It exposes the keyword with its edited and
 * promoted forms, creation and editing state, and the required setting, and it can add or create
 * children or be moved under a new parent.
 */
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Presenter
{
	public interface IKeywordDefineViewModel : IFilterViewModel
	{
		Keyword Keyword { get; }
		Keyword EditedKeyword { get; }
		Keyword PromotedKeyword { get; }

		bool IsRootCreating { get; }
		bool IsCreating { get; set; }
		string EditedName { get; set; }
		bool IsEditing { get; set; }
		bool IsPartOfTemplate { get; set; }

		bool IsRequiredToolVisible { get; }
		bool IsRequired { get; set; }
		KMKeyword.RequiredEnum Required { get; }

		bool IsDroppable { get; }

		IKeywordDefineViewModel AddChild(string keywordName, KMKeyword.RequiredEnum required);
		IKeywordDefineViewModel CreateNewChild(string keywordName);
		void PromoteKeyword(IKeywordDefineViewModel newParent);
		/// <summary>
		/// Lets a caller test a move under newParent against the level limit before calling
		/// PromoteKeyword.
		/// </summary>
		bool IsMaxLevelCountAfterPromotionExceeded(IKeywordDefineViewModel newParent);
	}
}
