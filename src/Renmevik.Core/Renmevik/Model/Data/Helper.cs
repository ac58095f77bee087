/*
 * Extension methods that binary-search sorted long timestamps and turn a time window into an index
 * window over them. The SortedList overloads pass its Keys to the IList search, which returns the
 * matching index or, on a miss, the bitwise complement of the insertion point. GetIndexRange runs
 * that search once for each end of the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renmevik.Model.Data
{
    public static class Helper
    {
        public static int BinarySearch<TValue>(this SortedList<long, TValue> sortedList, long value)
        {
            return sortedList.BinarySearch<TValue>(0, sortedList.Count, value);
        }

        /// <summary>
        /// Keys is an IList&lt;long&gt;, so this calls the hand-written search below; index and
        /// length bound the searched window.
        /// </summary>
        public static int BinarySearch<TValue>(this SortedList<long, TValue> sortedList, int index, int length, long value)
        {
            return sortedList.Keys.BinarySearch(index, length, value);
        }

        public static int BinarySearch(this IList<long> list, long value)
        {
            return BinarySearch(list, 0, list.Count, value);
        }

        /// <summary>
        /// The list must be sorted ascending. Searching 25 in {10,20,30} ends with lo=2 and returns
        /// ~2 = -3; with duplicate values any matching index may come back.
        /// </summary>
        public static int BinarySearch(this IList<long> list, int index, int length, long value)
        {
            int lo = index;
            int hi = index + length - 1;
            while (lo <= hi)
            {
                // Adding half the distance to lo keeps lo + hi from overflowing int.
                int i = lo + ((hi - lo) >> 1);
                long c = list[i];
                if (value == c)
                {
                    return i;
                }

                if (value > c)
                {
                    lo = i + 1;
                }
                else
                {
                    hi = i - 1;
                }
            }

            // Since lo is at least index, a non-negative index gives a negative result, which
            // callers undo with ~ to get the insertion point.
            return ~lo;
        }

        /// <summary>
        /// Given a range of time (minTime...maxTime), gets the indices of the list
        /// </summary>
        /// <param name="list">The list of timestamps</param>
        /// <returns>False when there are not values in the range</returns>
        /// <remarks>
        /// The list is supposed sorted.
        /// </remarks>
        public static bool GetIndexRange(this IList<long> list, long minTime, long maxTime, int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange, out int minIndex, out int maxIndex)
        {
            int c = list.Count;

            // On a miss the insertion point is the first sample after minTime; an empty list or
            // all samples before minTime leave nothing in range.
            minIndex = BinarySearch(list, minTime);
            if (minIndex < 0)
            {
                minIndex = ~minIndex;
                if (minIndex >= c)
                {
                    maxIndex = int.MinValue;
                    return false;
                }
            }

            minIndex -= additionalSampleCountBeforeTimeRange;
            if (minIndex < 0) minIndex = 0;
            // On a miss, the insertion point minus one is the last sample before maxTime: for
            // {10,20,30} with 15..25, minIndex becomes 1 and maxIndex becomes 2 - 1 = 1.
            maxIndex = BinarySearch(list, maxTime);
            if (maxIndex < 0)
            {
                maxIndex = ~maxIndex;
                maxIndex--;
            }
            maxIndex += additionalSampleCountAfterTimeRange;
            if (maxIndex >= c) maxIndex = c - 1;
            // An empty window, such as 21..29 in {10,20,30} giving minIndex 2 and maxIndex 1,
            // returns false with both outputs still set.
            if (maxIndex < minIndex)
            {
                return false;
            }

            return true;
        }
    }
}
