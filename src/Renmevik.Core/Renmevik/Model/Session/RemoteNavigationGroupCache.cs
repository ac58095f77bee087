using System.Collections.Generic;
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
    /// <summary>
    /// This class will remember all navigation group list queried by the user. It allows the program to return
    /// a cached version of the query upon user request.
    /// The cache will be cleared upon event like search term change.
    /// </summary>
    public class RemoteNavigationGroupCache
    {
        /// <summary>
        /// Stays null until the first list is stored, and goes back to null after Clear.
        /// </summary>
        private Dictionary<NavigationContext, NavigationGroup[]>
                      m_navigationGroupListCache;

        /// <summary>
        /// Create the cache.
        /// </summary>
        public RemoteNavigationGroupCache()
        {
            m_navigationGroupListCache = null;
        }

        /// <summary>
        /// Clear the cache of all its elements.
        /// </summary>
        public void Clear()
        {
            if (m_navigationGroupListCache != null)
            {
                m_navigationGroupListCache.Clear();
                // Dropping the instance means the next update builds a new dictionary with the
                // context comparer.
                m_navigationGroupListCache = null;
            }
        }

        /// <summary>
        /// This method is taking care of cache invalidation upon user action.
        /// When the user adds the cache navigation context should stay valid.
        /// When the user goes a level up or a level down, cache MUST be invalidated
        /// because we have no way to know from here number of subgroup of each elements.
        /// </summary>
        /// <param name="navigationContext">NavigationContext to invalidate for</param>
        public void UpdateCacheContext(NavigationContext navigationContext)
        {
            if (m_navigationGroupListCache != null)
            {
                // Keys are gathered first and removed afterwards, because removing from a
                // Dictionary while enumerating it throws InvalidOperationException.
                List<NavigationContext> contextToRemove =
                    new List<NavigationContext>();
                foreach (
                    KeyValuePair<NavigationContext, NavigationGroup[]> pair
                    in m_navigationGroupListCache
                    )
                {
                    NavigationContext navigationContextRef = pair.Key;
                    // Only entries whose context lies on the path of the new context survive,
                    // meaning the same node or one of its ancestors. Every other entry is removed.
                    if (
                        ! IsNavigationTreeSubset(
                        navigationContextRef,
                        navigationContext
                        )
                        )
                    {
                        contextToRemove.Add(navigationContextRef);
                    }
                }
                foreach (NavigationContext ctxt in contextToRemove)
                {
                    m_navigationGroupListCache.Remove(ctxt);
                }
            }
        }

        /// <summary>
        /// True when the reference context is the given context or an ancestor of it. Its path must
        /// be a prefix of the given path, and its header must match either the given header or the
        /// header one level below the prefix.
        /// </summary>
        private bool IsNavigationTreeSubset(
            NavigationContext navigationContextRef,
            NavigationContext navigationContext
            )
        {
            if (
                navigationContextRef == null
                || navigationContext == null
                )
            {
                // A null on either side never counts as a subset, so a null key is dropped on
                // every context update.
                return false;
            }

            int refLevel = navigationContextRef.NavigationPath.NavigationLevel;
            int level = navigationContext.NavigationPath.NavigationLevel;

            // A deeper reference cannot be an ancestor of a shallower context.
            if (refLevel > level)
            {
                return false;
            }

            for (int i = 0; i < refLevel; i++)
            {
                if (
                    ! navigationContextRef.NavigationPath[i].Equals(
                    navigationContext.NavigationPath[i]
                    )
                    )
                {
                    return false;
                }
            }

            // Possibly the trees are only the same if we are on the same
            // level
            if (level == refLevel)
            {
                // At the same depth both paths are equal, so the headers alone decide.
                return navigationContextRef.NavigationHeader.Equals(
                    navigationContext.NavigationHeader
                    );
            }

            // Otherwise the reference array has one more element at this end
            return navigationContextRef.NavigationHeader.Equals(
                navigationContext.NavigationPath[refLevel].NavigationHeader
                );
        }

        /// <summary>
        /// Checks if the cache has the element count for this navigation context.
        /// </summary>
        /// <param name="navigationContext">NavigationContext to check for</param>
        public bool HasCachedNavigationGroupCount(
            NavigationContext navigationContext
            )
        {
            // We have to cache the whole NavigationGroupList to know how many
            // elements are in it
            return HasCachedNavigationGroupList(navigationContext);
        }

        /// <summary>
        /// Provide the cached element count for the queried navigation context if
        /// available.
        /// </summary>
        /// <param name="navigationContext">NavigationContext to get the count
        /// from</param>
        /// <returns>The element matching the context, or null if
        /// <c>HasCachedNavigationGroupCount</c> returns false</returns>
        public long? GetCachedNavigationGroupCount(
            NavigationContext navigationContext
            )
        {
            if (HasCachedNavigationGroupList(navigationContext))
            {
                // The array length is an int and widens to the long return type.
                return m_navigationGroupListCache[navigationContext].Length;
            }

            return null;
        }

        /// <summary>
        /// Check if we have a stored the full list presenting this navigation
        /// context in the cache
        /// </summary>
        /// <param name="navigationContext">NavigationContext to compare</param>
        /// <returns>True is list is already cached and ready to be
        /// displayed</returns>
        public bool HasCachedNavigationGroupList(
            NavigationContext navigationContext
            )
        {
            // A key may be present with a null array. That case is reported as not cached.
            return m_navigationGroupListCache != null
                   && m_navigationGroupListCache.ContainsKey(navigationContext)
                   && m_navigationGroupListCache[navigationContext] != null;
        }

        /// <summary>
        /// Fetch the cached NavigationGroupList. This call should allways succeed
        /// because the calling logic should have validate the value of the cache
        /// on <c>HasCachedNavigationGroupList</c>
        /// </summary>
        /// <returns>The cached element from startIndex to endIndex eg. the
        /// range the user is seeing</returns>
        public NavigationGroup[] GetCachedNavigationGroupList(
            NavigationContext navigationContext,
            long startIndex,
            long endIndex
            )
        {
            if (HasCachedNavigationGroupList(navigationContext))
            {
                NavigationGroup[] navigationGroupList =
                    m_navigationGroupListCache[navigationContext];
                // The end index is clamped to the last element. For example, with 10 cached items,
                // start 8 and end 20, last is 9 and two items are returned.
                long last = System.Math.Min(
                    endIndex,
                    navigationGroupList.Length - 1
                    );
                // When start lies past the clamped end, the size is clamped to 0 and an empty
                // array is returned.
                NavigationGroup[] resultNavigationGroupList =
                    new NavigationGroup[
                    System.Math.Max(last - startIndex + 1, 0)
                    ];

                int retIndex = 0;
                // The start index is narrowed to int here, so only indexes within int range are
                // meaningful.
                for (int i = (int)startIndex; i <= last; i++)
                {
                    resultNavigationGroupList[retIndex]
                        = navigationGroupList[i];
                    retIndex++;
                }

                return resultNavigationGroupList;
            }
            return null;
        }

        /// <summary>
        /// Add a possibly full list of element for this navigation context.
        /// This call may add a new entry to the cache or update an existing
        /// element for this navigationContext
        /// </summary>
        /// <param name="navigationContext">The NavigationContext the
        /// NavigationGroup[] is from</param>
        /// <param name="navigationGroupList">The list of element from
        /// server</param>
        public void UpdateWithNewNavigationGroupList(
            NavigationContext navigationContext,
            NavigationGroup[] navigationGroupList
            )
        {
            if (m_navigationGroupListCache == null)
            {
                m_navigationGroupListCache =
                    new Dictionary<NavigationContext, NavigationGroup[]>(
                    new NavigationContextEqualityComparer()
                    );
            }
            // For an existing key only the array is replaced, and the stored copy of the context
            // is kept.
            if (navigationContext != null
                && m_navigationGroupListCache.ContainsKey(navigationContext))
            {
                m_navigationGroupListCache[navigationContext]
                    = navigationGroupList;
            }
            else
            {
                // A deep copy is stored so that later changes to the caller's context cannot alter
                // a key already in the dictionary. A null context is stored as a new default
                // context.
                NavigationContext copyOfContext = new NavigationContext();
                if (navigationContext != null)
                {
                    navigationContext.DeepCopyTo(copyOfContext);
                }
                m_navigationGroupListCache[copyOfContext]
                    = navigationGroupList;
            }
        }
    }

    /// <summary>
    /// Hashing uses only the navigation level, so every context at one level shares a hash. Equals
    /// alone tells them apart.
    /// </summary>
    class NavigationContextEqualityComparer
    : IEqualityComparer<NavigationContext>
    {
        public bool Equals(
            NavigationContext navigationContext1,
            NavigationContext navigationContext2
            )
        {
            if (navigationContext1 == null)
            {
                // Two nulls compare equal, and a null never equals a non-null context.
                return navigationContext2 == null;
            }

            if (navigationContext2 == null)
            {
                return navigationContext1 == null;
            }

            return navigationContext1.Equals(navigationContext2);
        }

        /// <summary>
        /// A null context hashes to 0.
        /// </summary>
        public int GetHashCode(NavigationContext navigationContext)
        {
            return navigationContext == null
                       ? 0
                       : navigationContext.NavigationPath
                            .NavigationLevel.GetHashCode();
        }
    }
}
