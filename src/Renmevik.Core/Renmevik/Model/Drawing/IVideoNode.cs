using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public interface IVideoNode : INode
    {
        /// <summary>
        /// The source is the entire video
        /// </summary>
	    IData<Rect2> SourceRect { get; set; }

        /// <summary>
        /// Defaults to 0,0 - w,h
        /// </summary>
	    IData<Rect2> DestRect { get; set; }

        /// <summary>
        /// Gets and sets the medialess mode. If this node is medialess, all public 
        /// accessors will return the updated values from the media.
        /// Note:
        /// This flag should always be set first when doing copy and paste.
        /// Since the smart media folder will be updated when doing a paste, we need to 
        /// assure that the media paths will be appropriatly populated.
        /// This flag is not supposed to be persisted in any gix file or document serializers.
        /// </summary>
	    bool IsMedialess { get; set; }

        /// <summary>
        /// A video node copy can be backed with a media item path
        /// The media item is managed externally by the higher layers
        /// of the application.
        /// Note that it is an error to write to the time properties
        /// </summary>
	    string MediaPath { get; set; }

	    /// <summary>
	    /// PDPreviewPath, PreviewPath and PreviewImagePath are alternate renderings of the media at
	    /// MediaPath.
	    /// </summary>
	    string PreviewPath { get; set; }

	    string PDPreviewPath { get; set; }

	    string PreviewImagePath { get; set; }

	    /// <summary>
	    /// CueIn and CueOut bound the part of the media that is played, on the same time scale as
	    /// MediaDuration.
	    /// </summary>
	    long CueIn { get; set; }

	    long CueOut { get; set; }

	    long MediaDuration { get; set; }

	    /// <summary>
	    /// The frame rate is kept as a fraction, for example 30000 over 1001 gives about 29.97
	    /// frames per second.
	    /// </summary>
	    int FrameRateNumerator { get; set; }

	    int FrameRateDenominator { get; set; }

	    int FrameType { get; set; }

	    /// <summary>
	    /// Ratio of pixel width to pixel height. 1.0 means square pixels.
	    /// </summary>
	    double PixelAspectRatio { get; set; }

        /// <summary>
        /// VideoOrientation is used to keep track of the rotation that the video is currently set to.
        /// </summary>
	    VideoOrientationEnum VideoOrientation { get; set; }
	}
}
