using Renmevik.Library.Base;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Sorting of a remote lister: no sort while the lister is frozen (retrieving a page).
    /// </summary>
    public class RemoteSortingViewModel : SortingViewModel
    {
        private readonly IContentListerViewModel m_contentListerViewModel;

        public RemoteSortingViewModel(IQueryManager queryManager, IContentListerViewModel contentListerViewModel)
            : base(queryManager)
        {
            m_contentListerViewModel = contentListerViewModel;
        }

        public override bool CanSort(SortingContext sortingContext)
        {
            return (m_contentListerViewModel == null || !m_contentListerViewModel.IsFrozen) && base.CanSort(sortingContext);
        }
    }
}
