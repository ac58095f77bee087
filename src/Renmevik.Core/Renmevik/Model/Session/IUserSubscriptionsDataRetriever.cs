using System.Collections.Generic;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
  /// <summary>
  /// Gets the list of channels defining the user's subscription
  /// </summary>
  public interface IUserSubscriptionsDataRetriever
  {
    /// <summary>
    /// Retrieves the list of user channel subscription
    /// </summary>
    void RetrieveUserSubscriptions(ISessionManager sessionManager);

    /// <summary>
    /// Retrieves the collection of subscription in the given range and sorted by an enumerated value..
    /// </summary>
    /// <param name="sessionManager"></param>
    /// <param name="startIndex"></param>
    /// <param name="endIndex"></param>
    /// <param name="sort"></param>
    void RetrieveUserSubscriptions(ISessionManager sessionManager, int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort);

    /// <summary>
    /// Event mechanism when the user channel subscriptions is retrieved
    /// </summary>
    event UserSubscriptionsRetrievedHandler UserSubscriptionsRetrieved;

    /// <summary>
    /// Error mechanism when the user channel subscriptions retrieve operation failed
    /// </summary>
    event DataAccessorErrorHandler UserSubscriptionsError;
  }

  #region Events

  /// <summary>
  /// Callback when the user channel subscriptions is retrieved
  /// </summary>
  /// <param name="userSubscriptions"></param>
  public delegate void UserSubscriptionsRetrievedHandler(IEnumerable<ChannelAndCollectionAccessInfo> userSubscriptions);

  #endregion Events
}
