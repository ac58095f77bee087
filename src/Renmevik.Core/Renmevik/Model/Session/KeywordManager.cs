/*
 * Keeps keyword entries in the ascending order defined by KeywordManagerItem.CompareTo; each entry
 * is a path of up to five levels with a document count and a required option. Every search here
 * relies on that order to stop at the first larger entry. Single keywords arrive as Keyword
 * objects, pass through KeywordManagerItem.GetFromKeyword, and reach the private AddOrGetKeyword
 * pair, which does the sorted find-or-insert behind SetCount, SetOptions and AddKeyword.
 * DeleteKeywordTree cuts out whole subtrees, AddOrModifyKeywordList swaps a span for a sorted
 * batch of raw items, and UpdateCount adjusts counts from the difference between two keyword
 * lists.
 */
using Renmevik.Library.Base;
using System.Collections.Generic;


namespace Renmevik.Model.Session
{
    /// <summary>
    /// Because this derives from List, callers can also call Add, Insert or Sort directly; any such
    /// change must keep the sorted order the methods below assume.
    /// </summary>
    public class KeywordManager : List<KeywordManagerItem>
    {
        /// <summary>
        /// Wraps the raw items in the order given, without sorting, so they must already be in
        /// CompareTo order. A null array makes the foreach throw NullReferenceException.
        /// </summary>
        public KeywordManager(KeywordManagerRawItem[] keywordManagerRawItems)
        {
            foreach (KeywordManagerRawItem keywordManagerRawItem in keywordManagerRawItems)
            {
                KeywordManagerItem keywordManagerItem = new KeywordManagerItem(keywordManagerRawItem);
                Add(keywordManagerItem);
            }
        }


        /// <summary>
        /// Finds or inserts the entry for keyword, then overwrites its count. A null or empty
        /// keyword produces no entry, so the call does nothing.
        /// </summary>
        public void SetCount(Keyword keyword, int count)
        {
            KeywordManagerItem keywordManagerItem = AddOrGetKeyword(keyword);
            if (keywordManagerItem != null)
            {
                keywordManagerItem.DocumentCount = count;
            }
        }


        /// <summary>
        /// Uses the same find-or-insert as SetCount, then sets RequiredOption; does nothing for a
        /// null or empty keyword.
        /// </summary>
        public void SetOptions(Keyword keyword, KMKeyword.RequiredEnum requiredOption)
        {
            KeywordManagerItem keywordManagerItem = AddOrGetKeyword(keyword);
            if (keywordManagerItem != null)
            {
                keywordManagerItem.RequiredOption = requiredOption;
            }
        }


        /// <summary>
        /// Called only for the insertion side effect: a missing keyword gets a new entry with count
        /// 0 and no required option, and an existing entry is left as is.
        /// </summary>
        public void AddKeyword(Keyword newKeyword)
        {
            KeywordManagerItem keywordManagerItem = AddOrGetKeyword(newKeyword);
        }


