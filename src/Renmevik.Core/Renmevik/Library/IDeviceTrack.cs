using System;
using System.ComponentModel;

using Renmevik.Library.Base;

namespace Renmevik.Library
{
    /// <summary>
    /// A device track in a scene, as exposed on the scene
    /// </summary>
    public interface IDeviceTrack : INotifyPropertyChanged
    {
        // Kind of device track
        System.Guid Kind { get; } //< guid which kind of device track 

        // Identifier of this track inside a scene. This value should be unique in the scene to uniquely identify a track
        int TrackId { get; set; } //< unique identifier of the device track
        
        // A label in the source language for this device track
        string Label { get; set; } //< label of this track in the source language

        // Reference id of this device track. Similar as ReferenceId in a segment or clip
        int ReferenceId { get; } //< reference id to this device track

        // Extension of this device track or null if none. The extension contains all data of a physical device track.
        IDeviceTrackExtension Extension { get; } //< real existence is optional

        // Offset to use for synchronization of this device track
        System.TimeSpan SynchOffset { get; set; } //< offset for synchronization purpose

        // Gdo spatia overlay associated with this device track
        IGraphicDataOverlay DataOverlay { get; set; } //< gdo spatial overlay 

        // MediaList stored in this device track
        ITrimmedMediaList MediaList { get; } //< MediaList exist even if Extension is null.
    };
}
