/*
 * Edits the values of one templated keyword category, checked by IsValid, with SetRestorePoint and
 * Restore for snapshot and rollback.
 */
using System.ComponentModel;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Session
{
    public interface ITemplatedKeywordEditViewModel : INotifyPropertyChanged
    {
        // Properties

        string Category { get; }
        IKeywordTemplateViewModel Template { get; }

        KeywordList Keyword { get; }
        bool HasValue { get; }

        bool IsValid { get; }

        string[] Values { get; }
        string[] SuggestedValues { get; }

        // Methods

        void AddValue(string value);
        void RemoveValue(string value);

        void SetRestorePoint();
        void Restore();
	}
}
