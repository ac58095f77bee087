using System;
using System.ComponentModel;

namespace Renmevik.Library
{
    /// <summary>
    /// Describes a Segment in a Document, as exposed by the Document
    /// </summary>
    public interface ISegment : IReferencable, INotifyPropertyChanged
    {
        // Local database Id of this segment
        long Id { get; } //< local id

        // a reference Id such as localhost/<documentid>
        int ReferenceId { get; } //< reference id of this Segment

        // Name of this segment
        string Name { get; set; } //< name of this segment

        // Extension object of this segment
        IAggregatedObject Extension { get; set; } 

        // Document to which we are pinned to
        IDocument Document { get; } //< document to which segment is pinned to
        
        // Description of this segment
        string Description { get; set; } //< description of this segment

        // Creation date of this segment
        DateTimeOffset CreationDate { get; } //< date the segment has been created

        // Modification date
        DateTimeOffset ModifiedDate { get; set; } //< date the segment has been modified

        // URL Local of the thumbnail of the segment
        string Thumbnail { get; set; } //< thumbnail URL of the segment
        
        // URL Remote
        string ThumbnailRemote { get; set; } //< remote url of image thumbnail

        // Color of the segment
        string Color { get; set; } //< color of the clip from html color names. Only black, red, and green are multi-platform (the rest might be ignored)
        
        // In timestamp of the segment
        MediaPosition CueIn { get; set; } //< in timestamp from the start of the document

        // Out timestamp of the segment
        MediaPosition CueOut { get; set; } //< out timestamp of the segment

        // The scene in which the segment resides
        IScene Scene { get; set; } //< parent scene object

        // Media CueIn for secondary tracks
        MediaPosition MediaCueIn { get; } //< convenience interface for using a track property n as if it was a clip/segment style up there          
        /// <summary>
        /// The media cues are read-only, unlike CueIn and CueOut. Segment cues are MediaPosition,
        /// while IScene cues are TimeSpan. The implicit conversions keep the 100ns tick count
        /// unchanged, so one second is 10,000,000 ticks in both. MediaPosition.Invalid maps to
        /// TimeSpan.MinValue. Check IsValid before using a cue, because comparisons treat Invalid
        /// as the smallest position.
        /// </summary>
        MediaPosition MediaCueOut { get; } //< convenience interface for using a track property n as if it was a clip/segment style up there
        
        // The list of keyword lists of this segment
        IKeywordListList Keywords { get; set; }
        
        // The list of audio comments on this segment
        IAudioCommentList AudioComments { get; set; }

        // The drawing associated to this segment
        IDrawing Drawing { get; set; }
        
        // The list of device track properties
        IDeviceTrackPropertyList SecundaryTracksProperties { get; set; }
    }
}
