/*
 * Exposes the base device track and its list through the library's interfaces by casting at each
 * boundary. DeviceTrack forwards its interface members to the base members. DeviceTrackList
 * implements IList<IDeviceTrack> explicitly, casting each item to Base.DeviceTrack on the way in
 * and to IDeviceTrack on the way out. A non-null object of the wrong concrete type makes these
 * casts throw InvalidCastException.
 */
using System;
using System.ComponentModel;

namespace Renmevik.Library
{
	/// <summary>
	/// Exposes the base device track through IDeviceTrack; the members forward to the base.
	/// </summary>
	internal class DeviceTrack : Renmevik.Library.Base.DeviceTrack, IDeviceTrack
	{
		public DeviceTrack(Guid kind)
			: base(Renmevik.Library.DocumentFactory.Instance, kind)
		{}

		/// <summary>
		/// In the shown code this event is raised only by the interface setter of DataOverlay.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		IGraphicDataOverlay IDeviceTrack.DataOverlay
		{
			get { return (IGraphicDataOverlay)this.DataOverlay; }
			set
			{
				// The event fires only after the assignment; a value that is not a
				// Base.GraphicDataOverlay throws first and raises no event.
				this.DataOverlay = (Renmevik.Library.Base.GraphicDataOverlay)value;
				NotifyPropertyChanged("DataOverlay");
			}
		}

		ITrimmedMediaList IDeviceTrack.MediaList
		{
			get { return (ITrimmedMediaList)this.MediaList; }
		}

		private void NotifyPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <summary>
	/// Adapts the base device track list to IList&lt;IDeviceTrack&gt; (IScene.DeviceTracks) by casting
	/// each item on the way in and on the way out.
	/// </summary>
	internal class DeviceTrackList : Renmevik.Library.Base.DeviceTrackList, IDeviceTrackList
	{
		public DeviceTrackList()
			: base(Renmevik.Library.DocumentFactory.Instance)
		{}

		IDeviceTrack IDeviceTrackList.GetOrCreateLegacyTrack()
		{
			return (IDeviceTrack)this.GetOrCreateLegacyTrack();
		}

		void IDeviceTrackList.SetMediaToLegacyTrack(IMedia media)
		{
			this.SetMediaToLegacyTrack((Renmevik.Library.Base.Media)media);
		}

		/// <summary>
		/// Appends count new tracks of no kind.
		/// </summary>
		void IDeviceTrackList.AddTracks(int count)
		{
			for (int i = 0; i < count; i++)
			{
				// Each track comes from the list's own element factory; a count of zero or less
				// adds nothing.
				this.Add(this.ElementFactory.CreateDeviceTrack());
			}
		}

		System.Collections.Generic.IEnumerator<IDeviceTrack> System.Collections.Generic.IEnumerable<IDeviceTrack>.GetEnumerator()
		{
			// Items are cast one at a time as the enumeration reaches them, so a bad item throws
			// only at its own step.
			for (int i = 0; i < this.Count; i++)
			{
				yield return (IDeviceTrack)this[i];
			}
		}

		void System.Collections.Generic.ICollection<IDeviceTrack>.Add(IDeviceTrack item)
		{
			this.Add((Base.DeviceTrack)item);
		}

		void System.Collections.Generic.ICollection<IDeviceTrack>.Clear()
		{
			this.Clear();
		}

		bool System.Collections.Generic.ICollection<IDeviceTrack>.Contains(IDeviceTrack item)
		{
			return this.Contains((Base.DeviceTrack)item);
		}

		void System.Collections.Generic.ICollection<IDeviceTrack>.CopyTo(IDeviceTrack[] array, int arrayIndex)
		{
			// Bounds are not checked beforehand: with Count 3 and arrayIndex 2 the array needs a
			// length of at least 5, otherwise the items before the overflow are written and then
			// IndexOutOfRangeException is thrown.
			for (int i = 0; i < this.Count; i++)
			{
				array[arrayIndex + i] = (IDeviceTrack)this[i];
			}
		}

		int System.Collections.Generic.ICollection<IDeviceTrack>.Count
		{
			get { return this.Count; }
		}

		bool System.Collections.Generic.ICollection<IDeviceTrack>.IsReadOnly
		{
			get { return this.IsReadOnly; }
		}

		bool System.Collections.Generic.ICollection<IDeviceTrack>.Remove(IDeviceTrack item)
		{
			return this.Remove((Base.DeviceTrack)item);
		}

		int System.Collections.Generic.IList<IDeviceTrack>.IndexOf(IDeviceTrack item)
		{
			return this.IndexOf((Base.DeviceTrack)item);
		}

		void System.Collections.Generic.IList<IDeviceTrack>.Insert(int index, IDeviceTrack item)
		{
			this.Insert(index, (Base.DeviceTrack)item);
		}

		void System.Collections.Generic.IList<IDeviceTrack>.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}

		IDeviceTrack System.Collections.Generic.IList<IDeviceTrack>.this[int index]
		{
			get { return (IDeviceTrack)this[index]; }
			set { this[index] = (Base.DeviceTrack)value; }
		}
	}
}
