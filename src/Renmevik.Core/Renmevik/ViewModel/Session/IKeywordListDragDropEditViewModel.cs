/*
 * Keyword list editor driven by drag-and-drop and a manual text box; each add or remove method has
 * a Can* check, and SaveEditedContent commits edits tracked by IsDirty.
 */
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Session
{
    public interface IKeywordListDragDropEditViewModel : INotifyPropertyChanged, IExpandable
	{
		// Actions
		
		ICommand AddKeywordCommand { get; }
		ICommand RemoveKeywordCommand { get; }
		
		// Properties
		
        KeywordList KeywordList { get; set; }
		/// <summary>
		/// Unlike the manual editor, this exposes the view list as a KeywordList, not a collection
		/// of per-keyword view models.
		/// </summary>
		KeywordList KeywordViewModelList { get; }

        bool IsDirty { get; }
                
        bool IsDropTargetVisible { get; set; }
		bool CanDefineKeywords { get; set; }
		
		bool IsDropTargetOrAddKeywordLinkVisible { get; }
		
		bool IsManualKeywordTextBoxVisible { get; }
		
		string ManualKeywordText { get; set; }
		Keyword ManualKeyword { get; }
		
		bool HasManualKeywordTextHint { get; }
		
		bool IsManualKeywordTextBoxFocused { get; set; }
		
		// Methods
		
        void AddKeyword(Keyword keyword);
        bool CanAddKeyword(Keyword keyword);

        void RemoveKeyword(Keyword keyword);
        bool CanRemoveKeyword(Keyword keyword);
		
		void SaveEditedContent();
	}
}
