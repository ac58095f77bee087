/*
 * Makes the playlist section read-only through IPresenterItem and IPresenterItemSection. Clone,
 * the child and sector editing methods, InvalidateData and the explicit interface setters all
 * throw NotSupportedException, while the explicit getters forward to the class's own properties.
 * The one member here that computes anything finds where a position falls among sectors by their
 * CueIn.
 */
using System;
using System.Collections.Generic;

using Renmevik.Library.Base;
using Renmevik.Model.Presenter;

namespace Renmevik.Model.PresenterCommon
{
	/// <summary>
	/// A playlist section shows its scene: it is not edited through the section, and sectors are
	/// only added (AddChild).
	/// </summary>
	public partial class PIPlaylistSection
	{
		public object Clone()
		{
			throw new NotSupportedException();
		}

		#region IPresenterItem

		public void InsertChild(int index, IPresenterItem item)
		{
			throw new NotSupportedException();
		}

		public bool RemoveChild(IPresenterItem item)
		{
			throw new NotSupportedException();
		}

		public bool MoveChild(IPresenterItem child, int newIndex)
		{
			throw new NotSupportedException();
		}

		public void AddChild(IPresenterItem item, bool updateDB)
		{
			throw new NotSupportedException();
		}

		public bool RemoveChild(IPresenterItem item, bool updateDB)
		{
			throw new NotSupportedException();
		}

		public bool MoveChild(IPresenterItem child, int newIndex, bool updateDB)
		{
			throw new NotSupportedException();
		}

		public void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Callers holding the section as IPresenterItem can read Id, but setting it throws; the
		/// other explicit properties below follow the same pattern.
		/// </summary>
		long IPresenterItem.Id
		{
			get { return Id; }
			set { throw new NotSupportedException(); }
		}

		string IPresenterItem.Name
		{
			get { return Name; }
			set { throw new NotSupportedException(); }
		}

		string IPresenterItem.Description
		{
			get { return Description; }
			set { throw new NotSupportedException(); }
		}

		string IPresenterItem.Thumbnail
		{
			get { return Thumbnail; }
			set { throw new NotSupportedException(); }
		}

		DateTime IPresenterItem.ModifiedDate
		{
			get { return ModifiedDate; }
			set { throw new NotSupportedException(); }
		}

		KeywordList IPresenterItem.KeywordList
		{
			get { return KeywordList; }
			set { throw new NotSupportedException(); }
		}

		#endregion

		#region IPresenterItemSection

		MediaProperties IPresenterItemSection.MediaProperties
		{
			get { return MediaProperties; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Searches the section's own sector list.
		/// </summary>
		public int GetSectorInsertionIndexFromPosition(long position)
		{
			return GetSectorInsertionIndexFromPosition(m_sectors, position);
		}

		/// <summary>
		/// The index after the last sector whose CueIn is at or before the position.
		/// </summary>
		public int GetSectorInsertionIndexFromPosition(IList<IPresenterItemSector> sectorList, long position)
		{
			// Scans from the last sector down and stops at the first CueIn at or before the
			// position. For CueIns 0, 100 and 200, position 150 skips 200 and returns 2 at CueIn
			// 100. Position 100 also returns 2, so a position equal to a CueIn is placed after
			// that sector.
			for (int i = sectorList.Count - 1; i >= 0; --i)
			{
				if (sectorList[i].CueIn <= position)
					return i + 1;
			}
			// Reached for an empty list or a position before every CueIn.
			return 0;
		}

		public void RepositionSector(IPresenterItemSector sector)
		{
			throw new NotSupportedException();
		}

		public void ClipSectors()
		{
			throw new NotSupportedException();
		}

		public void ClipSector(IPresenterItemSector sector)
		{
			throw new NotSupportedException();
		}

		public void SetClippedCueIn(long clippedCueIn)
		{
			throw new NotSupportedException();
		}

		public void SetClippedCueOut(long clippedCueOut)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
