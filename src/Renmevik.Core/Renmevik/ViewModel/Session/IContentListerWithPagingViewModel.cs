namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Provides a generic interface for the view models of NetView organizer sections that display items in pages 
    /// </summary>
    public interface IContentListerWithPagingViewModel : IContentListerViewModel
    {
        #region Page things

        /// <summary>
        /// Implementations may subscribe to the assigned model's PropertyChanged, so assigning null
        /// detaches it.
        /// </summary>
        IPagingViewModel PagingViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the value indicating whether to display the container for paging
        /// </summary>
        bool ShowPaging { get; }

        /// <summary>
        /// Refreshes the current page
        /// </summary>
        void RefreshCurrentPage();

        #endregion
    }
}
