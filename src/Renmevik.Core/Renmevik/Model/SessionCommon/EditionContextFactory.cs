/*
 * Builds an EditionContext describing the current session: the security token and user come from
 * the session manager, channel and collection come from the location manager's current
 * LocationContext, and the match fields start empty. Both managers are supplied once through the
 * constructor and read on each call.
 */
using System;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.Model.Session;

namespace Renmevik.Model.SessionCommon
{
	public class EditionContextFactory : IEditionContextFactory
	{
		private ISessionManager m_sessionManager;
		private ILocationManager m_locationManager;

		/// <summary>
		/// ctor.
		/// </summary>
		public EditionContextFactory(
			ISessionManager sessionManager,
			ILocationManager locationManager)
		{
			this.m_sessionManager = sessionManager;
			this.m_locationManager = locationManager;
		}

		#region IEditionContextFactory Members

		public EditionContext CreateSessionEditionContext()
		{
			// Only the location manager is checked here; a missing one ends in
			// SessionModelException before any context is built.
			if (m_locationManager == null)
			{
				throw new SessionModelException("Cannot CreateSessionEditionContext : m_locationManager == null");
			}

			EditionContext sessionEditionContext = new EditionContext();
			sessionEditionContext.SecurityToken = m_sessionManager.SecurityToken;
			sessionEditionContext.ChannelId = this.m_locationManager.LocationContext.ChannelId;
			sessionEditionContext.CollectionId = this.m_locationManager.LocationContext.CollectionId;
			// A freshly built context refers to no match, so its id is 0 and its name is empty.
			sessionEditionContext.MatchId = 0;
			sessionEditionContext.MatchName = string.Empty;
			// Without UserInfo, UserId is left as the EditionContext constructor set it.
			if (m_sessionManager.UserInfo != null)
			{
				sessionEditionContext.UserId = m_sessionManager.UserInfo.AccountId;
			}

			return sessionEditionContext;
		}

		private void ValidateEditionContext(EditionContext editionContext)
		{
			if (string.IsNullOrEmpty(editionContext.SecurityToken))
			{
				throw new InvalidOperationException("ValidateEditionContext failed : null token");
			}
		}

		#endregion
	}
}
