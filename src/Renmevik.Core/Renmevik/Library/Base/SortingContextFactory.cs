/*
 * Builds SortingContext values and offers default sorts and lists of sort choices for channels,
 * collections, matches and segments. The one-argument CreateSortingContext chooses the sort
 * direction and passes it to the two-argument overload, which constructs every result. No state is
 * held, and every property builds new objects on each read, so a caller that changes one through
 * SetValues affects no other caller.
 */
#region
#endregion

namespace Renmevik.Library.Base
{
    /// <summary>
    /// SortingContext helper class
    /// </summary>
    public class SortingContextFactory
    {
        /// <summary>
        /// Create a SortingContext and set its SortingOrder
        /// </summary>
        public SortingContext CreateSortingContext(SortingContext.SortOrderEnum sortOrder)
        {
            // Only name and custom-order sorts default to ascending; every other order is
            // descending, so OrderByViewCount gives most viewed first and OrderByDate gives newest
            // first.
            bool isAcending = (sortOrder == SortingContext.SortOrderEnum.OrderByName) || (sortOrder == SortingContext.SortOrderEnum.OrderByCustomOrder);
            return CreateSortingContext(sortOrder, isAcending);
        }

        /// <summary>
        /// Create a SortingContext and set its SortingOrder and IsAscending
        /// </summary>
        public SortingContext CreateSortingContext(SortingContext.SortOrderEnum sortOrder, bool isAscending)
        {
            // The constructor stores both values as given, with no check that sortOrder is a
            // defined enum member.
            return new SortingContext(sortOrder, isAscending);
        }

        /// <summary>
        /// Returns the default SortingContext, OrderByDate Descending.
        /// </summary>
        public SortingContext DefaultSorting
        {
            // Goes through the one-argument overload, so the result is OrderByDate with
            // IsAscending false.
            get { return CreateSortingContext(SortingContext.SortOrderEnum.OrderByDate); }
        }

        /// <summary>
        /// OrderByViewCount through the one-argument overload, so the most viewed channels come
        /// first.
        /// </summary>
        public SortingContext DefaultChannelSorting
        {
            get { return CreateSortingContext(SortingContext.SortOrderEnum.OrderByViewCount); }
        }

        /// <summary>
        /// OrderByName through the one-argument overload, so it is ascending, A to Z.
        /// </summary>
        public SortingContext DefaultCollectionSorting
        {
            get { return CreateSortingContext(SortingContext.SortOrderEnum.OrderByName); }
        }

        /// <summary>
        /// Same value as DefaultSorting; SortingContext.Equals compares order and direction, so the
        /// two compare equal though they are separate objects.
        /// </summary>
        public SortingContext DefaultMatchSorting
        {
            get { return CreateSortingContext(SortingContext.SortOrderEnum.OrderByDate); }
        }

        /// <summary>
        /// The list of default SortingContext, initialized with all values
        /// </summary>
        public SortingContext[] DefaultSortingList
        {
            get
            {
                // Yields date descending, then name ascending and name descending, so both name
                // directions are offered.
                return new SortingContext[]
                {
                    DefaultSorting,
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByName, true),
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByName, false)
                };
            }
        }

        public SortingContext[] ChannelSortingList
        {
            get
            {
                // Yields view count descending first, then date descending and both name
                // directions.
                return new SortingContext[]
                {
                    DefaultChannelSorting,
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByDate),
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByName, true),
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByName, false)
                };
            }
        }

        public SortingContext[] CollectionSortingList
        {
            get
            {
                // Yields name ascending, name descending, then OrderByDocCount, which the
                // one-argument overload makes descending.
                return new SortingContext[]
                {
                    DefaultCollectionSorting,
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByName, false),
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByDocCount)
                };
            }
        }

        public SortingContext[] MatchSortingList
        {
            get
            {
                // Every entry but the two name sorts takes its direction from the one-argument
                // overload, so date, view count and most discussed are all descending.
                return new SortingContext[]
                {
                    DefaultMatchSorting,
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByViewCount),
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByMostDiscussed),
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByName, true),
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByName, false)
                };
            }
        }

        public SortingContext[] SegmentSortingList
        {
            get
            {
                // Holds the same five orders and directions as MatchSortingList, built directly
                // instead of through DefaultMatchSorting.
                return new SortingContext[]
                {
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByDate), 
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByViewCount),
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByMostDiscussed),
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByName, true),
                    CreateSortingContext(SortingContext.SortOrderEnum.OrderByName, false)
                };
            }
        }
    }
}
