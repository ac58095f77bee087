/*
 * Builds EditionContext objects that say who is editing, with which security token, and in which
 * channel, collection and match. One builder takes the ids from a given match's content reference
 * and the names from its parent collection and channel. The other takes the ids from the location
 * manager's current context and leaves the match empty. Both read the token and the user's account
 * id from the session manager, which must therefore be set before either is called.
 */
using System;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Library.Web;

namespace Renmevik.Model.PresenterCommon
{
    /// <summary>
    /// One class serves both the Presenter and the Session IEditionContextFactory interfaces, which
    /// share a name but live in different namespaces.
    /// </summary>
    public class EditionContextFactory : Renmevik.Model.Presenter.IEditionContextFactory, Renmevik.Model.Session.IEditionContextFactory
    {
        public EditionContextFactory(ISessionManager sessionManager, Renmevik.Model.Presenter.ILocationManager locationManager)
        {
            m_sessionManager = sessionManager;
            m_locationManager = locationManager;
        }

        /// <summary>
        /// Rejects a context whose SecurityToken is null or empty by throwing
        /// InvalidOperationException.
        /// </summary>
        private void ValidateEditionContext(EditionContext editionContext)
        {
            if (String.IsNullOrEmpty(editionContext.SecurityToken)) throw new InvalidOperationException("ValidateEditionContext failed : null token");
        }

        public EditionContext CreateMatchEditionContext(IPresenterItemMatch match)
        {
            // Both guards throw PresenterModelException before any field is set, so a partly
            // filled context is never returned.
            if (m_locationManager == null) throw new PresenterModelException("Cannot CreateSessionEditionContext : m_locationManager == null");
            if (match == null) throw new PresenterModelException("Cannot CreateMatchEditionContext : m_currentMatch == null");

            EditionContext e = new EditionContext();
            e.SecurityToken = m_sessionManager.SecurityToken;

            // The three ids come from the match's ContentReference, where the channel id is stored
            // as PoolId; a null ContentReference throws NullReferenceException here.
            e.ChannelId = match.ContentReference.PoolId;
            e.CollectionId = match.ContentReference.CollectionId;
            e.MatchId = match.ContentReference.MatchId;
            e.MatchName = match.Name;

            // Names are filled only as far as the parent chain exists: a match with no parent
            // collection leaves both CollectionName and ChannelName unset, and a collection with
            // no parent channel leaves only ChannelName unset.
            IPresenterItemCollection collection = match.ParentCollection;
            if (collection != null)
            {
                e.CollectionName = collection.Name;

                IPresenterItemChannel channel = collection.ParentChannel;
                if (channel != null)
                {
                    e.ChannelName = channel.Name;
                }
            }

            // When the session has no user info, UserId keeps its default value.
            Renmevik.DCPSecurity.Base.UserInfo userInfo = m_sessionManager.UserInfo;
            if (userInfo != null)
            {
                e.UserId = userInfo.AccountId;
            }

            return e;
        }


        public EditionContext CreateSessionEditionContext()
        {
            if (m_locationManager == null) throw new PresenterModelException("Cannot CreateSessionEditionContext : m_locationManager == null");

            EditionContext e = new EditionContext();
            e.SecurityToken = m_sessionManager.SecurityToken;

            // Ids come from the location context, but names come from the items the location
            // manager resolves, so an id can be set while its name stays unset.
            e.ChannelId = m_locationManager.LocationContext.ChannelId;
            e.CollectionId = m_locationManager.LocationContext.CollectionId;
            
            IPresenterItemChannel channel = m_locationManager.GetCurrentChannel();
            if (channel != null)
            {
                e.ChannelName = channel.Name;
            }
            IPresenterItemCollection collection = m_locationManager.GetCurrentCollection();
            if (collection != null)
            {
                e.CollectionName = collection.Name;
            }

            // A session-level context belongs to no match, so the match id is zero and the match
            // name is empty.
            e.MatchId = 0;
            e.MatchName = String.Empty;

            if (m_sessionManager.UserInfo != null)
            {
                e.UserId = m_sessionManager.UserInfo.AccountId;
            }

            return e;
        }

        private ISessionManager m_sessionManager;
        private Renmevik.Model.Presenter.ILocationManager m_locationManager;
    }
}
