/*
 * Declares the base shared by organizer view models, which are refreshable, editable and main. It
 * exposes browsing, search, the query manager and the presenter context, and Init takes the
 * organizer parameters.
 */
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    public interface IOrganizerViewModelBase : IRefreshableViewModel, IEditableViewModel, IMainViewModel
    {
        IBrowsingViewModelBase BrowsingViewModel { get; }
        ISearchViewModel SearchViewModel { get; }
        IQueryManager QueryManager { get; }

        IPresenterContext PresenterContext { get; }

        void Init(OrganizerInitParams organizerInitParams);
    }
}
