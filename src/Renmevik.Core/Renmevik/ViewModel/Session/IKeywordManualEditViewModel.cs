/*
 * Edits one keyword as separate Head and Tail strings; IsDirty tracks unsaved changes until
 * SaveEditedContent.
 */
using System.ComponentModel;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Session
{
    public interface IKeywordManualEditViewModel : INotifyPropertyChanged
    {
        // Properties

        Keyword Keyword { get; }

        string Head { get; set; }
        string Tail { get; set; }

		bool IsDirty { get; }
		
		// Methods
		
		void SaveEditedContent();
	}
}
