/*
 * Action and label enums for web tracking events; GoogleAnalyticsWebHelper sends their member
 * names, not their numbers, as event text.
 */
namespace Renmevik.Common.Statistics
{
    /// <summary>
    /// Names are sent as spelled, so Renew_Trial is sent as 'Renew_Trial'. The Trial name can
    /// become "Trial-NC" through GetNewCustomerActionValue.
    /// </summary>
    public enum StatisticsWebTrackingEventAction
    {
        Email = 0,
        Whatsapp = 1,
        SMS = 2,
        LinkedIn = 3,
        Facebook = 4,
        Twitter = 5,
        GooglePlus = 6,
        NativeShare = 7,
        NotificationService = 8,
        Embed = 9,
        Print = 10,
        Link = 11,
        Fullscreen = 12,
        Pdf = 13,
        Paper = 14,
        Invitation = 15,
        Headline = 16,
        Added = 17,
        Removed = 18,
        Started = 19,
        Cancelled = 20,
        Updated = 21,
        Collection = 22,
        Document = 23,
        Scene = 24,
        Segment = 25,
        Attachment = 26,
        HQVideo = 27,
        Trial = 28,
        License = 29,
        Renew = 30,
        Renew_Trial = 31,
        Renew_BackOffice = 32,
        ChangePayment = 33,
        ChangeSubscription = 34,
        ChangeBilling = 35,
        BusinessCollection = 36,
        Upgrade = 37,
        ExternalLink = 38,
        Installer = 39,
        Tutorial = 40,
        Support = 41,
        myRenmevik = 42,
        myRenmevikEnterprise = 43,
        Sharing = 44
    }

    /// <summary>
    /// The label overload of BuildTackEventScript uses ToString, so Segment gives 'Segment' and an
    /// undefined value such as 9 gives '9'.
    /// </summary>
    public enum StatisticsWebTrackingEventLabel
    {
        Name = 0,
        Description = 1,
        Keywords = 2,
        Collection = 3,
        Video = 4,
        Segment = 5
    }
}