        /// <summary>
        /// Removes the entry for keywordPrefixToDelete together with every entry after it that
        /// StartsWith it. If that block would leave the parent with no entry, the parent entry is
        /// put back. Example: [A/B, A/B/C, E] with prefix A/B finds the block at index 0, so
        /// restoring starts as true; E does not start with A, so A is inserted at 0 and two entries
        /// are removed, giving [A, E]. With [A, A/B, A/B/C, A/D], the entry A before the block
        /// prevents the restore, and the result is [A, A/D].
        /// </summary>
        public void DeleteKeywordTree(Keyword keywordPrefixToDelete)
        {
            // A null keywordPrefixToDelete throws here, because GetParentFromKeyword reads its
            // Count. The parent is null when the keyword minus its last level is null or empty,
            // and a null parent disables restoring.
            KeywordManagerItem parentKWMItem = KeywordManagerItem.GetParentFromKeyword(keywordPrefixToDelete);
            KeywordManagerItem kwmItemPrefixToDelete = KeywordManagerItem.GetFromKeyword(keywordPrefixToDelete);
            if (kwmItemPrefixToDelete != null)
            {
                bool parentNeedsRestoring = false;
                int firstChildIndex = -1;
                int lastChildIndexP1 = -1;
                foreach (KeywordManagerItem kwmItem in this)
                {
                    if (firstChildIndex < 0)
                    {
                        // Children haven't been found yet. Search for first child.
                        if (kwmItem.StartsWith(kwmItemPrefixToDelete))
                        {
                            firstChildIndex = IndexOf(kwmItem);
                            // The parent needs restoring only when neither the entry before the
                            // block nor the entry after it also falls under the parent, meaning
                            // the deleted block appears to be the parent's only descendants.
                            if (parentKWMItem != null && ((firstChildIndex - 1 < 0) || this[firstChildIndex - 1].StartsWith(parentKWMItem) == false))
                            {
                                parentNeedsRestoring = true;
                            }
                        }
                    }
                    else
                    {
                        // Children have been found. Seach for last child or first sibling.
                        if (kwmItem.StartsWith(kwmItemPrefixToDelete) == false)
                        {
                            lastChildIndexP1 = IndexOf(kwmItem);
                            break;
                        }
                    }
                }
                // Here lastChildIndexP1 is either -1 or an existing index. A value of -1 means the
                // block runs to the end of the list.
                if (firstChildIndex >= 0 && lastChildIndexP1 < Count)
                {
                    lastChildIndexP1 = lastChildIndexP1 < 0 ? Count : lastChildIndexP1;
                    // If the entry right after the block still starts with the parent, the parent
                    // keeps a descendant, so nothing is restored.
                    if (parentNeedsRestoring && lastChildIndexP1 < Count && this[lastChildIndexP1].StartsWith(parentKWMItem))
                    {
                        parentNeedsRestoring = false;
                    }
                    int count = lastChildIndexP1 >= firstChildIndex ? lastChildIndexP1 - firstChildIndex : 0;
                    // Remark: Descendants are contiguous. Direct child at index i is followed by descendants of all types at indices i+1...i+n
                    if (parentNeedsRestoring)
                    {
                        // The parent goes where the block began, and the start index shifts past
                        // it so RemoveRange still targets the block.
                        Insert(firstChildIndex, parentKWMItem);
                        firstChildIndex++;
                    }
                    if (count > 0)
                    {
                        RemoveRange(firstChildIndex, count);
                    }
                }
            }
        }


