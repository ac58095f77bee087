/*
 * Carries per-page context for the custom dimensions built by GoogleAnalyticsWebHelper. Both
 * constructors call Init, which sets zero IDs, NoAccount, Web, Hosted, TVChannel and a null embed
 * host. Zero IDs make the helper leave out collection and video and report the channel as
 * Platform.
 */
namespace Renmevik.Common.Statistics
{
	public class StatisticsWebCustomVar
	{
        private StatisticsWebCustomVar()
        {
            Init(StatisticsAppType.WebPresenter);
        }

        public StatisticsWebCustomVar(StatisticsAppType appType)
		{
			Init(appType);
		}

		private void Init(StatisticsAppType appType)
		{
			AppType = appType;
			ChannelId = 0;
			CollectionId = 0;
			VideoId = 0;
			MyRenmevikUserType = StatisticsMyRenmevikUserType.NoAccount;

			WebAppType = StatisticsWebAppType.Web;
			WebEmbedType = StatisticsWebEmbedType.Hosted;
            ChannelType = StatisticsChannelType.TVChannel;

			WebEmbedHost = null;
		}

        public long ChannelId { get; set;}
        public long CollectionId { get; set; }
        public long VideoId { get; set; }
        
        /// <summary>
        /// AppType is fixed at construction and can be changed only by this class or a subclass.
        /// </summary>
        public StatisticsAppType AppType { get; protected set; }
		public StatisticsMyRenmevikUserType MyRenmevikUserType { get; set; }

		public StatisticsWebAppType WebAppType { get; set; }
		public StatisticsWebEmbedType WebEmbedType { get; set; }
		public StatisticsChannelType ChannelType { get; set; }

		public string WebEmbedHost { get; set; }
	}
}
