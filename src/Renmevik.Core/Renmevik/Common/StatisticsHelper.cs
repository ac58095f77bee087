/*
 * Obsolete static holder of tracking constants and enums. Its two helpers turn an enum value into
 * its member name, for use as an event category or action string.
 */
using System;
namespace Renmevik.Common
{
    [Obsolete("Please use Renmevik.Common.Statistics and related classes instead!")]
    public static class StatisticsHelper
    {
        public const string GOOGLE_ANALYTICS_BRANDED_APP_ID = @"UA-XXXXXXXX-1";
        public const string GOOGLE_ANALYTICS_EXPRESS_ID = @"UA-XXXXXXXX-2";
        private const string GOOGLE_ANALYTICS_CUSTOMDIMEMSION_CHANNEL = @"dimension1";
        private const string GOOGLE_ANALYTICS_CUSTOMDIMEMSION_COLLECTION = @"dimension2";
        private const string GOOGLE_ANALYTICS_CUSTOMDIMEMSION_VIDEO = @"dimension3";

        public const int GOOGLE_ANALYTICS_CUSTOMDIMEMSION_BRANDED_APP_NAME = 1;
        public const int GOOGLE_ANALYTICS_CUSTOMDIMEMSION_BRANDED_APP_CHANNEL = 2;

        [Obsolete("Please use Renmevik.Common.Statistics.StatisticsAppType instead!")]
        public enum StatisticsAppType
        {
            WebPresenter,
            WebSecurity,
            BrandedApp
        }

        /// <summary>
        /// Enum.GetName yields the member name; for example,
        /// StatisticsTrackingEventCategory.SplitScreen gives "SplitScreen". A numeric value with no
        /// defined member gives null.
        /// </summary>
        public static string GetCategoryValue(StatisticsTrackingEventCategory category)
        {
            return Enum.GetName(typeof (StatisticsTrackingEventCategory), category);
        }

        /// <summary>
        /// Same mapping for actions: StatisticsTrackingEventAction.HQVideo gives "HQVideo".
        /// </summary>
        public static string GetActionValue(StatisticsTrackingEventAction action)
        {
            return Enum.GetName(typeof(StatisticsTrackingEventAction), action);
        }

        [Obsolete("Please use Renmevik.Common.Statistics.StatisticsTrackingEventAction instead!")]
        public enum StatisticsTrackingEventAction
        {
            AppStore,
            GooglePlay,
            ExternalLink,
            Facebook,
            Twitter,
            GooglePlus,
            Email,
            Embed,
            Print,
            SMS,
            Recorded,
            Imported,
            Downloaded,
            Renmeviktv,
            Opened,
            Saved,
            VideoAdded,
            VideoRemoved,
            ChannelAdded,
            ChannelRemoved,
            Document,
            Attachment,
            HQVideo,
            AccountCreated,
            AccountDeleted,
            Title,
            Description,
            Keywords,
        };

        [Obsolete("Please use Renmevik.Common.Statistics.StatisticsTrackingEventCategory instead!")]
        public enum StatisticsTrackingEventCategory
        {
            Express,
            BrandedApp,
            Sponsor,
            Shared,
            Favorite,
            Downloaded,
            VideoAdded,
            Published,
            StillShotShared,
            Account,
            Edited,
            SplitScreen
        };

        [Obsolete("Please use Renmevik.Common.Statistics.StatisticsMyRenmevikUserType instead!")]
        public enum StatisticsUserType
        {
            SignedIn,
            Anonymous
        };
    }
}
