using System;
using System.Collections.Generic;
using System.ComponentModel;
using Renmevik.Library.Base;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session
{
  /// <summary>
  /// Gets the list of channels defining the user's subscription
  /// </summary>
  public interface IUserSubscriptions : INotifyPropertyChanged
  {
    /// <summary>
    /// Events when the user subscriptions are retrieved
    /// </summary>
    event UserSubscriptionsRetrieveHandler UserSubscriptionsRetrieved;

    /// <summary>
    /// Events when the retrieving of the user subscriptions failed
    /// </summary>
    event UserSubscriptionsRetrieveFailedHandler UserSubscriptionsRetrieveFailed;

    /// <summary>
    /// Indicates if the user subscriptions are retrieved
    /// </summary>
    bool IsRetrieved { get; }

    /// <summary>
    /// Retrieves the user subscription
    /// </summary>
    void Retrieve();

    /// <summary>
    /// The collection of user subscriptions
    /// </summary>
    List<ChannelAndCollectionAccessInfo> Subscriptions { get; }

    /// <summary>
    /// Returns the UserCollectionRights on the corresponding collection
    /// </summary>
    /// <param name="collection">Collection reference</param>
    /// <returns>User collection rights</returns>
    UserCollectionRights UserCollectionRightsOn(DCPReference collection);
  }

  #region Events

  /// <summary>
  /// Event called after user subscriptions retrieve
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="userSubscriptions"></param>
  public delegate void UserSubscriptionsRetrieveHandler(object sender, List<ChannelAndCollectionAccessInfo> userSubscriptions);

  /// <summary>
  /// Event called after user subscriptions retrieve failed
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="exception"></param>
  public delegate void UserSubscriptionsRetrieveFailedHandler(object sender, Exception exception);

  #endregion Events
}
