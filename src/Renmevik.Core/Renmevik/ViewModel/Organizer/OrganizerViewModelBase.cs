/*
 * Holds the state shared by organizer view models: Init takes the presenter context, and
 * subclasses fill the protected browsing, search and query manager fields that the properties
 * return. Refresh and CanRefresh pass through to the browsing view model when one is set. The
 * editing mode flag raises a change notification, while the activation flag is only stored.
 */
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;
using Renmevik.Common;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Base class for both organizer view models.
    /// </summary>
    public class OrganizerViewModelBase : ViewModelBase, IOrganizerViewModelBase
    {
        protected OrganizerViewModelBase()
            : base()
        {
        }

        /// <summary>
        /// Takes the presenter context of the parameters; subclasses create their view models.
        /// </summary>
        public virtual void Init(OrganizerInitParams organizerInitParams)
        {
            // The parameters object is dereferenced directly, so a null organizerInitParams throws
            // here.
            m_presenterContext = organizerInitParams.PresenterContext;
        }

        /// <summary>
        /// Refresh the browsing view model
        /// </summary>
        public virtual void Refresh()
        {
            // Until a subclass assigns m_browsingViewModel, Refresh does nothing.
            if (m_browsingViewModel != null)
                m_browsingViewModel.Refresh();
        }

        public virtual bool CanRefresh
        {
            // This is false while no browsing view model is set, so callers see refresh as
            // unavailable.
            get { return m_browsingViewModel != null && m_browsingViewModel.CanRefresh; }
        }

        #region IBrowsingViewModelBase Members
        public virtual bool IsInEditingMode
        {
            get { return m_isInEditingMode; }

            set
            {
                // The notification is raised on every set, even when the value does not change.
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

        public virtual IBrowsingViewModelBase BrowsingViewModel
        {
            get { return m_browsingViewModel; }
        }

        public virtual ISearchViewModel SearchViewModel
        {
            get { return m_searchViewModel; }
        }

        public virtual IPresenterContext PresenterContext
        {
            get { return m_presenterContext; }
        }

        public virtual IQueryManager QueryManager
        {
            get { return m_queryManager; }
        }
        #endregion

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The base class releases nothing; Dispose() calls this with true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }


        public void Activate(bool isActive)
        {
            // Unlike IsInEditingMode, changing this flag raises no property change notification.
            m_isActive = isActive;
        }

        public bool IsActive
        {
            get { return m_isActive; }
        }

        /// <summary>
        /// The base class only assigns m_presenterContext; these other fields stay null unless a
        /// subclass sets them.
        /// </summary>
        protected IBrowsingViewModelBase m_browsingViewModel = null;
        protected ISearchViewModel m_searchViewModel = null;
        protected IPresenterContext m_presenterContext = null;
        protected IQueryManager m_queryManager = null;

        private bool m_isInEditingMode = false;
        private bool m_isActive = false;
    }
}
