/*
 * Specializes the presenter item lister for matches. It adds an initializer for the match list
 * data retriever and another for the match list data updater.
 */
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Presenter items collection ViewModel.
    /// </summary>
    public interface IPresenterItemMatchListerViewModel : IPresenterItemListerViewModel
    {
        void InitPresenterItemMatchListDataRetriever(IPresenterItemMatchListDataRetriever presenterItemMatchListDataRetriever);
        void InitPresenterItemMatchListDataUpdater(IPresenterItemMatchListDataUpdater presenterItemMatchListDataUpdater);
    }
}
