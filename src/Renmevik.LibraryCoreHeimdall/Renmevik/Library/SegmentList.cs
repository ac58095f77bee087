/*
 * Keeps a document's segments as an IList<ISegment> over the base segment list and synchronises
 * them with database rows. The explicit interface members only forward to the base list with
 * casts, while the database members walk the list and call into Segment for each item. Rows are
 * matched to items by reference id: Segment.GetExistingSegmentIdRefIdFromDocument gives pairs of
 * database id (key) and reference id (value) for the parent document. CreateNonExistingInDatabase
 * uses these pairs to insert missing segments, and
 * DeleteNoLongerExistingAndUpdateExistingInDatabase uses them to assign ids, update matches and
 * delete orphan rows; both need Parent to be a Document.
 */
using System;
using Renmevik.Library.Data;

namespace Renmevik.Library
{
    internal class SegmentList : Renmevik.Library.Base.SegmentList, ISegmentList
    {
        public SegmentList()
            : base(DocumentFactory.Instance)
        {
        }

        #region System.Collection.Generic.IEnumerable<ISegment> Members

        System.Collections.Generic.IEnumerator<ISegment> System.Collections.Generic.IEnumerable<ISegment>.GetEnumerator()
        {
            // Yields by index up to the live Count, with each element cast to ISegment.
            for (int i = 0; i < Count; ++i) yield return (ISegment)this[i];
        }

        #endregion

        #region System.Collections.Generic.ICollection<ISegment> Members

        void System.Collections.Generic.ICollection<ISegment>.Add(ISegment item)
        {
            base.Add((Renmevik.Library.Base.Segment)item);
        }

        void System.Collections.Generic.ICollection<ISegment>.Clear()
        {
            base.Clear();
        }

        bool System.Collections.Generic.ICollection<ISegment>.Contains(ISegment item)
        {
            return base.Contains((Renmevik.Library.Base.Segment)item);
        }

        void System.Collections.Generic.ICollection<ISegment>.CopyTo(ISegment[] array, int arrayIndex)
        {
            // Writes index i to arrayIndex + i with no length check, so the target must hold
            // arrayIndex + Count slots.
            for (int i = 0; i < Count; ++i) array[arrayIndex + i] = (ISegment)this[i];
        }
        int System.Collections.Generic.ICollection<ISegment>.Count
        {
            get { return base.Count; }
        }
        bool System.Collections.Generic.ICollection<ISegment>.IsReadOnly
        {
            get { return base.IsReadOnly; }
        }

        bool System.Collections.Generic.ICollection<ISegment>.Remove(ISegment item)
        {
            return base.Remove((Renmevik.Library.Base.Segment)item);
        }

        #endregion

        #region System.Collections.Generic.IList<ISegment> Members

        int System.Collections.Generic.IList<ISegment>.IndexOf(ISegment item)
        {
            return base.IndexOf((Renmevik.Library.Base.Segment)item);
        }

        void System.Collections.Generic.IList<ISegment>.Insert(int index, ISegment item)
        {
            base.Insert(index, (Renmevik.Library.Base.Segment)item);
        }

        void System.Collections.Generic.IList<ISegment>.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        ISegment System.Collections.Generic.IList<ISegment>.this[int index]
        {
            get
            {
                return (ISegment)this[index];
            }
            set
            {
                this[index] = (Renmevik.Library.Base.Segment)value;
            }
        }

        #endregion

        #region ILibraryEntityVisitable Members

        public void Accept(ILibraryEntityVisitor visitor)
        {
            // Forwards the visitor to every item in list order. An item that does not implement
            // ILibraryEntityVisitable throws InvalidCastException from the foreach.
            foreach (ILibraryEntityVisitable item in this)
                item.Accept(visitor);
        }

        #endregion

        #region Database

        internal void SaveNewToDatabase(IDatabaseConnection connection)
        {
            // Saves each item as new with no check on its current Id. This differs from the
            // useLocalIds branch of CreateNonExistingInDatabase, which skips items whose Id is not
            // 0.
            foreach (Segment item in this)
                item.SaveNewToDatabase(connection);
        }

