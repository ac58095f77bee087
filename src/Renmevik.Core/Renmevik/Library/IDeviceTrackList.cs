using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Renmevik.Library
{
    /// <summary>
    /// A list of IDeviceTrack in a scene, as exposed by the Scene
    /// </summary>
    public interface IDeviceTrackList : IList<IDeviceTrack>, INotifyPropertyChanged, INotifyCollectionChanged
    {
        IDeviceTrack GetOrCreateLegacyTrack();
        void SetMediaToLegacyTrack(IMedia media);
        /// <summary>
        /// Only a count is passed, so the list itself creates the new tracks.
        /// </summary>
        void AddTracks(int count);
    }
}
