/*
 * Aggregates templated keyword edit view models in a List, with list-level validity, a
 * HasTemplates flag, and restore-point operations mirroring the per-item contract.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Session
{
    public interface ITemplatedKeywordListEditViewModel : INotifyPropertyChanged
    {
        KeywordList Keywords { get; }
        bool HasTemplates { get; }

        bool IsValid { get; }
        List<ITemplatedKeywordEditViewModel> TemplatedKeywordEditViewModels { get; }

        void SetRestorePoint();
        void Restore();
    }
}
