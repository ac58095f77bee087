using System;
using System.ComponentModel;

namespace Renmevik.Library
{
    /// <summary>
    /// Describes a scene in a Document, as exposed by the Document
    /// </summary>
    public interface IScene : IReferencable, INotifyPropertyChanged
    {
        // Local Database Id of the scene.
        long Id { get; } //< Local id of the scene inside the database

        // a "const" integral value you can use to get a reference to a scene
        // Keeps "Scene Reference ID 1,2,3,4" inside a document.
        int ReferenceId { get; } //< reference id of the scene in a document 

        // Name of the scene
        string Name { get; set; } //< name of this scene

        // Extension of scene
        IAggregatedObject Extension { get; set; }
        
        // Parent document
        IDocument Document { get; } //< document to which scene is pinned to
        
        // Description of the scene
        string Description { get; set; } //< description of the scene

        // In timestamp for the scene
        TimeSpan CueIn { get; set; } //< in timestamp from the start of the document

        // Out timestamp of the scene
        TimeSpan CueOut { get; set; } //< out timestamp of the scene

        // Creation date of the scene
        DateTimeOffset CreationDate { get; } //< date the scene has been created

        // Modification date of the scene
        DateTimeOffset ModifiedDate { get; set; } //< date the scene has been modified

        // URL Local of the thumbnail of the scene
        string Thumbnail { get; set; } //< thumbnail URL of the scene

        // URL Remote of the thumbnail of the scene
        string ThumbnailRemote { get; set; } //< remote url of image thumbnail

        // Offset to use for timesynchronization inside this scene
        TimeSpan SynchTimeOffset { get; set; } //< offset for synchronization purpose
		
		// Optional timestamp for the point in time when recording started. (used for legacy glass track only)
        DateTime StartRecTimestampUTC { get; set; } //< a timestamp if scene was recorded on Glasstrack

        /// <summary>
        /// There is no setter, so the list instance is fixed. Tracks are changed through the list
        /// itself.
        /// </summary>
        IDeviceTrackList DeviceTracks { get; }

        /// <summary>
        /// Unlike DeviceTracks, the whole keyword list object can be replaced, so holders of the
        /// old list stop seeing the scene's keywords.
        /// </summary>
        IKeywordListList Keywords { get; set; }

        IAudioCommentList AudioComments { get; set; }
        
        IDrawing Drawing { get; set; }

        IGraphicDataOverlay DataOverlay { get; set; }

        /// <summary>
        /// The list is read-only here but settable on ISegment as SecundaryTracksProperties.
        /// Entries are indexed by a device track's position in this scene.
        /// </summary>
        IDeviceTrackPropertyList DeviceTrackProperties { get; }        
    }
}
