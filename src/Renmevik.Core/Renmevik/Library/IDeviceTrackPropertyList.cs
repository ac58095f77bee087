using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Renmevik.Library
{
    /// <summary>
    /// A list of device track properties in a segment, as exposed by the Segment
    /// </summary>
    public interface IDeviceTrackPropertyList : IList<IDeviceTrackProperty>, INotifyPropertyChanged, INotifyCollectionChanged 
    {
        /// <summary>
        /// Find the device track property from its corresponding track index.
        /// </summary>
        /// <param name="trackIndex">Track index.</param>
        /// <returns>Device track property.</returns>
        IDeviceTrackProperty FindPropertyByTrackIndex(int trackIndex);
        /// <summary>
        /// Keyed by the same trackIndex as FindPropertyByTrackIndex. This matches
        /// IDeviceTrackProperty.DeviceTrackIndex, not IDeviceTrack.TrackId.
        /// </summary>
        IDeviceTrackProperty FindOrCreatePropertyForTrackIndex(int trackIndex);
    }
}