        /// <summary>
        /// Replaces the span of the list that runs from the first raw item's position to the last
        /// raw item's position with the whole raw batch, so entries in that span that are absent
        /// from the batch are dropped. Example: list [A, C, E, G] and batch [B, D, F]. C is the
        /// first entry above B, so firstIndex is 1. E is below F and G is above it, so lastIndexP1
        /// is 3. C and E are removed and B, D, F are inserted, giving [A, B, D, F, G].
        /// </summary>
        public void AddOrModifyKeywordList(KeywordManagerRawItem[] addedOrModifiedRawItems)
        {
            if (addedOrModifiedRawItems == null || addedOrModifiedRawItems.Length == 0)
            {
                return;
            }

            KeywordManagerItem first = new KeywordManagerItem(addedOrModifiedRawItems[0]);           // We assume the raw item list is sorted, and therefore
            KeywordManagerItem last = new KeywordManagerItem(addedOrModifiedRawItems[addedOrModifiedRawItems.Length - 1]);    // Only the first and last items in it need checking.

            if (first != null && last != null)
            {
                int firstIndex = -1;
                int lastIndexP1 = -1;

                foreach (KeywordManagerItem kwmItem in this)
                {
                    int firstResult;
                    if (firstIndex < 0)
                    { // First not found yet: search
                        firstResult = kwmItem.CompareTo(first);
                        if (firstResult == 0)
                        {
                            // An entry equal to first starts the span and will be replaced; the
                            // entries after it are then tested against last in the else branch.
                            firstIndex = IndexOf(kwmItem);
                            continue;
                        }
                        if (firstResult > 0)
                        { // Insertion point -> we can conclude to the end of the list because we assume the raw item list is sorted

                            // Nothing in the list equals first, so the range to remove starts at
                            // this larger item and extends up to last.
                            firstIndex = IndexOf(kwmItem);
                            int lastResultAtFirst = kwmItem.CompareTo(last);
                            if (lastResultAtFirst >= 0)
                            {
                                // If this first larger entry also equals last, it falls inside the
                                // span. If it already sorts past last, the span is empty and the
                                // batch is inserted before it.
                                lastIndexP1 = lastResultAtFirst == 0 ? firstIndex + 1 : firstIndex;
                                break;
                            }
                            continue;
                        }
                        continue;
                    }
                    else
                    { // Search for last...                             
                        int lastResult = kwmItem.CompareTo(last);
                        if (lastResult == 0)
                        {
                            lastIndexP1 = IndexOf(kwmItem) + 1;
                            break;  // Found. The search can be ended
                        }
                        if (lastResult > 0)
                        {
                            lastIndexP1 = IndexOf(kwmItem);
                            break;  // Insertion point. The search can be ended
                        }
                        continue;
                    }
                }

                if (firstIndex < Count && lastIndexP1 <= Count)
                {
                    // firstIndex stays -1 only when every entry compares below first.
                    if (firstIndex < 0)
                    { // Append at the end of the list. That means we don't care about lastIndexP1.
                        AddRange(GetKeywordManagerItemList(addedOrModifiedRawItems));
                    }
                    else
                    {
                        // A value of -1 means no entry reached or passed last, so the span runs to
                        // the end of the list.
                        lastIndexP1 = lastIndexP1 < 0 ? Count : lastIndexP1;
                        int count = lastIndexP1 >= firstIndex ? lastIndexP1 - firstIndex : 0;
                        if (count > 0)
                        {
                            RemoveRange(firstIndex, count);
                        }
                        InsertRange(firstIndex, GetKeywordManagerItemList(addedOrModifiedRawItems));
                    }
                }
            }
        }


