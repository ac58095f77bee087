/*
 * Declares a paged lister of navigation groups that is fed by a data retriever and a presenter
 * context, which its two Init methods supply.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;
using System.Collections.ObjectModel;

namespace Renmevik.ViewModel.Organizer
{
    public interface INavigationGroupListerViewModel : IContentListerWithPagingViewModel
    {
        /// <summary>
        /// A ReadOnlyObservableCollection lets views observe changes to the list, while consumers
        /// cannot add or remove groups through this property.
        /// </summary>
        ReadOnlyObservableCollection<INavigationGroupViewModel> NavigationGroupList { get; }
        bool DocumentIsTarget { get; }

        void InitNavigationGroupListDataRetriever(INavigationGroupListDataRetriever navigationGroupListDataRetriever);
        void InitPresenterContext(IPresenterContext presenterContext);
    }
}
