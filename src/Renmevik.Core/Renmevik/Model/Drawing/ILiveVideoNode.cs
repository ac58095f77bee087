using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// A node that shows a live capture device rather than a stored clip.
    /// </summary>
    public interface ILiveVideoNode : INode
    {
        /// <summary>
        /// The source is the entire video
        /// </summary>
	    IData<Rect2> DestRect { get; set; }

        /// <summary>
        /// path of the live video device
        /// </summary>
	    string CaptureDevicePath { get; set; }

        /// <summary>
        /// VideoOrientation is used to keep track of the rotation that the video is currently set to.
        /// </summary>
	    VideoOrientationEnum VideoOrientation { get; set; }
	}
}
