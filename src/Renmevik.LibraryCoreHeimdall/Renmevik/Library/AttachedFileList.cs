/*
 * Exposes a file description list as IList<IAttachedFile> by implementing each generic member
 * explicitly and forwarding it to the base list, casting between IAttachedFile and
 * FileDescriptionItem at each crossing. Storage, counting and read-only state all stay in the base
 * list. These members only convert types, so any item passed in must be a FileDescriptionItem or
 * the cast throws InvalidCastException.
 */
using System;

namespace Renmevik.Library
{
    internal class AttachedFileList : Renmevik.Library.Base.FileDescriptionList, IAttachedFileList
    {
        /// <summary>
        /// Every instance is built against DocumentFactory.Instance; no constructor takes another
        /// factory.
        /// </summary>
        public AttachedFileList()
            : base(DocumentFactory.Instance)
        {
        }

        #region System.Collection.Generic.IEnumerable<IAttachedFile> Members

        System.Collections.Generic.IEnumerator<IAttachedFile> System.Collections.Generic.IEnumerable<IAttachedFile>.GetEnumerator()
        {
            // Reads by index and checks Count again on each step, so the sequence follows the base
            // list's order. A stored item that is not an IAttachedFile throws InvalidCastException
            // when it is reached.
            for (int i = 0; i < Count; ++i) yield return (IAttachedFile)this[i];
        }

        #endregion

        #region System.Collections.Generic.ICollection<IAttachedFile> Members

        void System.Collections.Generic.ICollection<IAttachedFile>.Add(IAttachedFile item)
        {
            base.Add((Renmevik.Library.Base.FileDescriptionItem)item);
        }

        void System.Collections.Generic.ICollection<IAttachedFile>.Clear()
        {
            base.Clear();
        }

        bool System.Collections.Generic.ICollection<IAttachedFile>.Contains(IAttachedFile item)
        {
            return base.Contains((Renmevik.Library.Base.FileDescriptionItem)item);
        }

        void System.Collections.Generic.ICollection<IAttachedFile>.CopyTo(IAttachedFile[] array, int arrayIndex)
        {
            // There is no bounds check here: with Count 3 and arrayIndex 2, the array needs at
            // least 5 slots, or the write to index 4 throws IndexOutOfRangeException.
            for (int i = 0; i < Count; ++i) array[arrayIndex + i] = (IAttachedFile)this[i];
        }
        int System.Collections.Generic.ICollection<IAttachedFile>.Count
        {
            get { return base.Count; }
        }
        bool System.Collections.Generic.ICollection<IAttachedFile>.IsReadOnly
        {
            get { return base.IsReadOnly; }
        }

        bool System.Collections.Generic.ICollection<IAttachedFile>.Remove(IAttachedFile item)
        {
            return base.Remove((Renmevik.Library.Base.FileDescriptionItem)item);
        }

        #endregion

        #region System.Collections.Generic.IList<IAttachedFile> Members

        int System.Collections.Generic.IList<IAttachedFile>.IndexOf(IAttachedFile item)
        {
            return base.IndexOf((Renmevik.Library.Base.FileDescriptionItem)item);
        }

        void System.Collections.Generic.IList<IAttachedFile>.Insert(int index, IAttachedFile item)
        {
            base.Insert(index, (Renmevik.Library.Base.FileDescriptionItem)item);
        }

        void System.Collections.Generic.IList<IAttachedFile>.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        IAttachedFile System.Collections.Generic.IList<IAttachedFile>.this[int index]
        {
            get
            {
                return (IAttachedFile)this[index];
            }
            set
            {
                this[index] = (Renmevik.Library.Base.FileDescriptionItem)value;
            }
        }

        #endregion

    }
}