        private Segment LocateSegmentByDBId(long id)
        {
            // A linear scan that returns the first item whose Id equals the given long, or null
            // when none matches.
            foreach (Segment item in this)
                if (item.Id == id)
                    return item;
            return null;
        }

        /// <summary>
        /// Locate segment by its local database identifier.
        /// </summary>
        /// <returns>returns null if no segment exists with the given identifier</returns>
        internal Segment LocateSegmentByLocalDbId(int dbId)
        {
            // The same first-match linear scan as LocateSegmentByDBId, but taking an int id.
            foreach (Segment item in this)
                if (item.Id == dbId)
                    return item;
            return null;
        }

        /// <summary>
        /// Locate segment by segment reference identifier
        /// </summary>
        /// <returns>null if no segment is referenced by the given identifier</returns>
        internal Segment LocateSegmentByRefId(int id)
        {
            // A zero id is treated as no reference and returns null at once, so a segment whose
            // ReferenceId is 0 is never found here.
            if (id == 0)
                return null;

            foreach (Segment item in this)
                if (item.ReferenceId == id)
                    return item;
            return null;
        }

        /// <summary>
        /// Create in database segments that don't exist
        /// </summary>
        /// <exception cref="LibraryCoreException">if the SegmentList instance has no document parent</exception>
        internal void CreateNonExistingInDatabase(IDatabaseConnection connection, bool useLocalIds)
        {
            // With local ids, an Id of 0 marks a segment not yet in the database, and only those
            // segments are saved.
            if (useLocalIds)
            {
                foreach (Segment item in this)
                {
                    if (item.Id == 0)
                        item.SaveNewToDatabase(connection);
                }
            }
            else
            {
                Document doc = Parent as Document;
                if (null == doc)
                    throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "SegmentList instance has not a document as parent");

                // Example: rows {10: ref 1, 11: ref 2} and list reference ids 1, 2, 3 give one
                // insert, for ref 3. Each item scans all rows, so the cost grows with list size
                // times row count.
                System.Collections.Generic.Dictionary<int, int> dictionaryIdsFromDb = Segment.GetExistingSegmentIdRefIdFromDocument(connection, (int)doc.Id);

                for (int i = 0; i < Count; i++)
                {
                    bool existIn = false;

                    foreach (System.Collections.Generic.KeyValuePair<int, int> kv in dictionaryIdsFromDb)
                    {
                        if (this[i].ReferenceId == kv.Value)
                        {
                            existIn = true;
                            break;
                        }
                    }

                    if (!existIn)
                    {
                        ((Segment)this[i]).SaveNewToDatabase(connection);
                    }
                }
            }

        }

        /// <summary>
        /// Delete in database segments that don't exist anymore, update segments that exist
        /// </summary>
        /// <exception cref="LibraryCoreException">if the SegmentList instance has no document parent</exception>
        internal void DeleteNoLongerExistingAndUpdateExistingInDatabase(IDatabaseConnection connection)
        {
            // This check runs before touching the database, since doc.Id selects which rows are
            // loaded.
            Document doc = Parent as Document;
            if (null == doc)
                throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "SegmentList instance has not a document as parent");

            System.Collections.Generic.Dictionary<int, int> dictionaryIdsFromDb = Segment.GetExistingSegmentIdRefIdFromDocument(connection, (int)doc.Id);

            foreach (System.Collections.Generic.KeyValuePair<int, int> kv in dictionaryIdsFromDb)
            {
                bool existIn = false;
                // Only the first list item with a matching reference id takes the row's id; later
                // duplicates are left unchanged.
                for (int i = 0; i < Count; i++)
                {
                    // On a match, the segment's Id is set to the row key and then the segment is
                    // updated, in that order.
                    if (kv.Value == this[i].ReferenceId)
                    {
                        ((Segment)this[i]).SetId(kv.Key);
                        ((Segment)this[i]).UpdateToDatabase(connection);
                        existIn = true;
                        break;
                    }
                }

                if (!existIn)
                {
                    // Example: rows {10: ref 1, 12: ref 4} with list reference ids 1 and 3 give
                    // the ref 1 segment Id 10 and an update, and delete row 12. The ref 3 segment
                    // is not inserted here.
                    Segment.DeleteSegmentFromId(connection, kv.Key);
                }
            }
        }
        #endregion
    }
}
