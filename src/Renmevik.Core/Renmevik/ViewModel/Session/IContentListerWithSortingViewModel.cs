namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Provides a generic interface for the view models of NetView organizer sections that display items allow sorting 
    /// </summary>
    public interface IContentListerWithSortingViewModel : IContentListerViewModel
    {
        #region ISortingViewModel things

        /// <summary>
        /// Setting null is allowed; freeze notifications then skip sorting.
        /// </summary>
        ISortingViewModel SortingViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the value indicating whether the container for sorting menus is displayed
        /// </summary>
        bool ShowSorting { get; }

        #endregion
    }
}
