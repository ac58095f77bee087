using Renmevik.Common;
using Renmevik.Library.Base;
using System.Collections.Generic;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// A view model that allows clients to show the current number of presenter items in one way or another.
    /// </summary>
    public class PresenterItemCounterViewModel : ViewModelBase, IPresenterItemCounterViewModel
    {
        #region Fields

        /// <summary>
        /// Null means there is no count to show; the getter reports it as 0.
        /// </summary>
        private long? m_navigationPathPresenterItemCount;
        private long m_filterContextPresenterItemCount;
        private bool m_showFilterContextPresenterItemCount;

        /// <summary>
        /// A dictionary that maps a navigation path (key) to its presenter item count (value) in the case the document list is the target.
        /// </summary>
        private Dictionary<NavigationPath, long> m_navigationPathPresenterItemCountMapForDocumentTarget;

        /// <summary>
        /// A dictionary that maps a navigation path (key) to its presenter item count (value) in the case the segment list is the target.
        /// </summary>
        private Dictionary<NavigationPath, long> m_navigationPathPresenterItemCountMapForSegmentTarget;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="PresenterItemCounterViewModel"/> class.
        /// </summary>
        public PresenterItemCounterViewModel()
        {
            ClearCounter();
        }

        #endregion

        #region IPresenterItemCounterViewModel Implementation

        /// <summary>
        /// Gets the number of presenter items corresponding to the current navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form.
        /// </summary>
        public long NavigationPathPresenterItemCount
        {
            get
            {
                if (!this.m_navigationPathPresenterItemCount.HasValue)
                {
                    return 0;
                }
                else
                {
                    return this.m_navigationPathPresenterItemCount.Value;
                }
            }
        }

        /// <summary>
        /// Sets the number of presenter items corresponding to the current navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form.
        /// </summary>
        /// <param name="navigationPathPresenterItemCount">The presenter item count.</param>
        private void SetNavigationPathPresenterItemCount(long? navigationPathPresenterItemCount)
        {
            // Null hides the navigation path count; all dependent Show properties are notified.
            this.m_navigationPathPresenterItemCount = navigationPathPresenterItemCount;
            NotifyNavigationPathPresenterItemCount();
        }

        /// <summary>
        /// Notify any changes in link with navigation path counting (ShowNavigationPathPresenterItemCount or NavigationPathPresenterItemCount).
        /// </summary>
        private void NotifyNavigationPathPresenterItemCount()
        {
            this.RaisePropertyChanged("NavigationPathPresenterItemCount");
            this.RaisePropertyChanged("ShowNavigationPathPresenterItemCount");
            this.RaisePropertyChanged("ShowNavigationPathAndFilterContextPresenterItemCount");
            this.RaisePropertyChanged("ShowNavigationPathOrFilterContextPresenterItemCount");
        }

        /// <summary>
        /// Gets a value indicating whether the presenter item count should be shown in the current state corresponding to the navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form.
        /// </summary>
        public bool ShowNavigationPathPresenterItemCount
        {
            get
            {
                return this.m_navigationPathPresenterItemCount.HasValue;
            }
        }

        /// <summary>
        /// Gets the number of presenter items corresponding to the current results with the filter context in <see cref="Renmevik.Library.Base.FilterContext"/> form.
        /// </summary>
        public long FilterContextPresenterItemCount
        {
            get { return this.m_filterContextPresenterItemCount; }
            private set
            {
                this.m_filterContextPresenterItemCount = value;
                this.RaisePropertyChanged("FilterContextPresenterItemCount");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the presenter item count should be shown in the current state with the filter context in <see cref="Renmevik.Library.Base.FilterContext"/> form.
        /// </summary>
        public bool ShowFilterContextPresenterItemCount
        {
            get { return this.m_showFilterContextPresenterItemCount; }
            private set
            {
                this.m_showFilterContextPresenterItemCount = value;
                this.RaisePropertyChanged("ShowFilterContextPresenterItemCount");
                this.RaisePropertyChanged("ShowNavigationPathAndFilterContextPresenterItemCount");
                this.RaisePropertyChanged("ShowNavigationPathOrFilterContextPresenterItemCount");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the presenter item count should be shown both in the current state corresponding to the navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form and with the filter context in <see cref="Renmevik.Library.Base.FilterContext"/> form.
        /// </summary>
        public bool ShowNavigationPathAndFilterContextPresenterItemCount
        {
            get
            {
                return ShowFilterContextPresenterItemCount && ShowNavigationPathPresenterItemCount;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the presenter item count should be shown either in the current state corresponding to the navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form or with the filter context in <see cref="Renmevik.Library.Base.FilterContext"/> form.
        /// </summary>
        public bool ShowNavigationPathOrFilterContextPresenterItemCount
        {
            get
            {
                return ShowFilterContextPresenterItemCount || ShowNavigationPathPresenterItemCount;
            }
        }

        /// <summary>
        /// Updates the filter context presenter item count and updates the navigation path presenter item count if there is no filter.
        /// </summary>
        /// <param name="navigationPath">The navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form.</param>
        /// <param name="filterContext">The filter context in <see cref="Renmevik.Library.Base.FilterContext"/> form.</param>
        /// <param name="presenterItemCount">The number of presenter items corresponding to the navigation path or filter context (depending on if there is a filter or not).</param>
        /// <param name="documentIsTarget">Whether the document list is the target. False, means the segment list is the target.</param>
        public void UpdateFilterContextPresenterItemCount(NavigationPath navigationPath, FilterContext filterContext, long presenterItemCount, bool documentIsTarget)
        {
            // With an active filter, only the filter count changes and the navigation path cache
            // stays untouched. Without a filter, the same number becomes the path count.
            this.ShowFilterContextPresenterItemCount = filterContext != null && filterContext.HasFilter;
            this.FilterContextPresenterItemCount = presenterItemCount;

            if (filterContext == null || !filterContext.HasFilter)
            {
                UpdateNavigationPathPresenterItemCount(navigationPath, presenterItemCount, documentIsTarget);
            }
        }

        /// <summary>
        /// Updates the navigation path presenter item count.
        /// </summary>
        /// <param name="navigationPath">The navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form.</param>
        /// <param name="presenterItemCount">The number of presenter items corresponding to the navigation path.</param>
        /// <param name="documentIsTarget">Whether the document list is the target. False, means the segment list is the target.</param>
        public void UpdateNavigationPathPresenterItemCount(NavigationPath navigationPath, long presenterItemCount, bool documentIsTarget)
        {
            // Shows the count even when the path is null; in that case nothing is cached.
            SetNavigationPathPresenterItemCount(presenterItemCount);

            StoreNavigationPathPresenterItemCount(navigationPath, presenterItemCount, documentIsTarget);
        }

        /// <summary>
        /// Stores the navigation path and its presenter item count.
        /// </summary>
        /// <param name="navigationPath">The navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form.</param>
        /// <param name="presenterItemCount">The number of presenter items corresponding to the navigation path.</param>
        /// <param name="documentIsTarget">Whether the document list is the target. False, means the segment list is the target.</param>
        public void StoreNavigationPathPresenterItemCount(NavigationPath navigationPath, long presenterItemCount, bool documentIsTarget)
        {
            if (documentIsTarget)
            {
                StoreNavigationPathPresenterItemCount(navigationPath, presenterItemCount, ref m_navigationPathPresenterItemCountMapForDocumentTarget);
            }
            else
            {
                StoreNavigationPathPresenterItemCount(navigationPath, presenterItemCount, ref m_navigationPathPresenterItemCountMapForSegmentTarget);
            }
        }

        /// <summary>
        /// Stores the navigation path and its presenter item count.
        /// </summary>
        /// <param name="navigationPath">The navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form.</param>
        /// <param name="presenterItemCount">The number of presenter items corresponding to the navigation path.</param>
        /// <param name="navigationPathPresenterItemCountMap">A dictionary mapping a navigation path (key) to its presenter item count (value).</param>
        private void StoreNavigationPathPresenterItemCount(NavigationPath navigationPath, long presenterItemCount, ref Dictionary<NavigationPath, long> navigationPathPresenterItemCountMap)
        {
            // A null path is skipped because it cannot be a dictionary key. A new key is stored as
            // a deep clone, so later changes to the caller's path cannot alter the stored key or
            // its hash.
            if (navigationPath != null)
            {
                // The lock covers only writes; reads in Has/Get do not take it.
                lock (this)
                {
                    if (navigationPathPresenterItemCountMap.ContainsKey(navigationPath))
                    {
                        // If it already exists, update the presenter item count.
                        navigationPathPresenterItemCountMap[navigationPath] = presenterItemCount;
                    }
                    else
                    {
                        // Otherwise, create a new key / value pair.
                        navigationPathPresenterItemCountMap.Add((NavigationPath)navigationPath.DeepClone(), presenterItemCount);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the stored navigation path presenter item count, if it exits, and updates the state to show the value.
        /// </summary>
        /// <param name="navigationPath">The navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form.</param>
        /// <param name="documentIsTarget">Whether the document list is the target. False, means the segment list is the target.</param>
        public void LoadNavigationPathPresenterItemCount(NavigationPath navigationPath, bool documentIsTarget)
        {
            // An unknown path yields null, which hides the navigation path count.
            SetNavigationPathPresenterItemCount(GetNavigationPathPresenterItemCount(navigationPath, documentIsTarget));
        }

        /// <summary>
        /// Gets the stored navigation path presenter item count, if it exits.
        /// </summary>
        /// <param name="navigationPath">The navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form.</param>
        /// <param name="documentIsTarget">Whether the document list is the target. False, means the segment list is the target.</param>
        public long? GetNavigationPathPresenterItemCount(NavigationPath navigationPath, bool documentIsTarget)
        {
            // Has and Get look up separately; ClearCounter swaps in new dictionaries and does not
            // take the lock.
            if (HasNavigationPathPresenterItemCount(navigationPath, documentIsTarget))
            {
                if (documentIsTarget)
                {
                    return m_navigationPathPresenterItemCountMapForDocumentTarget[navigationPath];
                }
                else
                {
                    return m_navigationPathPresenterItemCountMapForSegmentTarget[navigationPath];
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a navigation path has a stored presenter item count value.
        /// </summary>
        /// <param name="navigationPath">The navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form.</param>
        /// <param name="documentIsTarget">Whether the document list is the target. False, means the segment list is the target.</param>
        public bool HasNavigationPathPresenterItemCount(NavigationPath navigationPath, bool documentIsTarget)
        {
            if (navigationPath != null)
            {
                if (documentIsTarget)
                {
                    return m_navigationPathPresenterItemCountMapForDocumentTarget.ContainsKey(navigationPath);
                }
                else
                {
                    return m_navigationPathPresenterItemCountMapForSegmentTarget.ContainsKey(navigationPath);
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Resets the counter to a default state, indicating there is no display to update.
        /// </summary>
        public void ClearCounter()
        {
            SetNavigationPathPresenterItemCount(null);

            this.FilterContextPresenterItemCount = 0;
            this.ShowFilterContextPresenterItemCount = false;

            //Save every presenter item count associated to a NavigationPath
            //Use a specific equality comparer to compare NavigationPath

            //Document Target
            m_navigationPathPresenterItemCountMapForDocumentTarget = new Dictionary<NavigationPath, long>(new NavigationPathEqualityComparer());

            //Segment Target
            m_navigationPathPresenterItemCountMapForSegmentTarget = new Dictionary<NavigationPath, long>(new NavigationPathEqualityComparer());
        }

        /// <summary>
        /// Hides the navigation path presenter item count, if it does not match the stored value. This is intended for clients that poll their own backend to get the information that they wish to show to the user.
        /// </summary>
        /// <param name="navigationPath">The navigation path in <see cref="Renmevik.Library.Base.NavigationPath"/> form.</param>
        /// <param name="documentIsTarget">Whether the document list is the target. False, means the segment list is the target.</param>
        public void HideNavigationPathPresenterItemCountIfDoesNotMatch(NavigationPath navigationPath, bool documentIsTarget)
        {
            // Let's check to see if hiding the count should be done
            bool hideNavigationPathPresenterItemCount = true;

            // First, see if we have a correct value for this navigation path in either map
            if (HasNavigationPathPresenterItemCount(navigationPath, documentIsTarget))
            {
                // Great, we have a value, so let's see if it's what we're showing
                long? theNavigationPathPresenterItemCount = GetNavigationPathPresenterItemCount(navigationPath, documentIsTarget);
                // The cached count is compared with what is shown now; no cached value, or a
                // different one, hides it.
                if (theNavigationPathPresenterItemCount.HasValue && theNavigationPathPresenterItemCount.Value == NavigationPathPresenterItemCount)
                {
                    // It's a match, don't hide the count
                    hideNavigationPathPresenterItemCount = false;
                }
            }

            // Let's hide the count, if appropriate
            if (hideNavigationPathPresenterItemCount)
            {
                // The filter count is hidden along with the path count.
                this.m_navigationPathPresenterItemCount = null;
                NotifyNavigationPathPresenterItemCount();

                ShowFilterContextPresenterItemCount = false;
            }
        }

        #endregion
    }
}
