using System.Collections.Generic;

namespace Renmevik.Library
{
	/// <summary>
	/// Adapts the base media list to IList&lt;IMedia&gt; (IDocument.Medias) by casting each item on
	/// the way in and on the way out.
	/// </summary>
	internal class MediaList : Renmevik.Library.Base.MediaList, IMediaList
	{
		public MediaList()
			: base(Renmevik.Library.DocumentFactory.Instance)
		{}

		IEnumerator<IMedia> IEnumerable<IMedia>.GetEnumerator()
		{
			for (int i = 0; i < this.Count; i++)
			{
				yield return (IMedia)this[i];
			}
		}

		void ICollection<IMedia>.Add(IMedia item)
		{
			// Items must derive from Base.Media, or the cast throws.
			this.Add((Base.Media)item);
		}

		void ICollection<IMedia>.Clear()
		{
			this.Clear();
		}

		bool ICollection<IMedia>.Contains(IMedia item)
		{
			return this.Contains((Base.Media)item);
		}

		void ICollection<IMedia>.CopyTo(IMedia[] array, int arrayIndex)
		{
			for (int i = 0; i < this.Count; i++)
			{
				array[arrayIndex + i] = (IMedia)this[i];
			}
		}

		int ICollection<IMedia>.Count
		{
			get { return this.Count; }
		}

		bool ICollection<IMedia>.IsReadOnly
		{
			get { return this.IsReadOnly; }
		}

		bool ICollection<IMedia>.Remove(IMedia item)
		{
			return this.Remove((Base.Media)item);
		}

		int IList<IMedia>.IndexOf(IMedia item)
		{
			return this.IndexOf((Base.Media)item);
		}

		void IList<IMedia>.Insert(int index, IMedia item)
		{
			this.Insert(index, (Base.Media)item);
		}

		void IList<IMedia>.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}

		IMedia IList<IMedia>.this[int index]
		{
			get { return (IMedia)this[index]; }
			set { this[index] = (Base.Media)value; }
		}
	}
}
