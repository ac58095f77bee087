using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// The edit tab of the match panel: an editable copy of the item's name, description and
	/// keywords, written to the item on save.
	/// </summary>
	public interface IPresenterItemInfoEditViewModel : IPresenterItemInfoViewModel
	{
		string Name { get; set; }

		IKeywordListManualEditViewModel KeywordListManualEditViewModel { get; }

		IKeywordListDragDropEditViewModel KeywordListDragDropEditViewModel { get; }

		bool IsDirty { get; }

		void SaveEditedContent(ref PresenterItemPropertyEnum presenterItemProperties);

		void DiscardEditedContent();
	}
}