        /// <summary>
        /// Keywords only in newKeywordList have their entry's DocumentCount raised by one; a
        /// missing entry is inserted with count 1. Keywords only in oldKeywordList have their count
        /// lowered by one. Keywords in both lists are untouched, and a null list counts as empty.
        /// Example: old [A, B] and new [B, C] raise C and lower A, leaving B unchanged.
        /// </summary>
        public void UpdateCount(KeywordList oldKeywordList, KeywordList newKeywordList)
        {
            KeywordList keywordsToBeInserted = new KeywordList();
            KeywordList keywordsToBeDeleted;

            if (newKeywordList != null)
            {
                if (oldKeywordList != null)
                {
                    foreach (Keyword newKeyword in newKeywordList)
                    {
                        bool isNewKeyword = true;
                        foreach (Keyword oldKeyword in oldKeywordList)
                        {
                            if (newKeyword.CompareTo(oldKeyword) == 0)
                            {
                                isNewKeyword = false;
                                break;
                            }
                        }
                        if (isNewKeyword)
                        {
                            keywordsToBeInserted.Add(newKeyword);
                        }
                    }
                }
                else
                {
                    keywordsToBeInserted.AddRange(newKeywordList);
                }
            }

            keywordsToBeDeleted = new KeywordList();
            if (oldKeywordList != null)
            {
                if (newKeywordList != null)
                {
                    foreach (Keyword oldKeyword in oldKeywordList)
                    {
                        bool isObsoleteKeyword = true;
                        foreach (Keyword newKeyword in newKeywordList)
                        {
                            if (oldKeyword.CompareTo(newKeyword) == 0)
                            {
                                isObsoleteKeyword = false;
                                break;
                            }
                        }
                        if (isObsoleteKeyword)
                        {
                            keywordsToBeDeleted.Add(oldKeyword);
                        }
                    }
                }
                else
                {
                    keywordsToBeDeleted.AddRange(oldKeywordList);
                }
            }

            // Do the actual modifications
            int insertIndex = 0;
            // insertIndex only moves forward, so this relies on keywordsToBeInserted arriving in
            // the list's ascending order. Each search resumes where the previous keyword was found
            // or inserted.
            foreach (Keyword keyword in keywordsToBeInserted)
            {
                KeywordManagerItem kwmItem = KeywordManagerItem.GetFromKeyword(keyword);
                if (kwmItem != null)
                {
                    bool hasInserted = false;
                    bool hasFound = false;
                    // If the keyword sorts after every entry, it is appended at the end.
                    for (int i = insertIndex; i < Count; i++)
                    {
                        int result = this[i].CompareTo(kwmItem);
                        if (result == 0)
                        {
                            // An existing entry is counted up, and the cursor stays on it.
                            this[i].DocumentCount++;
                            insertIndex = i;
                            hasFound = true;
                            break;
                        }
                        if (result > 0)
                        {
                            insertIndex = i;
                            hasInserted = true;
                            break;
                        }
                    }
                    if (!hasFound && !hasInserted)
                    {
                        insertIndex = Count;
                        hasInserted = true;
                    }
                    if (hasInserted)
                    {
                        // GetFromKeyword created the entry with count 0, so it ends at 1; the
                        // cursor then moves past it.
                        Insert(insertIndex, kwmItem);
                        kwmItem.DocumentCount++;
                        insertIndex++;
                    }
                }
            }

            int deleteIndex = 0;
            // Uses the same forward-only cursor as the insert pass. A keyword with no matching
            // entry changes nothing, and entries stay in the list whatever their count becomes,
            // including zero or less.
            foreach (Keyword keyword in keywordsToBeDeleted)
            {
                KeywordManagerItem kwmItem = KeywordManagerItem.GetFromKeyword(keyword);
                if (kwmItem != null)
                {
                    for (int i = deleteIndex; i < Count; i++)
                    {
                        int result = this[i].CompareTo(kwmItem);
                        if (result == 0)
                        {
                            this[i].DocumentCount--;
                            deleteIndex = i;
                            break;
                        }
                        if (result > 0)
                        {
                            deleteIndex = i;
                            break;
                        }
                    }
                }
                if (deleteIndex >= Count)
                {
                    break;
                }
            }
        }
        private KeywordManagerItem AddOrGetKeyword(Keyword newKeyword)
        {
            KeywordManagerItem newKeywordManagerItem = KeywordManagerItem.GetFromKeyword(newKeyword);
            return AddOrGetKeyword(newKeywordManagerItem);
        }


        /// <summary>
        /// Does a linear find-or-insert that keeps the order. It returns the existing equal entry,
        /// or else inserts the new one before the first larger entry (or appends it) and returns
        /// it. It returns null for a null item.
        /// </summary>
        private KeywordManagerItem AddOrGetKeyword(KeywordManagerItem newKeywordManagerItem)
        {
            if (newKeywordManagerItem != null)
            {
                int index = -1;
                foreach (KeywordManagerItem kwmItem in this)
                {
                    int result = kwmItem.CompareTo(newKeywordManagerItem);
                    if (result == 0)
                    {
                        return kwmItem;
                    }
                    if (result > 0)
                    {
                        index = IndexOf(kwmItem);
                        break;
                    }
                }
                if (index < 0)
                {
                    Add(newKeywordManagerItem);
                }
                else
                {
                    Insert(index, newKeywordManagerItem);
                }

                return newKeywordManagerItem;
            }
            return null;
        }
        /// <summary>
        /// Wraps the raw items in the batch's own order and leaves any sorting to the caller.
        /// </summary>
        private List<KeywordManagerItem> GetKeywordManagerItemList(KeywordManagerRawItem[] keywordManagerRawItems)
        {
            List<KeywordManagerItem> kwMIList = new List<KeywordManagerItem>();
            foreach (KeywordManagerRawItem item in keywordManagerRawItems)
            {
                KeywordManagerItem kwMI = new KeywordManagerItem(item);
                kwMIList.Add(kwMI);
            }
            return kwMIList;
        }
    }
}
