/*
 * Presents the base audio comment list as IList<IAudioComment> through explicit interface members
 * that each delegate to the base list and cast between IAudioComment and the base AudioComment
 * type. No state of its own is kept. A null item casts to null and is passed on as is, while an
 * IAudioComment that does not derive from the base AudioComment throws InvalidCastException.
 */
using System;

namespace Renmevik.Library
{
    internal class AudioCommentList : Renmevik.Library.Base.AudioCommentList, IAudioCommentList
    {
        /// <summary>
        /// Binds the base list to DocumentFactory.Instance.
        /// </summary>
        public AudioCommentList()
            : base(DocumentFactory.Instance)
        {
        }

        #region System.Collection.Generic.IEnumerable<IAudioComment> Members

        System.Collections.Generic.IEnumerator<IAudioComment> System.Collections.Generic.IEnumerable<IAudioComment>.GetEnumerator()
        {
            // Indexes from 0 up to the current Count and yields each element cast to
            // IAudioComment, so the order matches the base indexer.
            for (int i = 0; i < Count; ++i) yield return (IAudioComment)this[i];
        }

        #endregion

        #region System.Collections.Generic.ICollection<IAudioComment> Members

        void System.Collections.Generic.ICollection<IAudioComment>.Add(IAudioComment item)
        {
            base.Add((Renmevik.Library.Base.AudioComment)item);
        }

        void System.Collections.Generic.ICollection<IAudioComment>.Clear()
        {
            base.Clear();
        }

        bool System.Collections.Generic.ICollection<IAudioComment>.Contains(IAudioComment item)
        {
            return base.Contains((Renmevik.Library.Base.AudioComment)item);
        }

        void System.Collections.Generic.ICollection<IAudioComment>.CopyTo(IAudioComment[] array, int arrayIndex)
        {
            // Copies in index order starting at arrayIndex. An array shorter than arrayIndex +
            // Count throws IndexOutOfRangeException partway through, after the earlier slots have
            // already been written.
            for (int i = 0; i < Count; ++i) array[arrayIndex + i] = (IAudioComment)this[i];
        }
        int System.Collections.Generic.ICollection<IAudioComment>.Count
        {
            get { return base.Count; }
        }
        bool System.Collections.Generic.ICollection<IAudioComment>.IsReadOnly
        {
            get { return base.IsReadOnly; }
        }

        bool System.Collections.Generic.ICollection<IAudioComment>.Remove(IAudioComment item)
        {
            return base.Remove((Renmevik.Library.Base.AudioComment)item);
        }

        #endregion

        #region System.Collections.Generic.IList<IAudioComment> Members

        int System.Collections.Generic.IList<IAudioComment>.IndexOf(IAudioComment item)
        {
            return base.IndexOf((Renmevik.Library.Base.AudioComment)item);
        }

        void System.Collections.Generic.IList<IAudioComment>.Insert(int index, IAudioComment item)
        {
            base.Insert(index, (Renmevik.Library.Base.AudioComment)item);
        }

        void System.Collections.Generic.IList<IAudioComment>.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        IAudioComment System.Collections.Generic.IList<IAudioComment>.this[int index]
        {
            get
            {
                return (IAudioComment)this[index];
            }
            set
            {
                // The setter replaces the element through the base indexer, so the value must
                // derive from the base AudioComment.
                this[index] = (Renmevik.Library.Base.AudioComment)value;
            }
        }

        #endregion

    }
}
