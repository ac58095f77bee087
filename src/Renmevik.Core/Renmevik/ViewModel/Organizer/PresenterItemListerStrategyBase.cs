/*
 * Keeps a presenter item list, a total item count and a start/end index range for an organizer
 * item lister. Refreshing is handed to an abstract retrieval method. The constructor takes the
 * item lister and presenter context and copies the session and location managers from the context.
 * Expand, collapse and selection operations do nothing and report false, so a derived strategy
 * enables one by overriding both the action and its Can check. Query tokens let a retrieval mark
 * itself current and later test whether a newer retrieval has replaced it.
 */
using System.Collections.Generic;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using ILocationManager = Renmevik.Model.Presenter.ILocationManager;

namespace Renmevik.ViewModel.Organizer
{
    public abstract class PresenterItemListerStrategyBase : Renmevik.Common.BindableObject, IPresenterItemListerStrategy
    {   
        /// <summary>
        /// Each argument is stored from Guard.ArgumentNull's return value. The managers are read
        /// from m_presenterContext afterwards, so the context must be assigned first.
        /// </summary>
        public PresenterItemListerStrategyBase(PresenterItemListerViewModelBase itemLister, IPresenterContext presenterContext)
        {
            m_itemLister = Guard.ArgumentNull("itemLister", itemLister);
            m_presenterContext = Guard.ArgumentNull("presenterContext", presenterContext);
            m_presenterItemList = new List<IPresenterItem>();

            this.StartIndex = 0;
            // The default range runs from 0 to int.MaxValue, so no upper limit applies until a
            // caller narrows it.
            this.EndIndex = int.MaxValue;
            this.SessionManager = m_presenterContext.SessionManager;
            this.LocationManager = m_presenterContext.LocationManager;
        }

        #region Properties

        public virtual IList<IPresenterItem> PresenterItemList
        {
            get { return m_presenterItemList; }
        }

        /// <summary>
        /// Every set raises TotalItemCount change notification, even when the value is unchanged.
        /// </summary>
        public virtual long TotalItemCount { get { return m_totalItemCount; } protected set { m_totalItemCount = value; RaisePropertyChanged("TotalItemCount"); } }

        public ISessionManager SessionManager { get; set; }

        public ILocationManager LocationManager { get; set; }

        public long StartIndex { get; set; }

        public long EndIndex { get; set; }

        public QueryToken CurrentRetrieveToken
        {
            get { return m_currentRetrieveToken; }
        }

        #endregion

        #region IPresenterItemsRetriever
        
        /// <summary>
        /// Refresh does not consult CanRefresh, which returns true unless overridden.
        /// </summary>
        public virtual void Refresh(SearchContext searchContext)
        {
            this.RetrievePresenterItemList(searchContext);
        }

        public virtual bool CanRefresh(SearchContext searchContext)
        {
            return true;
        }

        public virtual void Expand(DCPReference reference)
        {
        }

        public virtual bool CanExpand(DCPReference reference)
        {
            return false;
        }

        public virtual void ExpandAll()
        {
        }

        public virtual bool CanExpandAll()
        {
            return false;
        }

        public virtual void CollapseAll()
        {
        }

        public virtual bool CanCollapseAll()
        {
            return false;
        }

        public virtual void ToggleExpand(IPresenterItem item)
        {
        }

        public virtual bool CanToggleExpand(IPresenterItem item)
        {
            return false;
        }

        public virtual void Reset()
        {
        }

        public virtual void SelectAll()
        {
        }

        public virtual bool CanSelectAll()
        {
            return false;
        }

        public virtual void DeselectAll()
        {
        }

        public virtual bool CanDeselectAll()
        {
            return false;
        }

        public virtual void ClearDataRetrieverCache()
        {
        }

        #endregion

        #region Protected Methods

        protected QueryToken GenerateRetrieveToken()
        {
            // Each call replaces the current token, so any token handed out earlier stops matching
            // in IsCurrentRetrieveToken.
            m_currentRetrieveToken = QueryTokenGenerator.GenerateNewQueryToken();

            return m_currentRetrieveToken;
        }

        protected virtual bool IsCurrentRetrieveToken(QueryToken token)
        {
            return m_currentRetrieveToken == token;
        }

        /// <summary>
        /// An empty hook by default. Derived strategies override it to announce list changes.
        /// </summary>
        protected virtual void RaisePresenterItemListChanged()
        {
        }

        protected abstract void RetrievePresenterItemList(SearchContext searchContext);

        #endregion

        #region Protected Members

        /// <summary>
        /// This same instance is returned by PresenterItemList, so changes made through either are
        /// shared.
        /// </summary>
        protected List<IPresenterItem> m_presenterItemList;

        protected long m_totalItemCount;
        protected PresenterItemListerViewModelBase m_itemLister;
        protected IPresenterContext m_presenterContext;        
        
        /// <summary>
        /// Current retrieve token during the data retrieve
        /// </summary>
        protected QueryToken m_currentRetrieveToken;
        #endregion
    }
}
