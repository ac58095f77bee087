/*
 * Caches a remotely paged list of items in one array sized to the total item count, where a null
 * slot means that position has not been fetched. UpdateWithNewItemCount must run first to allocate
 * the array; before that, or after Clear, nothing counts as cached. UpdateWithNewItemList stores
 * pages, a range is complete when HasCachedItemList returns true, and GetCachedItemList copies it
 * out.
 */
using System;
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
  public class RemoteContentListPageCache<T>
  {
    private T[] m_contentListCache;

    public RemoteContentListPageCache()
    {
      m_contentListCache = null;
    }

    public void Clear()
    {
      m_contentListCache = null;
    }

    public bool HasCachedItemCount
    {
      get
      {
        return m_contentListCache != null;
      }   
    }

    public Int64? CachedItemCount
    {
      get
      {
        if (m_contentListCache != null)
        {
          return m_contentListCache.Length;
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Both bounds are inclusive. The range must lie inside the array and every slot in it must be
    /// non-null. Example: with 10 slots, (0, 9) can be true, but (0, 10) is false.
    /// </summary>
    public bool HasCachedItemList(Int64 startIndex, Int64 endIndex)
    {
      if (m_contentListCache == null
       || endIndex < startIndex
       || startIndex < 0
       || endIndex > m_contentListCache.Length - 1)
      {
        return false;
      }
      else
      {
        for (Int32 i = (Int32)startIndex; i <= (Int32)endIndex; i++)
        {
          if (m_contentListCache[i] == null)
            return false;
        }
        return true;
      }
    }

    /// <summary>
    /// Copies the inclusive range with no bounds or completeness check. Unfilled slots come back as
    /// default values, and indexes past the array throw IndexOutOfRangeException.
    /// </summary>
    public T[] GetCachedItemList(Int64 startIndex, Int64 endIndex)
    {
      if (m_contentListCache != null)
      {
        T[] itemList = new T[endIndex - startIndex + 1];
        Int32 itemListIndex = 0;
        for (Int32 i = (Int32)startIndex; i <= (Int32)endIndex; i++)
        {
          itemList[itemListIndex] = m_contentListCache[i];
          itemListIndex++;
        }
        return itemList;
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// A different count discards every cached page and allocates an empty array of the new size;
    /// the same count keeps the cache as it is.
    /// </summary>
    public void UpdateWithNewItemCount(Int64 newItemCount)
    {
      // Invalidate the cache if the item count has changed since last time
      if (m_contentListCache != null && m_contentListCache.Length != newItemCount)
      {
        m_contentListCache = null;
      }

      if (m_contentListCache == null)
      {
        m_contentListCache = new T[newItemCount];
      }
    }

    /// <summary>
    /// A page that would run past the end of the array, or that arrives before a count is set, is
    /// dropped without notice. Example: with 10 slots, 3 items at index 4 fill slots 4 to 6, but 3
    /// items at index 8 are ignored because 10 &lt; 11.
    /// </summary>
    public void UpdateWithNewItemList(T[] itemList, Int64 startIndex)
    {
      if (m_contentListCache != null && m_contentListCache.Length >= itemList.Length + startIndex)
      {
        // Clears older copies of the same items elsewhere in the array first, so an item that
        // moved between fetches is not cached twice and its old slot reads as missing.
        RemoveItemListFromCache(itemList);

        Int32 itemIndex = 0;
        for (Int32 i = (Int32)startIndex; i < itemList.Length + startIndex; i++)
        {
          m_contentListCache[i] = itemList[itemIndex];
          itemIndex++;
        }
      }
    }

    private void RemoveItemListFromCache(T[] itemList)
    {
      // Loop through itemList, find and remove duplicates from cache
      for (Int32 i = 0; i < itemList.Length; i++)
      {
        for (Int32 j = 0; j < m_contentListCache.Length; j++)
        {
          if (ReferToSameItem(itemList[i], m_contentListCache[j]))
          {
            // Remove this one
            m_contentListCache[j] = default(T);
          }
        }
      }
    }

    /// <summary>
    /// Two items match when both are ContentBase with the same Id and, for MatchBasic or
    /// SegmentSearchInfo pairs, the same CollectionId. Any other pair also needs the same runtime
    /// type, and a null item never matches.
    /// </summary>
    private bool ReferToSameItem(T item1, T item2)
    {
      ContentBase cb1 = item1 as ContentBase;
      ContentBase cb2 = item2 as ContentBase;
      if (cb1 != null && cb2 != null
        && cb1.Id == cb2.Id)
      {
        if (cb1 is MatchBasic && cb2 is MatchBasic)
        {
          return (((MatchBasic)(object)cb1).CollectionId) == (((MatchBasic)(object)cb2).CollectionId);
        }
        else if (cb1 is SegmentSearchInfo && cb2 is SegmentSearchInfo)
        {
          return (((SegmentSearchInfo)(object)cb1).CollectionId) == (((SegmentSearchInfo)(object)cb2).CollectionId);
        }
        // Default
        return item1.GetType() == item2.GetType();
      }
      else
      {
        return false;
      }
    }
  }
}
