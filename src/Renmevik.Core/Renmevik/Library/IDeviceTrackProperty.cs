using System;
using System.ComponentModel;

namespace Renmevik.Library
{
    /// <summary>
    /// Device track properties in a segment, as exposed on the segment
    /// </summary>
    public interface IDeviceTrackProperty : INotifyPropertyChanged
    {
        // Index of the device track in the scene associated to the segment which needs these properties
        int DeviceTrackIndex { get; set; } //< index of device track in scene which needs properties

        // Local URL to thumbnail of this device track property	
        string Thumbnail { get; set; } //< ILocalUrl to Thumbnail of this device track property

        // Remote URL to thumbnail of this device track property			
        string ThumbnailRemote { get; set; } //< IRefUrl to Thumbnail of this device track property
        
        // Drawing optionally associated with this device track property
        IDrawing Drawing { get; set; } //< drawing associated to this device track property
    }
}
