/*
 * Declares the view model controlling the browsing document. It adds refresh, editing and
 * activation to the browsing base, plus a settable search-in-context switch, an item counter and
 * the session view model.
 */
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    // ViewModel that controls the browsing document
    public interface IRemoteBrowsingViewModel : IBrowsingViewModelBase, IRefreshableViewModel, IEditableViewModel, IActivatableViewModel
    {
        // Properties
        bool SearchInContext { get; set; }
        IPresenterItemCounterViewModel PresenterItemCounterViewModel { get; }
        IOrganizerSessionViewModel OrganizerSessionViewModel { get; }
    }
}
