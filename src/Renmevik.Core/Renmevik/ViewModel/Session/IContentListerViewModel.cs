using System.ComponentModel;

namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Provides a generic interface for the view models of NetView organizer sections that display lists of items 
    /// </summary>
    public interface IContentListerViewModel : INotifyPropertyChanged,
        IRefreshableViewModel
    {
        #region Content things

        /// <summary>
        /// Builds the list of items to display depending on the selected pages
        /// </summary>
        void DisplayContent();

        /// <summary>
        /// Gets the value indicating whether the content list is retrieving data
        /// </summary>
        bool IsRetrievingData { get; }

        /// <summary>
        /// Gets the value indicating whether the content is being actively displayed for viewing
        /// </summary>
        bool IsActivated { get; }

        /// <summary>
        /// Gets the value indicating whether the lister has content to show
        /// </summary>
        /// <returns>Value indicating whether this instance has content to show</returns>
        bool HasContentData { get; }

        /// <summary>
        /// Gets the Number of displayable items.
        /// </summary>
        int ContentCount { get; }

        /// <summary>
        /// Gets the value indicating whether this ViewModel is frozen. A list view is frozen when it cannot be refreshed for any reason
        /// </summary>
        bool IsFrozen { get; }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        void Reset();

        /// <summary>
        /// Releases all resources used by this ContentList.
        /// </summary>
        void ClearContent();

        #endregion
        #region Activation things

        /// <summary>
        /// Activates or deactivates this ContentLister
        /// </summary>
        /// <param name="isActive"></param>
        void Activate(bool isActive);

        #endregion
    }
}
