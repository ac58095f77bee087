/*
 * Wraps an optional item lister sub view model and forwards browsing queries, refresh and the
 * asynchronous next-item request to it, so callers need not check whether a lister has been set.
 * With no lister assigned, queries return null or false, and refresh and async requests do
 * nothing. The lister's completion event is re-raised with this object as sender, and the
 * subscription follows whichever lister is currently assigned. Editing mode is a plain flag that
 * raises a change notification on every set.
 */
using System;
using System.Windows;

namespace Renmevik.ViewModel.Organizer
{
    using Common;
    using Library.Base;
    using Model.Presenter;
    using Renmevik.ViewModel.Session;

    public class BrowsingViewModelBase : ViewModelBase, IBrowsingViewModelBase
    {
        #region fields
        protected IPresenterContext m_presenterContext;
        protected IQueryManager     m_queryManager;

        IPresenterItemListerViewModel m_presenterItemListerViewModel;
        bool m_isInEditingMode;
        #endregion

        #region constructors
        protected BrowsingViewModelBase(IPresenterContext presenterContext, IQueryManager queryManager)
        {
            // Each argument passes through Guard.ArgumentNull and its returned value is what gets
            // stored.
            this.m_presenterContext = Guard.ArgumentNull("presenterContext", presenterContext);
            this.m_queryManager = Guard.ArgumentNull("queryManager", queryManager);
        }
        #endregion

        #region IBrowsingViewModel Members
        public IPresenterItemListerViewModel PresenterItemListerViewModel
        {
            get { return m_presenterItemListerViewModel; }
            set
            {
                // Detach from the old lister before replacing it, so a discarded lister stops
                // re-raising through this object and assigning the same lister twice still leaves
                // a single handler.
                if (m_presenterItemListerViewModel != null)
                    m_presenterItemListerViewModel.GetNextPresenterItemCompleted -= PresenterItemListerViewModel_GetNextPresenterItemCompleted;

                m_presenterItemListerViewModel = value;

                if (m_presenterItemListerViewModel != null)
                    m_presenterItemListerViewModel.GetNextPresenterItemCompleted += PresenterItemListerViewModel_GetNextPresenterItemCompleted;

                RaisePropertyChanged("PresenterItemListerViewModel");
            }
        }

        public IQueryManager QueryManager
        {
            get { return m_queryManager; }
        }

        public IPresenterItem GetNextPresenterItem(DCPReference reference)
        {
            if (m_presenterItemListerViewModel != null)
                return m_presenterItemListerViewModel.GetNextPresenterItem(reference);
            return null;
        }

        /// <summary>
        /// With no lister assigned nothing is started, so GetNextPresenterItemCompleted is not
        /// raised for this call.
        /// </summary>
        public void GetNextPresenterItemAsync(DCPReference reference)
        {
            if (m_presenterItemListerViewModel != null)
                m_presenterItemListerViewModel.GetNextPresenterItemAsync(reference);
        }

        /// <summary>
        /// Raised with this view model as sender when the current lister finishes an asynchronous
        /// next-item request; the event args are passed on unchanged.
        /// </summary>
        public event EventHandler<EventArgs<IPresenterItem>> GetNextPresenterItemCompleted;

        /// <summary>
        /// These three checks answer false whenever no lister is assigned.
        /// </summary>
        public bool IsLastPresenterItem(DCPReference reference)
        {
            return m_presenterItemListerViewModel != null ? m_presenterItemListerViewModel.IsLastPresenterItem(reference) : false;
        }

        public bool IsLastPresenterItemOnPage(DCPReference reference)
        {
            return m_presenterItemListerViewModel != null ? m_presenterItemListerViewModel.IsLastPresenterItemOnPage(reference) : false;
        }

        public bool IsPresenterItemInList(DCPReference reference)
        {
            return m_presenterItemListerViewModel != null ? m_presenterItemListerViewModel.IsPresenterItemInList(reference) : false;
        }
        #endregion

        #region IRefreshableViewModel Members
        /// <summary>
        /// Virtual so derived classes can change refresh behaviour; the base reports false and
        /// ignores Refresh while no lister is set.
        /// </summary>
        public virtual bool CanRefresh
        {
            get { return m_presenterItemListerViewModel != null ? m_presenterItemListerViewModel.CanRefresh : false; }
        }

        public virtual void Refresh()
        {
            if (m_presenterItemListerViewModel != null)
                m_presenterItemListerViewModel.Refresh();
        }
        #endregion

        #region IEditableViewModel Members
        public bool IsInEditingMode
        {
            get { return m_isInEditingMode; }
            set 
            {
                // No equality check, so assigning the current value still raises the notification.
                m_isInEditingMode = value;
                RaisePropertyChanged("IsInEditingMode");
            }
        }

        public virtual void EnterEditingMode()
        {
            IsInEditingMode = true;
        }

        public virtual void LeaveEditingMode()
        {
            IsInEditingMode = false;
        }
        #endregion

        #region misc
        /// <summary>
        /// Forwards only when there are subscribers, replacing the lister as sender with this view
        /// model.
        /// </summary>
        private void PresenterItemListerViewModel_GetNextPresenterItemCompleted(object sender, EventArgs<IPresenterItem> e)
        {
            if (GetNextPresenterItemCompleted != null)
                GetNextPresenterItemCompleted(this, e);
        }
        #endregion
    }
}
