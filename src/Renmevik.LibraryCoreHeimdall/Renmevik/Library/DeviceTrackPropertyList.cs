/*
 * Adapts the base device track property collection to IList<IDeviceTrackProperty>, so the
 * library's interface works on the same items the base list holds. Each explicit interface member
 * forwards to the base list and casts between Base.DeviceTrackProperty and IDeviceTrackProperty in
 * both directions. These casts succeed for items made by
 * DocumentFactory.CreateDeviceTrackProperty, whose type derives from the stored property and
 * implements the interface.
 */
using System.Collections.Generic;
using Renmevik.Library.Base;

namespace Renmevik.Library
{
    /// <summary>
    /// The device track properties of a scene or segment, through the library's interface. The
    /// legacy item is the property of the legacy (primary) device track.
    /// </summary>
    internal class DeviceTrackPropertyList : DeviceTrackProperties, IDeviceTrackPropertyList
    {
        public DeviceTrackPropertyList() : base(DocumentFactory.Instance)
        {
        }

        /// <summary>
        /// Returns the base type rather than the interface, for callers inside the library that
        /// work on the stored property directly.
        /// </summary>
        internal Base.DeviceTrackProperty FindOrCreateLegacyItem()
        {
            return FindOrCreateItem(DeviceTrackList.LEGACY_DEVICE_TRACK_INDEX);
        }

        /// <summary>
        /// Casts whatever the base lookup returns; a null result stays null through the cast.
        /// </summary>
        public IDeviceTrackProperty FindPropertyByTrackIndex(int trackIndex)
        {
            return (IDeviceTrackProperty)FindTrackIndex(trackIndex);
        }

        public IDeviceTrackProperty FindOrCreatePropertyForTrackIndex(int trackIndex)
        {
            return (IDeviceTrackProperty)FindOrCreateItem(trackIndex);
        }

        #region IList<IDeviceTrackProperty> Members

        /// <summary>
        /// Walks the base list by index and casts each item only when it is reached, so an item of
        /// another type throws InvalidCastException partway through the enumeration.
        /// </summary>
        IEnumerator<IDeviceTrackProperty> IEnumerable<IDeviceTrackProperty>.GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
            {
                yield return (IDeviceTrackProperty)this[i];
            }
        }

        /// <summary>
        /// Add, Contains, Remove, IndexOf and Insert all cast the argument to the base type; an
        /// IDeviceTrackProperty that is not a Base.DeviceTrackProperty throws InvalidCastException.
        /// </summary>
        void ICollection<IDeviceTrackProperty>.Add(IDeviceTrackProperty item) { base.Add((Base.DeviceTrackProperty)item); }
        void ICollection<IDeviceTrackProperty>.Clear() { base.Clear(); }
        bool ICollection<IDeviceTrackProperty>.Contains(IDeviceTrackProperty item) { return base.Contains((Base.DeviceTrackProperty)item); }

        /// <summary>
        /// Writes Count items from arrayIndex on; an array too short throws once the index runs
        /// past its end, after the earlier items are already copied.
        /// </summary>
        void ICollection<IDeviceTrackProperty>.CopyTo(IDeviceTrackProperty[] array, int arrayIndex)
        {
            for (int i = 0; i < this.Count; i++)
            {
                array[arrayIndex + i] = (IDeviceTrackProperty)this[i];
            }
        }

        int ICollection<IDeviceTrackProperty>.Count { get { return base.Count; } }
        bool ICollection<IDeviceTrackProperty>.IsReadOnly { get { return base.IsReadOnly; } }
        bool ICollection<IDeviceTrackProperty>.Remove(IDeviceTrackProperty item) { return base.Remove((Base.DeviceTrackProperty)item); }
        int IList<IDeviceTrackProperty>.IndexOf(IDeviceTrackProperty item) { return base.IndexOf((Base.DeviceTrackProperty)item); }
        void IList<IDeviceTrackProperty>.Insert(int index, IDeviceTrackProperty item) { base.Insert(index, (Base.DeviceTrackProperty)item); }
        void IList<IDeviceTrackProperty>.RemoveAt(int index) { base.RemoveAt(index); }

        IDeviceTrackProperty IList<IDeviceTrackProperty>.this[int index]
        {
            get { return (IDeviceTrackProperty)this[index]; }
            set { this[index] = (Base.DeviceTrackProperty)value; }
        }

        #endregion
    }
}
