using System;
using Renmevik.Common;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.Model.PresenterCommon
{
    /// <summary>
    /// PresenterItemBase is the base class for presenter items
    /// </summary>
    public abstract class PresenterItemBase : BindableObject
    {
        /// <summary>
        /// m_extension
        /// </summary>
        protected IAggregatedObject m_extension;

        /// <summary>
        /// m_contentReference
        /// </summary>
        protected DCPReference m_contentReference;

        /// <summary>
        /// m_parent
        /// </summary>
        protected IPresenterItem m_parent;

        /// <summary>
        /// well documented in IPresenterItemPersist
        /// </summary>
        protected IPresenterContext m_presenterContext;

        /// <summary>
        /// used to be object state attribute. convert to a member to avoid race conditions
        /// </summary>
        private bool m_isRetrievingKeywordList = false;

        /// <summary>
        /// private backing property for LastRetrieveState
        /// </summary>
        private PresenterItemPropertyState m_lastRetrieveState;

        /// <summary>
        /// private backing property for LastUpdateState
        /// </summary>
        private PresenterItemPropertyState m_lastUpdateState;

        #region Constructors

        /// <summary>
        /// main constructor
        /// </summary>
        protected PresenterItemBase()
        {
        }

        #endregion // Constructors

        #region Public properties

        /// <summary>
        /// public getter for private backing property
        /// </summary>
        public PresenterItemPropertyState LastRetrieveState
        {
            get
            {
                return m_lastRetrieveState;
            }
            private set
            {
                m_lastRetrieveState = value;
                RaisePropertyChanged("LastRetrieveState");
            }
        }

        /// <summary>
        /// public getter for private backing property
        /// </summary>
        public PresenterItemPropertyState LastUpdateState
        {
            get
            {
                return m_lastUpdateState;
            }
            private set
            {
                m_lastUpdateState = value;
                RaisePropertyChanged("LastUpdateState");
            }
        }

        /// <summary>
        /// PresenterContext property
        /// 
        /// PresenterContext represents a domain for PresenterDataGlobalCache.
        ///     PresenterDataGlobalCache can contain DCPs with the same DCPIntrinsics value but represent different
        ///     presenter content objects. Therefore, for these DCPs, we have to know if the DCP belongs to 
        ///     the same presentation, or if DCP share the same DCPIntrinsics but don't represent the same presenter content object.
        ///     This 2nd case occur for example When 2 presentations are opened at the same time
        /// 
        /// IMPORTANT: You MUST always set the PresenterContext property of the presentation root item when a presentation in constructed
        /// 
        /// You MUST know that this property is inherited for every child in the presenter content tree.
        /// So you don't have to set it to every item, setting it at the root is sufficient.
        /// </summary>
        public IPresenterContext PresenterContext
        {
            // When no context is set locally, the parent's context is returned.
            get
            {
                var parent = m_parent as PresenterItemBase;
                return (m_presenterContext == null && parent != null) ? parent.PresenterContext : m_presenterContext;
            }
            set { m_presenterContext = value; }
        }

        #endregion // Public properties

        #region Abstract/Virtual Members

        /// <summary>
        /// Performs a deep copy of the current object to the target object
        /// </summary>
        /// <param name="target">target</param>
        public virtual void DeepCopyTo(IPresenterItem target)
        {
            //
            // We cannot use generic serialization to copy IAggregatedObject,
            // because it may contain a reference to an embedded type (this),
            // and thus results in cyclic serialization.
            //
            if (m_extension != null)
            {
                // The extension is cloned explicitly rather than serialized, because it may point
                // back to this item and would serialize in a cycle.
                target.Extension = m_extension.Clone();
            }
        }

        public virtual IPresenterItem Parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
                RaisePropertyChanged("Parent");
            }
        }

        /// <summary>
        /// Extension Property
        /// </summary>
        public IAggregatedObject Extension
        {
            get { return m_extension; }
            set
            {
                // Null releases the current extension by calling InitAggregate(null). No
                // PropertyChanged is raised on this path.
                if (value == null)
                {
                    //Release
                    if (m_extension != null)
                    {
                        m_extension.InitAggregate(null);
                    }
                    m_extension = null;
                }
                else if (m_extension != value)
                {
                    //Release the previous one
                    if (m_extension != null)
                    {
                        m_extension.InitAggregate(null);
                    }

                    //Adjust the internal value
                    m_extension = value;
                    m_extension.InitAggregate(this);
                    RaisePropertyChanged("Extension");
                }
            }
        }

        public DCPReference ContentReference
        {
            get { return m_contentReference; }
            set
            {
                m_contentReference = value;
                RaisePropertyChanged("ContentReference");
            }
        }

        /// <summary>
        /// WebUrl is only implemented by PIMatch for now.
        /// </summary>
        public virtual string WebUrl
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// PrintUrl is only implemented by PIMatch for now.
        /// </summary>
        public virtual string PrintUrl
        {
            get
            {
                throw new PresenterModelException("PresenterItemBase.PrintUrl.get: only implemented for PIMatch");
            }
        }

        /// <summary>
        /// returns true if state == retrieving, false in all other cases (including offline mode)
        /// </summary>
        public bool IsRetrievingData
        {
            get
            {
                var iPresenterItemState = this as IPresenterItemState;
                // False for an item that does not implement IPresenterItemState.
                return iPresenterItemState != null && (iPresenterItemState.State == PresenterItemStateEnum.RetrievingData);
            }
        }

        /// <summary>
        /// returns true if state == temporary, false in all other cases
        /// </summary>
        public bool IsTemporary
        {
            get
            {
                var iPresenterItemState = this as IPresenterItemState;
                return iPresenterItemState != null && (iPresenterItemState.State == PresenterItemStateEnum.Temporary);
            }
        }

        /// <summary>
        /// IsRetrievingKeywordList
        /// </summary>
        public bool IsRetrievingKeywordList
        {
            get { return m_isRetrievingKeywordList; }
            protected set { m_isRetrievingKeywordList = value; RaisePropertyChanged("IsRetrievingKeywordList"); }
        }

        /// <summary>
        /// IsEditable
        /// </summary>
        public virtual bool IsEditable { get { return false; } }
        #endregion // Abstract/Virtual Members

        #region Events

        /// <summary>
        /// Child Added event
        /// </summary>
        public event PresenterItemAddedHandler ChildAdded;

        /// <summary>
        /// Child Removed event
        /// </summary>
        public event PresenterItemRemovedHandler ChildRemoved;

        /// <summary>
        /// Child moved event
        /// </summary>
        public event PresenterItemMovedHandler ChildMoved;

        #endregion // Events

        #region Event Handling

        /// <summary>
        /// Get the CommonPresenterDataGlobalCache.
        /// </summary>
        protected ICommonPresenterDataGlobalCache CommonPresenterDataGlobalCache
        {
            // Throws when PresenterContext or its GlobalCacheManager is null. The null checks at
            // the call sites only cover a null cache.
            get { return (ICommonPresenterDataGlobalCache)PresenterContext.GlobalCacheManager.PresenterDataGlobalCache; }
        }

        #endregion // Event Handling

        #region Event

        /// <summary>
        /// This notifies the presenter item was added
        /// </summary>
        protected void NotifyPresenterItemAdded(IPresenterItem presenterItem)
        {
            // The shared cache is notified before ChildAdded listeners, so listeners see a cache
            // that already holds the new item.
            if (CommonPresenterDataGlobalCache != null)
            {
                CommonPresenterDataGlobalCache.NotifyPresenterItemAdded(presenterItem);
            }

            if (ChildAdded != null)
            {
                ChildAdded(presenterItem);
            }
        }

        /// <summary>
        /// This notifies the presenter item was added and DOES NOT NOTIFY THE GLOBAL CACHE.
        /// </summary>
        protected void NotifyPresenterItemAddedNoCache(IPresenterItem presenterItem)
        {
            // Raises ChildAdded only, so the global cache is never told about this item.
            if (ChildAdded != null)
            {
                ChildAdded(presenterItem);
            }
        }

        /// <summary>
        /// This notifies the presenter item is removed
        /// </summary>
        protected void NotifyPresenterItemRemoved(IPresenterItem presenterItem, int index)
        {
            // The cache sees the removal before ChildRemoved listeners run. The index is passed
            // through unchanged.
            if (CommonPresenterDataGlobalCache != null)
            {
                CommonPresenterDataGlobalCache.NotifyPresenterItemRemoved(presenterItem, index);
            }

            if (ChildRemoved != null)
            {
                ChildRemoved(presenterItem, index);
            }
        }

        /// <summary>
        /// This notifies the presenter item is updated
        /// </summary>
        protected void NotifyPresenterItemUpdated(IPresenterItem presenterItem)
        {
            // Only the cache is told about updates; there is no child event for this case.
            if (CommonPresenterDataGlobalCache != null)
            {
                CommonPresenterDataGlobalCache.NotifyPresenterItemUpdated(presenterItem);
            }
        }

        /// <summary>
        /// This notifies the presenter item is moved
        /// </summary>
        protected void NotifyPresenterItemMoved(IPresenterItem presenterItem, int oldIndex, int newIndex)
        {
            // The cache is updated first, then ChildMoved listeners get both the old and the new
            // index.
            if (CommonPresenterDataGlobalCache != null)
            {
                CommonPresenterDataGlobalCache.NotifyPresenterItemMoved(presenterItem, oldIndex, newIndex);
            }

            if (ChildMoved != null)
            {
                ChildMoved(presenterItem, oldIndex, newIndex);
            }
        }

        /// <summary>
        /// Call this when a fake properties retrieving has completed. Usage:
        /// 
        /// 1. start thread to retrieve fake property of IPresenterItem (ex: PIMatch QuickStats)
        /// 2. call this in your retrieve callback to set the LastRetrieveState
        /// 3. that's it
        /// </summary>
        protected void NotifyPresenterItemRetrieveCompleted(IPresenterItem presenterItem, Exception exception, string fakePropertyName)
        {
            // ContentReference must be set, or this line throws before any state is recorded.
            string pathStringForm = ContentReference.ToPathStringForm();
            string description = "PresenterItemRetrieveError (" + pathStringForm + ") ";

            string[] propertyList = null;
            if (fakePropertyName != null)
            {
                description = description + "fakeProperty=" + fakePropertyName;
                // A single fake property name becomes a one-element list. When the name is null
                // the list stays null and the message carries only the path.
                propertyList = new string[] { fakePropertyName };
            }

            PresenterItemDataRetrieveException presenterItemException = null;
            if (exception != null)
            {
                // The exception is wrapped only on failure. A null exception leaves a success
                // state that still lists the properties involved.
                presenterItemException = new PresenterItemDataRetrieveException(description, propertyList, exception);
            }

            // Going through the private setter raises PropertyChanged for LastRetrieveState.
            LastRetrieveState = new PresenterItemPropertyState(presenterItemException, propertyList);
        }

        /// <summary>
        /// Call this when a real properties retrieving has completed. Usage:
        /// 
        /// 1. call StartRetrieve( ... )
        /// 2. call this in your DataSourceRetrieveCompleteEvent reception to set the LastRetrieveState
        /// 3. that's it
        /// </summary>
        protected void NotifyPresenterItemRetrieveCompleted(IPresenterItem presenterItem, Exception exception, params string[] propertyList)
        {
            string pathStringForm = ContentReference.ToPathStringForm();
            string description = "PresenterItemRetrieveError (" + pathStringForm + ") ";
            if (propertyList != null)
            {
                // Example: properties "A" and "B" give the message "PresenterItemRetrieveError
                // (path) A,B".
                description += string.Join(",", propertyList);
            }

            PresenterItemDataRetrieveException presenterItemException = null;
            if (exception != null)
            {
                presenterItemException = new PresenterItemDataRetrieveException(description, propertyList, exception);
            }

            LastRetrieveState = new PresenterItemPropertyState(presenterItemException, propertyList);
        }

        /// <summary>
        /// Call this when a fake properties updating has completed. Usage:
        /// 
        /// 1. start thread to update fake property of IPresenterItem (ex: PIMatch QuickStats)
        /// 2. call this in your update callback to set the LastUpdateState
        /// 3. that's it
        /// </summary>
        protected void NotifyPresenterItemUpdateCompleted(IPresenterItem presenterItem, Exception exception, string fakePropertyName)
        {
            string pathStringForm = ContentReference.ToPathStringForm();
            string description = "PresenterItemUpdateError (" + pathStringForm + ") ";

            string[] propertyList = null;
            if (fakePropertyName != null)
            {
                description = description + "fakeProperty=" + fakePropertyName;
                propertyList = new string[] { fakePropertyName };
            }

            PresenterItemDataUpdateException presenterItemException = null;
            if (exception != null)
            {
                presenterItemException = new PresenterItemDataUpdateException(description, propertyList, exception);
            }

            // The state is set and announced before the cache hears about the update, and the
            // cache gets the original exception, not the wrapper.
            LastUpdateState = new PresenterItemPropertyState(presenterItemException, propertyList);

            // notify cache
            if (CommonPresenterDataGlobalCache != null)
            {
                CommonPresenterDataGlobalCache.NotifyPresenterItemPropertiesUpdated(presenterItem, exception, propertyList);
            }
        }

        /// <summary>
        /// Call this when a real properties updating has completed. Usage:
        /// 
        /// 1. call StartUpdate( ... )
        /// 2. call this in your DataSourceUpdateCompleteEvent reception to set the LastUpdateState
        /// 3. that's it
        /// </summary>
        protected void NotifyPresenterItemUpdateCompleted(IPresenterItem presenterItem, Exception exception, params string[] propertyList)
        {
            string pathStringForm = ContentReference.ToPathStringForm();
            string description = "PresenterItemUpdateError (" + pathStringForm + ") ";
            if (propertyList != null)
            {
                description += string.Join(",", propertyList);
            }

            PresenterItemDataUpdateException presenterItemException = null;
            if (exception != null)
            {
                presenterItemException = new PresenterItemDataUpdateException(description, propertyList, exception);
            }

            // Same order as the fake-property overload: LastUpdateState first, then the cache with
            // the raw exception.
            LastUpdateState = new PresenterItemPropertyState(presenterItemException, propertyList);

            // notify cache
            if (CommonPresenterDataGlobalCache != null)
            {
                CommonPresenterDataGlobalCache.NotifyPresenterItemPropertiesUpdated(presenterItem, exception, propertyList);
            }
        }
        #endregion // Event

        /// <summary>
        /// GetProcessedPath from the local path info or the web path info
        /// </summary>
        protected string GetProcessedPath(string local, string remote)
        {
            // An empty or null local path falls back to the remote path, and to an empty string
            // when both are missing.
            if (string.IsNullOrEmpty(local))
            {
                if (!string.IsNullOrEmpty(remote))
                {
                    return remote;
                }
                else
                {
                    //This should never happen
                    return string.Empty;
                }
            }

            // A rooted local path is used as is. A relative one is resolved by the media manager,
            // which needs the context to be an ISessionContext, otherwise the cast throws.
            if (System.IO.Path.IsPathRooted(local))
            {
                return local;
            }
            else
            {
                return PresenterContext.MediaManager.GetFullPath(local);
            }
        }

        /// <summary>
        /// GetProcessedPath
        /// </summary>
        protected string GetProcessedPath(Uri local, Uri remote)
        {
            return GetProcessedPath(local, remote, false);
        }

        /// <summary>
        /// GetProcessedPath
        /// warning : Use this method ONLY to get URL from video (MediaFileInfoReference property) !(need to keep %20 -> use of useOriginalStringForAbsoluteUri)
        /// </summary>
        protected string GetProcessedPath(Uri local, Uri remote, bool useOriginalStringForAbsoluteUri)
        {
            if (local == null)
            {
                if (remote != null)
                {
                    // The full remote URI is returned, scheme and host included. Null comes back
                    // when both URIs are null.
                    return remote.AbsoluteUri;
                }
                return null;
            }

            if (local.IsAbsoluteUri)
            {
                // OriginalString keeps escapes such as %20 as written. LocalPath unescapes them.
                return useOriginalStringForAbsoluteUri ? local.OriginalString : local.LocalPath;
            }
            else
            {
                return PresenterContext.MediaManager.GetFullPath(local.OriginalString);
            }
        }
    }

    public abstract class PresenterItemSectionBase : PresenterItemBase
    {
        #region IOverlayView

        public event SectionViewPropertyChangedHandler ViewPropertyChanged;

        protected void RaiseViewPropertyChanged(int viewIndex, string propertyName)
        {
            // Only types implementing IPresenterItemSection may call this. Any other type throws.
            var thisAsSection = this as IPresenterItemSection;
            if (thisAsSection == null)
            {
                throw new NotImplementedException(); // unexpected
            }

            // The handler is copied to a local so it cannot become null between the check and the
            // call.
            var viewPropertyChanged = ViewPropertyChanged;
            if (viewPropertyChanged != null)
            {
                RaiseViewPropertyChangedOnUIThread(BindableObject.Dispatcher, viewPropertyChanged, thisAsSection, viewIndex, propertyName);
            }

            // Some property changed are duplicated at the presenter item level
            if (viewIndex == 0 && propertyName == "Thumbnail")
            {
                RaisePropertyChanged(propertyName);
            }
        }

        protected void RaiseAllViewPropertyChanged(string propertyName)
        {
            var thisAsSection = this as IPresenterItemSection;
            if (thisAsSection == null)
            {
                throw new NotImplementedException(); // unexpected
            }

            var viewPropertyChanged = ViewPropertyChanged;
            var dispatcher = BindableObject.Dispatcher;
            if (viewPropertyChanged != null)
            {
                // Notify drawing document viewportchanged.
                foreach (int viewIndex in thisAsSection.ViewIndices)
                {
                    RaiseViewPropertyChangedOnUIThread(dispatcher, viewPropertyChanged, thisAsSection, viewIndex, propertyName);
                }
            }

            // Some property changed are duplicated at the presenter item level
            if (propertyName == "Thumbnail")
            {
                RaisePropertyChanged(propertyName);
            }
        }

        private void RaiseViewPropertyChangedOnUIThread(ExtendedDispatcher dispatcher, SectionViewPropertyChangedHandler viewPropertyChanged, IPresenterItemSection thisAsSection, int viewIndex, string propertyName)
        {
            // Runs the handler inline when there is no dispatcher or when already on the
            // dispatcher thread. Otherwise it is queued with BeginInvoke and runs later.
            if (dispatcher != null)
            {
                if (dispatcher.CheckAccess())
                {
                    viewPropertyChanged(thisAsSection, viewIndex, propertyName);
                }
                else
                {
                    dispatcher.BeginInvoke(
                        () => viewPropertyChanged(thisAsSection, viewIndex, propertyName));
                }
            }
            else
            {
                viewPropertyChanged(thisAsSection, viewIndex, propertyName);
            }
        }

        #endregion
    }

    public abstract class PresenterItemSectorBase : PresenterItemBase
    {
        /// <summary>
        /// A sector is playable unless a derived sector ties it to rights (see IPresenterItemSector).
        /// </summary>
        public virtual bool IsPlayable { get; set; } = true;

        #region IOverlayView

        public event SectorViewPropertyChangedHandler ViewPropertyChanged;

        protected void RaiseViewPropertyChanged(int viewIndex, string propertyName)
        {
            // Only IPresenterItemSector implementers may call this. Any other type throws.
            var thisAsSector = this as IPresenterItemSector;
            if (thisAsSector == null)
            {
                throw new NotImplementedException(); // unexpected
            }

            var viewPropertyChanged = ViewPropertyChanged;
            if (viewPropertyChanged != null)
            {
                RaiseViewPropertyChangedOnUIThread(BindableObject.Dispatcher, viewPropertyChanged, thisAsSector, viewIndex, propertyName);
            }

            // Some property changed are duplicated at the presenter item level
            if (viewIndex == 0 && propertyName == "Thumbnail")
            {
                RaisePropertyChanged(propertyName);
            }
        }

        protected void RaiseAllViewPropertyChanged(string propertyName)
        {
            var thisAsSector = this as IPresenterItemSector;
            if (thisAsSector == null)
            {
                throw new NotImplementedException(); // unexpected
            }

            var viewPropertyChanged = ViewPropertyChanged;
            var dispatcher = BindableObject.Dispatcher;
            if (viewPropertyChanged != null)
            {
                // Notify drawing document viewportchanged.
                foreach (int viewIndex in thisAsSector.ViewIndices)
                {
                    RaiseViewPropertyChangedOnUIThread(dispatcher, viewPropertyChanged, thisAsSector, viewIndex, propertyName);
                }
            }

            // Some property changed are duplicated at the presenter item level
            if (propertyName == "Thumbnail")
            {
                RaisePropertyChanged(propertyName);
            }
        }

        private void RaiseViewPropertyChangedOnUIThread(ExtendedDispatcher dispatcher, SectorViewPropertyChangedHandler viewPropertyChanged, IPresenterItemSector thisAsSector, int viewIndex, string propertyName)
        {
            // Same dispatch rule as the section version: inline when there is no dispatcher or on
            // its thread, otherwise queued.
            if (dispatcher != null)
            {
                if (dispatcher.CheckAccess())
                {
                    viewPropertyChanged(thisAsSector, viewIndex, propertyName);
                }
                else
                {
                    dispatcher.BeginInvoke(
                        () => viewPropertyChanged(thisAsSector, viewIndex, propertyName));
                }
            }
            else
            {
                viewPropertyChanged(thisAsSector, viewIndex, propertyName);
            }
        }

        #endregion
    }
}
