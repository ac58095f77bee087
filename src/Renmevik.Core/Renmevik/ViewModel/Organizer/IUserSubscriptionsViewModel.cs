using Renmevik.Model.Presenter;
using System.ComponentModel;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Extends INotifyPropertyChanged so WPF bindings update when SubscriptionGroups, IsRetrieving
    /// or IsActivated change.
    /// </summary>
    public interface IUserSubscriptionsViewModel : INotifyPropertyChanged
    {
        #region Public properties

        /// <summary>
        /// Gets the subscription groups
        /// </summary>
        ISubscriptionGroup[] SubscriptionGroups { get; }

        /// <summary>
        /// Gets whether the subscription groups are currently being retrieved
        /// </summary>
        bool IsRetrieving { get; }

        /// <summary>
        /// Gets/sets whether the sessions' activation should call
        /// UpdateSubscriptionsForCurrentUser or not. 
        /// Set to false while a session is being activated
        /// </summary>
        bool IsActivated { get; set; }

        #endregion


        #region Public methods

        /// <summary>
        /// Returns ture if the current user has subscribed to this playlist and 
        /// the server supports comparing timestamps
        /// </summary>
        bool HasDownloadRightsOn(IPresenterItemMatch match);

        #endregion
    }
}
