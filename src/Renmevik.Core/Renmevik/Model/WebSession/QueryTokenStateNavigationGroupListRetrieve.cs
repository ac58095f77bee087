/*
 * Per-request state for navigation group fetches: which events the reply should raise, the
 * requested page bounds, and a copy of the navigation context the result belongs to.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.WebSession
{
	class QueryTokenStateNavigationGroupListRetrieve : QueryTokenStateBase
	{
		internal enum NotificationTypeEnum
		{
			/// <summary>
			/// These are bit values, and COUNT_AND_LIST is the union of the other two. The reply
			/// handler compares them with equality, not bit tests.
			/// </summary>
			COUNT_ONLY		= (1 << 0),
			LIST_ONLY		= (1 << 1),
			COUNT_AND_LIST	= (1 << 0) | (1 << 1)
		}

		private NotificationTypeEnum m_notificationType;
		
		internal QueryTokenStateNavigationGroupListRetrieve(NotificationTypeEnum notificationType)
		{
			m_notificationType = notificationType;
		}
		
		internal NotificationTypeEnum NotificationType
		{
			get { return m_notificationType; }
		}
		
		internal long? StartIndex
		{
			set;
			get;
		}
		
		internal long? EndIndex
		{
			set;
			get;
		}
		
		internal NavigationContext NavigationContext
		{
			set;
			get;
		}
	}
}
