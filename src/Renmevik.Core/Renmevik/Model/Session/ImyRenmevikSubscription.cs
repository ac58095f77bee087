using System;
using System.ComponentModel;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session;

/// <summary>
/// Status of the user's own channel subscription, refreshed by RefreshSubscriptionStatus and
/// published through PropertyChanged. IsConnectedTo and HasSubscription are independent, and a
/// trial user reports HasSubscription as false.
/// </summary>
public interface ImyRenmevikSubscription : INotifyPropertyChanged
{
    /// <summary>
    /// Backing values for the subscription flags exposed by this interface.
    /// </summary>
    ImyRenmevikSubscriptionSettings Settings { get; set; }
    /// <summary>
    /// Account the subscription belongs to; the settings object accepts it without exposing it
    /// back.
    /// </summary>
    int AccountId { get; set; }

    /// <summary>
    /// Retrieves the number of the users channel
    /// </summary>
    long ChannelId { get; }

    /// <summary>
    /// Gets the boolean value indicating that the user is associated to his my renmevik subscription
    /// Notes that a user can be associated to a my renmevik channel without having a subscription
    /// </summary>
    bool IsConnectedTo { get; }

    /// <summary>
    /// Gets the boolean value indicating that the user has a subscription or equivalent
    /// Notes that a user can be freemium without being valid
    /// A trial user will be false
    /// </summary>
    bool HasSubscription { get; }

    /// <summary>
    /// Gets the boolean value indicating that the user subscription is valid
    /// </summary>
    bool IsValid { get; }

    /// <summary>
    /// Gets the boolean value indicating that the user subscription has expired
    /// </summary>
    bool HasExpired { get; }

    /// <summary>
    /// Gets the expiration date
    /// </summary>
    DateTime ExpirationDate { get; }

    /// <summary>
    /// Gets the boolean value indicating that the user subscription is constrainted by a quota and its quota has exceeded
    /// </summary>
    bool IsQuotaExceeded { get; }

    /// <summary>
    /// Gets the boolean value indicating that the user subscription can create a collection
    /// </summary>
    bool CanCreateCollection { get; }

    /// <summary>
    /// Asks for the status again; the result is read from ChannelStatus, or from ChannelStatusError
    /// when the refresh fails.
    /// </summary>
    void RefreshSubscriptionStatus();

    /// <summary>
    /// Gets the subscription status of MyRenmevik profile.
    /// Notes that the channel status must be non mull to be valid. If null is return the channel is
    /// in an unknown or error state
    /// </summary>
    ChannelStatus ChannelStatus { get; }

    /// <summary>
    /// Error from the last status refresh; read it when ChannelStatus is null.
    /// </summary>
    Exception ChannelStatusError { get; }
}
