/*
 * Adapts the base TrimmedMedia and TrimmedMediaList classes to the public ITrimmedMedia and
 * ITrimmedMediaList interfaces. Explicit interface members forward to the base members, casting
 * between interface and base types. Both constructors hand the DocumentFactory singleton to the
 * base class. Any item passed in through the interfaces must derive from Base.TrimmedMedia, or the
 * cast throws InvalidCastException.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace Renmevik.Library
{
    internal class TrimmedMedia: Renmevik.Library.Base.TrimmedMedia, ITrimmedMedia
    {
        public TrimmedMedia(): base(Renmevik.Library.DocumentFactory.Instance)
        {}

        IMedia ITrimmedMedia.Media
        {
            get { return (IMedia)this.Media; }
            // The assigned value must be a Base.Media, or the cast throws.
            set { this.Media = (Renmevik.Library.Base.Media)value; }
        }

        int ITrimmedMedia.ReferenceId
        {
            get { return this.ReferenceId; }
        }

        long ITrimmedMedia.CueIn
        {
            get { return this.CueIn; }
            set { this.CueIn = value; }
        }

        long ITrimmedMedia.CueOut
        {
            get { return this.CueOut; }
            set { this.CueOut = value; }
        }
    }

	internal class TrimmedMediaList: Renmevik.Library.Base.TrimmedMediaList, ITrimmedMediaList
    {
        public TrimmedMediaList()
            : base(Renmevik.Library.DocumentFactory.Instance)
		{}

		/// <summary>
		/// Yields items by index and reads Count on each step, so changes made during enumeration
		/// are seen rather than detected.
		/// </summary>
		IEnumerator<ITrimmedMedia> IEnumerable<ITrimmedMedia>.GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
            {
                yield return (ITrimmedMedia)this[i];
            }
        }

		void ICollection<ITrimmedMedia>.Add(ITrimmedMedia item)
        {
			this.Add((Base.TrimmedMedia)item);
        }

		void ICollection<ITrimmedMedia>.Clear()
        {
            this.Clear();
        }

		bool ICollection<ITrimmedMedia>.Contains(ITrimmedMedia item)
        {
			return this.Contains((Base.TrimmedMedia)item);
        }

		/// <summary>
		/// Writes Count items starting at arrayIndex. If the array is too short, its indexer throws
		/// IndexOutOfRangeException after part of the copy has been written.
		/// </summary>
		void ICollection<ITrimmedMedia>.CopyTo(ITrimmedMedia[] array, int arrayIndex)
        {
            for (int i = 0; i < this.Count; i++)
            {
                array[arrayIndex + i] = (ITrimmedMedia)this[i];
            }
        }

		int ICollection<ITrimmedMedia>.Count
        {
			get { return this.Count; }
        }

		bool ICollection<ITrimmedMedia>.IsReadOnly
        {
			get { return this.IsReadOnly; }
        }

		bool ICollection<ITrimmedMedia>.Remove(ITrimmedMedia item)
        {
            return this.Remove((Renmevik.Library.Base.TrimmedMedia)item);
        }

		int IList<ITrimmedMedia>.IndexOf(ITrimmedMedia item)
        {
			return this.IndexOf((Base.TrimmedMedia)item);
        }

		void IList<ITrimmedMedia>.Insert(int index, ITrimmedMedia item)
        {
			this.Insert(index, (Base.TrimmedMedia)item);
        }

		void IList<ITrimmedMedia>.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

		ITrimmedMedia IList<ITrimmedMedia>.this[int index]
        {
			get { return (ITrimmedMedia)this[index]; }
			set { this[index] = (Base.TrimmedMedia)value; }
        }
    }
}
