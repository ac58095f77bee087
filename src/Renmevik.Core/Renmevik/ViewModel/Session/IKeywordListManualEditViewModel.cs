/*
 * Manual keyword list editor: a KeywordList is shown as one IKeywordManualEditViewModel per entry,
 * empty entries can be added, and SaveEditedContent commits edits tracked by IsDirty.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Session
{
    public interface IKeywordListManualEditViewModel : INotifyPropertyChanged, IExpandable
	{
		// Actions
		
		ICommand AddEmptyKeywordCommand { get; }
		ICommand AddKeywordCommand { get; }
		ICommand RemoveKeywordCommand { get; }
		
		// Properties
		
        KeywordList KeywordList { get; set; }
        ObservableCollection<IKeywordManualEditViewModel> KeywordViewModelList { get; }

		bool CanAddEmptyKeyword { get; }
		
		bool IsDirty { get; }

		// Methods

		void AddEmptyKeyword();

        void AddKeyword(Keyword keyword);
        bool CanAddKeyword(Keyword keyword);

        /// <summary>
        /// Removal takes the entry view model rather than the Keyword, unlike AddKeyword.
        /// </summary>
        void RemoveKeyword(IKeywordManualEditViewModel keywordViewModel);
        bool CanRemoveKeyword(IKeywordManualEditViewModel keywordViewModel);
		
		void SaveEditedContent();
	}
}
