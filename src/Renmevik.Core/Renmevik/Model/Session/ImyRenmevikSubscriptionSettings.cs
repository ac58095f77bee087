using System;

namespace Renmevik.Model.Session;

/// <summary>
/// Writable store for the values that ImyRenmevikSubscription exposes read-only.
/// </summary>
public interface ImyRenmevikSubscriptionSettings
{
    /// <summary>
    /// Write-only here; the account id is read back through ImyRenmevikSubscription.
    /// </summary>
    int AccountId { set; }
    long ChannelId { get; set; }
    bool HasSubscription { get; set; }
    bool IsValid { get; set; }
    bool HasExpired { get; set; }
    DateTime ExpirationDate { get; set; }
    bool IsQuotaExceeded { get; set; }
    bool CanCreateCollection { get; set; }
}
