/*
 * Keeps the navigation-tree list for the current channel, fetches it from the web service and
 * saves a changed list through an adapter, announcing results through property changes and events.
 * Each operation freezes the session under its own FreezeContext until its completion runs, so a
 * retrieve and an update in flight each release only their own freeze. The cached list is replaced
 * only on success; after any failure the previous list stays and an error event carries the
 * exception. The channel and token are read from the session context when each request starts.
 */
using System;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// The navigation trees of the session's current channel: read from the platform (as the bytes
    /// NavigationTreeDefinitionList writes) and written back through the session's edition
    /// context. The session is frozen while either runs.
    /// </summary>
    public class NavigationSettings : BindableObject, INavigationSettings
    {
        private readonly ISessionContext m_sessionContext;
        /// <summary>
        /// This class never edits the list in place; each success assigns a different list object.
        /// </summary>
        private NavigationTreeDefinitionList m_navigationTreeDefinitionList;
        private bool m_isRetrieving;

        /// <summary>
        /// Starts with the given trees, or with none (null) until they are retrieved.
        /// </summary>
        public NavigationSettings(ISessionContext sessionContext, NavigationTreeDefinitionList navigationTreeDefinitionList)
        {
            m_sessionContext = sessionContext;
            m_navigationTreeDefinitionList = navigationTreeDefinitionList;
        }

        public NavigationTreeDefinitionList NavigationTreeDefinitionList
        {
            get { return m_navigationTreeDefinitionList; }
        }

        public bool HasNavigationTreeDefinitionList
        {
            get { return m_navigationTreeDefinitionList != null && m_navigationTreeDefinitionList.Count > 0; }
        }

        public NavigationTreeDefinition DefaultNavigationTreeDefinition
        {
            // The first tree counts as the default; the result is null when the list is null or
            // empty.
            get { return HasNavigationTreeDefinitionList ? m_navigationTreeDefinitionList[0] : null; }
        }

        public NavigationHeader DefaultNavigationHeader
        {
            // Passes null to CreateDefaultNavigationHeader when there are no trees.
            get { return NavigationHeader.CreateDefaultNavigationHeader(DefaultNavigationTreeDefinition); }
        }

        public bool IsRetrievingNavigationDefinitionTreeList
        {
            get { return m_isRetrieving; }
            private set
            {
                m_isRetrieving = value;
                RaisePropertyChanged("IsRetrievingNavigationDefinitionTreeList");
            }
        }

        public void RetrieveNavigationTreeDefinitionList()
        {
            IsRetrievingNavigationDefinitionTreeList = true;
            // The freeze is taken before the call starts; the completion releases the same context
            // before raising anything, so handlers run against an unfrozen session.
            Freeze(FreezeContext.NavigationTreeDefinitionListRetrieve, true);
            WebServiceClient client = WebServiceClient.Create();
            client.GetNavigationTreeDefinitionListCompleted += (sender, e) =>
            {
                Freeze(FreezeContext.NavigationTreeDefinitionListRetrieve, false);
                IsRetrievingNavigationDefinitionTreeList = false;
                Exception exception = ErrorHelper.GetWCFClientResultException(e);
                if (exception != null)
                {
                    if (NavigationTreeDefinitionListRetrieveError != null)
                    {
                        NavigationTreeDefinitionListRetrieveError(exception);
                    }
                    return;
                }
                // Built into a fresh list and assigned only after FromBytes returns, so the
                // property change announces a fully read list.
                NavigationTreeDefinitionList list = new NavigationTreeDefinitionList();
                list.FromBytes(e.Result);
                m_navigationTreeDefinitionList = list;
                RaisePropertyChanged("NavigationTreeDefinitionList");
                if (NavigationTreeDefinitionListRetrieved != null)
                {
                    NavigationTreeDefinitionListRetrieved(list);
                }
            };
            // The channel is the one the session is located on now; a location change after this
            // line does not redirect the request.
            client.GetNavigationTreeDefinitionListAsync(m_sessionContext.SessionLocationManager.LocationContext.ChannelId, m_sessionContext.SessionManager.SecurityToken);
        }

        public void UpdateNavigationTreeDefinitionList(NavigationTreeDefinitionList navigationTree)
        {
            Freeze(FreezeContext.NavigationTreeDefinitionListUpdate, true);
            try
            {
                WebServiceClientRenmevikSoftwareAdapter adapter = new WebServiceClientRenmevikSoftwareAdapter();
                adapter.SetNavigationTreeDefinitionListCompleted += (sender, e) =>
                {
                    Freeze(FreezeContext.NavigationTreeDefinitionListUpdate, false);
                    Exception exception = ErrorHelper.GetWCFClientResultException(e);
                    if (exception != null)
                    {
                        if (NavigationTreeDefinitionListUpdateError != null)
                        {
                            NavigationTreeDefinitionListUpdateError(exception);
                        }
                        return;
                    }
                    // The caller's own list object becomes the cached one, not a copy, and only
                    // once the service has accepted it; on failure the former list is kept.
                    m_navigationTreeDefinitionList = navigationTree;
                    RaisePropertyChanged("NavigationTreeDefinitionList");
                    if (NavigationTreeDefinitionListUpdated != null)
                    {
                        NavigationTreeDefinitionListUpdated();
                    }
                };
                // ToBytes and CreateSessionEditionContext run before the request leaves, so their
                // exceptions land in the catch below, along with any exception thrown while
                // starting the call.
                adapter.SetNavigationTreeDefinitionListAsync(m_sessionContext.SessionEditionContextFactory.CreateSessionEditionContext(), navigationTree.ToBytes());
            }
            catch (Exception exception)
            {
                // A synchronous failure never reaches the completion, so the freeze taken above
                // must be released here or the session would stay frozen.
                Freeze(FreezeContext.NavigationTreeDefinitionListUpdate, false);
                if (NavigationTreeDefinitionListUpdateError != null)
                {
                    NavigationTreeDefinitionListUpdateError(exception);
                }
            }
        }

        private void Freeze(FreezeContext context, bool freeze)
        {
            IFreezeManager freezeManager = m_sessionContext.FreezeManager;
            // The freeze manager is read on every call, so a session without one simply skips
            // freezing, and one set later is used from then on.
            if (freezeManager == null)
            {
                return;
            }
            if (freeze)
            {
                freezeManager.Freeze(context);
            }
            else
            {
                freezeManager.Unfreeze(context);
            }
        }

        public event NavigationTreeDefinitionListRetrievedHandler NavigationTreeDefinitionListRetrieved;
        public event DataAccessorErrorHandler NavigationTreeDefinitionListRetrieveError;
        public event NavigationTreeDefinitionListUpdatedHandler NavigationTreeDefinitionListUpdated;
        public event DataAccessorErrorHandler NavigationTreeDefinitionListUpdateError;
    }
}
