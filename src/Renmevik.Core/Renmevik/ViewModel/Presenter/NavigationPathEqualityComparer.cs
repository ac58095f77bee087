using Renmevik.Library.Base;
using System.Collections.Generic;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// A concrete implementaiton of an equality comparer for <see cref="Renmevik.Library.Base.NavigationPath"/> type.
    /// </summary>
    internal class NavigationPathEqualityComparer : IEqualityComparer<NavigationPath>
    {
        #region IEqualityComparer<NavigationPath> Implementation

        /// <summary>
        /// Compares 2 navigation paths based on their values.
        /// </summary>
        /// <param name="navigationPath1">The first navigation path to compare.</param>
        /// <param name="navigationPath2">The second navigation path to compare.</param>
        public bool Equals(NavigationPath navigationPath1, NavigationPath navigationPath2)
        {
            if (navigationPath1 == null)
            {
                return navigationPath2 == null;
            }
            else if (navigationPath2 == null)
            {
                // Reached only when the first path is non-null, so this always returns false.
                return navigationPath1 == null;
            }
            else
            {
                return navigationPath1.Equals(navigationPath2);
            }
        }

        /// <summary>
        /// Gets the hash code for a navigation path.
        /// </summary>
        /// <param name="navigationPath">The navigation path to compare.</param>
        public int GetHashCode(NavigationPath navigationPath)
        {
            // Hashes only the navigation level. Paths that are equal must have equal levels for
            // dictionary lookups to work, and paths on the same level share a bucket.
            return navigationPath != null ? navigationPath.NavigationLevel.GetHashCode() : 0;
        }

        #endregion
    }
}
