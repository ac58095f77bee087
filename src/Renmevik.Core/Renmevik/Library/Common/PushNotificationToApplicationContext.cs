/*
 * Turns a content push notification into an application context, returning null unless its
 * reference has a positive pool id; a positive match id opens player mode, otherwise organizer
 * mode with a sorted search context.
 */
using Renmevik.Library.Base;
using static Renmevik.Library.Base.SortingContext;
using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Library.Common
{
  public class PushNotificationToApplicationContext
  {
    #region Methods

    public static IApplicationContext CreateApplicationContext(ContentPushNotification contentPushNotification, SortOrderEnum sortOrder = SortOrderEnum.OrderByName, bool isAscending = false)
    {
      if (contentPushNotification != null
        && contentPushNotification.DCPReference != null
        && contentPushNotification.DCPReference.PoolId > 0)
      {
        if (contentPushNotification.DCPReference.MatchId > 0)
        {
          // contains a match => player mode
          var playerContext = new PlayerContext(contentPushNotification.DCPReference);
          // The player context takes a separate content reference only when a segment is named
          // (SegmentId above zero); otherwise it keeps what its constructor derives.
          if (contentPushNotification.DCPReference.SegmentId > 0)
          {
            playerContext.PlayerContentReference = contentPushNotification.DCPReference;
          }

          return new ApplicationContext(contentPushNotification.DCPReference.PoolId, ApplicationMode.ViewModeEnum.Player, null, playerContext);
        }

        // Sort order and direction reach only this organizer branch; player mode ignores them.
        var searchContext = new SearchContext(new SortingContextFactory().CreateSortingContext(sortOrder, isAscending));
        // Collection ids of zero or below become null, so 0 gives no collection while 7 stays 7.
        var contentContext = new ContentContext(searchContext, true, contentPushNotification.DCPReference.CollectionId <= 0 ? (long?)null : contentPushNotification.DCPReference.CollectionId);
        return new ApplicationContext(contentPushNotification.DCPReference.PoolId, ApplicationMode.ViewModeEnum.Organizer, contentContext, null);
      }

      // A null notification, a null reference or PoolId of zero or less all end here.
      return null;
    }

    #endregion Methods
  }
}
